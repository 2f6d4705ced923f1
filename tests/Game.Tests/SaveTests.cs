// Save and load (the save file and the store's balances across a restart), missions: from the program's start.
using ElneRex;
using UnityEngine;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// Reads the all-time crate count from the stats singleton as it stands at the moment of the
    /// call.
    /// </summary>
    static int CratesSmashed()
    {
        return cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME);
    }

    [Fact]
    public void WhatWasSavedAndWhatWasBoughtComeBackAfterARestartAndUnsavedChangesDoNot()
    {
        GameStart.FreshWorld();
        GameStart.Boot();
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, 7);
        // The save captures 7. The 5 added next is never saved, so after the restart the count
        // must be 7, not 12.
        cSaveDataManager.GetInstance().SaveGame();
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, 5);
        cFatStoreManager store = cFatStoreManager.GetInstance();
        // These store calls happen after the last SaveGame, yet the assertions expect them back,
        // so the store must keep its own balances across the restart.
        store.GiveItemForFree(FatStore.GEMS_CURRENCY_ITEM_ID, 1234, "test");
        store.GiveItemForFreeIfNotOwned(FatStore.RILEY_GOOD_ITEM_ID, "test");
        store.EquipItem(FatStore.RILEY_GOOD_ITEM_ID, false);
        store.UpgradeVirtualGoodToLevel(FatStore.MAGNET_GOOD_ITEM_ID, 3, true, "test");

        GameStart.Restart();

        Assert.Equal(7, CratesSmashed());
        // Fetched again instead of reusing the reference held from before the restart.
        store = cFatStoreManager.GetInstance();
        Assert.Equal(1234, store.GetItemBalance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.True(store.IsEquipped(FatStore.RILEY_GOOD_ITEM_ID));
        // Equipping Riley must also leave Agent Dash unequipped.
        Assert.False(store.IsEquipped(FatStore.AGENT_DASH_GOOD_ITEM_ID));
        Assert.Equal(3, store.GetVirtualGoodUpgradeLevel(FatStore.MAGNET_GOOD_ITEM_ID));
    }

    [Fact]
    public void MissionCompletesAfterItsCountOfEventsAndTheSetPaysItsRewards()
    {
        GameStart.FreshWorld();
        GameStart.Boot();

        cMissionManager missions = cMissionManager.GetInstance();
        Assert.Equal(1, missions.GetSaveData().m_CurrentSet);
        cMission visitGadgets = FindActiveMission(missions, cMissionTypes.eMissionEventTypes.MISSION_EVENT_VISIT_STORE_PAGE_GADGETS);
        Assert.NotNull(visitGadgets);
        // The number of gadget-page visits still needed, which the visit loop below counts
        // against.
        int reachCount = visitGadgets.GetRemainingCount();

        // The other two missions of the first set are finished by their own events.
        for (int i = 0; i < cMissionManager.MAX_ACTIVE_MISSIONS; i++)
        {
            cMission other = missions.GetActiveMission(i);
            if (other != visitGadgets)
            {
                // Each other mission gets its own event type with exactly its remaining count, in
                // a single call.
                missions.OnEvent(FindEventType(other), other.GetRemainingCount(), true);
                Assert.True(other.IsComplete());
            }
        }

        // The rewards are summed while the first set is still active, before paying it can move
        // the manager on to the next set.
        int setReward = 0;
        for (int i = 0; i < cMissionManager.MAX_ACTIVE_MISSIONS; i++)
            setReward += missions.GetActiveMission(i).GetReward();
        int gemsBefore = ElneRex.cFatStoreManager.GetInstance().GetItemBalance("currency_gems");

        cStorePageStats storePage = new GameObject("StorePageStats").AddComponent<cStorePageStats>();
        // Visits one fewer time than the count: with a count of 3, two visits leave the mission
        // open and the third visit completes it.
        for (int visit = 1; visit < reachCount; visit++)
            storePage.EnterGadgets();
        Assert.False(visitGadgets.IsComplete());
        storePage.EnterGadgets();
        Assert.True(visitGadgets.IsComplete());

        // The rewards are paid from the manager's Update once the whole set is complete.
        Program.Wait(0.5f);
        Assert.True(visitGadgets.IsRewardCollected());
        Assert.Equal(gemsBefore + setReward, ElneRex.cFatStoreManager.GetInstance().GetItemBalance("currency_gems"));
        // Paying the first set moves to set 2 and raises the earned multiplier from 1.0 to 2.0.
        Assert.Equal(2, missions.GetSaveData().m_CurrentSet);
        Assert.Equal(2.0f, cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier());
    }

    private static cMission FindActiveMission(cMissionManager missions, cMissionTypes.eMissionEventTypes type)
    {
        for (int i = 0; i < cMissionManager.MAX_ACTIVE_MISSIONS; i++)
        {
            cMission mission = missions.GetActiveMission(i);
            // Empty slots are skipped and the first mission of that type wins. A null result means
            // no mission of that type is active.
            if (mission != null && mission.IsEventType(type))
                return mission;
        }
        return null;
    }

    private static cMissionTypes.eMissionEventTypes FindEventType(cMission mission)
    {
        // Tries every event type below MISSION_EVENT_TYPE_INVALID and returns the first one the
        // mission matches, or INVALID if none match.
        for (int i = 0; i < (int)cMissionTypes.eMissionEventTypes.MISSION_EVENT_TYPE_INVALID; i++)
        {
            if (mission.IsEventType((cMissionTypes.eMissionEventTypes)i))
                return (cMissionTypes.eMissionEventTypes)i;
        }
        return cMissionTypes.eMissionEventTypes.MISSION_EVENT_TYPE_INVALID;
    }
}
