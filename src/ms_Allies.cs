/*
 * Fills the ally selection page with five randomly chosen masters each time it is enabled, and
 * starts the mission once the player picks one. Candidates share the current master's level and
 * have an icon number no higher than the current master's.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ms_Allies : MonoBehaviour
{
    public static User CurrentAlly;
    public uiScript_Button_Ally[] PotentialAllies;

    bool _isUsersLoaded = false;

    public void SetAlly(uiScript_Button_Ally ally)
    {
		CurrentAlly = ally.user;
		menScript_mainMenu.self.StartMission();
    }

    private void OnEnable()
    {
        for (int i = 0; i < PotentialAllies.Length; i++)
            PotentialAllies[i].gameObject.SetActive(false);

        CurrentAlly = null;
        OnRandomUsersLoaded();
    }

	void OnRandomUsersLoaded()
    {
        if (!_isUsersLoaded)
        {
            _isUsersLoaded = true;

            int level = GlobalVals.Level - 2;
            if (level < 1)
                level = 1;

			int numberMaster = GetLevelIcon(MastersManager.Instance.currentMaster.gameIconName);

            for (int i = 0; i < 5; i++)
            {
				
				List<Master> filteredList = MastersManager.Instance.MastersDataBase.FindAll(x => x.level == MastersManager.Instance.currentMaster.level && numberMaster >= GetLevelIcon(x.gameIconName));
				// PotentialAllies must hold at least five buttons, and the filtered list must hold
				// at least one master.
				PotentialAllies[i].init(filteredList[Random.Range(0, filteredList.Count)]);
            }
        }

        // Reset at the end, so the guard blocks only re-entry during a call and every enable picks
        // fresh allies.
        _isUsersLoaded = false;
    }

    /// <summary>
    /// Reads the trailing number of an icon name: two digits if the second-to-last character is a
    /// digit, otherwise one; e.g. "icon12" gives 12 and "icon7" gives 7. The name must end in a
    /// digit.
    /// </summary>
    static int GetLevelIcon(string nameIcon)
    {
        char a = nameIcon[nameIcon.Length - 2]; //Get Second Character From LAst
        int LevelIcon = 1;
        if (char.IsNumber(a))
            LevelIcon = System.Convert.ToInt32(nameIcon.Substring(nameIcon.Length - 2, 2));
        else
            LevelIcon = System.Convert.ToInt32(nameIcon.Substring(nameIcon.Length - 1, 1));

        return LevelIcon;
    }
}
