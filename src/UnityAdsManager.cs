/*
 * Runs rewarded video ads and pays out their rewards. A polling coroutine turns on the free-reward
 * buttons once an ad is ready. RequestAd hides those buttons, remembers whether the reward is a
 * diamond or coins, and starts ShowAd, whose result callback routes to the finish, skip or fail
 * handler. Every handler restarts the polling, so the buttons return for the next ad. A finished
 * diamond ad also records the next free-diamond time through ms_AdRewardTracker, then waits for
 * the reward popup and a confirm dialog before scheduling a notification.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{
	public static UnityAdsManager instance;
	private bool _isDiamond;
	public GameObject[] bttnFree;
	public GameObject buttonWatchAd;
	public GameObject popUp_limit;
	public GameObject popUp_diamonds;
	public PopUp_Text popUp_coins;

	[SerializeField] string _gameID = "95782";
	[SerializeField] string _zoneId = "rewardedVideo";

	private void Awake()
	{
		instance = this;
		// Started by name so that RequestAd can stop it with StopCoroutine and the same string.
		StartCoroutine("PrepAdButtons");
	}

	private System.Collections.IEnumerator PrepAdButtons()
	{
		while (!Advertisement.IsReady())
		{
			yield return null;
		}

		foreach (var b in bttnFree)
			if (b != null)
				b.SetActive(true);
	}

	/// <summary>
	/// Runs two waits in sequence, first for the diamond popup and then for the confirm dialog to
	/// close; the answer arrives through GlobalVals.ConfirmationChoice, where 1 schedules the
	/// notification.
	/// </summary>
	private System.Collections.IEnumerator WaitOnClose_DiamondPop()
	{
		while(popUp_diamonds.activeSelf)
		{
			yield return null;
		}

		menScript_mainMenu.self.uiPopup_Confirm.Show("PromptID_7", "Notify you when your next free diamond is ready?", true, true);

		while(menScript_mainMenu.self.uiPopup_Confirm.gameObject.activeInHierarchy)
		{
			yield return null;
		}

		if(GlobalVals.ConfirmationChoice == 1)
			NotificationManager.self.SetFreeDiamondNotif(GlobalVals.FreeDiamondHourlyRate);
	}

	public void RequestAd(bool isDiamond)
	{
		if (!Advertisement.IsReady())
		{
			popUp_limit.SetActive(true);
		}
		else
		{
			// Polling stops here so it cannot turn the buttons back on while the ad plays.
			StopCoroutine("PrepAdButtons");
			StartCoroutine("ShowAd");
			foreach (var b in bttnFree)
				if (b != null)
					b.SetActive(false);
			_isDiamond = isDiamond;
		}
	}

	private System.Collections.IEnumerator ShowAd()
	{
		while (!Advertisement.IsReady())
		{
			yield return null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;

		Advertisement.Show(_zoneId, options);
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				OnAdFinished();
				break;
			case ShowResult.Skipped:
				OnAdSkipped();
				break;
			case ShowResult.Failed:
				OnAdFailed();
				break;
		}
	}

	public void OnAdFinished()
	{
		if (_isDiamond)
		{
			// Watch Ad Reward Diamonds
			GlobalVals.Diamonds += 1;
			popUp_diamonds.SetActive(true);
			ms_AdRewardTracker.instance.SetNetFreeDiamondDateTime();
			StartCoroutine("WaitOnClose_DiamondPop");
		}
		else
		{
			GlobalVals.CoinsFound += 250;
			popUp_coins.Show("250 Coins!");
		}
		DatabaseManager.self.UpdateUserProfile();
		StartCoroutine("PrepAdButtons");
	}

	public void OnAdFailed()
	{
		menScript_mainMenu.self.uiPopup_Confirm.Show("-", "There was an error playing the ad.", true, false);

		StartCoroutine("PrepAdButtons");
	}

	public void OnAdSkipped()
	{
		menScript_mainMenu.self.uiPopup_Confirm.Show("-", "You need to finish the video to claim your free diamond.", true, false);

		StartCoroutine("PrepAdButtons");
	}
}
