/*
 * Runtime record of one master, built from CSV columns. The constructor turns text into typed
 * values: sex from the first letter, type through Enum.Parse, and skill by name from
 * MastersManager's skill list. The type icon is loaded at once; the menu and game icons are
 * fetched from LoadAssetBundles the first time they are read, then cached. Building one needs
 * LoadAssetBundles.Instance and MastersManager.Instance to exist.
 */
using UnityEngine;

[System.Serializable]
public class Master
{
 
	// Declare vars to be loaded from CSV file
	[SerializeField] public int iD;
	[SerializeField] public int level;
	[SerializeField] public int maxLevel;
	[SerializeField] public int priceCoins;
	[SerializeField] public int priceDiamonds;
	[SerializeField] public int atk_bonus;
	[SerializeField] public int hit_bonus;
	[SerializeField] public int currentXP;
	public bool wasBought;
	[SerializeField] private Sprite gameIcon;
	[SerializeField] private Sprite menuIcon;
	[SerializeField] public Sprite typeIcon;
	[SerializeField] public string name;
	[SerializeField] public string gameIconName;
	[SerializeField] public string menuIconName;
	[SerializeField] public string skill;
	[SerializeField] public string sex;
	[SerializeField] public string type;
	[SerializeField] public Enums.MasterSex masterSex;
	[SerializeField] public Enums.MasterType masterType;
	[SerializeField] public Skill MSkill;










	//=============================================================
	
	public Master() {}

	public Master(
		int id, string menuIconName, string gameIconName, 
		string name, string sex, string type, 
		int level, int maxLevel, string skill,
		int priceCoins, int priceDiamonds, 
		int atk_bonus, int hit_bonus,
		bool wasBought )
	{
		this.iD = id;
		this.gameIconName = gameIconName;
		this.menuIconName = menuIconName;

		this.menuIcon = null;
		this.gameIcon = null;
		this.typeIcon = LoadAssetBundles.Instance.GetIconFromBundles( type );

		this.name = name;

		// Only the first letter counts: "Female" or "f" gives FEMALE, any other letter gives MALE;
		// an empty string throws on sex[0].
		this.masterSex = 
			(sex[0].ToString().ToLower()=="f")? 
			Enums.MasterSex.FEMALE : Enums.MasterSex.MALE;

		this.masterType = (Enums.MasterType) System.Enum.Parse(
			typeof(Enums.MasterType), type.ToUpper() );


		this.level = level;
		this.maxLevel = maxLevel;

		// MSkill stays null when no skill has this name.
		this.MSkill = MastersManager.Instance.AllMasterSkills.Find(x=>x.skill_name==skill);

		this.priceCoins = priceCoins;
		this.priceDiamonds = priceDiamonds;

		this.atk_bonus = atk_bonus;
		this.hit_bonus = hit_bonus;
		this.wasBought = wasBought;
	}

	/* ================ GETTERS & SETTERS ================ */
	public Sprite GameIcon
	{
		get{
			// A null result is not cached, so the next read tries the bundle again.
			if( gameIcon == null )
			{
				gameIcon = LoadAssetBundles.Instance.GetIconFromBundles( gameIconName );
			}

			return gameIcon;
		}
	}
	public Sprite MenuIcon
	{
		get{
			if( menuIcon == null )
			{
				menuIcon = LoadAssetBundles.Instance.GetIconFromBundles( menuIconName );
			}

			return menuIcon;
		}
	}
	/* ==================================================== */
}
