using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the unit table, the player's owned units and the five-slot team, and keeps the owned
/// units and team in DatabaseManager.currentUser.
/// </summary>
public class UnitManager : MonoBehaviour
{
	public static UnitManager Instance;

	public static int MaxInventorySize = 50;
	public static monsterUnit[] units_Current = new monsterUnit[5];
	public static int[] SaveData_CurrentTeam = { -1, -1, -1, -1, -1 };
	public static List<monsterUnit> unitData_OwnedUnits = new List<monsterUnit>();
	public static List<monsterUnit> inventoryUnits = new List<monsterUnit>();

	public List<monsterUnit> AllUnits = new List<monsterUnit>();
	public List<monsterUnit> PotentialEnemies = new List<monsterUnit>();
	public bool m_unitsLoaded;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ArrayList list = new CSVMap(typeof(monsterUnit)).loadCsvFromFile("units");
		list.RemoveAt(list.Count - 1);

		foreach (monsterUnit unit in list)
			AllUnits.Add(unit);

		m_unitsLoaded = true;
	}

	/// <summary>
	/// Gives the player a copy of the unit, saved as a new inventory entry and put in the first
	/// empty team slot. With a full team it is only owned.
	/// </summary>
	public void AddNewUnitToTeam(monsterUnit unit)
	{
		monsterUnit owned = unit.Copy();
		owned.inventoryID = GlobalVals.GetUniqueID();

		Inventory entry = new Inventory { ID = owned.inventoryID };
		entry.AddProperty("unitID", owned.unitID);
		entry.AddProperty("Cost", owned.Cost);
		entry.AddProperty("atk_points", owned.atk_points);
		entry.AddProperty("hit_points", owned.hit_points);
		entry.AddProperty("Level", owned.Level);
		entry.AddProperty("Experience", owned.Experience);
		DatabaseManager.currentUser.InventoryList.Add(entry);

		unitData_OwnedUnits.Add(owned);
		inventoryUnits.Add(owned);

		for (int i = 0; i < SaveData_CurrentTeam.Length; i++)
		{
			if (SaveData_CurrentTeam[i] == -1)
			{
				SaveData_CurrentTeam[i] = owned.inventoryID;
				units_Current[i] = owned;
				break;
			}
		}

		string team = string.Empty;
		foreach (int id in SaveData_CurrentTeam)
			team += id + "|";
		DatabaseManager.currentUser.AddProperty("SaveData_CurrentTeam", team);
	}

	/// <summary>
	/// Rebuilds the owned units and the team from the saved user. Each entry's "unitID" must name
	/// a unit of AllUnits.
	/// </summary>
	public void LoadInventory(int index)
	{
		unitData_OwnedUnits.Clear();
		inventoryUnits.Clear();

		foreach (Inventory entry in DatabaseManager.currentUser.InventoryList)
		{
			int unitID;
			entry.GetProperty("unitID", out unitID);

			monsterUnit owned = AllUnits.Find(unit => unit.unitID == unitID).Copy();
			owned.inventoryID = entry.ID;
			entry.GetProperty("Cost", out owned.Cost);
			entry.GetProperty("atk_points", out owned.atk_points);
			entry.GetProperty("hit_points", out owned.hit_points);
			entry.GetProperty("Level", out owned.Level);
			entry.GetProperty("Experience", out owned.Experience);

			unitData_OwnedUnits.Add(owned);
			inventoryUnits.Add(owned);
		}

		// "a|b|c|d|e|": one inventory id a slot, -1 for an empty one.
		string team;
		DatabaseManager.currentUser.GetProperty("SaveData_CurrentTeam", out team);
		string[] ids = team.Split('|');

		for (int i = 0; i < SaveData_CurrentTeam.Length; i++)
		{
			int id = int.Parse(ids[i]);
			SaveData_CurrentTeam[i] = id;
			units_Current[i] = unitData_OwnedUnits.Find(unit => unit.inventoryID == id);
		}
	}
}
