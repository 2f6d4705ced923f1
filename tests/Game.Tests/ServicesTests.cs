// Legacy save data: what the cloud database sends is checked and credited; the studio's message: from the program's start.
using System;
using System.IO;
using ElneRex;
using UnityEngine;
using Xunit;

public class ServicesTests : IDisposable
{
    public ServicesTests()
    {
        // xUnit creates a new instance for each test, so every test hooks its own handler and
        // starts with m_LegacyDataArrived false.
        Debug.LogWritten += OnLog;
    }

    public void Dispose()
    {
        // Unhooks the handler and clears all three settings, so the next test's boot reads none of
        // this test's files.
        Debug.LogWritten -= OnLog;
        Environment.SetEnvironmentVariable(cFFDatabaseController.m_LegacyDataFileSetting, null);
        Environment.SetEnvironmentVariable(cRemoteDataManager.m_MessageFileSetting, null);
        Environment.SetEnvironmentVariable(ZendeNor.cSocialPlayerManager.m_SignInFileSetting, null);
    }

    /// <summary>Boots to the main menu; the legacy data file is what the database would send.</summary>
    static void StartGame(string legacyJson)
    {
        string legacyFile = Path.Combine(GameStart.FreshWorld(), "legacy.json");
        // The file and its setting are in place before Boot, so they already exist when the game
        // starts.
        File.WriteAllText(legacyFile, legacyJson);
        Environment.SetEnvironmentVariable(cFFDatabaseController.m_LegacyDataFileSetting, legacyFile);
        GameStart.Boot();
    }

    /// <summary>True once the database stand-in has handed the legacy data to the game.</summary>
    bool m_LegacyDataArrived = false;

    void OnLog(string level, string text)
    {
        // Matches by prefix, so any text after the phrase is ignored.
        if (text.StartsWith("FFDatabase: legacy data downloaded"))
        {
            m_LegacyDataArrived = true;
        }
    }

    [Fact]
    public void LegacyDataWithTooManyGemsIsRefused()
    {
        StartGame("{ \"purchase_data\": { \"coins\": 5000, \"gems\": 400000 }, \"progress\": { \"charunlock\": 1, \"upgrades\": [0, 2, 0, 0] } }");
        cFatStoreManager store = cFatStoreManager.GetInstance();
        // Balances are taken before the download, so the assertions can show they are unchanged
        // afterwards.
        int coins = store.GetItemBalance("currency_gems");
        int gems = store.GetItemBalance("currency_microfilms");

        // Eight seconds gives the download time to arrive and be handled before the checks run.
        Program.Wait(8.0f);

        Assert.True(m_LegacyDataArrived);
        Assert.Equal(coins, store.GetItemBalance("currency_gems"));
        Assert.Equal(gems, store.GetItemBalance("currency_microfilms"));
        // The 2 at index 1 of upgrades is not applied either: with 400000 gems the whole record is
        // refused and data_hasconverted is never written.
        Assert.Equal(0, store.GetVirtualGoodUpgradeLevel("Upgrade_Jetpack"));
        Assert.False(PlayerPrefs.HasKey("data_hasconverted"));
    }

    [Fact]
    public void FairLegacyDataIsCredited()
    {
        // 399999 gems, one below the refused 400000, lets the whole record through.
        StartGame("{ \"purchase_data\": { \"coins\": 5000, \"gems\": 399999 }, \"progress\": { \"charunlock\": 1, \"upgrades\": [0, 2, 0, 0] } }");
        cFatStoreManager store = cFatStoreManager.GetInstance();

        Program.Wait(8.0f);

        Assert.True(m_LegacyDataArrived);
        Assert.Equal(5000, store.GetItemBalance("currency_gems"));
        Assert.Equal(399999, store.GetItemBalance("currency_microfilms"));
        // The 2 at index 1 of upgrades becomes Upgrade_Jetpack level 2, and data_hasconverted is
        // set to 1.
        Assert.Equal(2, store.GetVirtualGoodUpgradeLevel("Upgrade_Jetpack"));
        Assert.Equal(1, PlayerPrefs.GetInt("data_hasconverted"));
    }

    [Fact]
    public void LegacyDataWithTheLastCharacterUnlockedIsCredited()
    {
        // Only charunlock differs from the fair case, and the record must still be credited.
        StartGame("{ \"purchase_data\": { \"coins\": 5000, \"gems\": 399999 }, \"progress\": { \"charunlock\": 65537, \"upgrades\": [0, 2, 0, 0] } }");

        Program.Wait(8.0f);

        Assert.Equal(2, cFatStoreManager.GetInstance().GetVirtualGoodUpgradeLevel("Upgrade_Jetpack"));
        Assert.Equal(1, PlayerPrefs.GetInt("data_hasconverted"));
    }

    [Fact]
    public void AStudioMessageWithoutABodyClosesAndTheNextPopupShows()
    {
        string messageFile = Path.Combine(GameStart.FreshWorld(), "message.json");
        // The message has a title but no body key.
        File.WriteAllText(messageFile, "{ \"title\": \"News\" }");
        Environment.SetEnvironmentVariable(cRemoteDataManager.m_MessageFileSetting, messageFile);
        GameStart.Boot();
        // Five runs since the starter pack was last offered: the menu queues it after the message.
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_RUNS_STARTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, 5);

        Program.Wait(7.0f);

        // After seven seconds the message flag is cleared and its popup is closed, and the starter
        // deal queued behind it is showing.
        Assert.False(cRemoteDataManager.GetInstance().HasGotNewFFMessage());
        Assert.False(cPopupManager.GetInstance().IsPopupActive("popup_FF_Message"));
        Assert.True(cPopupManager.GetInstance().IsPopupActive("popup_StarterDeal"));
    }

    [Fact]
    public void TheStudioMessageWaitsForTheWeeklyBoardToClose()
    {
        string folder = GameStart.FreshWorld();
        File.WriteAllText(Path.Combine(folder, "message.json"), "{ \"title\": \"News\", \"body\": \"A new area is out.\" }");
        // Signing in with a weekly score brings up the weekly board first.
        File.WriteAllText(Path.Combine(folder, "signin.json"), "{ \"facebook\": \"Ann\", \"weekly\": { \"Main\": [0, 4000] } }");
        Environment.SetEnvironmentVariable(cRemoteDataManager.m_MessageFileSetting, Path.Combine(folder, "message.json"));
        Environment.SetEnvironmentVariable(ZendeNor.cSocialPlayerManager.m_SignInFileSetting, Path.Combine(folder, "signin.json"));
        GameStart.Boot();

        Program.Wait(6.0f);
        Assert.True(cPopupManager.GetInstance().IsPopupActive("popup_WeeklyLeaderboard"));
        Assert.False(cPopupManager.GetInstance().IsPopupActive("popup_FF_Message"));
        // The press must succeed, and the message popup may appear only after the board has
        // closed.
        Assert.True(Program.Press("WeeklyClose"));
        Program.Wait(2.0f);

        Assert.True(cPopupManager.GetInstance().IsPopupActive("popup_FF_Message"));
    }
}
