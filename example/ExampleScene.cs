/*
 * Builds the main-menu and battle hierarchies in code. Each factory makes a root, deactivates it
 * at once, then hangs objects under it with Obj and Add and assigns their public fields straight
 * from the returned components. Because the root stays inactive while building, Unity defers the
 * added components' Awake until the root is activated, and by then every field they read is
 * already set. Find walks the whole tree depth-first by name, so it also reaches inactive objects,
 * and Get adds a GetComponent on the match. ProductIDs supplies the names and ids of the purchase
 * buttons MainMenu creates.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the scene files would hold: each object under an inactive root with its
/// components and their public fields wired, ready for the root to be activated.
/// </summary>
public class ExampleScene
{
    /// <summary>
    /// The top object each factory creates. Find searches only beneath it, so it must be set before
    /// Find or Get is called.
    /// </summary>
    public GameObject root;

    /// <summary>
    /// Ten ids in all. The five gem amounts give the first five and the five coin amounts the last
    /// five, each amount joined between the shared prefix and its suffix; for example, 25 gives the
    /// prefix plus "25gems".
    /// </summary>
    public static readonly string[] ProductIDs =
        new[] { 5, 11, 25, 65, 150 }.Select(n => "com.monstersarena." + n + "gems")
        .Concat(new[] { 5000, 11000, 25000, 65000, 150000 }.Select(n => "com.monstersarena." + n + "coins")).ToArray();

    /// <summary>Any object under the root by name, active or not.</summary>
    public GameObject Find(string name)
    {
        // Starts the recursive search at the root itself, so the root's own name also matches.
        return Find(root.transform, name);
    }

    /// <summary>
    /// Nothing checks Find's result, so a name that matches no object fails on the GetComponent
    /// call.
    /// </summary>
    public T Get<T>(string name) where T : class
    {
        return Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Depth-first, parent before children, children in transform order, and the first match wins.
    /// With repeated names (MainMenu has several "Name" and "Image" children), the earliest in that
    /// order is returned.
    /// </summary>
    static GameObject Find(Transform t, string name)
    {
        if (t.gameObject.name == name) return t.gameObject;
        // Enumerating a Transform yields its direct children, inactive ones included, which is why
        // hidden screens are still found.
        foreach (Transform child in t)
        {
            GameObject found = Find(child, name);
            // Returns as soon as one subtree has a hit, without scanning the remaining siblings.
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// Creates the object, parents it, then sets its own active flag. Even with the default true,
    /// it stays inactive in the hierarchy while any ancestor, such as the root, is inactive.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Obj plus one component. The returned component's gameObject is what later calls nest further
    /// children under.
    /// </summary>
    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Makes count new clips named sfx0, sfx1 and so on, so index t maps to the name "sfx" + t;
    /// Battle asks for 15, giving sfx0 to sfx14.
    /// </summary>
    static AudioClip[] Clips(int count)
    {
        return Enumerable.Range(0, count).Select(i => new AudioClip { name = "sfx" + i }).ToArray();
    }

    /// <summary>
    /// Builds managers first, then the canvas and its screens, wiring each field as soon as the
    /// object it points to exists. It returns the scene with the root still inactive.
    /// </summary>
    public static ExampleScene MainMenu()
    {
        ExampleScene scene = new ExampleScene { root = new GameObject("MainMenu") };
        GameObject root = scene.root;
        // Deactivated before anything is added, so no component below wakes before its fields are
        // assigned; the caller activates the root.
        root.SetActive(false);

        Add<Camera>("Main Camera", root);
        // Managers and screens are siblings under the root, so activating the root wakes both
        // groups.
        GameObject managers = Obj("Managers", root);
        Add<DatabaseManager>("DatabaseManager", managers);
        MastersManager masters = Add<MastersManager>("MastersManager", managers);
        UnitManager units = Add<UnitManager>("UnitManager", managers);
        Add<ms_BattleData>("BattleData", managers);
        Add<LoadAssetBundles>("LoadAssetBundles", managers);
        Add<GoogleAnalyticsV4>("GoogleAnalytics", managers);
        Add<IAPmanager>("IAPmanager", managers);
        Add<NotificationManager>("NotificationManager", managers);
        ConversationManager conversation = Add<ConversationManager>("ConversationManager", managers);
        ms_StaminaTracker stamina = Add<ms_StaminaTracker>("StaminaTracker", managers);

        GameObject canvas = Obj("Canvas", root);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<addCameraToCanvas>();
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1000, 600);
        Add<uiScript_LoadScreen>("LoadScreen", canvas);
        // Both start hidden; ConversationManager.Initializetutorial is what activates
        // conversationPanel.
        conversation.conversationPanel = Obj("Conversation", canvas, false);
        stamina.staminaPopup = Obj("Popup_Stamina", canvas, false);

        // Top and bottom menu bars
        GameObject topBar = Obj("TopBar", canvas, false);
        // Both bars start hidden. They are handed to pages.menuBars later, and the bottom bar also
        // hosts the ad buttons and the diamond timer.
        GameObject bottomBar = Obj("BottomBar", canvas, false);
        masters.currentMasterImageLogo = Add<Image>("MasterLogo", topBar);
        // This button gets the master panel as its screen further down, once that panel exists.
        OpenMasterScreen masterButton = Add<OpenMasterScreen>("MasterButton", topBar);
        masterButton.gameObject.AddComponent<menScript_switchMenu>();

        // Popups
        menScript_Popup confirm = Add<menScript_Popup>("Popup_Confirm", canvas, false);
        // The children match menScript_Popup.Show: Message receives the text, Ok shows for plain
        // notices and YesNo for questions.
        confirm.message = Add<Text>("Message", confirm.gameObject);
        confirm.buttonOk = Obj("Ok", confirm.gameObject);
        confirm.buttonsYesNo = Obj("YesNo", confirm.gameObject);
        // Kept in a local so the main menu and the free-diamond button placed inside it can both
        // refer to it.
        GameObject popupDiamonds = Obj("Popup_Diamonds", canvas, false);

        // Home: chapter select, world map and mission list
        GameObject home = Obj("HomeScreen", canvas, false);
        // Chapter select sits inside the home screen, so it is visible only while HomeScreen is
        // active as well.
        GameObject chapterSelect = Obj("ChapterSelect", home, false);
        WorldMapDragger map = Add<WorldMapDragger>("WorldMap", chapterSelect);
        ((RectTransform)map.transform).sizeDelta = new Vector2(3000, 1800);
        // The 3000 by 1800 map is given the 1000 by 600 canvas rect.
        map.canvasTransf = (RectTransform)canvas.transform;
        ms_Missions missions = Add<ms_Missions>("SelectMission", home, false);
        GameObject missionList = Obj("MissionList", missions.gameObject);
        missionList.AddComponent<ResetPosition>();
        // Three hidden mission rows, Mission0 to Mission2, in array order. Each has its button on
        // the row itself, with the boss icon and name as children.
        missions.labels = Enumerable.Range(0, 3).Select(i =>
        {
            MissionInfoLabel label = Add<MissionInfoLabel>("Mission" + i, missionList, false);
            label.selectBattle = label.gameObject.AddComponent<Button>();
            label.bossIcon = Add<Image>("Boss", label.gameObject);
            label.missionName = Add<Text>("Name", label.gameObject);
            return label;
        }).ToArray();

        // Pages
        ms_PageController pages = Add<ms_PageController>("PageController", canvas);
        pages.gameObject.AddComponent<menScript_switchMenu>();
        pages.HomeScreen_Main = home;
        // The bars are passed as a pair, top bar first.
        pages.menuBars = new[] { topBar, bottomBar };
        pages.connectingScreen = Obj("ConnectingScreen", canvas, false);
        pages.heroSelection = Obj("HeroSelection", canvas, false);
        // Hero ids run from 1 to 3, unlike the 0-based loops elsewhere.
        for (int id = 1; id <= 3; id++)
        {
            // Copied into a loop-local so each listener captures its own id. A for-loop variable
            // is shared across iterations, so capturing id directly would pass 4 to every
            // ChooseHero.
            int unitID = id;
            Add<Button>("Hero" + id, pages.heroSelection).onClick.AddListener(() => pages.ChooseHero(unitID));
        }

        CharactersScreen characters = Add<CharactersScreen>("Characters", canvas, false);
        characters.dragbleUnit = Obj("DraggedUnit", characters.gameObject, false);
        characters.dragbleUnit.AddComponent<Image>();
        characters.dragbleUnit.AddComponent<CanvasGroup>();
        // Loaded once and shared by all five slots.
        Sprite empty = Resources.Load<Sprite>("Monsters/Icon_EmptySlots");
        // Five team slots, matching the five-entry team arrays in UnitManager; slot i gets
        // idForInventory i.
        for (int i = 0; i < 5; i++)
        {
            UnitSelecting slot = Add<UnitSelecting>("TeamSlot" + i, characters.gameObject);
            slot.unitIcon = slot.gameObject.AddComponent<Image>();
            slot.emptySprite = empty;
            slot.idForInventory = i;
            slot.gameObject.AddComponent<CanvasGroup>();
            slot.gameObject.AddComponent<menScript_switchMenu>();
            slot.gameObject.AddComponent<Drag_N_Drop>().isTeamSlot = true;
        }

        GameObject changeMaster = Obj("ChangeMaster", canvas, false);
        ms_master_panel panel = Add<ms_master_panel>("MasterPanel", canvas, false);
        panel.masterImage = Add<Image>("Image", panel.gameObject);
        panel.masterName = Add<Text>("Name", panel.gameObject);
        // Connects the top bar's master button to this panel.
        masterButton.screen = panel.gameObject;
        // Six master cards, ids 0 to 5, all sharing the one panel, with Use hidden and Buy shown
        // at the start.
        for (int id = 0; id < 6; id++)
        {
            MasterUIShop shop = Add<MasterUIShop>("Master" + id, changeMaster);
            GameObject slot = shop.gameObject;
            slot.AddComponent<menScript_switchMenu>();
            shop.masterID = id;
            shop.m_MasterPanel = panel;
            shop.MasterImage = Add<Image>("Image", slot);
            shop.MasterTypeIcon = Add<Image>("Type", slot);
            shop.ButtonUse = Obj("Use", slot, false);
            shop.ButtonBuy = Obj("Buy", slot);
            shop.AttBonusValue = Add<Text>("Attack", slot);
            shop.HPBonusValue = Add<Text>("HP", slot);
            shop.SkillNameValue = Add<Text>("Skill", slot);
            shop.DiamondValues = Add<Text>("DiamondsPrice", slot);
            shop.CoinsValues = Add<Text>("CoinsPrice", slot);
        }

        GameObject coins = Obj("Coins", canvas, false);
        GameObject buyGems = Obj("BuyGems", canvas, false);
        // Ids ending in "gems" go to BuyGems and the rest to Coins, so the ten ids split five and
        // five. Each button is named after its id and carries it as itemID_Android.
        foreach (string id in ProductIDs)
            Add<IAPbutton>(id, id.EndsWith("gems") ? buyGems : coins).itemID_Android = id;
        GameObject summon = Obj("SummonMonsters", canvas, false);
        // Five pages in this order, each keyed by its object's name: Characters, ChangeMaster,
        // Coins, BuyGems, SummonMonsters.
        pages.UIPages = new[] { characters.gameObject, changeMaster, coins, buyGems, summon }
            .Select(page => new ms_PageController.UIPage { pageName = page.name, pageObject = page }).ToList();

        pages.unitNameScreen = Obj("UnitName", canvas, false);
        // The UnitScreen component lives on the UnitName object itself.
        pages.unitScreen = pages.unitNameScreen.AddComponent<UnitScreen>();
        pages.unitScreen.backButton = Obj("Back", pages.unitNameScreen);
        pages.unitScreen.backButton.AddComponent<menScript_switchMenu>();
        pages.menuPage_FUSE = Add<menScript_FuseUnits>("Fuse", canvas, false).gameObject;
        // Seven screens: the five UIPages followed by UnitName and Fuse. UIPages must already be
        // assigned, as it is above.
        pages.MenuScreens = pages.UIPages.Select(page => page.pageObject)
            .Concat(new[] { pages.unitNameScreen, pages.menuPage_FUSE }).ToArray();

        ms_Allies allies = Add<ms_Allies>("SelectAlly", canvas, false);
        pages.menuPage_selectAlly = allies.gameObject;
        // Five hidden ally buttons, Ally0 to Ally4, each with a name text and a master icon.
        allies.PotentialAllies = Enumerable.Range(0, 5).Select(i =>
        {
            uiScript_Button_Ally ally = Add<uiScript_Button_Ally>("Ally" + i, allies.gameObject, false);
            ally.userName = Add<Text>("Name", ally.gameObject);
            ally.masterIcon = Add<Image>("Master", ally.gameObject);
            return ally;
        }).ToArray();

        // Main menu
        menScript_mainMenu menu = Add<menScript_mainMenu>("MainMenuScript", canvas);
        // This AudioSource on the menu object is separate from the Sfx source assigned to
        // _audioSource below.
        menu.gameObject.AddComponent<AudioSource>();
        menu.gameObject.AddComponent<menScript_switchMenu>();
        menu.UNITmanager = units;
        menu.PAGEmanager = pages;
        menu.uiObj_ChapterSelect = chapterSelect;
        // SelectChapter is created here, inside chapter select, and nothing else holds a reference
        // to it.
        menu.uiObj_select_chapter = Obj("SelectChapter", chapterSelect);
        menu.uiObj_select_mission = missions.gameObject;
        menu.characterScreen = characters.gameObject;
        menu.uiLabel_currentChapter = Add<Text>("CurrentChapter", home);
        // The leader portrait sits inside a hidden LeaderFrame, so it shows only once that frame
        // is activated.
        menu.uiPortrait_Leader = Add<Image>("Leader", Obj("LeaderFrame", home, false));
        menu.uiObj_Coins = Add<Text>("CoinsLabel", topBar);
        menu.uiObj_Diamonds = Add<Text>("DiamondsLabel", topBar);
        menu.UIL_PlayerName = Add<Text>("PlayerName", topBar);
        menu.uiPopup_Diamonds = popupDiamonds;
        menu.uiObj_select_mainmenu = Obj("SelectMainMenu", canvas, false);
        menu.uiPopup_Confirm = confirm;
        menu._audioSource = Add<AudioSource>("Sfx", canvas);
        // One menu clip, sfx0.
        menu._sfxMenuClips = Clips(1);

        // Rewarded ads and the free-diamond timer
        UnityAdsManager ads = Add<UnityAdsManager>("UnityAdsManager", managers);
        // Two hidden free buttons in the bottom bar, diamonds first, then coins.
        ads.bttnFree = new[] { Obj("FreeDiamondButton", bottomBar, false), Obj("FreeCoinsButton", bottomBar, false) };
        ads.buttonWatchAd = Obj("WatchAd", bottomBar);
        ads.popUp_limit = Obj("Popup_Limit", canvas, false);
        ads.popUp_diamonds = Obj("Popup_FreeDiamond", canvas, false);
        // PopUp_Text.Show fills this label and then activates the popup.
        ads.popUp_coins = Add<PopUp_Text>("Popup_Coins", canvas, false);
        ads.popUp_coins.label = Add<Text>("Label", ads.popUp_coins.gameObject);
        ms_AdRewardTracker tracker = Add<ms_AdRewardTracker>("AdRewardTracker", managers);
        tracker.DiamondTimer = Add<Text>("DiamondTimer", bottomBar);
        tracker.FreeDiamondButton = Add<Image>("FreeDiamondIcon", bottomBar);
        // This button goes inside Popup_Diamonds and the shop one inside BuyGems, so both of those
        // objects must already exist.
        tracker.PopInsufficient_FreeDiamond = Add<Button>("FreeDiamond", popupDiamonds);
        tracker.ShopFreeDiamondButton = Add<Button>("ShopFreeDiamond", buyGems);

        // Small UI pieces
        uiFader fader = Add<uiFader>("Fader", canvas, false);
        fader.image = fader.gameObject.AddComponent<Image>();
        Add<ScrollRect>("Scroll", home).gameObject.AddComponent<EnableScroll>();
        GameObject register = Obj("Register", canvas, false);
        ms_Register registerScript = register.AddComponent<ms_Register>();
        customInputField login = Add<customInputField>("Login", register);
        // One Text serves both as the input field's display and as the register script's login
        // string, so both read the same component.
        login.field = registerScript.loginStr = login.gameObject.AddComponent<Text>();
        login.defaultText = "Name";
        registerScript.UIB_Register = Obj("RegisterButton", register, false);
        Add<SocialManager>("Social", bottomBar);
        // The debug label is a sibling on the canvas, not a child of the debugger.
        Add<customDebugger>("Debugger", canvas).label = Add<Text>("DebugLabel", canvas);
        return scene;
    }

    /// <summary>The pieces of the battle screen that the scripts here drive.</summary>
    public static ExampleScene Battle()
    {
        // Same pattern as MainMenu, under a root named GameScene.
        ExampleScene scene = new ExampleScene { root = new GameObject("GameScene") };
        GameObject root = scene.root;
        // Kept inactive so the managers' and effects' Awake waits until the caller activates the
        // root.
        root.SetActive(false);

        BattleManager battle = Add<BattleManager>("BattleManager", root);
        GameManager game = Add<GameManager>("GameManager", root);
        // The source sits on the GameManager object. PlayAudio(t) plays _sfxClips[t], so t must be
        // 0 to 14.
        game._audioSource = game.gameObject.AddComponent<AudioSource>();
        game._sfxClips = Clips(15);

        battle_HealthBar bar = Add<battle_HealthBar>("HealthBar", root);
        bar.BATTLEmanager = battle;
        bar.counter_HealthChange = Add<Text>("HealthChange", bar.gameObject);
        bar.counter_CurrentHealth = Add<Text>("CurrentHealth", bar.gameObject);
        bar.ActualBackground = Add<Image>("Background", bar.gameObject);
        bar.ActualForeground = Add<Image>("Foreground", bar.gameObject);
        // Each public Sprite field of the health bar gets its own new sprite named after that
        // field. Reflection means new Sprite fields are covered without changes here.
        foreach (var f in typeof(battle_HealthBar).GetFields().Where(f => f.FieldType == typeof(Sprite)))
            f.SetValue(bar, new Sprite { name = f.Name });
        // Added disabled so it does not animate on activation; enabling it later restarts from the
        // resting scale.
        bar.gameObject.AddComponent<ScaleTo>().enabled = false;

        comboScript combo = Add<comboScript>("Combo", root, false);
        combo.UIL_comboText = Add<Text>("ComboText", combo.gameObject);
        combo.pEffect = combo.gameObject.AddComponent<ParticleSystem>();
        combo.anm_scale = combo.gameObject.AddComponent<ScaleTo>();
        combo.exit = combo.gameObject.AddComponent<MoveTo>();
        // Both animations are turned off in one chained assignment, and each restarts its timer
        // from zero when enabled.
        combo.anm_scale.enabled = combo.exit.enabled = false;

        battle_EnemyUnit enemy = Add<battle_EnemyUnit>("Enemy", root);
        enemy.BATTLEmanager = battle;
        // The card is a child of the enemy and points back to it through Monster.
        ms_CollectionCard card = Add<ms_CollectionCard>("CollectionCard", enemy.gameObject);
        card.Monster = enemy;
        card.spin = card.gameObject.AddComponent<SpinFor>();
        card.move = card.gameObject.AddComponent<MoveTo>();
        card.scale = card.gameObject.AddComponent<ScaleTo>();
        // Spin, move and scale stay off until enabled, and each then runs its own timer from zero.
        card.spin.enabled = card.move.enabled = card.scale.enabled = false;
        return scene;
    }
}
