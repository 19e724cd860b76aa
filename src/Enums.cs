/*
 * Collects the game's enums as nested types, used as Enums.X. MasterType is filled by Enum.Parse
 * on the upper-cased CSV type text, so its member names must match that text. MasterSex and
 * MasterType use a byte as backing type.
 */
using UnityEngine;


public class Enums
{
	public enum ImageQuality : int
	{ 
		ORIGINAL = 0,
		OPTIMIZATED_X1 = 1,//use this for drag
		OPTIMIZATED_X2 = 2 //use this for battle
	}

	public enum ImageType : int
	{ 
		BACKGROUND = 0,
		MASTER_FULL = 1,
		MASTER_AVATAR = 2,
		MONSTER_FULL = 3,
		MONSTER_AVATAR = 4,
		SKILL = 5
	}

	public enum LoadBundlesParts : int
	{ 
		FIRST = 0,
		NONE = 1 //just init at null
	}

	/// <summary>
	/// The Master constructor sets only FEMALE or MALE, never NONE.
	/// </summary>
	public enum MasterSex : byte
	{ 
		NONE = 0, 
		MALE = 1, 
		FEMALE = 2 
	}

	/// <summary>
	/// Built by name, e.g. "Water" is upper-cased to "WATER" and gives WATER; text with no matching
	/// name makes Enum.Parse throw.
	/// </summary>
	public enum MasterType : byte
	{ 		
		NONE = 0,
		FIRE = 1,
		WATER = 2,
		DARKNESS = 3,
		LIGHT = 4,
		EARTH = 5
	}

	public enum AllSkills : byte
	{ 		
		NONE = 0,
		W_AURA = 1,
		W_SHIELD = 2,
		D_AURA = 3,
		D_SHIELD = 4,
		E_AURA = 5,
		E_SHIELD = 6,
		F_AURA = 7,
		F_SHIELD = 8,
		L_AURA = 9,
		L_SHIELD = 10,
		HEALTHY = 11,
		BRAVE = 12,
		BROKER = 13,
		PSYCHIC = 14,
		COMBO = 15,
		LUCKY = 16,
		DEFENSIVE = 17,
		OFFENSIVE = 18,
		E_Break = 19,
		W_Break = 20,
		F_Break = 21,
		D_Break = 22,
		L_Break = 23,
		HW_Swap = 24,
		WH_Swap = 25,
		FH_Swap = 26,
		DH_Swap = 27,
		LH_Swap = 28,
		Wave = 29,
		Flame = 30,
		Shade = 31,
		Flare = 32,
		Mud = 33,
		Tsunami = 34,
		Magma = 35,
		Twilight = 36,
		Sunbeam = 37,
		Boulder = 38,
		Freeze = 39,
		Torch = 40,
		Shadow = 41,
		Spark = 42,
		Bloom = 43,
		Glacial = 44
	}

	public enum MissionType : byte
	{
		NONE = 0,
		MAIN = 1,
		SIDE = 2
	}



	public enum SelectMasterScreenType : byte
	{
		NONE = 0,
		SELECT_TYPE = 1,
		SELECT_CHARACTER = 2
	}

}
