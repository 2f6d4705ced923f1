// J33 save and load, J16 missions: through the boot scene the host builds, with a data folder of the test's own.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : IDisposable
{
    private readonly string m_DataDir = Path.Combine(Path.GetTempPath(), "savetests-" + Guid.NewGuid().ToString("N"));
    private readonly string m_OldDataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");

    public SaveTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_DataDir);
    }

    public void Dispose()
    {
        PlayerLoopStandIn.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_OldDataDir);
        if (Directory.Exists(m_DataDir))
            Directory.Delete(m_DataDir, true);
    }

    /// <summary>
    /// A fresh start of the program's boot scene; the save system loads in its first frames.
    /// </summary>
    private static void StartBootScene()
    {
        PlayerLoopStandIn.Reset();
        Scenes.Register();
        Scenes.BuildBoot();
        Program.Wait(0.1f);
    }

    [Fact]
    public void StatIncrementedAndSavedIsReadBackAfterRestart()
    {
        StartBootScene();
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, 7);
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_MUSIC_DISABLED, true);
        cSaveDataManager.GetInstance().SaveGame();

        StartBootScene();
        Assert.Equal(7, cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME));
        Assert.True(cSaveDataComponent_Player.GetInstance().GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_MUSIC_DISABLED));
    }

    [Fact]
    public void UnsavedStatIsGoneAfterRestart()
    {
        StartBootScene();
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, 7);

        StartBootScene();
        Assert.Equal(0, cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME));
    }

    [Fact]
    public void MissionCompletesAfterItsCountOfEventsAndTheSetPaysItsRewards()
    {
        // A returning player, so the start goes to the main menu rather than the tutorial run.
        StartBootScene();
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_PLAYED_TUTORIAL, true);
        cSaveDataManager.GetInstance().SaveGame();

        PlayerLoopStandIn.Reset();
        Scenes.Register();
        Scenes.BuildBoot();
        Assert.True(Program.Boot(60.0f));
        Assert.True(Program.IsInMenu());

        cMissionManager missions = cMissionManager.GetInstance();
        Assert.Equal(1, missions.GetSaveData().m_CurrentSet);
        cMission visitGadgets = FindActiveMission(missions, cMissionTypes.eMissionEventTypes.MISSION_EVENT_VISIT_STORE_PAGE_GADGETS);
        Assert.NotNull(visitGadgets);
        int reachCount = visitGadgets.GetRemainingCount();

        // The other two missions of the first set are finished by their own events.
        for (int i = 0; i < cMissionManager.MAX_ACTIVE_MISSIONS; i++)
        {
            cMission other = missions.GetActiveMission(i);
            if (other != visitGadgets)
            {
                missions.OnEvent(FindEventType(other), other.GetRemainingCount(), true);
                Assert.True(other.IsComplete());
            }
        }

        int setReward = 0;
        for (int i = 0; i < cMissionManager.MAX_ACTIVE_MISSIONS; i++)
            setReward += missions.GetActiveMission(i).GetReward();
        int gemsBefore = ElneRex.cFatStoreManager.GetInstance().GetItemBalance("currency_gems");

        cStorePageStats storePage = new GameObject("StorePageStats").AddComponent<cStorePageStats>();
        for (int visit = 1; visit < reachCount; visit++)
            storePage.EnterGadgets();
        Assert.False(visitGadgets.IsComplete());
        storePage.EnterGadgets();
        Assert.True(visitGadgets.IsComplete());

        // The rewards are paid from the manager's Update once the whole set is complete.
        Program.Wait(0.5f);
        Assert.True(visitGadgets.IsRewardCollected());
        Assert.Equal(gemsBefore + setReward, ElneRex.cFatStoreManager.GetInstance().GetItemBalance("currency_gems"));
        Assert.Equal(2, missions.GetSaveData().m_CurrentSet);
        Assert.Equal(2.0f, cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier());
    }

    private static cMission FindActiveMission(cMissionManager missions, cMissionTypes.eMissionEventTypes type)
    {
        for (int i = 0; i < cMissionManager.MAX_ACTIVE_MISSIONS; i++)
        {
            cMission mission = missions.GetActiveMission(i);
            if (mission != null && mission.IsEventType(type))
                return mission;
        }
        return null;
    }

    private static cMissionTypes.eMissionEventTypes FindEventType(cMission mission)
    {
        for (int i = 0; i < (int)cMissionTypes.eMissionEventTypes.MISSION_EVENT_TYPE_INVALID; i++)
        {
            if (mission.IsEventType((cMissionTypes.eMissionEventTypes)i))
                return (cMissionTypes.eMissionEventTypes)i;
        }
        return cMissionTypes.eMissionEventTypes.MISSION_EVENT_TYPE_INVALID;
    }
}
