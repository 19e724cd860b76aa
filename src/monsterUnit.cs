using UnityEngine;

/// <summary>
/// One monster. Rows of the units table fill the template fields; an owned copy also has an
/// inventoryID and its own stats.
/// </summary>
public class monsterUnit
{
	public int unitID;
	public int inventoryID;
	public string Name;
	public string avatar_name;
	public string portrait_name;
	public gemType Type;
	public int[] encounterLevel;    //!< min;max
	public int evolveID;
	public int Cost;
	public int atk_points;
	public int hit_points;
	public int Level;
	public int Experience;

	public Sprite GetMenuIcon()
	{
		return LoadAssetBundles.Instance.GetIconFromBundles(avatar_name);
	}

	public monsterUnit Copy()
	{
		return (monsterUnit)MemberwiseClone();
	}
}
