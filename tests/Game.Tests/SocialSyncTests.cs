// Weekly tournament, social (a player signed in by the sign-in file), cloud save sync (two data folders, one cloud file): from the program's start.
using System;
using System.IO;
using UnityEngine;
using ElneRex;
using Xunit;
using ZendeNor;

public class SocialSyncTests : IDisposable
{
    /// <summary>
    /// Each test instance gets a unique temporary path, so tests never share a cloud file.
    /// </summary>
    readonly string m_CloudFile = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N") + ".json");

    public void Dispose()
    {
        Environment.SetEnvironmentVariable(cSocialPlayerManager.m_SignInFileSetting, null);
        Environment.SetEnvironmentVariable(cFFDatabaseController.m_CloudSaveFileSetting, null);
        // File.Delete does not throw when the file was never created, as in the tests that use no
        // cloud save.
        File.Delete(m_CloudFile);
    }

    [Fact]
    public void ASignedInPlayerSeesLastWeeksBoardWinsItsPrizeAndIsWelcomed()
    {
        string signIn = Path.Combine(GameStart.FreshWorld(), "signin.json");
        // The Main weekly board holds Ann at 4000, Bob at 3000 and Cy at 500.
        File.WriteAllText(signIn, "{ \"facebook\": \"Ann\", \"weekly\": { \"Main\": [0, 4000] }, \"friends\": ["
            + " { \"facebook\": \"Bob\", \"weekly\": { \"Main\": [0, 3000] } }, { \"facebook\": \"Cy\", \"weekly\": { \"Main\": [0, 500] } } ] }");
        Environment.SetEnvironmentVariable(cSocialPlayerManager.m_SignInFileSetting, signIn);
        GameStart.Boot();
        int gems = cFatStoreManager.GetInstance().GetItemBalance(FatStore.GEMS_CURRENCY_ITEM_ID);
        Program.Wait(5.0f);

        // Last week's board, best first; its refresh gives the winner the prize, paid when the popup closes.
        Assert.True(cPopupManager.GetInstance().IsPopupActive("popup_WeeklyLeaderboard"));
        // Ann's 4000 leads, so the second row shows Bob's 3000.
        Assert.Equal("3000", Text("Weekly2Score"));
        Assert.Equal("You've won 1 Diamonds", Text("Reward"));
        Assert.True(Program.Press("WeeklyClose"));
        Program.Wait(2.0f);
        // The one-gem prize is credited only after WeeklyClose, which is why gems was read before
        // the wait.
        Assert.Equal(gems + 1, cFatStoreManager.GetInstance().GetItemBalance(FatStore.GEMS_CURRENCY_ITEM_ID));
        // The welcome with the Facebook first name.
        Assert.Equal("Welcome Ann!", GameObject.Find("FacebookWelcomeNotification").GetComponent<cFacebookWelcomeNotification>().m_DescriptionText.text);
    }

    [Fact]
    public void TheScoreChaseShowsEachFriendAboveInTurnAndHidesOnceThePlayerPassesTheTop()
    {
        string signIn = Path.Combine(GameStart.FreshWorld(), "signin.json");
        // The Main high scores hold Bob at 9000 and Cat at 7000, and Ann has none.
        File.WriteAllText(signIn, "{ \"facebook\": \"Ann\", \"friends\": [ { \"facebook\": \"Bob\", \"highscores\": { \"Main\": 9000 } },"
            + " { \"facebook\": \"Cat\", \"highscores\": { \"Main\": 7000 } } ] }");
        Environment.SetEnvironmentVariable(cSocialPlayerManager.m_SignInFileSetting, signIn);
        Physics.autoSimulation = false;
        GameStart.StartRun();
        Canvas chase = GameObject.Find("ScoreChase").GetComponent<Canvas>();

        // Cat, then Bob once Cat is passed, and nobody once Bob is passed.
        Assert.True(chase.enabled);
        // At the start, the nearest friend above the player is Cat at 7000.
        Assert.Equal("Cat", Text("ChaseName"));
        // 7001 passes Cat by one, so the chase moves up to Bob. 9001 then passes Bob, the top
        // friend, and the canvas is disabled.
        ScoreUpTo(7001);
        Assert.True(chase.enabled);
        Assert.Equal("Bob", Text("ChaseName"));
        ScoreUpTo(9001);
        Assert.False(chase.enabled);
    }

    static void ScoreUpTo(int score)
    {
        cSaveDataComponent_Stats stats = cSaveDataComponent_Stats.GetInstance();
        // Adds the difference so the current-game points equal score exactly: going from 7001 to
        // 9001 adds 2000.
        stats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, score - stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Two frames let the chase respond to the new score before the checks run.
        Program.Step();
        Program.Step();
    }

    static string Text(string name)
    {
        // GameObject.Find returns null when no active object has that name, and GetComponent on
        // null then throws.
        return GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;
    }

    [Fact]
    public void ASecondDataFolderDownloadsTheLaterMissionSetAndTheHigherAllTimeStats()
    {
        // Set before the first folder, so both boots share one cloud file.
        Environment.SetEnvironmentVariable(cFFDatabaseController.m_CloudSaveFileSetting, m_CloudFile);
        GameStart.FreshWorld();
        GameStart.Boot();
        cMissionManager.GetInstance().GetSaveData().m_CurrentSet = 3;
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, 7);
        // Saving also writes the cloud file that the second boot reads.
        cSaveDataManager.GetInstance().SaveGame();

        // Another device: a new data folder, the same cloud file.
        GameStart.FreshWorld();
        // The new folder has no local save, so what this boot shows comes from the cloud file.
        GameStart.Boot();

        Assert.Equal(3, cMissionManager.GetInstance().GetSaveData().m_CurrentSet);
        // Set 3 comes with a 3.0 earned multiplier, just as set 2 came with 2.0 in the mission
        // test.
        Assert.Equal(3.0f, cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier());
        Assert.Equal(7, cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME));
    }
}
