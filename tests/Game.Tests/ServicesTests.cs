// J14 results highscore and J34 legacy save data, through the game's code over the services' stand-ins.
using System;
using System.IO;
using ElneRex;
using UnityEngine;
using Xunit;

public class ServicesTests : IDisposable
{
    public ServicesTests()
    {
        Debug.LogWritten += OnLog;
    }

    public void Dispose()
    {
        Debug.LogWritten -= OnLog;
        Environment.SetEnvironmentVariable(cFFDatabaseController.m_LegacyDataFileSetting, null);
        PlayerLoopStandIn.Reset();
    }

    /// <summary>Boots to the main menu; the legacy data file, if given, is what the database would send.</summary>
    static void StartGame(string legacyJson)
    {
        string data = GameStart.FreshWorld();
        string legacyFile = null;
        if (legacyJson != null)
        {
            legacyFile = Path.Combine(data, "legacy.json");
            File.WriteAllText(legacyFile, legacyJson);
        }
        Environment.SetEnvironmentVariable(cFFDatabaseController.m_LegacyDataFileSetting, legacyFile);
        GameStart.Boot();
    }

    /// <summary>True once the database stand-in has handed the legacy data to the game.</summary>
    bool m_LegacyDataArrived = false;

    void OnLog(string level, string text)
    {
        if (text.StartsWith("FFDatabase: legacy data downloaded"))
        {
            m_LegacyDataArrived = true;
        }
    }

    /// <summary>
    /// A run of about the given length that ends on an obstacle, through the game-over countdown to
    /// the results page, which submits the score. Returns the run's score; highscoreShown is the
    /// highscore popup's text, or null when the results page did not raise it.
    /// </summary>
    static int RunToResults(float seconds, out string highscoreShown)
    {
        Program.Wait(seconds);
        Assert.True(cGameManager.GetInstance().IsRunnerMode());
        int score = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        cGameManager.GetInstance().SetRunnerDead(true, cRunner.eAnimationTime.DEATH_HIT);
        for (float t = 0.0f; t < 20.0f && !cUIManager.GetInstance().IsPageVisible("Results_Results"); t += Program.FRAME)
        {
            Program.Step();
        }
        Assert.True(cUIManager.GetInstance().IsPageVisible("Results_Results"));

        highscoreShown = null;
        for (float t = 0.0f; t < 3.0f && highscoreShown == null; t += Program.FRAME)
        {
            Program.Step();
            if (cPopupManager.GetInstance().IsPopupActive("popup_unlocked_message"))
            {
                highscoreShown = UnityEngine.Object.FindObjectOfType<cPopupUnlockedMessage>().m_HighscoreText.text;
            }
        }
        return score;
    }

    /// <summary>From the results page straight into the next run.</summary>
    static void Retry()
    {
        while (cPopupManager.GetInstance().AreAnyPopupsActive())
        {
            cPopupManager.GetInstance().CloseAllPopups();
            Program.Wait(0.5f);
        }
        Assert.True(Program.Press("Retry"));
        Program.Wait(4.0f);
    }

    [Fact]
    public void ARunAboveTheHighscoreBecomesTheNewHighscoreAndALowerOneDoesNot()
    {
        StartGame(null);
        ZendeNor.cSocialPlayer me = ZendeNor.cSocialPlayerManager.GetInstance().GetMe();
        string shown;
        Program.Tap();

        int first = RunToResults(3.0f, out shown);
        Assert.True(first > 0);
        Assert.Equal(first, me.GetHighscore("Main"));
        Assert.Null(shown);                                     // the first score beats nothing

        Retry();
        int better = RunToResults(8.0f, out shown);
        Assert.True(better > first);
        Assert.Equal(better, me.GetHighscore("Main"));
        Assert.Equal(better.ToString("#,##0"), shown);

        Retry();
        int lower = RunToResults(0.5f, out shown);
        Assert.True(lower < better);
        Assert.Equal(better, me.GetHighscore("Main"));
        Assert.Null(shown);
    }

    [Fact]
    public void LegacyDataWithTooManyGemsIsRefused()
    {
        StartGame("{ \"purchase_data\": { \"coins\": 5000, \"gems\": 400000 }, \"progress\": { \"charunlock\": 1, \"upgrades\": [0, 2, 0, 0] } }");
        cFatStoreManager store = cFatStoreManager.GetInstance();
        int coins = store.GetItemBalance("currency_gems");
        int gems = store.GetItemBalance("currency_microfilms");

        Program.Wait(8.0f);

        Assert.True(m_LegacyDataArrived);
        Assert.Equal(coins, store.GetItemBalance("currency_gems"));
        Assert.Equal(gems, store.GetItemBalance("currency_microfilms"));
        Assert.Equal(0, store.GetVirtualGoodUpgradeLevel("Upgrade_Jetpack"));
        Assert.False(PlayerPrefs.HasKey("data_hasconverted"));
    }

    [Fact]
    public void FairLegacyDataIsCredited()
    {
        StartGame("{ \"purchase_data\": { \"coins\": 5000, \"gems\": 399999 }, \"progress\": { \"charunlock\": 1, \"upgrades\": [0, 2, 0, 0] } }");
        cFatStoreManager store = cFatStoreManager.GetInstance();

        Program.Wait(8.0f);

        Assert.True(m_LegacyDataArrived);
        Assert.Equal(5000, store.GetItemBalance("currency_gems"));
        Assert.Equal(399999, store.GetItemBalance("currency_microfilms"));
        Assert.Equal(2, store.GetVirtualGoodUpgradeLevel("Upgrade_Jetpack"));
        Assert.Equal(1, PlayerPrefs.GetInt("data_hasconverted"));
    }
}
