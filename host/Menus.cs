// The menu screens built in code (the repository has no scene files): settings, credits, missions, daily challenge, weekly tournament, social and new-item badges, the prompts' answer buttons, results values, share, challenge, friends, score chase and wallets.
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
        // The results page submits the run's score (highscore, rate-me and notification prompts).
        // Its Home and Retry stay locked until the run's results are processed.
        cResultsUpdateScore results = Build.Add<cResultsUpdateScore>(ui.transform.Find("InGame/Results_Results").gameObject);
        results.m_HomeButton = results.transform.Find("Menu").GetComponent<Button>();
        results.m_RetryButton = results.transform.Find("Retry").GetComponent<Button>();
        PauseExit(ui.transform.Find("pause_ui/pause_ui_page/Home").gameObject);
        StorePages(ui.transform.Find("StorePages").gameObject, hub);
        Popups(cPopupManager.GetInstance().m_PopupsAttachedTo.gameObject);
        Results(ui.transform.Find("InGame/Results_Results").gameObject);
        cPopupUnlockedMessage unlocked = cPopupManager.GetInstance().m_PopupsAttachedTo.Find("popup_unlocked_message").GetComponent<cPopupUnlockedMessage>();
        unlocked.m_ShareAction = Share(unlocked.gameObject, "ShareUnlock");
        Friends(ui, hub);
        ScoreChase(ui.transform.Find("InGame/InGame").gameObject);
        WeeklyBoard(cPopupManager.GetInstance().m_PopupsAttachedTo.Find("popup_WeeklyLeaderboard").gameObject);
        // The HUB's top bar is the one the menu shows on the HUB (cEasyMenu.ShowTopBar).
        Wallet(cEasyMenu.GetInstance().m_TopBar);
        foreach (string page in new string[] { "StorePages/gadget", "StorePages/characters", "StorePages/starting_areas", "StorePages/goodies", "StorePages/deals", "StorePages/Gradient_BG_Gems", "StorePages/Gradient_BG_Microfilms" })
        {
            Wallet(ui.transform.Find(page).gameObject);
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
        Build.Child<cShowWeeklyTournaments>("WeeklyResults", hub).m_PopupToShow = "popup_WeeklyLeaderboard";
        cWeeklyTournamentManager.GetInstance().m_ShowPopup.AddListener(() => cPopupManager.GetInstance().OpenPopup("popup_WeeklyLeaderboard"));

        Build.Child<cDisableObjectForLowEndDevices>("HighEndEffects", hub);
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
        Build.Button(hub.transform.Find("HUB_Buttons").gameObject, "OpenSettings", () => cUIManager.GetInstance().ShowPage("Settings"));
        GameObject settings = group.transform.Find("Settings").gameObject;
        Build.GameButton(settings, "SettingsMusic", cButton.eButton.TOGGLE_MUSIC);
        Build.Add<cTextValue>(Text(settings, "MusicState").gameObject).m_TextType = cTextValue.eType.TYPE_MUSIC;
        Build.GameButton(settings, "SettingsSound", cButton.eButton.TOGGLE_SOUND);
        Build.Add<cTextValue>(Text(settings, "SoundState").gameObject).m_TextType = cTextValue.eType.TYPE_SOUND;
        Build.GameButton(settings, "SettingsCredits", cButton.eButton.CREDITS);
        Build.GameButton(settings, "SettingsTutorial", cButton.eButton.TUTORIAL);
        Text(group.transform.Find("Credits").gameObject, "CreditsText").text = "Credits";
    }

    #endregion

    #region Missions

    /// <summary>
    /// The mission screen: one row a mission with its name, description, skip price and skip
    /// (buy) button (under the part shown only while the mission is incomplete); the set's
    /// progress bar and next multiplier; a close button.
    /// </summary>
    static void Missions(GameObject page)
    {
        cMissionScreen screen = Build.Add<cMissionScreen>(page);
        screen.m_ItemsObj = Build.Child("Items", page);
        screen.m_NoMoreMissionsObj = Build.Child("NoMoreMissions", page);
        screen.m_PercentageComplete = Text(page, "SetComplete");
        screen.m_NextMultiplierText = Text(page, "NextMultiplier");
        // The bar runs 0..100 (percent of the set complete).
        screen.m_ProgressSliderBar = Build.Child("SetProgress", page).AddComponent<Slider>();
        screen.m_ProgressSliderBar.maxValue = 100.0f;
        screen.m_MissionItems = new cMissionItem[cMissionManager.MAX_ACTIVE_MISSIONS];
        for (int i = 0; i < screen.m_MissionItems.Length; i++)
        {
            GameObject row = Build.Child("Mission_" + (i + 1), screen.m_ItemsObj);
            cMissionItem item = StoreItem<cMissionItem>(row);
            item.m_MissionScreen = screen;
            item.NameText = Text(row, "Name");
            item.DescriptionText = Text(row, "Description");
            item.Incomplete = Build.Child("Incomplete", row);
            item.Complete = Build.Child("Complete", row);
            Build.Button(item.Incomplete, "Skip_" + (i + 1), item.PurchaseItem);
            screen.m_MissionItems[i] = item;
        }
        Build.Button(page, "MissionsClose", () => cUIManager.GetInstance().HidePage("Mission_Objectives"));
    }

    #endregion

    #region Daily challenge

    /// <summary>
    /// The daily challenge page (opened from the HUB): the five day rewards, the word's letters,
    /// the time left and today's reward; its initialiser on the always-active UI root.
    /// </summary>
    static void DailyChallenge(GameObject ui, GameObject hub)
    {
        GameObject page = Build.Page(Build.Group(ui, "DailyChallenge", cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY), "DailyChallenge");
        Build.Button(hub.transform.Find("HUB_Buttons").gameObject, "OpenDailyChallenge", () => cUIManager.GetInstance().ShowPage("DailyChallenge"));
        Build.Button(page, "DailyChallengeClose", () => cUIManager.GetInstance().HidePage("DailyChallenge"));

        cDailyChallengeScreen screen = Build.Add<cDailyChallengeScreen>(page);
        screen.m_TimeRemaining = Text(page, "TimeLeft");
        screen.m_CurrentRewardText = Text(page, "Reward");
        screen.m_CompletedChallengeText = Text(page, "Completed");
        screen.m_CurrentRewardIcon = Build.Child("RewardIcon", page).AddComponent<Image>();
        screen.m_Briefcase_Image = Build.Child("Briefcase", page, false);
        screen.m_Currency_Image = Build.Child("Currency", page, false);
        screen.m_TopSectionActive = Build.Child("ChallengeActive", page);
        screen.m_TopSectionComplete = Build.Child("ChallengeComplete", page, false);
        string[] days = { FatStore.DAILYCHALLENGE_DAY1_GOOD_ITEM_ID, FatStore.DAILYCHALLENGE_DAY2_GOOD_ITEM_ID, FatStore.DAILYCHALLENGE_DAY3_GOOD_ITEM_ID, FatStore.DAILYCHALLENGE_DAY4_GOOD_ITEM_ID, FatStore.DAILYCHALLENGE_DAY5_GOOD_ITEM_ID };
        screen.m_Days = new cDailyChallengeItem[days.Length];
        for (int i = 0; i < days.Length; i++)
        {
            GameObject day = Build.Child("Day_" + (i + 1), page);
            cDailyChallengeItem item = StoreItem<cDailyChallengeItem>(day);
            item.m_SoomlaItemID = days[i];
            item.m_Locked = Build.Child("Locked", day);
            item.m_Unlocked = Build.Child("Unlocked", day, false);
            screen.m_Days[i] = item;
        }

        screen.m_LetterDisplay = Letters(page);
        Build.Add<cDailyChallengeScreenInit>(ui).m_Screen = screen;

        // The toast shown on each letter picked up shows the word's letters too.
        cDailyChallengeNotification notification = cNotificationManager.GetInstance().m_DailyChallengeNotification;
        notification.m_LettersDisplay = Letters(notification.gameObject);
    }

    /// <summary>
    /// Five letter slots (the longest word has five letters), each locked or collected.
    /// </summary>
    static cDailyChallengeLettersDisplay Letters(GameObject parent)
    {
        GameObject letters = Build.Child("Letters", parent, false);
        cDailyChallengeLettersDisplay display = Build.Add<cDailyChallengeLettersDisplay>(letters);
        display.m_Letters = new GameObject[5];
        display.m_LockedLetters = new TextMeshProUGUI[5];
        display.m_UnlockedLetters = new TextMeshProUGUI[5];
        for (int i = 0; i < 5; i++)
        {
            display.m_Letters[i] = Build.Child("Letter_" + (i + 1), letters);
            display.m_LockedLetters[i] = Text(display.m_Letters[i], "Locked");
            display.m_UnlockedLetters[i] = Text(display.m_Letters[i], "Collected");
        }
        letters.SetActive(true);
        return display;
    }

    #endregion

    #region Results and end of run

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
            GameObject bar = Build.Child("StoreTabs", storePages.transform.Find(pageName).gameObject);
            cStorePageStats stats = Build.Add<cStorePageStats>(bar);
            UnityEngine.Events.UnityAction[] visits = { stats.EnterGadgets, stats.EnterCharacterSelect, stats.EnterStartingAreas, stats.EnterGoodiesPage, stats.EnterDealsPage };
            for (int i = 0; i < tabs.Length; i++)
            {
                badges[i].Add(Badge(Tab(bar, tabs[i], pages[i], visits[i]), tabs[i] + "New"));
            }
        }

        cNewItemNotificationManager manager = cNewItemNotificationManager.GetInstance();
        manager.m_AnythingNewIcons = new GameObject[] { Badge(hub.transform.Find("HUB_Buttons/Shop").gameObject, "ShopNew") };
        manager.m_TabGadgetIcons = badges[0].ToArray();
        manager.m_TabCharacterIcons = badges[1].ToArray();
        manager.m_TabAreaIcons = badges[2].ToArray();
        manager.m_TabGoodieIcons = badges[3].ToArray();
        manager.m_TabDealIcons = badges[4].ToArray();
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
        GameObject go = Build.Child(name, parent);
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
    /// The weekly results popup (with its board) and the answer buttons of the rate-me and notification prompts.
    /// </summary>
    static void Popups(GameObject parent)
    {
        GameObject weekly = Build.Child("popup_WeeklyLeaderboard", parent, false);
        weekly.AddComponent<Animation>();
        cPopupWeeklyLeaderboard leaderboard = Build.Add<cPopupWeeklyLeaderboard>(weekly);
        leaderboard.m_RewardText = Text(weekly, "Reward");
        leaderboard.m_CloseButton = Build.Button(weekly, "WeeklyClose", () => leaderboard.ClosePopup(false)).GetComponent<Button>();
        Build.Art(leaderboard);

        cPopupBase rateMe = parent.transform.Find("popup_RateMe").GetComponent<cPopupBase>();
        Build.Button(rateMe.gameObject, "RateNow", () => { cRateMeManager.GetInstance().PlayerResponse_Rate(); rateMe.ClosePopup(false); });
        Build.Button(rateMe.gameObject, "RateNoThanks", () => { cRateMeManager.GetInstance().PlayerResponse_Decline(); rateMe.ClosePopup(false); });

        cPopupBase notifications = parent.transform.Find("popup_LocalNotificationPermissions").GetComponent<cPopupBase>();
        cLocalNotificationButtonResponder responder = Build.Add<cLocalNotificationButtonResponder>(notifications.gameObject);
        Build.Button(notifications.gameObject, "AllowNotifications", () => { responder.DoAcceptNotifications(); notifications.ClosePopup(false); });
        Build.Button(notifications.gameObject, "DenyNotifications", () => { responder.DontAcceptNotifications(); notifications.ClosePopup(false); });
    }

    #endregion

    #region Results, social and wallet

    /// <summary>
    /// The results page's run values (score, highscore, distance, gems), its share button (found
    /// by cResultsUpdateScore) and its challenge button.
    /// </summary>
    static void Results(GameObject results)
    {
        RunValue(results, "RunScore", cDisplayRunScore.eScoreType.SCORE);
        RunValue(results, "RunHighscore", cDisplayRunScore.eScoreType.HIGH_SCORE);
        RunValue(results, "RunDistance", cDisplayRunScore.eScoreType.DISTANCE);
        RunValue(results, "RunGems", cDisplayRunScore.eScoreType.GEMS);
        Share(results, "Share");
        cChallengeAction challenge = Build.Child<cChallengeAction>("Challenge", results);
        challenge.m_LeaderboardName = "Main";
        challenge.gameObject.AddComponent<Button>().onClick.AddListener(challenge.OnChallenge);
    }

    static void RunValue(GameObject parent, string name, cDisplayRunScore.eScoreType type)
    {
        GameObject go = Build.Child(name, parent, false);
        cDisplayRunScore display = Build.Add<cDisplayRunScore>(go);
        display.m_ScoreType = type;
        display.m_Text = Build.Add<TextMeshProUGUI>(go);
        go.SetActive(true);
    }

    /// <summary>
    /// A share button with the stories it posts (highscore, score, character unlock).
    /// </summary>
    static cShareAction Share(GameObject parent, string name)
    {
        GameObject go = Build.Child(name, parent, false);
        Build.Add<RectTransform>(go);
        cShareAction share = Build.Add<cShareAction>(go);
        share.m_HighscoreStoryID = "new_highscore";
        share.m_StandardStoryID = "score";
        share.m_UnlockedStoryID = "character_unlock";
        Build.Add<Button>(go).onClick.AddListener(share.OnShare);
        go.SetActive(true);
        return share;
    }

    /// <summary>
    /// The friends page (opened from the HUB): the friends' all-time highscores; opening it counts
    /// for the "check out your friends' scores" mission.
    /// </summary>
    static void Friends(GameObject ui, GameObject hub)
    {
        GameObject page = Build.Page(Build.Group(ui, "Leaderboard", cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY), "Leaderboard_White_Background");
        cFriendsButtonPressed pressed = Build.Add<cFriendsButtonPressed>(page);
        cLeaderboardDisplay board = Board(page, "Friends", cLeaderboardDisplay.eLeaderboardDisplayType.ALL_TIME_HIGHSCORES);
        Build.Button(hub.transform.Find("HUB_Buttons").gameObject, "OpenFriends", () =>
        {
            pressed.OnFriendsPageOpened();
            cUIManager.GetInstance().ShowPage("Leaderboard_White_Background");
            board.RequestRefresh(true);
        });
        Build.Button(page, "FriendsClose", () => cUIManager.GetInstance().HidePage("Leaderboard_White_Background"));
    }

    /// <summary>
    /// A leaderboard of the player and their Facebook friends on "Main", five rows.
    /// </summary>
    static cLeaderboardDisplay Board(GameObject parent, string name, cLeaderboardDisplay.eLeaderboardDisplayType type)
    {
        GameObject go = Build.Child(name, parent, false);
        cLeaderboardDisplay board = Build.Add<cLeaderboardDisplay>(go);
        board.m_LeaderboardName = "Main";
        board.m_DisplayType = type;
        board.m_SocialTypes = new ZendeNor.eSocialType[] { ZendeNor.eSocialType.SOCIAL_SELF, ZendeNor.eSocialType.SOCIAL_FACEBOOK };
        board.m_Rows = new cAvatarDisplay[5];
        for (int i = 0; i < board.m_Rows.Length; i++)
        {
            GameObject row = Build.Child(name + "Row_" + (i + 1), go);
            cAvatarDisplay avatar = Build.Add<cAvatarDisplay>(row);
            avatar.m_NameText = Text(row, name + (i + 1) + "Name");
            avatar.m_ScoreText = Text(row, name + (i + 1) + "Score");
            board.m_Rows[i] = avatar;
        }
        go.SetActive(true);
        return board;
    }

    /// <summary>
    /// In a run: the next player above the current score and the points still needed to pass them.
    /// </summary>
    static void ScoreChase(GameObject inGame)
    {
        GameObject go = Build.Child("ScoreChase", inGame, false);
        Build.Add<Canvas>(go);
        cAvatarDisplay avatar = Build.Add<cAvatarDisplay>(go);
        avatar.m_NameText = Text(go, "ChaseName");
        avatar.m_ScoreText = Text(go, "ChaseScore");
        cScoreChaseAvatar chase = Build.Add<cScoreChaseAvatar>(go);
        chase.m_LeaderboardType = cLeaderboardDisplay.eLeaderboardDisplayType.ALL_TIME_HIGHSCORES;
        chase.m_SocialTypes = new ZendeNor.eSocialType[] { ZendeNor.eSocialType.SOCIAL_SELF, ZendeNor.eSocialType.SOCIAL_FACEBOOK };
        chase.m_DisplayType = cScoreChaseAvatar.eDisplayType.SHOW_DIFFERENCE;
        go.SetActive(true);
    }

    /// <summary>
    /// The weekly popup's board of the week shown; once refreshed the popup gives the prize.
    /// </summary>
    static void WeeklyBoard(GameObject weekly)
    {
        cLeaderboardDisplay board = Board(weekly, "Weekly", cLeaderboardDisplay.eLeaderboardDisplayType.WEEKLY_SCORES);
        board.m_OnRefreshFinished.AddListener(weekly.GetComponent<cPopupWeeklyLeaderboard>().ActionAfterRefresh);
    }

    /// <summary>
    /// The gem and microfilm balances of a top bar or store page.
    /// </summary>
    static void Wallet(GameObject page)
    {
        foreach (string currency in new string[] { FatStore.GEMS_CURRENCY_ITEM_ID, FatStore.MICROFILMS_CURRENCY_ITEM_ID })
        {
            GameObject go = Build.Child(currency == FatStore.GEMS_CURRENCY_ITEM_ID ? "Balance_Gems" : "Balance_Microfilms", page, false);
            Build.Add<TextMeshProUGUI>(go);
            Build.Add<cCurrencyBalance>(go).m_Currency = currency;
            go.SetActive(true);
        }
    }

    #endregion

    #region Helpers

    static TextMeshProUGUI Text(GameObject parent, string name)
    {
        return Build.Child<TextMeshProUGUI>(name, parent);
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
