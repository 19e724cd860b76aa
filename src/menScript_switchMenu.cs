/*
 * Swaps the visible menu pages and keeps a one-step page history in ms_PageController's current
 * page. Switch hides pages, shows menuToEnable or the last current menu, records the previous and
 * current local pages, and updates GlobalVals.currentMenu. SwitchBack reads that history to
 * reverse the last step, and RemoveLast clears it.
 */
using UnityEngine;

public class menScript_switchMenu : MonoBehaviour 
{
	/// <summary>
	/// Static, so setting it to false blocks Switch on every instance; SwitchBack does not check
	/// it.
	/// </summary>
	public static bool CanSwitch = true;
    public bool disableCurrent = false, GoToLast = false;
    public GameObject menuToDisable, menuToEnable;

    void Start()
    {
    }

	public void Switch()
    {
        if (ConversationManager.lockSwitchBySelectMissionTwo || !CanSwitch)
            return;

		menScript_mainMenu.self.PlayAudio(0);

        // With no specific page to hide, every menu screen is hidden first.
        if (menuToDisable == null)
        {
            foreach (var m in ms_PageController.self.MenuScreens)
                if (m != null)
                    m.SetActive(false);
        }

        if (disableCurrent)
        {
			if (GlobalVals.currentMenu)
				GlobalVals.currentMenu.SetActive(false);
        }
        else if (menuToDisable)
        {
            menuToDisable.SetActive(false);
        }
		
		// GoToLast shows GlobalVals.currentMenu again in place of menuToEnable and leaves the page
		// history unchanged.
		if (GoToLast)
		{
			GlobalVals.currentMenu.SetActive(true);
		}
        else if (menuToEnable != null)
        {
            menuToEnable.SetActive(true);
            ms_PageController.self.currentPage.previousLocalPage = ms_PageController.self.currentPage.currentLocalPage;
            ms_PageController.self.currentPage.currentLocalPage = menuToEnable;

            // During the tutorial, opening the Characters or UnitName page raises the matching
            // tutorial flag.
            if (!ConversationManager.TutorialCompleted)
            {
                if (menuToEnable.name == "Characters")
                    ConversationManager.teamManage = true;
                else if (menuToEnable.name == "UnitName")
                {
                    ConversationManager.teamChooseMonster = true;
                }
            }
        }

        // This runs after enabling, so a page set as both menuToDisable and menuToEnable ends up
        // hidden.
        if (menuToDisable != null)
        {
            menuToDisable.SetActive(false);
        }

		// GoToLast showed the current menu again, so it stays; otherwise set even when menuToEnable
		// is null.
		if (!GoToLast)
			GlobalVals.currentMenu = menuToEnable;
    }

    public void SwitchBack()
    {
        if (ConversationManager.lockSwitchBySelectMissionTwo)
            return;

        ConversationManager.SelectingIngredient = false;

        menScript_mainMenu.self.PlayAudio(0);

        if (menuToDisable == null)
        {
            foreach (var m in ms_PageController.self.MenuScreens)
                if (m != null)
                    m.SetActive(false);
        }

        // Overwrites this component's configured targets with the recorded history, so later
        // Switch calls on it use these values.
        menuToEnable = ms_PageController.self.currentPage.previousLocalPage;
        menuToDisable = ms_PageController.self.currentPage.currentLocalPage;

        if (disableCurrent)
        {
            if (GlobalVals.currentMenu)
                GlobalVals.currentMenu.SetActive(false);
        }
        else if (menuToDisable)
        {
            menuToDisable.SetActive(false);
        }

        if (GoToLast)
        {
            GlobalVals.currentMenu.SetActive(true);
        }
        else if (menuToEnable != null)
        {
            menuToEnable.SetActive(true);

            ms_PageController.self.currentPage.previousLocalPage = ms_PageController.self.currentPage.currentLocalPage;
            ms_PageController.self.currentPage.currentLocalPage = menuToEnable;
        }

        if (menuToDisable != null)
        {
            menuToDisable.SetActive(false);
        }

        if (!GoToLast)
            GlobalVals.currentMenu = menuToEnable;
    }

    /// <summary>
    /// Clears the history and the page to hide, so the next SwitchBack has no previous page to show
    /// and the next Switch hides all menu screens first.
    /// </summary>
    public void RemoveLast()
    {
        ms_PageController.self.currentPage.previousLocalPage = null;
        menuToDisable = null;
    }
}
