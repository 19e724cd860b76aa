using UnityEngine;

/// <summary>
/// Tutorial state. The step flags are set by the menus as the player goes through the tutorial.
/// </summary>
public class ConversationManager : MonoBehaviour
{
	public static ConversationManager Instance;

	public static bool lockSwitchBySelectMissionTwo;
	public static bool teamManage;
	public static bool teamChooseMonster;
	public static bool SelectingIngredient;
	public static bool menuFuse;
	public static bool ShowHP;

	public GameObject conversationPanel;

	public static bool TutorialCompleted
	{
		get { return GlobalVals.IntToBool(PlayerPrefs.GetInt("TutorialCompleted", 0)); }
		set { PlayerPrefs.SetInt("TutorialCompleted", GlobalVals.BoolToInt(value)); }
	}

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Puts the tutorial at its first step.
	/// </summary>
	public void Initializetutorial()
	{
		lockSwitchBySelectMissionTwo = false;
		teamManage = false;
		teamChooseMonster = false;
		SelectingIngredient = false;
		menuFuse = false;
		ShowHP = false;

		conversationPanel.SetActive(true);
	}
}
