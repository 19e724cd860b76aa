using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives icons by name. This plain form has no bundle server: icons come from Resources/Icons.
/// </summary>
public class LoadAssetBundles : MonoBehaviour
{
	public static LoadAssetBundles Instance;

	public bool isSearchingSprites;

	Dictionary<string, Sprite> icons = new Dictionary<string, Sprite>();

	void Awake()
	{
		Instance = this;
	}

	public Sprite GetIconFromBundles(string name)
	{
		Sprite icon;
		if (!icons.TryGetValue(name, out icon))
		{
			icon = Resources.Load<Sprite>("Icons/" + name);
			icons[name] = icon;
		}
		return icon;
	}

	/// <summary>
	/// Loads the icons not yet cached, one a frame. isSearchingSprites is true until all are in.
	/// </summary>
	public void CheckAssets(string[] names)
	{
		isSearchingSprites = true;
		StartCoroutine(LoadIcons(names));
	}

	IEnumerator LoadIcons(string[] names)
	{
		foreach (string iconName in names)
		{
			if (!icons.ContainsKey(iconName))
			{
				GetIconFromBundles(iconName);
				yield return null;
			}
		}
		isSearchingSprites = false;
	}
}
