/*
 * Save writes top-level pairs first, then each inventory block under its header line. Load sends
 * every pair to the most recent header, or to the user before any header appears. The two must
 * keep this order, because any pair written after a header is read back as part of that entry.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's save: a text file of "key=value" lines, then for each inventory entry a line
/// "[Inventory ID]" followed by that entry's "key=value" lines.
/// </summary>
public class User : PropertyBag
{
	const string InventoryTag = "[Inventory ";

	public List<Inventory> InventoryList = new List<Inventory>();

	static string FilePath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name + ".txt");
	}

	public bool isSaveFileExists(string name)
	{
		return File.Exists(FilePath(name));
	}

	public void Save(string name)
	{
		List<string> lines = new List<string>();
		foreach (var p in properties)
			lines.Add(p.Key + "=" + p.Value);

		foreach (Inventory item in InventoryList)
		{
			lines.Add(InventoryTag + item.ID + "]");
			foreach (var p in item.properties)
				lines.Add(p.Key + "=" + p.Value);
		}

		// Creates the data folder if it is missing, so the first save can be written.
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllLines(FilePath(name), lines);
	}

	public void Load(string name)
	{
		properties.Clear();
		InventoryList = new List<Inventory>();

		PropertyBag bag = this;
		foreach (string line in File.ReadAllLines(FilePath(name)))
		{
			if (line.StartsWith(InventoryTag))
			{
				// The id is the text between the tag and the closing bracket: "[Inventory 7]" has
				// 13 characters and the tag 11, so Substring(11, 1) gives "7".
				Inventory item = new Inventory { ID = int.Parse(line.Substring(InventoryTag.Length, line.Length - InventoryTag.Length - 1)) };
				InventoryList.Add(item);
				bag = item;
			}
			else
			{
				// Splits at the first '=', so a value may itself contain '='.
				int i = line.IndexOf('=');
				bag.AddProperty(line.Substring(0, i), line.Substring(i + 1));
			}
		}
	}
}
