/*
 * Holds the main menu screen objects behind a static self that Awake sets. Play opens hero
 * selection. ChooseHero then does these steps in order: it records the leader id, adds the
 * matching unit from AllUnits to the team, hides the selection, updates the profile and starts the
 * main menu. LoadLevelDelay is a coroutine that loads a scene after a half-second wait.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the main menu pages and the one-step page history that menScript_switchMenu keeps.
/// </summary>
public class ms_PageController : MonoBehaviour
{
    public static ms_PageController self;

    [System.Serializable]
    public class UIPage
    {
        public string pageName;
        public GameObject pageObject;
    }

    [System.Serializable]
    public class LocalPage
    {
        public GameObject previousLocalPage, currentLocalPage;
    }

    public List<UIPage> UIPages = new List<UIPage>();
    public LocalPage currentPage = new LocalPage();

    public GameObject[] MenuScreens;
    public GameObject HomeScreen_Main;
    public GameObject menuPage_selectAlly;
    public GameObject menuPage_FUSE;
    public GameObject unitNameScreen;
    public UnitScreen unitScreen;
    public GameObject connectingScreen;
    public GameObject heroSelection;
    public GameObject[] menuBars;

    void Awake()
    {
        self = this;
    }

    public void HideConnectingScreen()
    {
        connectingScreen.SetActive(false);
    }

    public void TitleOption_Play()
    {
        heroSelection.SetActive(true);
    }

    public void ChooseHero(int unitID)
    {
        DatabaseManager.ChosenLeader = unitID;
        // Find gives null when no unit in AllUnits has this id.
        UnitManager.Instance.AddNewUnitToTeam(UnitManager.Instance.AllUnits.Find(unit => unit.unitID == unitID));
        heroSelection.SetActive(false);
        DatabaseManager.self.UpdateUserProfile();
        menScript_mainMenu.self.init();
    }

    public void ShowMenus(bool show)
    {
        foreach (var bar in menuBars)
            bar.SetActive(show);
    }

    /// <summary>
    /// HideMenus(true) does the same as ShowMenus(false).
    /// </summary>
    public void HideMenus(bool hide)
    {
        foreach (var bar in menuBars)
            bar.SetActive(!hide);
    }

    public IEnumerator LoadLevelDelay(string scene)
    {
        // This only waits when run through StartCoroutine; calling the method alone just builds
        // the enumerator.
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(scene);
    }
}
