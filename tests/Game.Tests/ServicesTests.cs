// J14 results highscore and J34 legacy save data, through the game's code over the services' stand-ins.
using System;
using System.IO;
using ElneRex;
using TMPro;
using UnityEngine;
using Xunit;

public class ServicesTests : IDisposable
{
    public void Dispose()
    {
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

    /// <summary>
    /// One pass of the results screen for a run that scored the given points: the screen submits
    /// the score when enabled and shows the highscore popup after its delay. True if it did.
    /// </summary>
    static bool ShowResults(int score, out string highscoreShown)
    {
        cSaveDataComponent_Stats.GetInstance().SetStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, score);

        GameObject screen = new GameObject("Results");
        screen.SetActive(false);
        cResultsUpdateScore results = screen.AddComponent<cResultsUpdateScore>();
        results.m_AfterHighscoreShown = new UnityEngine.Events.UnityEvent();
        bool shown = false;
        results.m_AfterHighscoreShown.AddListener(() => shown = true);
        GameObject line = new GameObject("Highscore");
        line.transform.SetParent(screen.transform, false);
        cDisplayRunScore display = line.AddComponent<cDisplayRunScore>();
        display.m_ScoreType = cDisplayRunScore.eScoreType.HIGH_SCORE;
        display.m_Text = line.AddComponent<TextMeshProUGUI>();

        screen.SetActive(true);
        Program.Wait(results.m_TimeTillHighscorePopupShown + 0.5f);
        highscoreShown = display.m_Text.text;
        UnityEngine.Object.Destroy(screen);
        Program.Step();
        return shown;
    }

    [Fact]
    public void ARunAboveTheHighscoreBecomesTheNewHighscoreAndALowerOneDoesNot()
    {
        StartGame(null);
        ZendeNor.cSocialPlayer me = ZendeNor.cSocialPlayerManager.GetInstance().GetMe();
        string shown;

        Assert.False(ShowResults(1000, out shown));             // the first score is kept, but beats nothing
        Assert.Equal(1000, me.GetHighscore("Main"));

        Assert.True(ShowResults(1500, out shown));
        Assert.Equal(1500, me.GetHighscore("Main"));
        Assert.Equal("1,500", shown);

        Assert.False(ShowResults(800, out shown));
        Assert.Equal(1500, me.GetHighscore("Main"));
        Assert.Equal("1,500", shown);
    }

    [Fact]
    public void LegacyDataWithTooManyGemsIsRefused()
    {
        StartGame("{ \"purchase_data\": { \"coins\": 5000, \"gems\": 400000 }, \"progress\": { \"charunlock\": 1, \"upgrades\": [0, 2, 0, 0] } }");
        cFatStoreManager store = cFatStoreManager.GetInstance();
        int coins = store.GetItemBalance("currency_gems");
        int gems = store.GetItemBalance("currency_microfilms");

        Program.Wait(8.0f);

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

        Assert.Equal(5000, store.GetItemBalance("currency_gems"));
        Assert.Equal(399999, store.GetItemBalance("currency_microfilms"));
        Assert.Equal(2, store.GetVirtualGoodUpgradeLevel("Upgrade_Jetpack"));
        Assert.Equal(1, PlayerPrefs.GetInt("data_hasconverted"));
    }
}
