/*
 * Drives the main menu. It holds the singleton other menus use, plays menu sounds and music, keeps
 * the coin and diamond labels current every frame, and moves between the chapter, mission, ally
 * and shop pages. Choosing a mission loads that mission's battle row from a CSV, builds the list
 * of possible enemies and asks LoadAssetBundles for their sprites; when that search ends the ally
 * page opens. Picking an ally calls StartMission, which spends stamina and loads GameScene. The
 * diamond shop can receive a UnityEvent, which OnCloseBuyGems fires once when the shop closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.Events;

public class menScript_mainMenu : MonoBehaviour 
{
    /// <summary>
    /// Static, so once init succeeds every later call returns early, even on another instance.
    /// </summary>
    public static bool initialized = false;
    public static menScript_mainMenu self;
    public UnitManager UNITmanager;

    public GameObject uiObj_ChapterSelect;
    public GameObject characterScreen;
    public ms_PageController PAGEmanager;

    public Text uiLabel_currentChapter;

    public Image uiPortrait_Leader;

    public GameObject uiObj_select_chapter;
    public GameObject uiObj_select_mission;

    public Text uiObj_Coins;
    public Text uiObj_Diamonds;
    public Text UIL_PlayerName;

    public GameObject uiPopup_Diamonds;
    public GameObject uiObj_select_mainmenu;

    public menScript_Popup uiPopup_Confirm;

    public AudioSource _audioSource;
    public AudioClip[] _sfxMenuClips;
    float aspect_factor = 1.55f;

    /// <summary>
    /// Set by the event overload of OnInsufficientDiamonds; OnCloseBuyGems invokes it once and then
    /// clears it.
    /// </summary>
    UnityEvent m_onPurchaseDiamond;

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        GlobalVals.currentGameState = GameState.MainMenu;
    }

    void Start()
    {
        ResumeMusic();
    }

    /// <summary>
    /// t indexes _sfxMenuClips; every call in this class passes 0.
    /// </summary>
    public void PlayAudio(int t)
    {
        _audioSource.PlayOneShot(_sfxMenuClips[t]);
    }

    public void init()
    {
        Debug.Log("Calling Init");

        if (initialized)
        {
            Debug.Log("The mainMenu Script is already initiliazed");
            return;
        }

        uiScript_LoadScreen.self.Hide();

        // Without an assigned hero, the title screen's play option runs instead and initialized
        // stays false, so init can run again later.
        if (DatabaseManager.HeroAssigned)
        {
            if (!ConversationManager.TutorialCompleted)
                ConversationManager.Instance.Initializetutorial();

            uiObj_ChapterSelect.SetActive(true);
            GlobalVals.currentMenu = uiObj_select_chapter;

            CloseHeroSelection();
            initialized = true;
        }
        else
            ms_PageController.self.TitleOption_Play();
    }

    public void ShareViaFB(ms_vu_PopUp profile)
    {
    }

    public void UpdateLeader()
    {
        // Uses the first entry of UnitManager.units_Current as the leader, so that list must not
        // be empty.
        uiPortrait_Leader.sprite = UnitManager.units_Current[0].GetMenuIcon();
		uiPortrait_Leader.transform.parent.gameObject.SetActive(true);
    }

    public IEnumerator RefreshViewUnit()
    {
        // Waits one frame before switching to the Characters page.
        yield return null;

        menScript_switchMenu switcher = this.GetComponent<menScript_switchMenu>();

        switcher.menuToEnable = ms_PageController.self.UIPages.Find(page => page.pageName == "Characters").pageObject;

        switcher.Switch();
    }

    #region menu navigations
    public void GotoMainMenu()
    {
		GoogleAnalyticsV4.instance.LogScreen("Chapter Screen");
        ms_PageController.self.HomeScreen_Main.SetActive(true);
		ms_PageController.self.ShowMenus(true);
        ResumeMusic();
    }

    public void ResumeMusic()
    {
        GetComponent<AudioSource>().Play();
    }

    public void StopMusic()
    {
        GetComponent<AudioSource>().Stop();
    }
    #endregion

    void Update()
	{
        // Refreshed every frame, so the labels follow any change to the global counts, such as ad
        // rewards.
        uiObj_Coins.text = GlobalVals.CoinsFound.ToString();
        uiObj_Diamonds.text = GlobalVals.Diamonds.ToString();
    }

    #region start game
    public void StartGame()
    {
        StopMusic();
        PAGEmanager.HomeScreen_Main.SetActive(false);
        self.PAGEmanager.menuPage_selectAlly.SetActive(false);
        ms_PageController.self.StartCoroutine(ms_PageController.self.LoadLevelDelay("GameScene"));
    }
    #endregion

    public void CloseHeroSelection()
    {
        GotoMainMenu();
    }

    #region chapter, mission selection
    public void SetChapter(int C)
    {
		self.PlayAudio(0);
        GlobalVals.game_current_chapter = C;
        GlobalVals.currentMenu = uiObj_select_mission;
        uiObj_ChapterSelect.SetActive(false);
        uiObj_select_mission.SetActive(true);
        // Opening a chapter always starts its mission list at 0.
        uiObj_select_mission.GetComponent<ms_Missions>().init(0);    
    }

    public void SetMission(int M, battleData battleData)
    {
        self.PlayAudio(0);
        // Stored for StartMission's stamina check; ConfirmStartMission separately reloads the row
        // for the mission index.
        ms_BattleData.CurrentBattleData = battleData;
        GlobalVals.game_current_mission = M;

        StartCoroutine(ConfirmStartMission());
    }

	IEnumerator ConfirmStartMission()
	{
        var battleToLoad = string.Empty;

        // The mission type picks the CSV, and an unfinished tutorial overrides it with the
        // tutorial file; a type that is neither MAIN nor SIDE leaves the name empty.
        if (GlobalVals.currentMissionType == Enums.MissionType.MAIN)
            battleToLoad = "battleFormat_MainMissions";
        else if (GlobalVals.currentMissionType == Enums.MissionType.SIDE)
            battleToLoad = "battleFormat_SideMissions";

        if (!ConversationManager.TutorialCompleted)
            battleToLoad = "TutorialFormat_Missions";

        CSVMap map = new CSVMap(typeof(battleData));
        ArrayList Battles = map.loadCsvFromFile(battleToLoad);
        // Drops the last parsed row before indexing.
        Battles.RemoveAt(Battles.Count - 1);

        battleData curBattleData = null;

        // Takes the row at the zero-based mission index; e.g. mission 2 takes the third row.
        int i = 0;
        foreach (battleData l in Battles)
        {
            if (i == GlobalVals.game_current_mission)
            {
                curBattleData = l;
                break;
            }
            i++;
        }

        gemType[] StrongWeak = new gemType[2];

        List<string> listOfNames = new List<string>();

        StrongWeak[0] = (gemType)System.Enum.Parse(typeof(gemType), curBattleData.TypeStrongWeak[0]);//weak element to get easy to defeat monster
        StrongWeak[1] = (gemType)System.Enum.Parse(typeof(gemType), curBattleData.TypeStrongWeak[1]);//strong element to get challenging monster

        listOfNames.Add(curBattleData.Background);

        // The boss is the unit whose unitID equals the first bossID entry, and its avatar is
        // queued for loading together with the background.
        var unitAdd = UnitManager.Instance.AllUnits.Find(unit => unit.unitID == int.Parse(curBattleData.bossID[0]));

        listOfNames.Add(unitAdd.avatar_name);

        UnitManager.Instance.PotentialEnemies.Clear();

        // A unit becomes a potential enemy when its type is one of the two mission types and the
        // mission's level range lies inside the unit's encounter range; e.g. mission range 5-8
        // admits a unit with range 3-10 but not one with range 6-10.
        foreach (monsterUnit unit in UnitManager.Instance.AllUnits)
        {
            if (unit.Type == StrongWeak[0] || unit.Type == StrongWeak[1])
            {
                if(GlobalVals.stringArrToIntArr(curBattleData.levelRange)[0]>= unit.encounterLevel[0] 
                    && GlobalVals.stringArrToIntArr(curBattleData.levelRange)[1] <= unit.encounterLevel[1])
                    UnitManager.Instance.PotentialEnemies.Add(unit);
            }
        }

        foreach (monsterUnit unit in UnitManager.Instance.PotentialEnemies)
        {
            listOfNames.Add(unit.avatar_name);
            listOfNames.Add(unit.portrait_name);
        }
           
        LoadAssetBundles.Instance.CheckAssets(listOfNames.ToArray());

        // Set to 1 before the wait, so the ally page opens unless CloseConfirm records another
        // choice while the asset search runs.
        GlobalVals.ConfirmationChoice = 1;

        //wait for asset bundle if there is.
        while (LoadAssetBundles.Instance.isSearchingSprites)
        {
            yield return null;
        }

        if (GlobalVals.ConfirmationChoice == 1)
        {
            self.PAGEmanager.menuPage_selectAlly.SetActive(true);
        }

	}
	#endregion

    #region Allies
    //called from selectAlly script.
    public void StartMission()
    {
		self.PlayAudio(0);

        ms_PageController.self.HideMenus(true);
		self.PAGEmanager.menuPage_selectAlly.SetActive(false);

		// Stamina is spent and the profile saved only when enough remains; otherwise the menus
		// come back and the stamina popup shows.
		if (ms_StaminaTracker.CurrentStamina >= ms_BattleData.CurrentBattleData.StaminaCost)
		{
			ms_StaminaTracker.Instance.DeductStamina(ms_BattleData.CurrentBattleData.StaminaCost);
			DatabaseManager.self.UpdateUserProfile();
			ms_PageController.self.HomeScreen_Main.SetActive(false);
			StopMusic();
			GoogleAnalyticsV4.instance.LogScreen("Started Chapter" + ms_Missions.CurrentChapter + " Mission" + ms_Missions.CurrentMission );
			ms_PageController.self.StartCoroutine(ms_PageController.self.LoadLevelDelay("GameScene"));
		}
		else
		{
			ms_PageController.self.ShowMenus(true);
			ms_StaminaTracker.ShowPopup();
		}
    }
    #endregion

    #region shop system
    public void OnInsufficientDiamonds()
    {
        // Uses the attached switcher to hide the summon page and open the gem purchase page.
        var switcher = this.GetComponent<menScript_switchMenu>();

        switcher.menuToDisable = ms_PageController.self.UIPages.Find(page => page.pageName == "SummonMonsters").pageObject;

        switcher.menuToEnable = ms_PageController.self.UIPages.Find(page => page.pageName == "BuyGems").pageObject;

        switcher.Switch();
    }

    /// <summary>
    /// Rather than switching pages, this overload shows the diamond popup over the main menu and
    /// keeps the callback for when the shop closes.
    /// </summary>
    public void OnInsufficientDiamonds(UnityEvent onPurchaseDiamond)
    {
        m_onPurchaseDiamond = onPurchaseDiamond;
        uiObj_select_mainmenu.SetActive(true);
        uiPopup_Diamonds.SetActive(true);
    }

    public void OnCloseBuyGems(menScript_switchMenu menuGem)
    {
        // With a pending callback, the popup and menu close and the callback runs once; without
        // one, the gem menu steps back through its switcher's history.
        if (m_onPurchaseDiamond != null)
        {
            uiPopup_Diamonds.SetActive(false);
            uiObj_select_mainmenu.SetActive(false);
            m_onPurchaseDiamond.Invoke();
            m_onPurchaseDiamond = null;
        }
        else
            menuGem.SwitchBack();
    }
    #endregion

    public void ClosePopup(GameObject popup)
    {
        self.PlayAudio(0);
        popup.SetActive(false);
    }

    public void CloseConfirm(int choice)
    {
        self.PlayAudio(0);
        // Records the choice for the coroutines that poll GlobalVals.ConfirmationChoice, such as
        // the mission confirmation and the ad notification prompt, then hides the dialog.
        GlobalVals.ConfirmationChoice = choice;
        uiPopup_Confirm.gameObject.SetActive(false);
    }
}
