// The menu screens built in code (the repository has no scene files): settings, credits, missions, daily challenge, weekly tournament, social and new-item badges, the prompts' answer buttons.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ElneRex;

/// <summary>
/// The menu objects the game's scripts look up or dereference, added to the UI that
/// Scenes.BuildUI made (before it is activated) and to the boot scene's popups. Buttons are
/// named so that `press &lt;name&gt;` finds them; art is blank.
/// </summary>
public static class Menus
{
    /// <summary>
    /// Adds the menu screens under the UI root (MainScene) and their popups under the popup manager's canvas.
    /// </summary>
    public static void BuildMenus(GameObject ui)
    {
        GameObject hub = ui.transform.Find("HUB/HUB").gameObject;
        HUB(hub);
        Settings(ui.transform.Find("settings_ui").gameObject, hub);
        Missions(ui.transform.Find("Missions/Mission_Objectives").gameObject);
        DailyChallenge(ui, hub);
        Results(ui.transform.Find("Results/Results_Results").gameObject);
        PauseExit(ui.transform.Find("pause_ui/pause_ui_page/Home").gameObject);
        StorePages(ui.transform.Find("StorePages").gameObject, hub);
        if (cPopupManager.GetInstance() != null)
        {
            Popups(cPopupManager.GetInstance().m_PopupsAttachedTo.gameObject);
        }
    }

    #region HUB

    /// <summary>
    /// The main menu's social (follow, video) buttons, the projector highscore, the weekly
    /// tournament time and results, and an object the game hides on low-end devices.
    /// </summary>
    static void HUB(GameObject hub)
    {
        cHUBActions actions = hub.GetComponent<cHUBActions>();
        Wire(actions.m_FacebookLikeButton, "FacebookLike", "Like us on Facebook", actions.PressFBSocialButton);
        Wire(actions.m_TwitterFollowButton, "TwitterFollow", "Follow us on Twitter", actions.PressTwitterSocialButton);
        Wire(actions.m_VideoButton, "VideoAd", "Watch a video for microfilms", actions.OnVideoAdClicked);

        Build.Add<cProjectorHighscore>(Text(hub, "Highscore").gameObject);
        TextMeshProUGUI timeLeft = Text(hub, "TournamentTimeLeft");
        Build.Add<cWeeklyTournamentCountdown>(timeLeft.gameObject).m_TimerText = timeLeft;
        Add<cShowWeeklyTournaments>(hub, "WeeklyResults").m_PopupToShow = "popup_WeeklyLeaderboard";
        if (cWeeklyTournamentManager.GetInstance() != null)
        {
            cWeeklyTournamentManager.GetInstance().m_ShowPopup.AddListener(() => cPopupManager.GetInstance().OpenPopup("popup_WeeklyLeaderboard"));
        }

        Add<cDisableObjectForLowEndDevices>(hub, "HighEndEffects");
    }

    /// <summary>
    /// A blank object the HUB holds in a field becomes a named button with its label.
    /// </summary>
    static void Wire(GameObject go, string name, string label, UnityEngine.Events.UnityAction action)
    {
        go.name = name;
        go.AddComponent<Button>().onClick.AddListener(action);
        Text(go, name + "Label").text = label;
    }

    #endregion

    #region Settings and credits

    /// <summary>
    /// The settings page (opened from the HUB): music and sound toggles with their On/Off text,
    /// the tutorial replay and the credits button; the credits page with its text.
    /// </summary>
    static void Settings(GameObject group, GameObject hub)
    {
        Button(hub.transform.Find("HUB_Buttons").gameObject, "OpenSettings", () => cUIManager.GetInstance().ShowPage("Settings"));
        GameObject settings = group.transform.Find("Settings").gameObject;
        GameButton(settings, "SettingsMusic", cButton.eButton.TOGGLE_MUSIC);
        Build.Add<cTextValue>(Text(settings, "MusicState").gameObject).m_TextType = cTextValue.eType.TYPE_MUSIC;
        GameButton(settings, "SettingsSound", cButton.eButton.TOGGLE_SOUND);
        Build.Add<cTextValue>(Text(settings, "SoundState").gameObject).m_TextType = cTextValue.eType.TYPE_SOUND;
        GameButton(settings, "SettingsCredits", cButton.eButton.CREDITS);
        GameButton(settings, "SettingsTutorial", cButton.eButton.TUTORIAL);
        Text(group.transform.Find("Credits").gameObject, "CreditsText").text = "Credits";
    }

    #endregion

    #region Missions

    /// <summary>
    /// The mission screen: one row a mission with its name, description, skip price and skip
    /// (buy) button; the set's progress bar and next multiplier; a close button.
    /// </summary>
    static void Missions(GameObject page)
    {
        cMissionScreen screen = Build.Add<cMissionScreen>(page);
        screen.m_ItemsObj = Child(page, "Items");
        screen.m_NoMoreMissionsObj = Child(page, "NoMoreMissions");
        screen.m_PercentageComplete = Text(page, "SetComplete");
        screen.m_NextMultiplierText = Text(page, "NextMultiplier");
        // The bar runs 0..100 (percent of the set complete).
        screen.m_ProgressSliderBar = Child(page, "SetProgress").AddComponent<Slider>();
        screen.m_ProgressSliderBar.maxValue = 100.0f;
        screen.m_MissionItems = new cMissionItem[cMissionManager.MAX_ACTIVE_MISSIONS];
        for (int i = 0; i < screen.m_MissionItems.Length; i++)
        {
            GameObject row = Child(screen.m_ItemsObj, "Mission_" + (i + 1));
            cMissionItem item = StoreItem<cMissionItem>(row);
            item.m_MissionScreen = screen;
            item.NameText = Text(row, "Name");
            item.DescriptionText = Text(row, "Description");
            item.Incomplete = Child(row, "Incomplete");
            item.Complete = Child(row, "Complete");
            Button(row, "Skip_" + (i + 1), item.PurchaseItem);
            screen.m_MissionItems[i] = item;
        }
        Button(page, "MissionsClose", () => cUIManager.GetInstance().HidePage("Mission_Objectives"));
    }

    #endregion

    #region Daily challenge

    /// <summary>
    /// The daily challenge page (opened from the HUB): the five day rewards, the word's letters,
    /// the time left and today's reward; its initialiser on the always-active UI root.
    /// </summary>
    static void DailyChallenge(GameObject ui, GameObject hub)
    {
        GameObject group = new GameObject("DailyChallenge");
        group.transform.SetParent(ui.transform, false);
        cUIPageGroup pageGroup = Build.Add<cUIPageGroup>(group);
        pageGroup.m_GroupName = "DailyChallenge";
        pageGroup.m_GroupType = cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY;
        GameObject page = Child(group, "DailyChallenge", false);
        page.AddComponent<CanvasGroup>();
        cUIPage uiPage = Build.Add<cUIPage>(page);
        uiPage.m_PageName = "DailyChallenge";
        Button(hub.transform.Find("HUB_Buttons").gameObject, "OpenDailyChallenge", () => cUIManager.GetInstance().ShowPage("DailyChallenge"));
        Button(page, "DailyChallengeClose", () => cUIManager.GetInstance().HidePage("DailyChallenge"));

        cDailyChallengeScreen screen = Build.Add<cDailyChallengeScreen>(page);
        screen.m_TimeRemaining = Text(page, "TimeLeft");
        screen.m_CurrentRewardText = Text(page, "Reward");
        screen.m_CompletedChallengeText = Text(page, "Completed");
        screen.m_CurrentRewardIcon = Child(page, "RewardIcon").AddComponent<Image>();
        screen.m_Briefcase_Image = Child(page, "Briefcase", false);
        screen.m_Currency_Image = Child(page, "Currency", false);
        screen.m_TopSectionActive = Child(page, "ChallengeActive");
        screen.m_TopSectionComplete = Child(page, "ChallengeComplete", false);
        string[] days = { FatStore.DAILYCHALLENGE_DAY1_GOOD_ITEM_ID, FatStore.DAILYCHALLENGE_DAY2_GOOD_ITEM_ID, FatStore.DAILYCHALLENGE_DAY3_GOOD_ITEM_ID, FatStore.DAILYCHALLENGE_DAY4_GOOD_ITEM_ID, FatStore.DAILYCHALLENGE_DAY5_GOOD_ITEM_ID };
        screen.m_Days = new cDailyChallengeItem[days.Length];
        for (int i = 0; i < days.Length; i++)
        {
            GameObject day = Child(page, "Day_" + (i + 1));
            cDailyChallengeItem item = StoreItem<cDailyChallengeItem>(day);
            item.m_SoomlaItemID = days[i];
            item.m_Locked = Child(day, "Locked");
            item.m_Unlocked = Child(day, "Unlocked", false);
            screen.m_Days[i] = item;
        }

        screen.m_LetterDisplay = Letters(page);
        Build.Add<cDailyChallengeScreenInit>(ui).m_Screen = screen;

        // The toast shown on each letter picked up shows the word's letters too.
        if (cNotificationManager.GetInstance() != null)
        {
            cDailyChallengeNotification notification = cNotificationManager.GetInstance().m_DailyChallengeNotification;
            notification.m_LettersDisplay = Letters(notification.gameObject);
        }
    }

    /// <summary>
    /// Five letter slots (the longest word has five letters), each locked or collected.
    /// </summary>
    static cDailyChallengeLettersDisplay Letters(GameObject parent)
    {
        GameObject letters = Child(parent, "Letters", false);
        cDailyChallengeLettersDisplay display = Build.Add<cDailyChallengeLettersDisplay>(letters);
        display.m_Letters = new GameObject[5];
        display.m_LockedLetters = new TextMeshProUGUI[5];
        display.m_UnlockedLetters = new TextMeshProUGUI[5];
        for (int i = 0; i < 5; i++)
        {
            display.m_Letters[i] = Child(letters, "Letter_" + (i + 1));
            display.m_LockedLetters[i] = Text(display.m_Letters[i], "Locked");
            display.m_UnlockedLetters[i] = Text(display.m_Letters[i], "Collected");
        }
        letters.SetActive(true);
        return display;
    }

    #endregion

    #region Results and end of run

    /// <summary>
    /// The results page submits the run's score (highscore, rate-me and notification prompts);
    /// the component is added once, whoever builds the results page first.
    /// </summary>
    static void Results(GameObject page)
    {
        if (page.GetComponent<cResultsUpdateScore>() == null)
        {
            Build.Add<cResultsUpdateScore>(page);
        }
    }

    /// <summary>
    /// Leaving a run from the pause page runs the end-of-run checks (stats, missions,
    /// achievements, save), as the Home button is wired in the scene.
    /// </summary>
    static void PauseExit(GameObject home)
    {
        cMissionEndGameChecks checks = Build.Add<cMissionEndGameChecks>(home);
        home.GetComponent<Button>().onClick.AddListener(checks.PauseExit);
    }

    #endregion

    #region New-item badges and store-page visits

    /// <summary>
    /// The store's tab bar on each store page: a tab counts the visit of its page
    /// (cStorePageStats), shows it and tells the badges (cUITab). The "new" badges: one on the
    /// HUB's Shop button (anything new) and one on each tab.
    /// </summary>
    static void StorePages(GameObject storePages, GameObject hub)
    {
        string[] pages = { "gadget", "characters", "starting_areas", "goodies", "deals" };
        string[] tabs = { "TabGadgets", "TabCharacters", "TabAreas", "TabGoodies", "TabDeals" };
        List<GameObject>[] badges = new List<GameObject>[tabs.Length];
        for (int i = 0; i < badges.Length; i++)
        {
            badges[i] = new List<GameObject>();
        }
        foreach (string pageName in pages)
        {
            Transform page = storePages.transform.Find(pageName);
            if (page == null)
            {
                continue;
            }
            GameObject bar = Child(page.gameObject, "StoreTabs");
            cStorePageStats stats = Build.Add<cStorePageStats>(bar);
            UnityEngine.Events.UnityAction[] visits = { stats.EnterGadgets, stats.EnterCharacterSelect, stats.EnterStartingAreas, stats.EnterGoodiesPage, stats.EnterDealsPage };
            for (int i = 0; i < tabs.Length; i++)
            {
                badges[i].Add(Badge(Tab(bar, tabs[i], pages[i], visits[i]), tabs[i] + "New"));
            }
        }

        cNewItemNotificationManager manager = cNewItemNotificationManager.GetInstance();
        if (manager != null)
        {
            manager.m_AnythingNewIcons = new GameObject[] { Badge(hub.transform.Find("HUB_Buttons/Shop").gameObject, "ShopNew") };
            manager.m_TabGadgetIcons = badges[0].ToArray();
            manager.m_TabCharacterIcons = badges[1].ToArray();
            manager.m_TabAreaIcons = badges[2].ToArray();
            manager.m_TabGoodieIcons = badges[3].ToArray();
            manager.m_TabDealIcons = badges[4].ToArray();
        }
    }

    /// <summary>
    /// A hidden "NEW" label (the badge's art).
    /// </summary>
    static GameObject Badge(GameObject parent, string name)
    {
        TextMeshProUGUI badge = Text(parent, name);
        badge.text = "NEW";
        badge.gameObject.SetActive(false);
        return badge.gameObject;
    }

    /// <summary>
    /// A store tab: counts the visit, then shows its page and tells the badges (cUITab).
    /// </summary>
    static GameObject Tab(GameObject parent, string name, string pageName, UnityEngine.Events.UnityAction visit)
    {
        GameObject go = Child(parent, name);
        cUITab tab = Build.Add<cUITab>(go);
        tab.m_PageName = pageName;
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(visit);
        button.onClick.AddListener(tab.TabPressed);
        return go;
    }

    #endregion

    #region Popups

    /// <summary>
    /// The weekly results popup and the answer buttons of the rate-me and notification prompts.
    /// </summary>
    static void Popups(GameObject parent)
    {
        GameObject weekly = Child(parent, "popup_WeeklyLeaderboard", false);
        weekly.AddComponent<Animation>();
        cPopupWeeklyLeaderboard leaderboard = Build.Add<cPopupWeeklyLeaderboard>(weekly);
        leaderboard.m_RewardText = Text(weekly, "Reward");
        leaderboard.m_CloseButton = Button(weekly, "WeeklyClose", () => leaderboard.ClosePopup(false)).GetComponent<Button>();
        Build.Art(leaderboard);

        Transform rateMe = parent.transform.Find("popup_RateMe");
        if (rateMe != null)
        {
            cPopupBase popup = rateMe.GetComponent<cPopupBase>();
            Button(rateMe.gameObject, "RateNow", () => { cRateMeManager.GetInstance().PlayerResponse_Rate(); popup.ClosePopup(false); });
            Button(rateMe.gameObject, "RateNoThanks", () => { cRateMeManager.GetInstance().PlayerResponse_Decline(); popup.ClosePopup(false); });
        }

        Transform notifications = parent.transform.Find("popup_LocalNotificationPermissions");
        if (notifications != null)
        {
            cPopupBase popup = notifications.GetComponent<cPopupBase>();
            cLocalNotificationButtonResponder responder = Build.Add<cLocalNotificationButtonResponder>(notifications.gameObject);
            Button(notifications.gameObject, "AllowNotifications", () => { responder.DoAcceptNotifications(); popup.ClosePopup(false); });
            Button(notifications.gameObject, "DenyNotifications", () => { responder.DontAcceptNotifications(); popup.ClosePopup(false); });
        }
    }

    #endregion

    #region Helpers

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        return Build.Child(name, parent, active);
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Build.Child<T>(name, parent);
    }

    static TextMeshProUGUI Text(GameObject parent, string name)
    {
        return Build.Child<TextMeshProUGUI>(name, parent);
    }

    static GameObject Button(GameObject parent, string name, UnityEngine.Events.UnityAction action)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<Button>().onClick.AddListener(action);
        return go;
    }

    static GameObject GameButton(GameObject parent, string name, cButton.eButton type)
    {
        GameObject go = Child(parent, name);
        cButton button = Build.Add<cButton>(go);
        button.m_ButtonType = type;
        go.AddComponent<Button>().onClick.AddListener(button.ButtonPressed);
        return go;
    }

    /// <summary>
    /// A store item with its price text (and the inspector's defaults).
    /// </summary>
    static T StoreItem<T>(GameObject row) where T : cStoreItem
    {
        row.SetActive(false);
        T item = Build.Add<T>(row);
        item.m_PriceText.m_TextMeshPro = Text(row, "Price");
        row.SetActive(true);
        return item;
    }

    #endregion
}
