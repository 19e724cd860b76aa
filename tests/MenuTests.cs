/*
 * Drives the main menu and battle UI of the example scenes through their public methods and
 * simulated frames. It asserts which pages are shown, which statics change and which scene becomes
 * active. Most tests log in first, optionally as the returning player with a chosen tutorial flag,
 * then call components found by name and step Frames so coroutines and per-frame updates run. Page
 * looks a name up in the page controller's UIPages and falls back to the scene, and Shown checks
 * many pages at once. Tutorial aliases ConversationManager, whose static flags gate much of what
 * is checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;
using Tutorial = ConversationManager;

public class MenuTests : SceneTest
{
    static menScript_mainMenu Menu => menScript_mainMenu.self;
    static string ActiveScene => SceneManager.GetActiveScene().name;
    static PointerEventData Pointer(float x, float y) => new PointerEventData { delta = new Vector2(x, y) };
    /// <summary>
    /// The save file that Returning writes. Tests delete it and then expect it back, which proves a
    /// save happened.
    /// </summary>
    string SavePath => Path.Combine(dataPath, "DATA_SAVE_.txt");
    /// <summary>
    /// The first UIPages entry with that pageName wins; the scene is searched by name only if none
    /// matches.
    /// </summary>
    GameObject Page(string name) => ms_PageController.self.UIPages.Find(p => p.pageName == name)?.pageObject ?? scene.Find(name);

    // "!name" must be hidden, any other name shown.
    void Shown(params string[] names) =>
        All(names, n => True(Page(n.TrimStart('!')).activeSelf != n.StartsWith("!"), n));

    /// <summary>
    /// The flag is set after Returning and before Login, so the login already sees it.
    /// </summary>
    void ReturningLogin(bool tutorial = true)
    {
        Returning();
        Tutorial.TutorialCompleted = tutorial;
        Login();
    }

    [Theory, InlineData(true), InlineData(false)]
    public void MainMenuOpensAfterLoginAndStartGameLoadsTheBattle(bool tutorialCompleted)
    {
        ReturningLogin(tutorialCompleted);
        // The conversation page must show only while the tutorial is unfinished.
        Shown("!LoadScreen", "HomeScreen", "ChapterSelect", "TopBar", "BottomBar", tutorialCompleted ? "!Conversation" : "Conversation");
        var music = Menu.GetComponent<AudioSource>();
        True(music.isPlaying);
        // Login must have reported the chapter screen to analytics.
        Contains("Chapter Screen", GoogleAnalyticsV4.instance.screens);

        // The coin and diamond labels pick up changed statics only after a frame, and they hold
        // text.
        GlobalVals.CoinsFound = 77; GlobalVals.Diamonds = 5; Frames(1);
        Equal(("77", "5"), (Menu.uiObj_Coins.text, Menu.uiObj_Diamonds.text));

        Menu.UpdateLeader(); Equal("unit_avatar1", scene.Get<Image>("Leader").sprite.name);
        // RefreshViewUnit is a coroutine, so it is started on the menu and given a frame before
        // the checks.
        Menu.StartCoroutine(Menu.RefreshViewUnit()); Frames(1); Shown("LeaderFrame", "Characters");

        // StartGame stops the music and hides the pages at once, but GameScene becomes active only
        // after further frames.
        Page("SelectAlly").SetActive(true); Menu.StartGame(); False(music.isPlaying);
        Shown("!HomeScreen", "!SelectAlly");
        Frames(8); Equal("GameScene", ActiveScene);
    }

    [Fact]
    public void SwitchKeepsOneStepOfHistoryUnlessLocked()
    {
        Login();
        // The switcher keeps one step of history: SwitchBack returns to the page the last Switch
        // left.
        var sw = scene.Get<menScript_switchMenu>("PageController");
        Page("Fuse").SetActive(true);
        // With no menuToDisable, the hand-opened Fuse page must still be hidden. During the
        // tutorial, Switch also raises teamManage.
        sw.menuToEnable = Page("Characters"); sw.Switch();
        Shown("Characters", "!Fuse"); True(Tutorial.teamManage);

        Page("Fuse").SetActive(true);
        // With menuToDisable given, only that page is hidden: Fuse stays open while Characters
        // gives way to UnitName.
        sw.menuToDisable = Page("Characters"); sw.menuToEnable = Page("UnitName"); sw.Switch();
        Shown("UnitName", "Fuse", "!Characters"); True(Tutorial.teamChooseMonster);

        // Going back clears SelectingIngredient. A second SwitchBack returns to UnitName, so the
        // single step toggles.
        Tutorial.SelectingIngredient = true; sw.SwitchBack();
        Shown("Characters", "!UnitName"); False(Tutorial.SelectingIngredient);
        sw.SwitchBack(); Shown("UnitName", "!Characters");

        // While lockSwitchBySelectMissionTwo is set, and then while CanSwitch is false, neither
        // SwitchBack nor Switch changes pages, so UnitName stays shown.
        Tutorial.lockSwitchBySelectMissionTwo = true; sw.SwitchBack();
        sw.menuToDisable = null; sw.menuToEnable = Page("Characters"); sw.Switch();
        Tutorial.lockSwitchBySelectMissionTwo = false; menScript_switchMenu.CanSwitch = false; sw.Switch();
        Shown("UnitName", "!Characters"); menScript_switchMenu.CanSwitch = true;

        // Once the tutorial is completed, Switch no longer raises teamManage.
        Tutorial.TutorialCompleted = true; Tutorial.teamManage = false; sw.Switch();
        False(Tutorial.teamManage);
        // With GoToLast set and nothing to enable, two Switch calls end on Characters, which also
        // becomes currentMenu.
        sw.GoToLast = true; sw.menuToEnable = null; sw.Switch(); sw.Switch();
        Shown("Characters"); Same(Page("Characters"), GlobalVals.currentMenu); sw.GoToLast = false;

        // After RemoveLast, SwitchBack leaves currentMenu null and every menu screen hidden, Fuse
        // included.
        Page("Fuse").SetActive(true); sw.RemoveLast(); sw.SwitchBack();
        Null(GlobalVals.currentMenu);
        All(ms_PageController.self.MenuScreens, m => False(m.activeSelf));
    }

    [Fact]
    public void MissionAndAllyStartTheBattleOnlyWithStamina()
    {
        ReturningLogin();
        // Mission2 is opened by hand first; SetChapter(0) must hide it again and show only
        // Mission0 and Mission1.
        Page("Mission2").SetActive(true); Menu.SetChapter(0);
        var labels = scene.Get<ms_Missions>("SelectMission").labels;
        Shown("SelectMission", "!ChapterSelect", "Mission0", "Mission1", "!Mission2");
        Equal(new[] { "Forest Edge", "Smoky Path" }, labels.Take(2).Select(l => l.missionName.text));
        Equal("unit_avatar4", labels[1].bossIcon.sprite.name);

        // The ally page and its five slots appear only after five frames.
        labels[1].selectBattle.onClick.Invoke(); Frames(5);
        Shown("SelectAlly", "Ally0", "Ally1", "Ally2", "Ally3", "Ally4");
        var select = scene.Get<ms_Allies>("SelectAlly"); var allies = select.PotentialAllies;
        int level = MastersManager.Instance.currentMaster.level;
        // Every offered ally's leader master must match the level of the player's current master.
        All(allies, a => { a.user.GetProperty("Leader", out int id); Equal(level, MastersManager.Instance.MastersDataBase[id].level); });
        Equal(new[] { 1, 4 }, UnitManager.Instance.PotentialEnemies.Select(u => u.unitID));

        // With no stamina, choosing an ally opens the stamina popup instead, and the scene is
        // still MainMenu eight frames later.
        ms_StaminaTracker.CurrentStamina = 0; select.SetAlly(allies[0]);
        Shown("Popup_Stamina", "TopBar", "BottomBar", "!SelectAlly");
        Frames(8); Equal("MainMenu", ActiveScene);

        // With 10 stamina, the ally becomes CurrentAlly and 3 stamina is spent (10 - 3 = 7). The
        // save file is written again, and GameScene loads after eight frames.
        ms_StaminaTracker.CurrentStamina = 10; File.Delete(SavePath); select.SetAlly(allies[1]);
        Same(allies[1].user, ms_Allies.CurrentAlly);
        Equal((7, true), (ms_StaminaTracker.CurrentStamina, File.Exists(SavePath)));
        Shown("!HomeScreen", "!TopBar");
        Frames(8); Equal("GameScene", ActiveScene);
    }

    [Fact]
    public void MastersAreBoughtWhenAffordableUsedAndShown()
    {
        ReturningLogin();
        var db = MastersManager.Instance.MastersDataBase;
        // 4 and 5 cost coins too.
        foreach (Master m in db.Where(m => m.priceDiamonds > 0)) m.priceCoins = 300;
        var sw = scene.Get<menScript_switchMenu>("PageController");
        sw.menuToEnable = Page("Characters"); sw.Switch();
        sw.menuToEnable = Page("ChangeMaster"); sw.Switch();

        var shop = scene.Get<MasterUIShop>("Master4");
        // Buying takes both prices: 2500 - 300 = 2200 coins and 60 - 50 = 10 diamonds. The result
        // shows Use in place of Buy and saves master 4 as earned.
        GlobalVals.Diamonds = 60; File.Delete(SavePath); shop.BuyMaster();
        Equal((2200, 10), (GlobalVals.CoinsFound, GlobalVals.Diamonds));
        True(shop.ButtonUse.activeSelf && !shop.ButtonBuy.activeSelf);
        Contains("SaveData_EarnedMasters=0|1|2|4|", File.ReadAllLines(SavePath));

        // Using the master makes it current, puts its menu icon on MasterLogo and returns from
        // ChangeMaster to Characters.
        shop.UseMaster();
        Same(db[4], MastersManager.Instance.currentMaster);
        Same(db[4].MenuIcon, scene.Get<Image>("MasterLogo").sprite);
        Shown("Characters", "!ChangeMaster");

        var vesna = scene.Get<MasterUIShop>("Master5"); Page("ChangeMaster").SetActive(true);
        // Without enough coins the coin popup opens. With coins but no diamonds the gem shop opens
        // instead, and no coins are taken.
        GlobalVals.CoinsFound = 100; GlobalVals.Diamonds = 0; vesna.BuyMaster();
        Shown("Coins", "!BuyGems", "!ChangeMaster");
        GlobalVals.CoinsFound = 2500; vesna.BuyMaster();
        Shown("BuyGems"); Equal(2500, GlobalVals.CoinsFound);

        var panel = scene.Get<ms_master_panel>("MasterPanel"); scene.Get<MasterUIShop>("Master3").ShowMasterInfo();
        Equal((true, "Nyra"), (panel.gameObject.activeSelf, panel.masterName.text));

        var open = scene.Get<OpenMasterScreen>("MasterButton"); panel.gameObject.SetActive(false);
        // OpenScreen does nothing while the tutorial is unfinished. Once it is completed, it opens
        // the panel, here naming Solen.
        Tutorial.TutorialCompleted = false; open.OpenScreen(); False(panel.gameObject.activeSelf);
        Tutorial.TutorialCompleted = true; open.OpenScreen();
        Equal((true, "Solen"), (panel.gameObject.activeSelf, panel.masterName.text));
    }

    [Fact]
    public void DiamondShortfallOpensGemShopAndRunsStoredEventOnce()
    {
        Login();
        var sw = Menu.GetComponent<menScript_switchMenu>();
        sw.menuToEnable = Page("SummonMonsters"); sw.Switch();
        // Without a stored event, a shortfall goes straight to the gem shop and hides the open
        // page.
        Menu.OnInsufficientDiamonds(); Shown("BuyGems", "!SummonMonsters");

        int calls = 0; var bought = new UnityEvent(); bought.AddListener(() => calls++);
        // With an event, a diamonds popup comes first. The first OnCloseBuyGems moves on to the
        // shop; the second closes it, runs the event exactly once and restores SummonMonsters.
        Menu.OnInsufficientDiamonds(bought); Shown("Popup_Diamonds", "SelectMainMenu");
        Menu.OnCloseBuyGems(sw); Shown("!Popup_Diamonds", "!SelectMainMenu", "BuyGems");
        Menu.OnCloseBuyGems(sw);
        Equal(1, calls); Shown("SummonMonsters", "!BuyGems");

        Page("Popup_Limit").SetActive(true); Menu.ClosePopup(Page("Popup_Limit"));
        // CloseConfirm stores its argument as ConfirmationChoice and hides the popup.
        Page("Popup_Confirm").SetActive(true); Menu.CloseConfirm(2);
        Equal(2, GlobalVals.ConfirmationChoice); Shown("!Popup_Limit", "!Popup_Confirm");
    }

    [Fact]
    public void TeamSlotsDrawSelectAndDragUnits()
    {
        ReturningLogin();
        // One frame with Characters open lets the team slots set up before they are driven
        // directly.
        Page("Characters").SetActive(true); Frames(1);
        GameObject icon = Page("DraggedUnit");
        UnitSelecting slot = scene.Get<UnitSelecting>("TeamSlot0"), other = scene.Get<UnitSelecting>("TeamSlot1");
        monsterUnit unit = UnitManager.units_Current[0], second = UnitManager.units_Current[1];
        slot.ChangeUnit(unit); slot.Draw();
        Equal("unit_avatar1", slot.unitIcon.sprite.name);
        // Reset drops the unit and shows emptySprite; Draw with no unit also falls back to
        // emptySprite.
        other.ChangeUnit(second); other.Reset();
        Equal((null, other.emptySprite), (other.unit, other.unitIcon.sprite));
        other.unitIcon.sprite = null; other.Draw();
        Same(other.emptySprite, other.unitIcon.sprite);

        var drag = slot.GetComponent<Drag_N_Drop>();
        // Beginning a drag shows the floating icon with the unit's sprite and blanks the slot to
        // Icon_EmptySlots.
        slot.transform.localPosition = new Vector3(10, 20); drag.OnBeginDrag(null);
        Equal((true, "unit_avatar1", "Icon_EmptySlots"), (icon.activeSelf, icon.GetComponent<Image>().sprite.name, slot.unitIcon.sprite.name));
        // The icon follows Input.mousePosition with z dropped: (300, 200, 7) becomes (300, 200,
        // 0).
        Input.mousePosition = new Vector3(300, 200, 7); drag.OnDrag(null);
        Equal(new Vector3(300, 200), icon.transform.localPosition);
        // Ending the drag puts the slot back at (10, 20) even though it was moved, hides the icon
        // and restores the sprite.
        slot.transform.localPosition = new Vector3(99, 99); drag.OnEndDrag(null);
        Equal(new Vector3(10, 20), slot.transform.localPosition);
        Equal((false, "unit_avatar1"), (icon.activeSelf, slot.unitIcon.sprite.name));

        var emptyDrag = other.GetComponent<Drag_N_Drop>();
        // An empty slot cannot be dragged: the icon stays hidden and itemBeingDragged stays null.
        emptyDrag.OnBeginDrag(null); emptyDrag.OnDrag(null); emptyDrag.OnEndDrag(null);
        Equal((false, null), (icon.activeSelf, Drag_N_Drop.itemBeingDragged));

        // An empty slot opens nothing. A filled slot opens the unit screen for its inventoryID
        // after a few frames.
        other.SelectUnit(); Frames(3);
        Shown("!UnitName");
        slot.SelectUnit(); Frames(3);
        Shown("UnitName", "!Characters"); Equal(unit.inventoryID, UnitScreen.UNIT_ID);

        // During the tutorial, selecting a unit opens UnitName and raises teamManage.
        Tutorial.TutorialCompleted = false;
        Page("UnitName").SetActive(false); other.ChangeUnit(second); other.SelectUnit();
        Shown("UnitName"); Equal((second.inventoryID, true), (UnitScreen.UNIT_ID, Tutorial.teamManage));

        // Fuse is opened and closed once first. Selecting with SelectingIngredient set then makes
        // the unit the only ingredient, opens Fuse, clears the flag and raises menuFuse.
        Page("Fuse").SetActive(true); Page("Fuse").SetActive(false);
        Tutorial.SelectingIngredient = true; slot.SelectUnit();
        Shown("Fuse", "!UnitName");
        Same(unit, menScript_FuseUnits.self.ingredients.Single());
        Equal((false, true), (Tutorial.SelectingIngredient, Tutorial.menuFuse));
    }

    [Fact]
    public void BattleUiAnimatesHealthCombosAndCards()
    {
        // The battle scene is built on its own, with no login.
        var battle = ExampleScene.Battle(); battle.root.SetActive(true);
        var bm = battle.Get<BattleManager>("BattleManager");
        var bar = battle.Get<battle_HealthBar>("HealthBar");
        bar.init(1000);
        Equal("1000/1000", bar.counter_CurrentHealth.text);

        // Damage is animated, so nine frames run before the bar shows 1000 - 300 = 700.
        bar.takeDamage(300); Frames(9);
        Equal((700f, "700/1000"), (bar.game_currentHealth, bar.counter_CurrentHealth.text));
        // Two hits of 100 and a recovery with nothing prepared leave 500.
        bar.takeDamage(100); Frames(1); bar.takeDamage(100); Frames(1); bar.DoHealthRecover(); Frames(9);
        Equal(500f, bar.game_currentHealth);
        // Invulnerable, a hit changes nothing and the invincible foreground shows. RoyalGuard
        // shows the shield foreground, and with neither the normal background returns, each after
        // one frame.
        bm.skillActive_Invulnerability = 1; bar.takeDamage(100); Frames(9);
        Equal(500f, bar.game_currentHealth); Same(bar.HBsprite_invincible_fore, bar.ActualForeground.sprite);
        bm.skillActive_Invulnerability = 0; bm.skillActive_RoyalGuard = 1; Frames(1);
        Same(bar.HBsprite_shield_fore, bar.ActualForeground.sprite);
        bm.skillActive_RoyalGuard = 0; Frames(1);
        Same(bar.HBsprite_norm_back, bar.ActualBackground.sprite);

        // The counter shows +200 before recovery, and recovering adds it (500 + 200 = 700), zeroes
        // HealValue and hides the counter.
        bar.PrepRecover(3); bar.AddHealth(50); Equal("+200", bar.counter_HealthChange.text);
        bar.DoHealthRecover(); Frames(9);
        Equal((700f, 0f, false), (bar.game_currentHealth, bar.HealValue, bar.counter_HealthChange.enabled));
        // With LifeRestoration on, a recovery with nothing prepared still adds 50 (700 to 750).
        bm.skillActive_LifeRestoration = true; bar.DoHealthRecover(); Frames(9);
        Equal(750f, bar.game_currentHealth);
        // Recovery is capped at the 1000 maximum.
        bar.PrepRecover(20); bar.DoHealthRecover(); Frames(9);
        Equal(1000f, bar.game_currentHealth);

        var pulse = bar.GetComponent<ScaleTo>();
        // The pulse runs only while ShowHP is set and the tutorial is unfinished.
        Tutorial.ShowHP = true; Frames(1); True(pulse.enabled);
        Tutorial.ShowHP = false; Frames(1); False(pulse.enabled);
        Tutorial.TutorialCompleted = Tutorial.ShowHP = true; Frames(1); False(pulse.enabled);

        // One combo plays the particles without the scale animation. From 3 combos the scale runs
        // and settles at 1.2 within nine frames.
        var combo = battle.Get<comboScript>("Combo"); combo.Show(1);
        Equal((true, true, false, "1 COMBO!!"), (combo.gameObject.activeSelf, combo.pEffect.isPlaying, combo.anm_scale.enabled, combo.UIL_comboText.text));
        combo.Show(3); Equal((true, "3 COMBO!!"), (combo.anm_scale.enabled, combo.UIL_comboText.text));
        Frames(9); Equal(1.2f, combo.transform.localScale.x, 3);
        combo.Disable(); False(combo.gameObject.activeSelf);
        // Disable then Show(4) restarts the scale, so one frame in it sits between 1.01 and 1.19.
        combo.Show(4); Frames(1); InRange(combo.transform.localScale.x, 1.01f, 1.19f);
        Frames(9); Equal(1.2f, combo.transform.localScale.x, 3);

        var card = battle.Get<ms_CollectionCard>("CollectionCard");
        card.transform.localPosition = new Vector3(4, 5); False(card.spin.enabled);
        // A new battle starts spin, move and scale, moving from the card's current position. The
        // card still exists 14 frames later and is destroyed by frame 17.
        bm.game_currentBattle++; Frames(1);
        True(card.spin.enabled && card.move.enabled && card.scale.enabled); Equal(new Vector3(4, 5), card.move.From);
        Frames(13); True((bool)card.gameObject);
        Frames(3); False((bool)card.gameObject);
    }

    [Fact]
    public void SmallWidgetsDoTheirOneJob()
    {
        Login();
        // The canvas must render with the scene's main camera.
        Same(scene.Get<Camera>("Main Camera"), scene.Get<Canvas>("Canvas").worldCamera);

        var fader = scene.Get<uiFader>("Fader");
        // Show fades to half alpha within six frames. Hide fades to 0 and deactivates the fader.
        fader.Show(); Frames(6); Equal(0.5f, fader.image.color.a);
        fader.Hide(); Frames(6);
        Equal((0f, false), (fader.image.color.a, fader.gameObject.activeSelf));

        var scroll = scene.Get<ScrollRect>("Scroll");
        scroll.GetComponent<EnableScroll>().Disable(); False(scroll.enabled);
        scroll.GetComponent<EnableScroll>().Enable(); True(scroll.enabled);

        // Opening the home screen and mission selection puts the mission list back at the origin.
        var list = Page("MissionList").transform; list.localPosition = new Vector3(5, 6, 7);
        Page("HomeScreen").SetActive(true); Page("SelectMission").SetActive(true);
        Equal(Vector3.zero, list.localPosition);

        Page("Register").SetActive(true); var login = scene.Get<Text>("Login");
        // The register button shows only from three characters of login text.
        login.text = "ab"; Frames(1); Shown("!RegisterButton");
        login.text = "abc"; Frames(1); Shown("RegisterButton");
        // BeginWriting opens the keyboard with the field's text and a Name placeholder, and sets
        // hideInput. Typed text reaches the field a frame later.
        TouchScreenKeyboard.hideInput = false; scene.Get<customInputField>("Login").BeginWriting();
        var kb = TouchScreenKeyboard.opened;
        Equal((true, "abc", "Name"), (TouchScreenKeyboard.hideInput, kb.text, kb.placeholder));
        kb.text = "abcd"; Frames(1); Equal("abcd", login.text);

        var map = scene.Get<WorldMapDragger>("WorldMap");
        void At(float x, float y) => Equal(new Vector3(x, y), map.transform.localPosition);
        // The map is kept within x -1000 to 1000 and y -600 to 600, so -3000 becomes -1000.
        map.SetPosition(new Vector2(-3000, 0)); At(-1000, 0);
        // Dragging does nothing until the tutorial is completed. After that the delta moves the
        // map, (-1000, 0) + (100, 50) = (-900, 50), and a huge delta stops at (1000, -600).
        map.OnDrag(Pointer(100, 50)); At(-1000, 0);
        Tutorial.TutorialCompleted = true;
        map.OnDrag(Pointer(100, 50)); At(-900, 50);
        map.OnDrag(Pointer(5000, -5000)); At(1000, -600);
        map.transform.localPosition = new Vector3(0, 900);
        // Only x comes from the argument: starting from (0, 900), the result is (250, 600), with
        // the current y clamped.
        map.SetPosition(new Vector2(250, -999)); At(250, 600);

        // The like action must open the Facebook page.
        scene.Get<SocialManager>("Social").LikeUsOnFacebook();
        Equal("http://facebook.com/", Application.openedURL);
        customDebugger.Log("debug line");
    }
}
