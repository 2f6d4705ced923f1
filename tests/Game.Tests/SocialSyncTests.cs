// J20 weekly tournament, J21 social (a player signed in by the sign-in file), J34 cloud save sync (two data folders, one cloud file): from the program's start.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using ZendeNor;

public class SocialSyncTests : IDisposable
{
    readonly string m_CloudFile = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N") + ".json");

    public void Dispose()
    {
        Environment.SetEnvironmentVariable(cSocialPlayerManager.m_SignInFileSetting, null);
        Environment.SetEnvironmentVariable(cFFDatabaseController.m_CloudSaveFileSetting, null);
        File.Delete(m_CloudFile);
    }

    [Fact]
    public void ASignedInPlayerSeesLastWeeksBoardAndIsWelcomed()
    {
        string signIn = Path.Combine(GameStart.FreshWorld(), "signin.json");
        File.WriteAllText(signIn, "{ \"facebook\": \"Ann\", \"weekly\": { \"Main\": [0, 4000] }, \"friends\": ["
            + " { \"facebook\": \"Bob\", \"weekly\": { \"Main\": [0, 5000] } }, { \"facebook\": \"Cy\", \"weekly\": { \"Main\": [0, 500] } } ] }");
        Environment.SetEnvironmentVariable(cSocialPlayerManager.m_SignInFileSetting, signIn);
        GameStart.Boot();
        Program.Wait(5.0f);

        // J20: last week's Facebook board, best first; J21: the welcome with the Facebook first name.
        Assert.True(cPopupManager.GetInstance().IsPopupActive("popup_WeeklyLeaderboard"));
        Assert.Equal("Bob", GameObject.Find("Name1").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("4000", GameObject.Find("Score2").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("Welcome Ann!", GameObject.Find("FacebookWelcomeNotification").GetComponent<cFacebookWelcomeNotification>().m_DescriptionText.text);
    }

    [Fact]
    public void ASecondDataFolderDownloadsTheLaterMissionSetAndTheHigherAllTimeStats()
    {
        Environment.SetEnvironmentVariable(cFFDatabaseController.m_CloudSaveFileSetting, m_CloudFile);
        GameStart.FreshWorld();
        GameStart.Boot();
        cMissionManager.GetInstance().GetSaveData().m_CurrentSet = 3;
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, 7);
        cSaveDataManager.GetInstance().SaveGame();

        // Another device: a new data folder, the same cloud file.
        GameStart.FreshWorld();
        GameStart.Boot();

        Assert.Equal(3, cMissionManager.GetInstance().GetSaveData().m_CurrentSet);
        Assert.Equal(3.0f, cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier());
        Assert.Equal(7, cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME));
    }
}
