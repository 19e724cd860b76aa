/*
 * Tracks when the next free diamond can be claimed and shows or hides the free-diamond buttons to
 * match. A Start coroutine waits for a signed-in user on the main menu with the load screen
 * hidden. It then compares the stored NextDiamondDateTime with the server's current time every 10
 * seconds. SetNetFreeDiamondDateTime, called after a diamond reward, hides the buttons at once,
 * stores a new time one reward interval ahead and saves the profile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ms_AdRewardTracker : MonoBehaviour
{
    public static ms_AdRewardTracker instance;
    public Text DiamondTimer;
    public Image FreeDiamondButton;
    /// <summary>
    /// Static so other code can read the remaining wait; it is recomputed on each pass of the loop
    /// while the game is on the main menu.
    /// </summary>
    public static System.TimeSpan TimeToNextDiamond;
    public Button PopInsufficient_FreeDiamond;
    public Button ShopFreeDiamondButton;

    System.DateTime rewardDate;

    private IEnumerator Start()
    {
        instance = this;

        while (!DatabaseManager.UserAuthenticated || uiScript_LoadScreen.self.active || GlobalVals.currentGameState != GameState.MainMenu)
        {
            yield return null;
        }

        while (true)
        {
            if (GlobalVals.currentGameState == GameState.MainMenu)
            {
                if (DatabaseManager.currentUser.ContainsProperty("NextDiamondDateTime"))
                {
                    DatabaseManager.currentUser.GetProperty("NextDiamondDateTime", out string dt);
                    // Stored with ToString("o") by FirstLogin and SetNetFreeDiamondDateTime. RoundtripKind keeps
                    // the stored Kind.
                    rewardDate = System.DateTime.Parse(dt, null, System.Globalization.DateTimeStyles.RoundtripKind);
                }
                else
                {
                    // A user with no stored time gets the current time, which gives a zero wait
                    // and an available diamond.
                    rewardDate = ServerCommunication.CurrentDateTime;
                }


                TimeToNextDiamond = rewardDate.Subtract(ServerCommunication.CurrentDateTime);
                //if user somehow hack device time and getting negative time, set the time to earliest
                if (TimeToNextDiamond.TotalHours <= 0 || TimeToNextDiamond.TotalSeconds > GlobalVals.FreeDiamondHourlyRate)
                {
                    GlobalVals.FreeDiamondAvailable = true;
                    FreeDiamondButton.color = Color.white;
                    PopInsufficient_FreeDiamond.interactable = true;
                    PopInsufficient_FreeDiamond.gameObject.SetActive(true);
                    ShopFreeDiamondButton.interactable = true;
                    ShopFreeDiamondButton.gameObject.SetActive(true);
                }
                else
                {
                    GlobalVals.FreeDiamondAvailable = false;
                    FreeDiamondButton.color = new Color(0.7f, 0.7f, 0.7f);
                    PopInsufficient_FreeDiamond.interactable = false;
                    PopInsufficient_FreeDiamond.gameObject.SetActive(false);
                    ShopFreeDiamondButton.interactable = false;
                    ShopFreeDiamondButton.gameObject.SetActive(false);
                }
            }
            yield return new WaitForSeconds(10);
        }
    }

    public void SetNetFreeDiamondDateTime()
    {
        PopInsufficient_FreeDiamond.interactable = false;
        PopInsufficient_FreeDiamond.gameObject.SetActive(false);
        ShopFreeDiamondButton.interactable = false;
        ShopFreeDiamondButton.gameObject.SetActive(false);

        GlobalVals.FreeDiamondAvailable = false;
        // Stored as a round-trip ("o") string so the loop can parse it back with its original
        // Kind.
        DatabaseManager.currentUser.AddProperty("NextDiamondDateTime", ServerCommunication.CurrentDateTime.AddSeconds(GlobalVals.FreeDiamondHourlyRate).ToString("o"));

        SaveReward();
    }

    void SaveReward()
    {
        DatabaseManager.self.UpdateUserProfile();
    }
}
