/*
 * Holds the player's profile and moves it between the game's static state and the save file. One
 * frame after Start, OnLogin plays menu audio and OnUserLogin builds a fresh User. If there is no
 * save file or no chosen hero, FirstLogin writes defaults. If the save's team is missing or has no
 * units, CorruptedLogin does the same and re-adds the hero. Otherwise NormalLogin copies saved
 * values into GlobalVals, UnitManager and MastersManager. OnLoginCompleted then waits for units,
 * marks the user authenticated and opens the main menu; UpdateUserProfile later copies state back
 * and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;


public class DatabaseManager : MonoBehaviour 
{

	/// <summary>
	/// isSaveFileExists, Load and Save all use this one name, so changing it makes any earlier save
	/// unfindable and the next login runs FirstLogin.
	/// </summary>
	public const string m_saveFileName = "DATA_SAVE_";

	/// <summary>
	/// Set in Awake so other components, such as the master shop, can call UpdateUserProfile
	/// without a reference.
	/// </summary>
	public static DatabaseManager self = null;



	/// <summary>
	/// Replaced by a new User at every OnUserLogin, so it is null until the first login runs.
	/// </summary>
	public static User currentUser;
	private static bool m_userAuthenticated = false;

	private void Awake()
	{
		DatabaseManager.self = this;
	}

	/// <summary>
	/// The yield resumes on the next frame, after Start has run on every object already in the
	/// scene; NormalLogin relies on MastersManager.Start having filled the earned masters list.
	/// </summary>
	IEnumerator Start()
	{
		yield return null;

		OnLogin();
	}

	/// <summary>
	/// Kept in PlayerPrefs rather than in the save file; 0 means no hero is chosen, which is what
	/// HeroAssigned tests.
	/// </summary>
	public static int ChosenLeader
	{
		get{ return PlayerPrefs.GetInt("ChosenLeader",0); }
		set{ PlayerPrefs.SetInt("ChosenLeader", value); }
	}

	public static bool UserAuthenticated
	{
		get{ return DatabaseManager.m_userAuthenticated; }
	}

	public static bool HeroAssigned
	{
		get{ return DatabaseManager.ChosenLeader != 0; }
	}


	/// <summary>
	/// Needs a finished login and a set MastersManager.currentMaster. Earned master ids are joined
	/// with a trailing bar, e.g. {3, 7} gives "3|7|"; NormalLogin drops the empty last piece that
	/// this trailing bar produces.
	/// </summary>
	public void UpdateUserProfile()
	{
		////////////////////////////////////////////////////
		//player data
		DatabaseManager.currentUser.AddProperty( "Leader", MastersManager.Instance.currentMaster.iD );

		string masters = string.Empty;
		foreach (var item in MastersManager.SaveData_EarnedMasters)
		{
			masters += item + "|";
		}
		DatabaseManager.currentUser.AddProperty( "SaveData_EarnedMasters", masters );


		DatabaseManager.currentUser.AddProperty( "UnitCapacity", GlobalVals.UnitCapacity );
		DatabaseManager.currentUser.AddProperty( "ExpEarned", GlobalVals.ExpEarned );
		DatabaseManager.currentUser.AddProperty( "Diamonds", GlobalVals.Diamonds );
		DatabaseManager.currentUser.AddProperty( "Coins", GlobalVals.CoinsFound );
		DatabaseManager.currentUser.AddProperty( "Level", GlobalVals.Level );

		DatabaseManager.currentUser.AddProperty( "StamFills", GlobalVals.StaminaRefills );


		DatabaseManager.currentUser.AddProperty( "MaxInventorySize", UnitManager.MaxInventorySize );


		////////////////////////////////////////////////////
		//main character
		if (UnitManager.units_Current.Length > 0 && UnitManager.units_Current[0]!=null)
		{
			DatabaseManager.currentUser.AddProperty( "FirstTeamMonster", UnitManager.units_Current[0].unitID );
		}


		////////////////////////////////////////////////////
		//battle data
		//set/update chapters unlocked
		if ( ms_BattleData.Instance.chaptersUnlockedNetwork != string.Empty )
		{
			DatabaseManager.currentUser.AddProperty("chaptersUnlockedNetwork", ms_BattleData.Instance.chaptersUnlockedNetwork );
		}

		//set/update missions completed progress
		if ( ms_BattleData.Instance.missionsProgressCompletedNetwork != string.Empty )
		{
			DatabaseManager.currentUser.AddProperty("missionsProgressCompletedNetwork", ms_BattleData.Instance.missionsProgressCompletedNetwork);
		}

		//set/update missions available progress
		if ( ms_BattleData.Instance.missionsProgressAvailableNetwork != string.Empty )
		{
			DatabaseManager.currentUser.AddProperty("missionsProgressAvailableNetwork", ms_BattleData.Instance.missionsProgressAvailableNetwork);
		}



		////////////////////////////////////////////////////
		//inventory units stuff
		List<Inventory> inventoryList = DatabaseManager.currentUser.InventoryList;
		// Each inventory entry is matched to the owned unit with the same inventoryID; an entry
		// with no match keeps its earlier properties.
		foreach (Inventory inventoryUnit in inventoryList)
		{
			monsterUnit pToEdit = UnitManager.unitData_OwnedUnits.Find( 
				unit => unit.inventoryID == inventoryUnit.ID
			);

			if (pToEdit != null)
			{
				inventoryUnit.AddProperty("Cost", pToEdit.Cost);
				inventoryUnit.AddProperty("atk_points", pToEdit.atk_points);
				inventoryUnit.AddProperty("hit_points", pToEdit.hit_points);
				inventoryUnit.AddProperty("Level", pToEdit.Level);
				inventoryUnit.AddProperty("Experience", pToEdit.Experience);
			}
		}    

		// Saving comes last so every property set above is written.
		this.UpdateUserStats();
	}

	public void UpdateUserStats()
	{
		DatabaseManager.currentUser.Save( m_saveFileName );
	}

	public void OnLogin()
	{
		menScript_mainMenu.self.PlayAudio(0);
		this.OnUserLogin();
	}

	/// <summary>
	/// ChosenLeader goes back to 0, so HeroAssigned stays false until a hero is picked. The team
	/// string stands for five empty slots, the same value OnUserLogin later reads as a save with no
	/// team.
	/// </summary>
	private void FirstLogin()
	{
		DatabaseManager.ChosenLeader = 0;
		DatabaseManager.currentUser.AddProperty("SaveData_CurrentTeam", "-1|-1|-1|-1|-1|");
		// The reward date is tomorrow as a local long date string. NextDiamondDateTime uses the
		// "o" round-trip format of the server time.
		DatabaseManager.currentUser.AddProperty("RewardDate", DateTime.Now.AddDays(1).ToLongDateString() );

		DatabaseManager.currentUser.AddProperty("DaysLogged", 1);

		DatabaseManager.currentUser.AddProperty("LastStaminaUpdateTime", ServerCommunication.CurrentDateTime.ToLongTimeString());

		DatabaseManager.currentUser.AddProperty("NextDiamondDateTime", ServerCommunication.CurrentDateTime.ToString("o"));

		DatabaseManager.currentUser.AddProperty("ExpEarned", 0);
		DatabaseManager.currentUser.AddProperty("Diamonds", 0);
		DatabaseManager.currentUser.AddProperty("Level", 1);
		DatabaseManager.currentUser.AddProperty("Coins", 0);
		DatabaseManager.currentUser.AddProperty("StamFills", 0 );
		DatabaseManager.currentUser.AddProperty("UnitCapacity", 15 );

		DatabaseManager.currentUser.AddProperty("MaxInventorySize", UnitManager.MaxInventorySize );

		DatabaseManager.currentUser.AddProperty("FirstTeamMonster", -1 );

		string masters = string.Empty;
		foreach (var item in MastersManager.SaveData_EarnedMasters)
		{
			masters += item + "|";
		}
		DatabaseManager.currentUser.AddProperty( "SaveData_EarnedMasters", masters );

		ms_BattleData.SetupFirstMissions();
	}

	/// <summary>
	/// Values are read with out parameters straight into the static fields. The leader lookup needs
	/// a master with that iD, 0 when the key is absent, to exist in MastersDataBase, because its
	/// icon is read right after.
	/// </summary>
	private void NormalLogin()
	{
		DatabaseManager.currentUser.GetProperty("ExpEarned",out GlobalVals.ExpEarned);
		DatabaseManager.currentUser.GetProperty("Diamonds",out GlobalVals.Diamonds);
		DatabaseManager.currentUser.GetProperty("Level",out GlobalVals.Level);
		DatabaseManager.currentUser.GetProperty("Coins",out GlobalVals.CoinsFound);
		DatabaseManager.currentUser.GetProperty("StamFills", out GlobalVals.StaminaRefills);
		DatabaseManager.currentUser.GetProperty("UnitCapacity", out GlobalVals.UnitCapacity);

		DatabaseManager.currentUser.GetProperty("MaxInventorySize", out UnitManager.MaxInventorySize );

		int leader = 0;
		if ( !DatabaseManager.currentUser.ContainsProperty("Leader"))
		{
			DatabaseManager.currentUser.AddProperty("Leader", 0);
		}
		else 
		{
			DatabaseManager.currentUser.GetProperty("Leader",out leader);
		}

		MastersManager.Instance.currentMaster = MastersManager.Instance.MastersDataBase.Find(
			x => x.iD == leader 
		);

		MastersManager.Instance.currentMasterImageLogo.sprite = 
		MastersManager.Instance.currentMaster.MenuIcon;


		string masters = string.Empty;
		DatabaseManager.currentUser.GetProperty("SaveData_EarnedMasters",out masters);

		// Splits on the bar character, e.g. "3|7|" gives "3", "7", "" and RemoveAt drops the last
		// "". An empty string gives one "" piece, which leaves an empty list.
		List<string> tmp = masters.Split( new char[]{"|"[0]} ).ToList();
		tmp.RemoveAt( tmp.Count - 1 );

		foreach ( string item in tmp )
		{
			// int.Parse throws on any piece that is not a number. Free masters are already in the
			// list from MastersManager.Start, so only absent ids are added.
			if ( !MastersManager.SaveData_EarnedMasters.Contains( int.Parse(item) ) )
				MastersManager.SaveData_EarnedMasters.Add( int.Parse(item) );
		}

		// The tutorial flag chooses between advancing the saved campaign and starting the first
		// missions again.
		if ( ConversationManager.TutorialCompleted )
		{
			ms_BattleData.UpdateCampaign();
		}
		else 
		{
			ms_BattleData.SetupFirstMissions();
		}
	}

	/// <summary>
	/// Rebuilds the default profile, then puts the chosen hero alone into the team.
	/// </summary>
	private void CorruptedLogin()
	{
		// FirstLogin clears ChosenLeader, which AddHero reads.
		int hero = DatabaseManager.ChosenLeader;
		this.FirstLogin();
		DatabaseManager.ChosenLeader = hero;
		this.AddHero();
	}



	/// <summary>
	/// Only the normal path loads the inventory in OnLoginCompleted; the first-login and no-team
	/// paths pass false.
	/// </summary>
	private void OnUserLogin()
	{		
		DatabaseManager.currentUser = new User();

		if ( !DatabaseManager.currentUser.isSaveFileExists( m_saveFileName ) || !DatabaseManager.HeroAssigned )
		{
			FirstLogin();
			
			StartCoroutine( OnLoginCompleted(false) );
		}
		else
		{
			DatabaseManager.currentUser.Load( m_saveFileName );

			// The ContainsProperty test below handles a missing key on its own, whatever
			// GetProperty leaves in save_team.
			string save_team = "-1|-1|-1|-1|-1|";
			DatabaseManager.currentUser.GetProperty("SaveData_CurrentTeam", out save_team );

			if ( !DatabaseManager.currentUser.ContainsProperty("SaveData_CurrentTeam") ||  save_team == "-1|-1|-1|-1|-1|" )
			{
				CorruptedLogin();

				StartCoroutine( OnLoginCompleted(false) );
			}
			else
			{
				NormalLogin();

				StartCoroutine( OnLoginCompleted() );
			}
		}
	}

	/// <summary>
	/// Finds the unit whose unitID is the chosen leader, with 1 if the PlayerPrefs key is absent.
	/// It then empties every team slot from index 1 up, leaving slot 0, before adding the hero.
	/// </summary>
	private void AddHero()
	{
		monsterUnit hero = UnitManager.Instance.AllUnits.Find( item => item.unitID == PlayerPrefs.GetInt("ChosenLeader",1) );

		for ( int i = 1; i < UnitManager.SaveData_CurrentTeam.Length; i++ )
		{
			if (i != 0)
			{
				UnitManager.SaveData_CurrentTeam[i] = -1;
				UnitManager.units_Current[i] = null;
			}
		}

		UnitManager.Instance.AddNewUnitToTeam(hero);
	}
		
	/// <summary>
	/// Polls each frame until UnitManager reports its units loaded. It collects icon names for the
	/// current master and for each inventory unit, plus up to two evolution steps. It then waits
	/// while LoadAssetBundles searches, so the master logo is set again once the sprites are
	/// available.
	/// </summary>
	IEnumerator OnLoginCompleted( bool loadInventory = true )
	{
		while ( !UnitManager.Instance.m_unitsLoaded )
		{
			yield return null;
		}

		// Set before the inventory load, so it is already true while the sprites are still
		// loading.
		DatabaseManager.m_userAuthenticated = true;

		if ( loadInventory )
		{
			UnitManager.Instance.LoadInventory(0);

			if ( ConversationManager.TutorialCompleted )
			{
				//load master sprite
				List<string> listOfNames = new List<string>();

				listOfNames.Add(MastersManager.Instance.currentMaster.menuIconName);

				for( int i = 0; i < UnitManager.inventoryUnits.Count; i++ )
				{
					listOfNames.Add(UnitManager.inventoryUnits[i].avatar_name);
					listOfNames.Add(UnitManager.inventoryUnits[i].portrait_name);

					monsterUnit evolveUnit = UnitManager.Instance.AllUnits.Find( unit => unit.unitID == UnitManager.inventoryUnits[i].evolveID );

					if ( evolveUnit != null )
					{
						listOfNames.Add(evolveUnit.portrait_name);
						listOfNames.Add(evolveUnit.avatar_name);

						monsterUnit evolveevolveUnit = UnitManager.Instance.AllUnits.Find( unit => unit.unitID == evolveUnit.evolveID );

						if ( evolveevolveUnit != null )
						{
							listOfNames.Add(evolveevolveUnit.portrait_name);
							listOfNames.Add(evolveevolveUnit.avatar_name);
						}
					}

				}
				
				LoadAssetBundles.Instance.CheckAssets( listOfNames.ToArray() );

				while( LoadAssetBundles.Instance.isSearchingSprites )
				{
					yield return null;
				}

				//set master portrait
				MastersManager.Instance.currentMasterImageLogo.sprite = MastersManager.Instance.currentMaster.MenuIcon;
			}

		}

		// Reached on every login path, after all the waits above.
		menScript_mainMenu.self.init();
	}
}
