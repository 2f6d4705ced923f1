using UnityEngine;

/// <summary>
/// Counts visits to each store page and lets missions that track those counts check progress.
/// </summary>
public class cStorePageStats : MonoBehaviour {
	
	public void EnterDealsPage()
    {
        // The stat is incremented before the mission check so the check reads the count that
        // includes this visit.
        cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_DEALS);
		
		// check to see whether we've done something for a mission
        cMissionManager.GetInstance().CheckMissionsWithStat(
            cMissionTypes.eMissionEventTypes.MISSION_EVENT_VISIT_STORE_PAGE_DEALS, cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_DEALS);
	}
	
	public void EnterGoodiesPage()
    {
        cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_GOODIES);
		
		// check to see whether we've done something for a mission
        cMissionManager.GetInstance().CheckMissionsWithStat(
            cMissionTypes.eMissionEventTypes.MISSION_EVENT_VISIT_STORE_PAGE_GOODIES, cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_GOODIES);
	}
	
	public void EnterCharacterSelect()
    {
        cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_CHARACTERSELECT);

        // check to see whether we've done something for a mission
        cMissionManager.GetInstance().CheckMissionsWithStat(
            cMissionTypes.eMissionEventTypes.MISSION_EVENT_VISIT_STORE_PAGE_CHARACTER_SELECT, cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_CHARACTERSELECT);
	}
	
	public void EnterGadgets()
    {
        cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_GADGETS);

        // check to see whether we've done something for a mission
        cMissionManager.GetInstance().CheckMissionsWithStat(
            cMissionTypes.eMissionEventTypes.MISSION_EVENT_VISIT_STORE_PAGE_GADGETS, cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_GADGETS);
	}
	
	public void EnterStartingAreas()
    {
        cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_STARTINGAREAS);

        // check to see whether we've done something for a mission
        cMissionManager.GetInstance().CheckMissionsWithStat(
            cMissionTypes.eMissionEventTypes.MISSION_EVENT_VISIT_STORE_PAGE_STARTING_AREAS, cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_STARTINGAREAS);
    }
}
