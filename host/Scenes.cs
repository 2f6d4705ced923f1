// The scenes the game expects, built in code (the repository has no scene files): the boot scene and "MainScene".
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ElneRex;

/// <summary>
/// Builds the objects each scene must hold, as the game's scripts look them up (by type, name or
/// tag), with the inspector values they read. Every root is created inactive, filled, and then
/// activated in the order the scripts need, so that Awake and Start run in that order.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The engine's part before the first frame: the game plays as a phone (touch input) and
    /// "MainScene" is known by name to Application.LoadLevelAsync.
    /// </summary>
    public static void Register()
    {
        Application.platform = RuntimePlatform.Android;
        Application.RegisterScene("MainScene", BuildMainScene);
        // The game keeps its sounds under Audio/ and loads the ambiences untyped (cAudioManager.ChangeAmbient).
        Resources.RegisterAssetType("Audio/", typeof(AudioClip));
        Track.RegisterPrefabs();
    }

    #region Boot scene

    /// <summary>
    /// The first scene: the loading overlay with its progress, the store, the save system and the
    /// managers that live through every scene. The overlay loads "MainScene" once the store is up.
    /// </summary>
    public static void BuildBoot()
    {
        List<GameObject> order = new List<GameObject>();

        // Loading overlay: cGameInit sits inside the loading screen so it survives the scene switch.
        GameObject overlay = Build.Root("FullscreenUI", "FullscreenUI");
        Build.Add<Canvas>(overlay);
        Build.Add<CanvasGroup>(overlay);
        Build.Add<GraphicRaycaster>(overlay);
        cLoadingScreen loading = Build.Add<cLoadingScreen>(overlay);
        loading.m_LoadingScreen = Build.Child("LoadingScreen", overlay);
        loading.m_WhiteScreen = Build.Child("WhiteScreen", overlay, false);
        cGameInit init = Build.Child<cGameInit>("GameInit", loading.m_LoadingScreen);
        init.m_Text = Build.Child<TextMeshProUGUI>("Text", init.gameObject);
        init.m_ProgressBar = Build.Child<Image>("ProgressBar", init.gameObject);
        order.Add(overlay);

        // Store (Soomla) with its event handlers.
        GameObject store = Build.Root("Store");
        Build.Add<cFatStoreManager>(store);
        Build.Add<StoreEventHandler_ConflictResolver>(store);
        Build.Add<StoreEventHandler_Reporter>(store);
        order.Add(store);

        // Save system.
        GameObject save = Build.Root("SaveData");
        Build.Add<cSaveDataManager>(save);
        Build.Add<cSaveDataComponent_Player>(save);
        Build.Add<cSaveDataComponent_Stats>(save).m_DBSyncKey = "stats";
        order.Add(save);

        // Outside services (stand-ins): ads, device, social sign-in, remote data.
        order.Add(Manager<AdFrameworkManager>("AdFrameworkManager"));
        order.Add(Manager<FatApp>("FatApp"));
        order.Add(Manager<ZendeNor.cSocialPlayerManager>("SocialPlayerManager"));
        order.Add(Manager<ZendeNor.cFacebookManager>("FacebookManager"));
        order.Add(Manager<ZendeNor.cGameCenterManager>("GameCenterManager"));
        order.Add(Manager<cRemoteDataManager>("RemoteDataManager"));
        order.Add(Manager<cFFDatabaseController>("FFDatabaseController"));

        // Persistent managers.
        GameObject analytics = Build.Root("AnalyticsManager");
        cAnalyticsManager analyticsManager = Build.Add<cAnalyticsManager>(analytics);
        analyticsManager.m_Interface = Build.Add<AnalyticsInterface>(analytics);
        order.Add(analytics);

        GameObject characters = Build.Root("CharacterManager");
        Build.Add<cCharacterManager>(characters).m_CharacterItemIDs = CharacterItemIDs();
        order.Add(characters);

        order.Add(Manager<cCharacterPerkManager>("CharacterPerkManager"));
        order.Add(Manager<cMissionManager>("MissionManager"));
        order.Add(Manager<cDailyPlayManager>("DailyPlayManager"));
        order.Add(Manager<cDailyChallengeManager>("DailyChallengeManager"));
        order.Add(Manager<cSuggestedPurchaseManager>("SuggestedPurchaseManager"));
        order.Add(Manager<cUnlockedItemManager>("UnlockedItemManager"));
        order.Add(Manager<cStartingAreaManager>("StartingAreaManager"));
        order.Add(Manager<cNewItemNotificationManager>("NewItemNotificationManager"));
        order.Add(Manager<cAchievementManager>("AchievementManager"));

        GameObject localNotifications = Manager<cLocalNotificationManagerRules_Dash>("LocalNotificationManager");
        Build.Add<cLocalNotificationManager>(localNotifications);
        order.Add(localNotifications);

        GameObject rateMe = Manager<cRateMeRules_Dash>("RateMeManager");
        Build.Add<cRateMeManager>(rateMe);
        order.Add(rateMe);

        GameObject tournament = Manager<cWeeklyTournamentManager>("WeeklyTournamentManager");
        tournament.GetComponent<cWeeklyTournamentManager>().m_WeeklyTournamentRewards = new cWeeklyTournamentManager.cWeeklyTournamentRewards[] { new cWeeklyTournamentManager.cWeeklyTournamentRewards() };
        order.Add(tournament);

        order.Add(Manager<cWallpaperPreview>("WallpaperPreview", true));

        order.Add(Manager<cInGameHighscore>("InGameHighscore", true));

        order.Add(Manager<cInGameMultiplierDisplay>("InGameMultiplierDisplay", true));

        order.Add(Manager<cUICameraManager>("UICameraManager", true));

        GameObject menu = Build.Root("EasyMenu");
        cEasyMenu easyMenu = Build.Add<cEasyMenu>(menu);
        // One entry per page type: cEasyMenu.SwitchPage changes page only to a listed type.
        for (cEasyMenu.ePage page = cEasyMenu.ePage.PAGE_NONE; page <= cEasyMenu.ePage.PAGE_PAUSE; page++)
        {
            cEasyMenuPage entry = new cEasyMenuPage();
            entry.m_PageType = page;
            easyMenu.m_EasyMenuPages.Add(entry);
        }
        Build.Blanks(easyMenu, "m_TopBar");
        order.Add(menu);

        GameObject deals = Build.Root("DealsManager");
        Build.Add<cDealsManager>(deals).m_DealItemsEditor = Deals();
        Build.Add<cStarterPackPrompt>(deals);
        order.Add(deals);

        GameObject notifications = Build.Root("NotificationManager");
        Build.Add<Canvas>(notifications);
        cNotificationManager notificationManager = Build.Add<cNotificationManager>(notifications);
        notificationManager.m_MissionNotification = Notification<cMissionNotification>(notifications, "MissionNotification");
        notificationManager.m_AchievementNotification = Notification<cAchievementNotification>(notifications, "AchievementNotification");
        notificationManager.m_MissionSetCompleteNotification = Notification<cMissionSetCompleteNotification>(notifications, "MissionSetCompleteNotification");
        notificationManager.m_MoneyRewardNotification = Notification<cMoneyRewardNotification>(notifications, "MoneyRewardNotification");
        notificationManager.m_FacebookWelcomeNotification = Notification<cFacebookWelcomeNotification>(notifications, "FacebookWelcomeNotification");
        notificationManager.m_DailyChallengeNotification = Notification<cDailyChallengeNotification>(notifications, "DailyChallengeNotification");
        order.Add(notifications);

        GameObject popups = Build.Root("PopupManager");
        Build.Add<GraphicRaycaster>(popups);
        cPopupManager popupManager = Build.Add<cPopupManager>(popups);
        GameObject popupCanvas = Build.Child("Popups", popups);
        Build.Add<Canvas>(popupCanvas);
        popupManager.m_PopupsAttachedTo = popupCanvas.transform;
        Popups(popupCanvas);
        order.Add(popups);

        foreach (GameObject root in order)
        {
            root.SetActive(true);
        }
    }

    /// <summary>
    /// A notification view as its prefab has it: its texts (and art) on show, and its Animation with
    /// a clip of a plain length, the time it stays on screen (the manager drops it when the clip ends).
    /// </summary>
    static T Notification<T>(GameObject parent, string name) where T : Component
    {
        T view = Build.Art(Build.Child<T>(name, parent));
        foreach (Transform child in view.transform)
        {
            child.gameObject.SetActive(true);
        }
        view.GetComponentsInChildren<Animation>(true)[0].clip = Clip(name, 2.5f);
        return view;
    }

    /// <summary>
    /// The store's item id of each runner, indexed by cCharacterManager.eRunner.
    /// </summary>
    static string[] CharacterItemIDs()
    {
        string[] ids = new string[(int)cCharacterManager.eRunner.CHARACTER_COUNT];
        ids[(int)cCharacterManager.eRunner.AgentDash] = FatStore.AGENT_DASH_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.AgentDash_Groovy] = FatStore.GROOVY_OUTFIT_DASH_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.AgentDash_Tuxedo] = FatStore.DINNER_JACKET_DASH_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.AgentDash_Tacticalturtleneck] = FatStore.SPY_GEAR_DASH_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.JoannaGoodtug] = FatStore.JOANNA_GOODTUG_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.JoannaGoodtug_flying] = FatStore.AVIATOR_GOODTUG_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.JoannaGoodtug_catsuit] = FatStore.CATGIRL_GOODTUG_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.JoannaGoodtug_groovy] = FatStore.RETRO_GOODTUG_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.JoannaGoodtug_swimsuit] = FatStore.BIKINI_GOODTUG_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.DrQuantumFinger] = FatStore.DR__QUANTUMFINGER_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.ViscountVoodoo] = FatStore.VISCOUNT_VOODOO_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.Bobajob] = FatStore.BOBAJOB_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.JawBone] = FatStore.JAWBONE_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.TheQueen] = FatStore.THE_QUEEN_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.DashJr] = FatStore.DASH_JUNIOR_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.AgentRiley] = FatStore.RILEY_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.AgentDash_Gold] = FatStore.GOLDEN_DASH_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.JoannaGoodtug_gold] = FatStore.GOLDEN_GOODTUG_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.DashJr_kungfu] = FatStore.DASH_JUNIOR_KUNGFU_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.DashJr_future] = FatStore.DASH_JUNIOR_FUTURE_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.AgentRiley_camo] = FatStore.RILEY_CAMO_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.AgentRiley_retro] = FatStore.RILEY_RETRO_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.AgentDash_blocky] = FatStore.BLOCKY_DASH_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.AgentRiley_blocky] = FatStore.RILEY_BLOCKY_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.AgentDash_Swimsuit] = FatStore.AGENT_DASH_SWIMSUIT_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.JawBone_Wrestler] = FatStore.JAWBONE_WRESTLER_GOOD_ITEM_ID;
        ids[(int)cCharacterManager.eRunner.Bobajob_Formal] = FatStore.BOBAJOB_FORMAL_GOOD_ITEM_ID;
        return ids;
    }

    /// <summary>
    /// The four packs of the store's deals page, each kept until bought, with what it gives.
    /// </summary>
    static List<cDealsManager.cDealsManagerItem> Deals()
    {
        List<cDealsManager.cDealsManagerItem> deals = new List<cDealsManager.cDealsManagerItem>();
        deals.Add(Deal(FatStore.STARTER_PACK_GOOD_ITEM_ID, FatStore.DEALSTARTER_GEMS_GOOD_ITEM_ID, FatStore.DEALSTARTER_MICROFILMS_GOOD_ITEM_ID, FatStore.DEALSTARTER_AIRDROP_GOOD_ITEM_ID, FatStore.DEALSTARTER_CONTINUES_GOOD_ITEM_ID));
        deals.Add(Deal(FatStore.VALUE_PACK_GOOD_ITEM_ID, FatStore.DEALVALUE_GEMS_GOOD_ITEM_ID, FatStore.DEALVALUE_MICROFILMS_GOOD_ITEM_ID, FatStore.DEALVALUE_AIRDROP_GOOD_ITEM_ID, FatStore.DEALVALUE_CONTINUES_GOOD_ITEM_ID));
        deals.Add(Deal(FatStore.PREMIUM_PACK_GOOD_ITEM_ID, FatStore.DEALPREMIUM_GEMS_GOOD_ITEM_ID, FatStore.DEALPREMIUM_MICROFILMS_GOOD_ITEM_ID, FatStore.DEALPREMIUM_AIRDROP_GOOD_ITEM_ID, FatStore.DEALPREMIUM_CONTINUES_GOOD_ITEM_ID));
        deals.Add(Deal(FatStore.BARGAIN_PACK_GOOD_ITEM_ID, FatStore.DEALBARGAIN_GEMS_GOOD_ITEM_ID, FatStore.DEALBARGAIN_MICROFILMS_GOOD_ITEM_ID, FatStore.DEALBARGAIN_CONTINUES_GOOD_ITEM_ID));
        return deals;
    }

    static cDealsManager.cDealsManagerItem Deal(string dealId, params string[] itemIds)
    {
        cDealsManager.cDealsManagerItem deal = new cDealsManager.cDealsManagerItem();
        deal.m_DealType = cDealsManager.eDealType.DEAL_PERMANENT;
        deal.m_SoomlaDealId = dealId;
        foreach (string itemId in itemIds)
        {
            cDealsManager.cDealsManagerItem.cDealItems item = new cDealsManager.cDealsManagerItem.cDealItems();
            item.m_ItemSoomlaId = itemId;
            // Gems and microfilms are not given again by a restore (cDealsManager.eDealItemType).
            if (itemId.EndsWith("_Gems") || itemId.EndsWith("_Microfilms"))
            {
                item.m_DealItemType = cDealsManager.eDealItemType.CANT_BE_RESTORED;
            }
            deal.m_DealItems.Add(item);
        }
        return deal;
    }

    /// <summary>
    /// The popups the code opens by name, each with a Close button (as its close button would be
    /// wired) and the answer buttons of the prompts.
    /// </summary>
    static void Popups(GameObject parent)
    {
        // Short of currency, a purchase's popup shows over the popup it was bought from.
        cPopupNotEnoughGems gems = Build.Popup<cPopupNotEnoughGems>(parent, "popup_not_enough_gems");
        gems.m_ShowOverOtherPopups = true;
        Build.Button(gems.gameObject, "Cancel", gems.CancelPopUp);
        cPopupNotEnoughGems microfilms = Build.Popup<cPopupNotEnoughGems>(parent, "popup_not_enough_microfilms");
        microfilms.m_ShowOverOtherPopups = true;
        Build.Button(microfilms.gameObject, "Cancel", microfilms.CancelPopUp);
        cPopupsStarterPackPrompt starter = Build.Popup<cPopupsStarterPackPrompt>(parent, "popup_StarterDeal");
        Build.Button(starter.gameObject, "NoThanks", starter.IgnorePurchase);
        cPopupsValuePackPrompt value = Build.Popup<cPopupsValuePackPrompt>(parent, "popup_ValueDeal");
        Build.Button(value.gameObject, "NoThanks", value.IgnorePurchase);
        cPopupsPremiumPackPrompt premium = Build.Popup<cPopupsPremiumPackPrompt>(parent, "popup_PremiumDeal");
        Build.Button(premium.gameObject, "NoThanks", premium.IgnorePurchase);
        cPopupsBargainPackPrompt bargain = Build.Popup<cPopupsBargainPackPrompt>(parent, "popup_BargainDeal");
        Build.Button(bargain.gameObject, "NoThanks", bargain.IgnorePurchase);
        Build.Popup<cPopupDealsPurchase>(parent, "popup_Deals_Purchase");
        Build.Popup<cPopupUnlockedMessage>(parent, "popup_unlocked_message");
        Build.Popup<cPopupRateMePrompt>(parent, "popup_RateMe");
        Build.Popup<cPopupLocalNotificationPermissions>(parent, "popup_LocalNotificationPermissions");
        cPopupFFMessage message = Build.Popup<cPopupFFMessage>(parent, "popup_FF_Message");
        // The title and body are on show in the popup (the placeholders are made hidden).
        message.m_TitleText.gameObject.SetActive(true);
        message.m_BodyText.gameObject.SetActive(true);
        // With a link, OK (opens it) beside the popup's close; without, its close alone (cPopupFFMessage.SetButtons).
        // The close stays outside both layouts: the back key presses it (cPopupBase.BackButtonPressed).
        message.m_Doublebuttons = Build.Child("DoubleButtons", message.gameObject);
        Build.Button(message.m_Doublebuttons, "OK", message.ButtonPressed);
        message.m_SingleButton = Build.Child("SingleButton", message.gameObject);
        Build.Popup<cPopupWait>(parent, "popup_Wait");
        Build.Popup<cPopupSync>(parent, "popup_Sync");
    }

    /// <summary>
    /// A root object with one component; art: its art fields get blank placeholders.
    /// </summary>
    static GameObject Manager<T>(string name, bool art = false) where T : Component
    {
        GameObject go = Build.Root(name);
        T component = Build.Add<T>(go);
        if (art)
        {
            Build.Art(component);
        }
        return go;
    }

    #endregion

    #region MainScene

    /// <summary>
    /// The game scene: the game manager first, then the runner, camera, track, pools, audio,
    /// input, boosts, light and the UI pages with the buttons that carry the jobs.
    /// </summary>
    public static void BuildMainScene()
    {
        List<GameObject> order = new List<GameObject>();

        // Game manager: Awake copies the tweakables asset and reads the light-map manager beside it.
        GameObject game = Build.Root("GameManager");
        Build.Add<cLightmapManager>(game);
        cGameManager gameManager = Build.Add<cGameManager>(game);
        gameManager.m_Tweakables = TweakablesAsset();
        order.Add(game);
        // The legacy save is processed in the scene that lasts (the object is not kept across scenes).
        order.Add(Manager<cDownloadPreviousSaveData>("DownloadPreviousSaveData"));

        // The curved-world shader settings the camera's curve manager writes into.
        order.Add(Manager<VacuumShaders.CurvedWorld.CurvedWorld_GlobalController>("CurvedWorld_GlobalController"));

        // Main camera (animated rig) under the follow object.
        GameObject rig = Build.Root("CameraRig");
        Build.Add<cCameraFollow>(rig);
        GameObject cameraObject = Build.Child("Main Camera", rig);
        cameraObject.tag = "MainCamera";
        Build.Add<Camera>(cameraObject);
        Build.Add<Animator>(cameraObject);
        cCurvedWorldManager curve = Build.Add<cCurvedWorldManager>(cameraObject);
        curve.m_FogPerEnvironment = Fog();
        Build.Add<cCameraManager>(cameraObject);
        order.Add(rig);

        // Pools before the track: cSectionsManager.Awake finds the pool manager.
        order.Add(Manager<cPoolManager>("PoolManager"));

        // Track: sections and their collection sets.
        GameObject sections = Build.Root("SectionsManager");
        // The collection sets asset, built from the game's set list (XMLs/setlist.xml) as the editor builds it.
        Track.SectionSets(Build.Add<cSectionSetManager>(sections));
        Build.Add<cSectionsManager>(sections);
        order.Add(sections);

        order.Add(Manager<cMysteryBoxManager>("MysteryBoxManager"));

        order.Add(Manager<cIAP3DObjectManager>("IAP3DObjectManager", true));

        GameObject audio = Build.Root("AudioManager");
        cAudioManager audioManager = Build.Add<cAudioManager>(audio);
        audioManager.m_MusicSource = new AudioSource[] { Build.Child<AudioSource>("Music_0", audio), Build.Child<AudioSource>("Music_1", audio) };
        order.Add(audio);

        // The runner: the character prefab is loaded into m_RunnerHolder; the drone follows it.
        GameObject runner = Build.Root("Runner", "Player");
        cCharacterController character = Build.Add<cCharacterController>(runner);
        Build.Add<cAnimationController>(runner);
        character.m_RunnerHolder = Build.Child("RunnerHolder", runner);
        Build.Blanks(character, "m_DisintegrateEffect", "m_WaterSplash", "m_ToxicSplash", "m_LavaSplash", "m_SloMoEffects");
        character.m_AnimationBlendHelper = Linear();
        character.m_LaneMovementHelper = Linear();
        character.m_JetpackMovementHelper = Linear();
        GameObject drone = Build.Child("Drone", runner);
        // The drone model's animator (its controller is art: parameters are kept, no states are waited for).
        Build.Add<Animator>(drone);
        Build.Add<cDroneAnimator>(drone).m_LaneSwitch = Linear();
        cDrone droneScript = Build.Add<cDrone>(drone);
        Build.Blanks(droneScript, "m_DestroyObstacleEffect", "m_DroneLensBeam", "m_DroneObject");
        character.m_Drone = droneScript;
        order.Add(runner);

        order.Add(Manager<cInputManager>("InputManager"));

        GameObject boosts = Build.Root("BoostsManager");
        cBoostsManager boostsManager = Build.Add<cBoostsManager>(boosts);
        Build.Blanks(boostsManager, "m_PickupEffect");
        Boost(boosts, cBoostsManager.eBoosts.BOOST_MAGNET, FatStore.MAGNET_GOOD_ITEM_ID);
        Boost(boosts, cBoostsManager.eBoosts.BOOST_JETPACK, FatStore.JETPACK_GOOD_ITEM_ID);
        Boost(boosts, cBoostsManager.eBoosts.BOOST_SLOMO, FatStore.SLOWMO_GOOD_ITEM_ID);
        Boost(boosts, cBoostsManager.eBoosts.BOOST_CLOAK, FatStore.CLOAK_GOOD_ITEM_ID);
        Boost(boosts, cBoostsManager.eBoosts.BOOST_MULTIPLIER, FatStore.MULTIPLIER_GADGET_GOOD_ITEM_ID);
        for (cBoostsManager.eBoosts type = cBoostsManager.eBoosts.BOOST_MAGNET; type < cBoostsManager.eBoosts.BOOST_COUNT; type++)
        {
            Track.GadgetPickup(boosts, type);
        }
        order.Add(boosts);

        GameObject light = Build.Root("Directional Light", "Main_Directional_Light");
        Build.Add<Light>(light);
        Build.Add<cLightAdjustment>(light).m_LightsPerScene = Lights();
        order.Add(light);

        order.Add(BuildUI());

        foreach (GameObject root in order)
        {
            root.SetActive(true);
        }
    }

    /// <summary>
    /// The tweakables asset: a prefab whose copy sets the game's tuning values.
    /// </summary>
    static Object TweakablesAsset()
    {
        GameObject asset = Build.Root("Tweakables");
        Build.Add<cTweakables>(asset);
        PlayerLoopStandIn.MarkAsPrefab(asset);
        asset.SetActive(true);
        return asset;
    }

    /// <summary>
    /// A straight 0..1 curve, where the inspector holds the lane-switch and blend curves.
    /// </summary>
    static AnimationCurve Linear()
    {
        return new AnimationCurve(new Keyframe(0.0f, 0.0f, 1.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 1.0f));
    }

    /// <summary>
    /// An animation clip of a plain length, where art would hold a clip (nothing is posed).
    /// </summary>
    static AnimationClip Clip(string name, float length)
    {
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        clip.length = length;
        return clip;
    }

    static cCurvedWorldManager.cFogForScene[] Fog()
    {
        cCurvedWorldManager.cFogForScene[] fog = new cCurvedWorldManager.cFogForScene[(int)cSectionsManager.eEnvironment.COUNT];
        for (int i = 0; i < fog.Length; i++)
        {
            fog[i] = new cCurvedWorldManager.cFogForScene();
            fog[i].m_Environment = (cSectionsManager.eEnvironment)i;
        }
        return fog;
    }

    static cLightForScene[] Lights()
    {
        cLightForScene[] lights = new cLightForScene[(int)cSectionsManager.eEnvironment.COUNT];
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i] = new cLightForScene();
            lights[i].m_Environment = (cSectionsManager.eEnvironment)i;
            lights[i].m_AmbientLightColour = Color.white;
            lights[i].m_DirectionalLight = Color.white;
        }
        return lights;
    }

    static void Boost(GameObject boosts, cBoostsManager.eBoosts type, string storeItem)
    {
        cBoost boost = Build.Child<cBoost>("Boost_" + type, boosts);
        boost.m_BoostType = type;
        boost.m_StoreItemName = storeItem;
        // Seconds the gadget lasts at store upgrade level 0..6 (inspector values).
        boost.m_fTime = new float[] { 10.0f, 12.0f, 14.0f, 16.0f, 18.0f, 20.0f, 22.0f };
    }

    #endregion

    #region UI

    /// <summary>
    /// The UI manager and its page groups. The pages and the buttons are named as the code asks
    /// for them; `press &lt;name&gt;` finds a button by its object name.
    /// </summary>
    static GameObject BuildUI()
    {
        GameObject ui = Build.Root("UIManager");
        cUIManager uiManager = Build.Add<cUIManager>(ui);
        // A screen-space UI: the camera sees one pixel per unit, the screen centred on the origin.
        uiManager.m_UICamera = Build.Child<Camera>("UICamera", ui);
        uiManager.m_UICamera.orthographic = true;
        uiManager.m_UICamera.orthographicSize = Screen.height * 0.5f;
        uiManager.m_UICamera.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);

        // Main menu: tapping anywhere outside the buttons starts a run.
        GameObject hub = Build.Page(Build.Group(ui, "HUB", cUIPageGroup.eGroupType.GROUP_TYPE_ROOT_LEVEL), "HUB");
        Build.Art(Build.Add<cHUBActions>(hub));
        GameObject tapArea = Build.Child("TapArea", hub);
        Build.Add<RectTransform>(tapArea).sizeDelta = new Vector2(Screen.width, Screen.height);
        Build.Add<cTapToPlay>(tapArea).m_TapArea = tapArea.GetComponent<RectTransform>();
        GameObject hubButtons = Build.Child("HUB_Buttons", hub);
        Build.GameButton(hubButtons, "Play", cButton.eButton.TAP_TO_PLAY);
        // The store opens on its background page (cHUBActions saves when it closes) with the gadgets.
        Build.GameButton(hubButtons, "Shop", cButton.eButton.SHOP).GetComponent<Button>().onClick.AddListener(() => cUIManager.GetInstance().ShowPage("Store_White_Background_Bottom"));
        Build.GameButton(hubButtons, "Missions", cButton.eButton.SHOW_MISSIONS);
        Build.GameButton(hubButtons, "Gems", cButton.eButton.SHOW_IAP_GEMS);
        Build.GameButton(hubButtons, "Microfilms", cButton.eButton.SHOW_IAP_MICROFILMS);
        Build.GameButton(hubButtons, "Music", cButton.eButton.TOGGLE_MUSIC);
        Build.GameButton(hubButtons, "Sound", cButton.eButton.TOGGLE_SOUND);
        Build.GameButton(hubButtons, "Credits", cButton.eButton.CREDITS);

        // In game: HUD values, the run's buttons and bars, the 3-2-1-GO counter.
        GameObject inGameGroup = Build.Group(ui, "InGame", cUIPageGroup.eGroupType.GROUP_TYPE_ROOT_LEVEL);
        GameObject inGame = Build.Page(inGameGroup, "InGame");
        TextValue(inGame, "Distance", cTextValue.eType.TYPE_DISTANCE);
        TextValue(inGame, "Score", cTextValue.eType.TYPE_SCORE);
        TextValue(inGame, "Gems", cTextValue.eType.TYPE_GEMS);
        TextValue(inGame, "Multiplier", cTextValue.eType.TYPE_MULTIPLIER);
        // The run's buttons and bars register with cEasyMenu in Start, so they sit on the always-active
        // group and show themselves (their canvases) when the game says so.
        IngameButton(inGameGroup, "Pause", cButton.eButton.INGAME_PAUSE);
        IngameButton(inGameGroup, "SloMo", cButton.eButton.INGAME_SLOMO);
        IngameButton(inGameGroup, "UseDrone", cButton.eButton.INGAME_USE_DRONE);
        // The run-start offers are store items: use one owned, or buy one with gems.
        IngameStoreItem<cStoreItemAirdrop>(inGameGroup, "AirDrop", cButton.eButton.INGAME_AIRDROP, FatStore.AIRDROP_GOOD_ITEM_ID);
        IngameStoreItem<cStoreItemMultiplier>(inGameGroup, "Plus5Multiplier", cButton.eButton.INGAME_PLUS_5_MULTIPLIER, FatStore.FIVEX_MULTIPLIER_GOOD_ITEM_ID);
        IngameStoreItem<cDroneStoreItemInGame>(inGameGroup, "BuyDrone", cButton.eButton.INGAME_BUY_DRONE, FatStore.STANDARD_DRONE_GOOD_ITEM_ID);
        for (cIngameProgressBar.eProgressBar type = (cIngameProgressBar.eProgressBar)0; type < cIngameProgressBar.eProgressBar.COUNT; type++)
        {
            Build.Art(Build.Child<cIngameProgressBar>("Bar_" + type, inGameGroup)).m_Type = type;
        }
        // The counter lives on the always-active group; its images on the (hidden until shown) page.
        GameObject counterPage = Build.Page(inGameGroup, "ingame_321GO_Page", false);
        cStartCounter counter = Build.Add<cStartCounter>(inGameGroup);
        for (int i = 0; i < counter.m_pImage.Length; i++)
        {
            counter.m_pImage[i] = Build.Art(Build.Child<cStartCounterImageScale>("Counter_" + (3 - i), counterPage, false));
        }
        foreach (string hint in new string[] { "Tutorial_SwipeLeft", "Tutorial_SwipeRight", "Tutorial_SwipeUp", "Tutorial_SwipeDown", "Tutorial_Tap", "Tutorial_Drone" })
        {
            Build.Page(inGameGroup, hint, false);
        }
        Build.Page(inGameGroup, "ingame_TapToShootPage", false);
        Build.Page(inGameGroup, "ingame_BaseDestroyedPage", false);

        // End of a run: game over (continue), then the results; root pages of the run's group, so
        // each one shown replaces the other (the game shows "InGame" again on a continue).
        GameObject resultsGroup = inGameGroup;
        Build.Page(resultsGroup, "GameOver");
        GameObject results = Build.Page(resultsGroup, "Results_Results");
        Build.Button(results, "Retry", () => cEasyMenu.GetInstance().ButtonResultsRestartPressed());
        Build.Button(results, "Menu", () => cEasyMenu.GetInstance().ButtonRestartPressed());
        Track.RunEnd(resultsGroup);

        // Overlays.
        GameObject pause = Build.Page(Build.Group(ui, "pause_ui", cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY), "pause_ui_page");
        Build.Button(pause, "Resume", () => cEasyMenu.GetInstance().ButtonResumePressed());
        Build.GameButton(pause, "Home", cButton.eButton.PAUSE_HOME);
        GameObject settings = Build.Group(ui, "settings_ui", cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY);
        Build.Page(settings, "Settings");
        Build.Page(settings, "Credits");
        GameObject storePages = Build.Group(ui, "StorePages", cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY);
        Build.Page(storePages, "gadget");
        Build.Page(storePages, "Store_White_Background_Bottom", false);
        Build.Page(storePages, "Gradient_BG_Gems");
        Build.Page(storePages, "Gradient_BG_Microfilms");
        Build.Page(Build.Group(ui, "Missions", cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY), "Mission_Objectives");
        Build.Page(Build.Group(ui, "TopBarHolder", cUIPageGroup.eGroupType.GROUP_TYPE_ROOT_LEVEL), "Top_Bar_Hub");
        Store.BuildPages(ui);
        Menus.BuildMenus(ui);

        return ui;
    }

    /// <summary>
    /// A button of the run's HUD: shown and hidden through cEasyMenu by its type.
    /// </summary>
    static GameObject IngameButton(GameObject parent, string name, cButton.eButton type)
    {
        GameObject go = Build.GameButton(parent, name, type);
        HUDButton(go, type);
        return go;
    }

    /// <summary>
    /// A HUD button that is a store item: its click buys or uses the item.
    /// </summary>
    static void IngameStoreItem<T>(GameObject parent, string name, cButton.eButton type, string itemId) where T : cStoreItem
    {
        GameObject go = Build.Child(name, parent, false);
        T item = Build.Art(Build.Add<T>(go));
        item.m_SoomlaItemID = itemId;
        // Bought without the wait popup: their success handlers do not close it (cStoreItemAirdrop.cs:78).
        item.m_ShowWaitPopupOnStartPurchase = false;
        Build.Add<Button>(go).onClick.AddListener(item.PurchaseItem);
        HUDButton(go, type);
        go.SetActive(true);
    }

    static void HUDButton(GameObject go, cButton.eButton type)
    {
        cIngameButton ingame = Build.Add<cIngameButton>(go);
        ingame.m_Type = type;
        ingame.m_Canvas = Build.Add<Canvas>(go);
        ingame.m_Raycaster = Build.Add<GraphicRaycaster>(go);
        ingame.m_Animation = Build.Add<Animation>(go);
        // The fade clips it plays, of a plain length; what the fade-out does is stood in for by HUDButtonFade.
        foreach (string fade in new string[] { "FadeIn_Slide_Left", "FadeIn_Slide_Right", "FadeOut_Slide_Left", "FadeOut_Slide_Right" })
        {
            ingame.m_Animation.AddClip(Clip(fade, HUDButtonFade.FADE_TIME), fade);
        }
        Build.Add<HUDButtonFade>(go);
        ingame.m_Text = Build.Child<TextMeshProUGUI>("Text", go);
    }

    static void TextValue(GameObject parent, string name, cTextValue.eType type)
    {
        GameObject go = Build.Child(name, parent, false);
        Build.Add<TextMeshProUGUI>(go);
        Build.Add<cTextValue>(go).m_TextType = type;
        go.SetActive(true);
    }

    #endregion
}
