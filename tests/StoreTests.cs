/*
 * Tests for a store scene that cover paid packs, rewarded ads, the free-diamond timer, the ads
 * module's callbacks and local reminders. Each scene test first calls LoginReturning, then reads
 * results from GlobalVals, from the user's saved properties through Saved, and from
 * LocalNotification.pending. A purchase grants nothing unless GoogleIAB.PayNextPurchase is called
 * before it. Frames advances the scene so that results handled over later frames show up before
 * the asserts.
 */
using System;
using System.IO;
using System.Linq;
using GameSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using Xunit;
using HZ = Heyzap.HZIncentivizedAd;

public class StoreTests : SceneTest
{
    /// <summary>
    /// Returning must run before Login. After these two calls the balances are 12 diamonds and 2500
    /// coins, as the later asserts show.
    /// </summary>
    void LoginReturning()
    {
        Returning();
        Login();
    }

    /// <summary>
    /// Wraps an action in a UnityEvent, so a test can count how many times the module fires each
    /// callback.
    /// </summary>
    static UnityEvent Count(Action a) { var e = new UnityEvent(); e.AddListener(() => a()); return e; }

    menScript_Popup Confirm => menScript_mainMenu.self.uiPopup_Confirm;

    [Fact]
    public void APackIsGrantedOnlyOncePaidAndSaved()
    {
        LoginReturning();
        Assert.All(ExampleScene.ProductIDs, id => Assert.Contains(id, SDKModulesManager.GetSDKModule<IAPModule>().IAPIdentificators));
        IAPbutton gems = scene.Get<IAPbutton>("com.monstersarena.25gems");
        Assert.Equal("$ 0.0", IAPmanager.Instance.GetPrice(gems));

        // No PayNextPurchase call comes first, so this purchase leaves the diamonds at 12 and
        // opens no confirm popup.
        gems.Purchase();
        Assert.Equal(12, GlobalVals.Diamonds);
        Assert.False(Confirm.gameObject.activeSelf);

        // Turning on the connecting screen lets the test check that a completed purchase hides it
        // again.
        ms_PageController.self.connectingScreen.SetActive(true);
        GoogleIAB.PayNextPurchase();
        gems.Purchase();
        Assert.False(ms_PageController.self.connectingScreen.activeSelf);
        Assert.True(Confirm.gameObject.activeSelf);
        Assert.Equal("Your transaction is complete! Thank you!", Confirm.message.text);
        // 12 starting diamonds plus 25 from the pack gives 37, and the new total is saved as well.
        Assert.Equal(37, GlobalVals.Diamonds);
        Assert.Equal("37", Saved("Diamonds"));

        GoogleIAB.PayNextPurchase();
        scene.Get<IAPbutton>("com.monstersarena.5000coins").Purchase();
        // 2500 starting coins plus 5000 gives 7500.
        Assert.Equal(7500, GlobalVals.CoinsFound);
        Assert.Equal("7500", Saved("Coins"));
    }

    [Fact]
    public void EveryPackGrantsTheAmountInItsId()
    {
        LoginReturning();
        foreach (string id in ExampleScene.ProductIDs)
        {
            int d = GlobalVals.Diamonds, c = GlobalVals.CoinsFound;
            // Joins every digit in the id into one number. For example, "com.monstersarena.25gems"
            // gives 25 and "com.monstersarena.5000coins" gives 5000.
            int n = int.Parse(new string(id.Where(char.IsDigit).ToArray()));
            GoogleIAB.PayNextPurchase();
            scene.Get<IAPbutton>(id).Purchase();
            // An id ending in "gems" adds to diamonds only. Any other id adds to coins only.
            Assert.Equal(id.EndsWith("gems") ? (d + n, c) : (d, c + n), (GlobalVals.Diamonds, GlobalVals.CoinsFound));
        }
    }

    [Fact]
    public void AFinishedAdGrantsADiamondOrCoinsAndOffersTheReminder()
    {
        LoginReturning();
        UnityAdsManager ads = UnityAdsManager.instance;
        GameObject diamondPop = scene.Find("Popup_FreeDiamond");
        Assert.True(scene.Find("FreeDiamondButton").activeSelf && scene.Find("FreeCoinsButton").activeSelf);

        // true requests the diamond ad. One frame lets the ad result be handled, which takes
        // diamonds from 12 to 13.
        ads.RequestAd(true);
        Frames(1);
        Assert.Equal(13, GlobalVals.Diamonds);
        Assert.Equal("13", Saved("Diamonds"));
        Assert.True(diamondPop.activeSelf);
        Assert.InRange(HoursTo(Saved("NextDiamondDateTime")), 2.99, 3.01);
        // The reminder offer stays hidden while the diamond popup is open. It appears only after
        // that popup is closed and two more frames pass.
        Frames(2);
        Assert.False(Confirm.gameObject.activeSelf);
        diamondPop.SetActive(false);
        Frames(2);
        Assert.True(Confirm.gameObject.activeSelf && Confirm.buttonsYesNo.activeSelf);
        Assert.Equal("Notify you when your next free diamond is ready?", Confirm.message.text);
        // Answering 1 schedules reminder id 1 with a delay of FreeDiamondHourlyRate.
        menScript_mainMenu.self.CloseConfirm(1);
        Frames(2);
        Assert.Equal(GlobalVals.FreeDiamondHourlyRate, LocalNotification.pending[1].delay);

        // false requests the coins ad. 2500 plus 250 gives 2750.
        ads.RequestAd(false);
        Frames(1);
        Assert.Equal(2750, GlobalVals.CoinsFound);
        Assert.Equal("2750", Saved("Coins"));
        Assert.True(scene.Find("Popup_Coins").activeSelf);
        Assert.Equal("250 Coins!", scene.Get<PopUp_Text>("Popup_Coins").label.text);
        Frames(1);
        Assert.True(scene.Find("FreeDiamondButton").activeSelf && scene.Find("FreeCoinsButton").activeSelf);
    }

    [Fact]
    public void SkippedFailedOrUnavailableAdsGrantNothing()
    {
        LoginReturning();
        Advertisement.result = ShowResult.Skipped;
        UnityAdsManager.instance.RequestAd(true);
        Frames(1);
        Assert.Equal("You need to finish the video to claim your free diamond.", Confirm.message.text);
        Advertisement.result = ShowResult.Failed;
        UnityAdsManager.instance.RequestAd(false);
        Frames(1);
        Assert.Equal("There was an error playing the ad.", Confirm.message.text);
        // When no ad is ready, the limit popup shows instead. Across all three cases the balances
        // stay at 12 and 2500, and no next diamond time is saved.
        Advertisement.ready = false;
        UnityAdsManager.instance.RequestAd(true);
        Frames(2);
        Assert.True(scene.Find("Popup_Limit").activeSelf);
        Assert.False(scene.Find("Popup_FreeDiamond").activeSelf || scene.Find("Popup_Coins").activeSelf);
        Assert.Equal((12, 2500), (GlobalVals.Diamonds, GlobalVals.CoinsFound));
        Assert.False(DatabaseManager.currentUser.ContainsProperty("NextDiamondDateTime"));
    }

    [Fact]
    public void FreeDiamondButtonsFollowTheNextDiamondTime()
    {
        LoginReturning();
        Frames(1);
        GameObject free = scene.Find("FreeDiamond"), shop = scene.Find("ShopFreeDiamond");
        // Writes the next diamond time, then runs 101 frames so the scene can recheck it. Both
        // buttons and the availability flag must then match on.
        void Shown(bool on, string next)
        {
            DatabaseManager.currentUser.AddProperty("NextDiamondDateTime", next);
            Frames(101);
            Assert.Equal((on, on, on), (free.activeSelf, shop.activeSelf, GlobalVals.FreeDiamondAvailable));
        }
        Assert.True(free.activeSelf && shop.activeSelf && GlobalVals.FreeDiamondAvailable);
        Shown(false, DateTime.Now.AddHours(1).ToString("o"));
        Shown(true, DateTime.Now.AddHours(-1).ToString("o"));
        // A time five hours ahead also shows the buttons, while a time one hour ahead hides them.
        Shown(true, DateTime.Now.AddHours(5).ToString("o"));

        // Hides the buttons at once, with no frames needed, and saves a time about three hours
        // ahead.
        ms_AdRewardTracker.instance.SetNetFreeDiamondDateTime();
        Assert.False(free.activeSelf || shop.activeSelf || GlobalVals.FreeDiamondAvailable);
        Assert.InRange(HoursTo(Saved("NextDiamondDateTime")), 2.99, 3.01);
    }

    [Fact]
    public void AdsModuleCallsEachRewardedCallbackOnce()
    {
        AdsModule ads = SDKModulesManager.GetSDKModule<AdsModule>();
        int ok = 0, failed = 0, done = 0, undone = 0;
        ads.FetchIncentivize(Count(() => ok++), Count(() => failed++));
        HZ.Fetch();
        Assert.Equal((1, 0), (ok, failed));
        Assert.True(ads.IsIncentivizeAvailable());
        // After this outcome, the next fetch fires only its failure listener. ok stays at 1, so
        // the first listener is not called again.
        HZ.outcome = "fetch_failed";
        ads.FetchIncentivize(Count(() => ok++), Count(() => failed++));
        Assert.Equal((1, 1), (ok, failed));
        Assert.False(ads.IsIncentivizeAvailable());

        HZ.outcome = "incentivized_result_complete";
        // The complete show's done listener fires once, during the next fetch. The later
        // incomplete show fires only its own undone listener.
        ads.FetchIncentivize();
        ads.ShowIncentivized(Count(() => done++), Count(() => undone++));
        HZ.outcome = "incentivized_result_incomplete";
        ads.FetchIncentivize();
        Assert.Equal((1, 0), (done, undone));
        ads.ShowIncentivized(Count(() => done++), Count(() => undone++));
        Assert.Equal((1, 1), (done, undone));

        // A fetch makes an interstitial or video available, and showing it uses it up.
        ads.FetchInterstitial();
        Assert.True(ads.IsInterstitialAvailable());
        ads.ShowInterstitial();
        Assert.False(ads.IsInterstitialAvailable());
        ads.FetchVideo();
        Assert.True(ads.IsVideoAvailable());
        ads.ShowVideo();
        Assert.False(ads.IsVideoAvailable());
    }

    [Fact]
    public void RemindersUseFixedIdsSoReschedulingReplaces()
    {
        LoginReturning();
        NotificationManager n = NotificationManager.self;
        // Each reminder kind has a fixed id: 1 for the free diamond, 2 for the daily reward and 3
        // for stamina. The second daily-reward call replaces delay 200 with 250 instead of adding
        // a new entry.
        n.SetFreeDiamondNotif(100);
        n.SetDailyRewardNotification(200);
        n.SetStaminaFullNotification(300);
        n.SetDailyRewardNotification(250);
        Assert.Equal(new[] { (1, 100L, "Your FREE diamond is ready!"), (2, 250L, "Your daily reward is ready!"), (3, 300L, "Your stamina has fully restored!") },
            LocalNotification.pending.OrderBy(p => p.Key).Select(p => (p.Key, p.Value.delay, p.Value.message)));
        Assert.All(LocalNotification.pending.Values, p => Assert.Equal(Application.productName, p.title));
        // Cancelling removes only id 1.
        n.CancelFreeDiamondNotif();
        Assert.Equal(new[] { 2, 3 }, LocalNotification.pending.Keys.OrderBy(k => k));
    }
}
