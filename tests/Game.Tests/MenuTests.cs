// The menus from the program's start: the host's scenes, its frame step, buttons pressed by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>The lines the game logs while the action runs.</summary>
    static List<string> Logged(Action action)
    {
        List<string> lines = new List<string>();
        Action<string, string> log = (level, text) => lines.Add(text);
        Debug.LogWritten += log;
        try
        {
            action();
        }
        finally
        {
            Debug.LogWritten -= log;
        }
        return lines;
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;
    }

    static bool Visible(string page)
    {
        return cUIManager.GetInstance().IsPageVisible(page);
    }

    static void Press(string name)
    {
        Assert.True(Program.Press(name), name);
        Program.Wait(0.5f);
    }

    /// <summary>The device's back key.</summary>
    static void Back()
    {
        Program.Run("back");
        Program.Wait(0.5f);
    }

    /// <summary>A run from the menu that ends on an obstacle (killed as cRunnerCollisions does on a hit), to the results.</summary>
    static void RunToResults()
    {
        Physics.autoSimulation = false;
        Program.Tap();
        Program.Wait(5.0f);
        Assert.True(cGameManager.GetInstance().IsRunnerMode());
        GameStart.EndRun();
        Program.Wait(2.0f);
    }

    /// <summary>From the results back to the menu; the back key closes what the results opened (offers), which covers the Menu button.</summary>
    static void ResultsToMenu()
    {
        ClosePopups();
        Press("Menu");
        Program.Wait(1.0f);
        ClosePopups();
        Assert.True(Program.IsInMenu());
    }

    static void ClosePopups()
    {
        for (int i = 0; i < 5 && (cPopupManager.GetInstance().AreAnyPopupsActive() || cPopupManager.GetInstance().AreAnyPopupsInQueue()); i++)
        {
            Back();
        }
    }

    [Fact]
    public void PauseResumeBackgroundAndQuitToTheMenuEndTheRunWithItsChecks()
    {
        string data = GameStart.FreshWorld();
        Physics.autoSimulation = false;     // the run lasts until it is quit
        GameStart.StartRun();
        Program.Wait(3.0f);

        // The pause page stops the run; resume goes through the 3-2-1 counter.
        Press("Pause");
        Assert.True(cGameManager.GetInstance().IsGamePaused());
        Assert.True(Visible("pause_ui_page"));
        Press("Resume");
        Program.Wait(4.0f);
        Assert.False(cGameManager.GetInstance().IsGamePaused());
        Assert.True(cGameManager.GetInstance().IsRunnerMode());

        // The phone's home button pauses; coming back counts down again.
        Program.Run("background");
        Assert.True(cGameManager.GetInstance().IsGamePaused());
        Program.Run("foreground");
        Program.Wait(4.0f);
        Assert.False(cGameManager.GetInstance().IsGamePaused());
        Assert.Equal(1, cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_TIMES_APPLICATION_PAUSED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME));

        // Quit from the pause page: back to the menu; the run's end checks ran (achievement, save).
        int run = (int)cGameManager.GetInstance().m_fDistancePerRun;
        Assert.True(run >= 100);
        Press("Pause");
        Press("Home");
        Program.Wait(3.0f);
        Assert.True(Program.IsInMenu());
        Assert.False(cGameManager.GetInstance().IsRunnerMode());
        Assert.Equal(1.0f, cAchievementManager.GetInstance().GetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_WARM_UP));
        Assert.True(File.Exists(Path.Combine(data, "savegame.xml")));

        GameStart.Restart();
        Assert.True(cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME) >= run);
    }

    /// <summary>A short run quit with the gold agent, below the highscore though the lifetime points pass it.</summary>
    [Fact]
    public void AShortRunQuitEarnsNeitherTheLongRunNorTheHighscoreAchievement()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.Boot();
        ElneRex.cFatStoreManager.GetInstance().GiveItemForFree(ElneRex.FatStore.GOLDEN_DASH_GOOD_ITEM_ID, 1, "test");
        cCharacterManager.GetInstance().EquipCharacter(cCharacterManager.eRunner.AgentDash_Gold);
        ZendeNor.cSocialPlayerManager.GetInstance().UpdateMyScore(5000, "Main");
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, 10000);
        Program.Wait(1.0f);     // the new runner loads

        Program.Tap();
        Program.Wait(5.0f);
        Assert.True(cGameManager.GetInstance().m_fDistancePerRun < 100);
        Press("Pause");
        Press("Home");
        Assert.Equal(0.0f, cAchievementManager.GetInstance().GetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_OOOOH_BETTY));
        Assert.Equal(0.0f, cAchievementManager.GetInstance().GetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_GOLDFINGER));
    }

    [Fact]
    public void MissionScreenListsTheSetAndASkipCompletesAMissionForGems()
    {
        GameStart.FreshWorld();
        GameStart.Boot();

        Press("Missions");
        Assert.True(Visible("Mission_Objectives"));
        Assert.Equal("0% Complete", Text("SetComplete"));
        Assert.Equal("x2", Text("NextMultiplier"));
        cMission first = cMissionManager.GetInstance().GetActiveMission(0);
        Assert.Equal(first.GetName(), GameObject.Find("Mission_1/Name").GetComponent<TextMeshProUGUI>().text);
        Assert.DoesNotContain("[RemainingCount]", GameObject.Find("Mission_1/Description").GetComponent<TextMeshProUGUI>().text);

        // A skip is bought with gems.
        ElneRex.cFatStoreManager.GetInstance().GiveItemForFree("currency_gems", 5000, "test");
        List<string> log = Logged(() => { Press("Skip_1"); Program.Wait(1.0f); });
        Assert.True(first.IsComplete());
        // The completion is an analytics event, written to the log.
        Assert.Contains(log, line => line.StartsWith("Analytics") && line.Contains("Missions"));
        Assert.True(ElneRex.cFatStoreManager.GetInstance().GetItemBalance("currency_gems") < 5000);
        Assert.Equal("33% Complete", Text("SetComplete"));

        // Back (Escape) closes the overlay.
        Back();
        Assert.False(Visible("Mission_Objectives"));
        Assert.True(Program.IsInMenu());
    }

    [Fact]
    public void DailyChallengeShowsTheWordAndItsTimeAndTheWholeWordPaysTheDaysReward()
    {
        GameStart.FreshWorld();
        GameStart.Boot();

        Press("OpenDailyChallenge");
        Assert.True(Visible("DailyChallenge"));
        Assert.Matches(new Regex("^(2[0-3]|[01][0-9]):[0-5][0-9]:[0-5][0-9]$"), Text("TimeLeft"));
        Assert.Equal("500", Text("Reward"));
        cDailyChallengeManager manager = cDailyChallengeManager.GetInstance();
        string word = manager.m_CurrentWord;
        Assert.Equal(word.Substring(0, 1), GameObject.Find("Letter_1/Locked").GetComponent<TextMeshProUGUI>().text);

        // Picking up the letters one by one (as the letter pickup in a run does).
        int gems = ElneRex.cFatStoreManager.GetInstance().GetItemBalance("currency_gems");
        for (int i = 0; i < word.Length; i++)
        {
            manager.CollectNextLetter();
        }
        Program.Wait(1.0f);
        Assert.Equal(gems + 500, ElneRex.cFatStoreManager.GetInstance().GetItemBalance("currency_gems"));
        Assert.True(cSaveDataComponent_Player.GetInstance().GetSaveData().IsDailyChallengeRewarded());
        Assert.NotNull(GameObject.Find("DailyChallenge/Letters/Letter_1/Collected"));

        // Opened again: the day is done, with the time until the next challenge.
        Press("DailyChallengeClose");
        Press("OpenDailyChallenge");
        Assert.NotNull(GameObject.Find("ChallengeComplete"));
        Assert.StartsWith("Come back in ", Text("Completed"));
    }

    /// <summary>A popup asked for before the popups register opens once they have.</summary>
    [Fact]
    public void APopupAskedForEarlyOpensOnceThePopupsRegister()
    {
        GameStart.FreshWorld();
        GameStart.Boot();
        cPopupManager popups = cPopupManager.GetInstance();
        Assert.False(popups.m_PopupsInitialised);

        popups.OpenPopup("popup_RateMe");
        Program.Wait(8.0f);

        Assert.True(popups.IsPopupActive("popup_RateMe"));
    }

    [Fact]
    public void TheMenuWithoutServicesOpensNoPopupAndTheBackKeyClosesTheTopPopup()
    {
        GameStart.FreshWorld();
        GameStart.Boot();
        Program.Wait(8.0f);

        // Daily play is off, no weekly popup without Facebook, no studio message,
        // no ad ready: no video button; not signed in: no highscore yet.
        cPopupManager popups = cPopupManager.GetInstance();
        Assert.True(popups.m_PopupsInitialised);
        Assert.True(cDailyPlayManager.IsDisabled());
        Assert.False(popups.AreAnyPopupsActive());
        Assert.False(popups.AreAnyPopupsInQueue());
        Assert.Null(GameObject.Find("VideoAd"));
        Assert.False(ZendeNor.cSocialPlayerManager.GetInstance().IsConnetedToFacebook());
        Assert.Equal(string.Empty, Text("Highscore"));
        Assert.Matches(new Regex("^[0-9]{2}:[0-9]{2}:[0-9]{2}:[0-9]{2}$"), Text("TournamentTimeLeft"));

        // Nothing visited yet, so the Shop and tab badges show; a visit clears its tab's badge.
        Assert.NotNull(GameObject.Find("ShopNew"));
        Press("Shop");
        Assert.NotNull(GameObject.Find("TabGadgetsNew"));
        Press("TabGadgets");
        Assert.Null(GameObject.Find("TabGadgetsNew"));
        Assert.Equal(1, cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_GADGETS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME));
        Back();

        // Popups show one at a time; back closes the top one and the queued one follows.
        popups.OpenPopup("popup_RateMe");
        popups.OpenPopup("popup_LocalNotificationPermissions");
        popups.OpenPopup("popup_nonexistent");
        Program.Wait(0.5f);
        Assert.False(popups.IsPopupInQueue("popup_nonexistent"));
        Assert.True(popups.IsPopupActive("popup_RateMe"));
        Assert.True(popups.IsPopupInQueue("popup_LocalNotificationPermissions"));
        Back();
        Assert.False(popups.IsPopupActive("popup_RateMe"));
        Assert.True(popups.IsPopupActive("popup_LocalNotificationPermissions"));
        Back();
        Assert.False(popups.AreAnyPopupsActive());
        Assert.True(Program.IsInMenu());
    }

    [Fact]
    public void SettingsTogglesAreSavedAndCreditsShow()
    {
        GameStart.FreshWorld();
        GameStart.Boot();

        Press("OpenSettings");
        Assert.True(Visible("Settings"));
        Assert.Equal("On", Text("MusicState"));
        Press("SettingsMusic");
        Press("SettingsSound");
        Assert.Equal("Off", Text("MusicState"));
        Assert.Equal("Off", Text("SoundState"));
        Press("SettingsCredits");
        Assert.True(Visible("Credits"));

        // Not a low-end device: full quality, the effects kept.
        Assert.False(cGameManager.GetInstance().m_bLowQuality);
        Assert.Null(GameObject.Find("HUB/HighEndEffects").GetComponent<cDisableObjectForLowEndDevices>());

        // The toggles were saved: the next start is silent.
        GameStart.Restart();
        Assert.False(cGameManager.GetInstance().m_bMusicEnabled);
        Assert.False(cGameManager.GetInstance().m_bSoundEnabled);
    }

    [Fact]
    public void FinishedRunsKeepTheHighscoreAndBringTheFollowButtonAndTheRateAndNotificationPrompts()
    {
        GameStart.FreshWorld();
        GameStart.Boot();
        cPopupManager popups = cPopupManager.GetInstance();
        for (int run = 1; run <= 6; run++)
        {
            RunToResults();
            if (run < 6)
            {
                Assert.False(popups.IsPopupActive("popup_RateMe"));
                ResultsToMenu();
            }
        }

        // The local highscore is kept and shown on the menu; the rate-me prompt after six runs.
        Assert.True(ZendeNor.cSocialPlayerManager.GetInstance().GetMe().GetHighscore("Main") > 0);
        Assert.True(popups.IsPopupActive("popup_RateMe"));
        Press("RateNoThanks");
        Program.Wait(1.0f);
        Assert.False(popups.IsPopupActive("popup_RateMe"));
        ResultsToMenu();
        Program.Wait(3.0f);
        Assert.NotEqual(string.Empty, Text("Highscore"));

        // One follow button on the menu after every third run, Facebook and Twitter in turn
        // (third run: Facebook, sixth: Twitter); pressing it hides it for good.
        Assert.Null(GameObject.Find("FacebookLike"));
        Assert.NotNull(GameObject.Find("TwitterFollow"));
        Press("TwitterFollow");
        Assert.Null(GameObject.Find("TwitterFollow"));
        Assert.True(cSaveDataComponent_Player.GetInstance().GetSaveData().HasPressedTwitterSocialButton());

        // The notification prompt after the next run; allowing it is kept.
        RunToResults();
        Assert.True(popups.IsPopupActive("popup_LocalNotificationPermissions"));
        Press("AllowNotifications");
        Assert.Equal(2, PlayerPrefs.GetInt("LocalNotificationState"));
    }
}
