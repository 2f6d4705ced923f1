/*
 * Closes out a run through PauseExit by merging the run's stats into lifetime totals, updating
 * missions, setting achievement progress, processing delayed mystery boxes and saving. Every step
 * works on shared singletons reached through GetInstance. The main one is the stats save
 * component, whose CURRENT_GAME period holds the run and whose ALL_TIME period holds the lifetime
 * totals. The order is fixed: stats merge first so lifetime achievements see this run, missions
 * update before achievements because one achievement reads the completed-mission count, and the
 * save comes last. EndGameAnalytics is separate from PauseExit and logs one results event from the
 * same CURRENT_GAME stats plus game, store and social state.
 */
using UnityEngine;

/// <summary>
/// No Unity callbacks are defined and no fields are kept, so nothing persists between calls; each
/// public method runs only when other code invokes it and reads everything it needs from the
/// singletons at that moment.
/// </summary>
public class cMissionEndGameChecks : MonoBehaviour
{
    /// <summary>
    /// This runs the whole end-of-run sequence: stats, missions, achievements, pending boxes, then
    /// the save.
    /// </summary>
    public void PauseExit()
    {
        // The order matters. EndGameStatsUpdate adds this run's CURRENT_GAME values into the
        // ALL_TIME totals. The achievement checks below read those ALL_TIME totals, so they would
        // miss this run if they ran first.
        EndGameStatsUpdate();
        // Runs after the stats merge, including the MISSION_STATS reset at its end, so the mission
        // manager is told about the finished run only after the lifetime totals already contain
        // it.
        EndGameMissionsUpdate();
        // Placed after the mission update because the TOP_AGENT progress set inside divides the
        // completed-mission count by the total, and this order lets that count include whatever
        // UpdateMissions changed.
        EndGameAchievementsUpdate();

        //need to do it before saving
        cMysteryBoxManager.GetInstance().ProcessDelayedMysteryBoxes(false, 0.5f);

        // Saving comes last so the file holds the merged stats, the mission and achievement
        // progress, and the state after the delayed mystery boxes are processed.
        cSaveDataManager.GetInstance().SaveGame();
    }

    /// <summary>
    /// Missions are told the run finished before they are updated and before OnEndGame is called.
    /// </summary>
    public void EndGameMissionsUpdate()
    {
        cMissionManager.GetInstance().TellMissionsFinished();
        cMissionManager.GetInstance().UpdateMissions();
        // OnEndGame runs on the same mission manager after the finished notice and the update, so
        // it works against the state those two calls left behind.
        cMissionManager.GetInstance().OnEndGame();
    }

    /// <summary>
    /// For each stat, this adds the run's CURRENT_GAME value to its ALL_TIME total. Stats with a
    /// HIGH_ counterpart also pass the run value to HighScoreStatCheckAllPeriods so best-run
    /// records are tracked. When a run value is zero, the total stays the same.
    /// </summary>
    public void EndGameStatsUpdate()
    {
        // One reference to the stats singleton is held for the whole merge; each pair below reads
        // through it with CURRENT_GAME and writes through it with ALL_TIME, so nothing else is
        // needed to move a value from the run into the lifetime total.
        cSaveDataComponent_Stats l_saveDataComponentStats = cSaveDataComponent_Stats.GetInstance();

        //Time Run
        int _iTimeRun = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Worked example: a run value of 95 against an ALL_TIME total of 3000 leaves the total at
        // 3095. The run value sits in a local so the same number also feeds the high-score check
        // on the next line without a second read.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iTimeRun);
        // The record check receives the run value, not the new lifetime total, so best-run records
        // compare single runs; it targets the separate HIGH_TIME_RUN stat, leaving TIME_RUN itself
        // as a plain sum.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_TIME_RUN, _iTimeRun);

        //Time Run In An Area
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Per-area time stats are merged the same way as the overall time but have no HIGH_
        // counterpart, so no best-run record exists for any single area.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_BASE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_BASE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Each area line is independent; nothing here checks that the four area times add up to
        // the overall time merged above.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //Points Scored
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //Distance Run
        int _iDistanceRun = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Example: a run distance of 1200 on a lifetime total of 50000 gives 51200 ALL_TIME, and
        // the achievement pass later divides that merged total by its distance targets.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iDistanceRun);
        // HIGH_DISTANCE_RUN is handed 1200 in that example, the run value; the single-run distance
        // achievements read the CURRENT_GAME distance directly rather than this record.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_DISTANCE_RUN, _iDistanceRun);

        //Distance Run In An Area
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Area distances are summed only, like the area times, so no per-area best run is kept.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_BASE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_BASE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Adding a new area means adding a line to each per-area group in this method, since
        // nothing loops over areas or over the stats enum.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //Distance Run without action
        int _iDistanceRunNoJumping = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_JUMPING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // The no-jumping, no-sliding, no-gems and no-gadgets distances each use the read, add,
        // record pattern, so each ends with both a lifetime sum and a best single-run value.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_JUMPING, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iDistanceRunNoJumping);
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_DISTANCE_RUN_NO_JUMPING, _iDistanceRunNoJumping);

        int _iDistanceRunNoSliding = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // If a run's no-sliding distance is 0, the sum gains nothing and the record check is still
        // called, with 0.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iDistanceRunNoSliding);
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_DISTANCE_RUN_NO_SLIDING, _iDistanceRunNoSliding);

        int _iDistanceRunNoGems = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GEMS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Same three-step pattern as the other no-action distances; the local is only used within
        // these lines.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GEMS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iDistanceRunNoGems);
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_DISTANCE_RUN_NO_GEMS, _iDistanceRunNoGems);

        int _iDistanceRunNoGadgets = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GADGETS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // The no-gadgets distance is the last of the four no-action stats and is merged exactly
        // like the others.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GADGETS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iDistanceRunNoGadgets);
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_DISTANCE_RUN_NO_GADGETS, _iDistanceRunNoGadgets);

        //Gems Collected
        int _iGemsCollected = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // The gem count is summed into the lifetime total here; the same CURRENT_GAME gem count is
        // also the numeric value of the Results event that EndGameAnalytics logs.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iGemsCollected);
        // HIGH_GEMS_COLLECTED is offered this run's gem count as a candidate best run.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_GEMS_COLLECTED, _iGemsCollected);

        //Gem Types Colelcted
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WITH_MAGNET, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WITH_MAGNET, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Gem breakdowns by magnet, area, colour and colour within area are sums only, with no
        // high-score calls, and each needs its own pair of calls here.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Town gems are added to the lifetime town total only; the all-areas gem total was already
        // merged above from its own stat.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Colour totals are merged on their own, separately from the colour-within-area stats that
        // follow, and the two groups are not compared with each other here.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Blue completes the three colour totals; each colour keeps one lifetime sum.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Each area has three colour lines, white, red and blue, and the four areas repeat the
        // same block.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Base colour counts follow the same sum-only rule as the jungle block above.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Town colour counts are summed the same way.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // The snow block is the last of the four area colour blocks.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //Shots Fired
        int _iShotsFired = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SHOTS_FIRED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Shots fired keep both a lifetime sum and a best-run record, like continues, boosts and
        // per-area completions further down.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SHOTS_FIRED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iShotsFired);
        // A run with 40 shots against a stored best of 35 is passed as 40; whether the record
        // changes is decided inside HighScoreStatCheckAllPeriods.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_SHOTS_FIRED, _iShotsFired);


        //Continues Used
        int _iContinuesUsed = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CONTINUES_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Continues are summed as lifetime use; EndGameAnalytics reads this same CURRENT_GAME
        // count for its Continues Used field.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CONTINUES_USED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iContinuesUsed);
        // HIGH_CONTINUES_USED is checked against this run's continue count.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_CONTINUES_USED, _iContinuesUsed);

        //Boosts Used
        int _iBoostJetpacksUsed = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_BOOST_JETPACKS_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Each of the five boost types has its own identical three-line block, so a new boost
        // needs its own local, ALL_TIME increment and HIGH_ check.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_BOOST_JETPACKS_USED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iBoostJetpacksUsed);
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_BOOST_JETPACKS_USED, _iBoostJetpacksUsed);
        int _iBoostMagnetUsed = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_BOOST_MAGNET_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Magnet uses are merged here; the separate GEMS_WITH_MAGNET stat above counts gems, not
        // uses.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_BOOST_MAGNET_USED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iBoostMagnetUsed);
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_BOOST_MAGNET_USED, _iBoostMagnetUsed);
        int _iBoostCloakUsed = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_BOOST_CLOAK_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_BOOST_CLOAK_USED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iBoostCloakUsed);
        // The cloak run count becomes the candidate for its best-run record.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_BOOST_CLOAK_USED, _iBoostCloakUsed);
        int _iBoostSlomoUsed = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_BOOST_SLOMO_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_BOOST_SLOMO_USED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iBoostSlomoUsed);
        // Slow-motion boosts follow the same block.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_BOOST_SLOMO_USED, _iBoostSlomoUsed);
        int _iBoostMultiplierUsed = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_BOOST_MULTIPLIER_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_BOOST_MULTIPLIER_USED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iBoostMultiplierUsed);
        // Multiplier boost uses are a stat; the score multiplier checked for the MULTIPLYING
        // achievement comes from the player save data instead.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_BOOST_MULTIPLIER_USED, _iBoostMultiplierUsed);

        //Starting Area
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Starting-area counts exist only for jungle, town and snow; unlike the area times,
        // distances and gems above, this group has no BASE entry.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Snow is the last starting-area stat; these are sums with no best-run record.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //AreaCompleted
        int _iAreaCompletedJungle = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Completions per area keep both a lifetime sum and a best single-run record, for all four
        // areas.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iAreaCompletedJungle);
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_AREA_COMPLETED_JUNGLE, _iAreaCompletedJungle);
        int _iAreaCompletedBase = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_BASE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Base completions use the same pattern, with the local shared between the sum and the
        // record check.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_BASE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iAreaCompletedBase);
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_AREA_COMPLETED_BASE, _iAreaCompletedBase);
        int _iAreaCompletedTown = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iAreaCompletedTown);
        // A run that completes town twice passes 2 to the record check and adds 2 to the lifetime
        // count.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_AREA_COMPLETED_TOWN, _iAreaCompletedTown);
        int _iAreaCompletedSnow = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iAreaCompletedSnow);
        // Snow is the last completion block; bases destroyed below are summed only.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_AREA_COMPLETED_SNOW, _iAreaCompletedSnow);

        //Bases destroyed
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_BASES_DESTROYED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_BASES_DESTROYED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //Jumps
        int _iJump = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Total jumps get a best-run record; the lane and obstacle jump stats below are sums only.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iJump);
        // HIGH_JUMP is offered the run's jump count.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_JUMP, _iJump);

        //Jumps in an Area
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_LEFT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_LEFT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Left, middle and right lane jumps are kept apart, and their sum is not checked against
        // the overall jump count here.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_MIDDLE_LANE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_MIDDLE_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_RIGHT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_RIGHT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Jungle obstacle jumps are split by barrels and wooden barriers, two lines per area.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_JUNGLE_BARRELS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_JUNGLE_BARRELS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_JUNGLE_WOODEN_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_JUNGLE_WOODEN_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // JUMP_BASE_LASERS must be merged here before EndGameAchievementsUpdate, which divides its
        // ALL_TIME value by 50 for JUMPING_JACKS; for example, 25 lifetime jumps give 0.5.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_BASE_LASERS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_BASE_LASERS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_BASE_DANGER_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_BASE_DANGER_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Town roadblocks and metal barriers follow the two-lines-per-area layout.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_TOWN_ROADBLOCKS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_TOWN_ROADBLOCKS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_TOWN_METAL_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_TOWN_METAL_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Snow fences and danger barriers close the jump group.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_SNOW_FENCES, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_SNOW_FENCES, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_SNOW_DANGER_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_SNOW_DANGER_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //Slides
        int _iSlide = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Total slides mirror total jumps: a lifetime sum plus a best-run record.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iSlide);
        // HIGH_SLIDE is offered the run's slide count.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_SLIDE, _iSlide);

        //Slides In An Area
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_LEFT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_LEFT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Lane slides are sums only, like lane jumps.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_MIDDLE_LANE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_MIDDLE_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_RIGHT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_RIGHT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // SLIDE_JUNGLE_TREES is the lifetime count that LUMBERJACK later divides by 50, so 75
        // trees give 1.5, which is passed on without clamping.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_JUNGLE_TREES, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_JUNGLE_TREES, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_JUNGLE_WOODEN_BARRIER, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_JUNGLE_WOODEN_BARRIER, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Town trucks and metal barriers follow the per-area pair layout.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_TOWN_TRUCKS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_TOWN_TRUCKS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_TOWN_METAL_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_TOWN_METAL_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Base doors and danger barriers use the same pair layout.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_BASE_DOORS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_BASE_DOORS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_BASE_DANGER_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_BASE_DANGER_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Snow cable car and danger barriers are the last obstacle-slide pair.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_SNOW_CABLECAR, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_SNOW_CABLECAR, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_SNOW_DANGER_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_SNOW_DANGER_BARRIERS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Time spent sliding is added to its lifetime sum like the other counters.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_TIME_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // This record call is built differently from the others: it uses HighScoreStat for the
        // ALL_TIME period only, and the value passed is the CURRENT_GAME value of
        // HIGH_TIME_SLIDING itself, not of TIME_SLIDING; switching either part would change which
        // record is kept.
        l_saveDataComponentStats.HighScoreStat(cStatsEnum.eIntStats.INTSTAT_HIGH_TIME_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_HIGH_TIME_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //Dodges
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DODGE_BASE_FALLING_ROCKS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DODGE_BASE_FALLING_ROCKS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Both dodge stats are base-area obstacles and are summed with no record.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DODGE_BASE_LAVA_PILLARS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DODGE_BASE_LAVA_PILLARS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //Deaths
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Each cause-of-death total feeds the achievement pass through its ALL_TIME value; acid,
        // water, lava, laser and T-junction have matching checks there, while fall does not.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_FALL, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_FALL, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_ACID, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_ACID, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // A single laser death merged here is enough for GOT_VAPOURIZED to be set in the
        // achievement pass that follows.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_LASER, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_LASER, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_LAVA, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_LAVA, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // The T-junction death total is what BANANA_SPLIT checks for being above zero.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_T_JUNCTION, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_T_JUNCTION, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_WATER, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_WATER, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // Character-use counters are summed one line per character with no record, so a character
        // without a line here keeps its CURRENT_GAME count out of the lifetime total.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_AGENT_DASH, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_AGENT_DASH, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_DR_QUANTUM_FINGER, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_DR_QUANTUM_FINGER, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Goodtug outfit variants each have their own counter rather than sharing one.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_CATSUIT, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_CATSUIT, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_FLYING, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_FLYING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_GROOVY, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_GROOVY, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_SWIMSUIT, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_SWIMSUIT, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GROOVY_DASH, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GROOVY_DASH, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_TACTICALTURTLENECK_DASH, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_TACTICALTURTLENECK_DASH, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_TUXEDO_DASH, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_TUXEDO_DASH, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // This is the last line of the first character-use group; the group that follows uses the
        // CHARACTER_USE_ members.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_VISCOUNT_VOODOO, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_VISCOUNT_VOODOO, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        // These are further enum members in the same stats enum, merged in the same way.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_BOBAJOB, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_BOBAJOB, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_DASH_JR, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_DASH_JR, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_JAWBONE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_JAWBONE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_THE_QUEEN, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_THE_QUEEN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // This is the last character-use line; crates follow.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_RILEY, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_RILEY, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //Crates smashed
        int _iCrateSmashed = l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        // Crates keep a best-run record on the overall count; the four per-area crate stats after
        // it are sums only.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, _iCrateSmashed);
        // HIGH_CRATES_SMASHED is offered the run's crate count.
        l_saveDataComponentStats.HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_CRATES_SMASHED, _iCrateSmashed);

        // Area crate counts are merged independently, and nothing here checks that they add up to
        // the overall count.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_BASE, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_BASE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
        // Snow crates are the last merge before the MISSION_STATS period is reset to its defaults.
        l_saveDataComponentStats.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, l_saveDataComponentStats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));

        //Reset The Current Game Stats
        l_saveDataComponentStats.ResetToDefault(cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS);
    }

    /// <summary>
    /// Sets achievement progress from three sources: this run's CURRENT_GAME stats for single-run
    /// goals, the ALL_TIME totals already merged by EndGameStatsUpdate for lifetime goals, and
    /// player, mission, character and social state. Progress is a ratio where 1.0 is the goal,
    /// every call passes false as the third argument, and SubmitAchievements is called once after
    /// all progress is set. TOP_AGENT divides completed by total missions as floats, so 12 of 48
    /// gives 0.25, and a total of zero yields NaN or infinity rather than an exception.
    /// </summary>
    public void EndGameAchievementsUpdate()
    {
        //Get Manager
        cAchievementManager l_cAchievementManager = cAchievementManager.GetInstance();

        //Get Stats
        cSaveDataComponent_Stats l_cSaveDataComponent_Stats = cSaveDataComponent_Stats.GetInstance();

        //Distance
        if (l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME) >= 100)
        {
            // A run of at least 100 sets WARM_UP. Because this is a CURRENT_GAME read, a lifetime
            // total past 100 made of shorter runs does not count.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_WARM_UP, 1.0f, false);
        }
        // These are separate ifs rather than else, so a run of 600 sets both WARM_UP and
        // OOOOH_BETTY, while 300 sets only WARM_UP; a run under 100 sets neither and leaves
        // earlier progress untouched.
        if (l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME) >= 500)
        {
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_OOOOH_BETTY, 1.0f, false);
        }

        // This is the ALL_TIME distance, which already includes this run because
        // EndGameStatsUpdate ran earlier in PauseExit.
        float _fTotalMeters = (float)l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME);

        // Progress is lifetime metres divided by the target and is not clamped here. For example,
        // 8046 m gives about 0.5 for WORK_OUT, and 32186 m gives about 2.0.
        l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_WORK_OUT, (_fTotalMeters / 16093.0f), false); // 10 miles in meters

        // Same lifetime ratio against 24140: a total of 12070 gives 0.5. Every distance target
        // reads the same merged total.
        l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_GREAT_PACE, (_fTotalMeters / 24140.0f), false); // 15 miles in meters

        // Against 40233, a lifetime total of 20116 gives about 0.5.
        l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_NO_SWEAT, (_fTotalMeters / 40233.0f), false); // 25 miles in meters

        // Against 80467, a lifetime total of exactly 80467 gives 1.0, and anything beyond gives
        // more than 1.0, which is passed on unchanged.
        l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_SPRINTER, (_fTotalMeters / 80467.0f), false); // 50 miles in meters

        // This is the largest target: with 16093 lifetime, MARATHON_RUNNER is about 0.1 while
        // WORK_OUT is already about 1.0.
        l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_MARATHON_RUNNER, (_fTotalMeters / 160934.0f), false); // 100 miles in meters


        //Missions
        l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_TOP_AGENT, ((float)cMissionManager.GetInstance().GetTotalCompletedMissions()) / ((float)cMissionManager.GetInstance().GetTotalNumberOfMissions()), false);


        //Points
        if (l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME) >= 500000)
        {
            // KUDOS is a single-run check on CURRENT_GAME points, like the distance thresholds, so
            // points spread over many runs do not add up toward it.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_KUDOS, 1.0f, false);
        }

        //Score Multipliers
        if (cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier(true) >= 10.0f)
        {
            // MULTIPLYING reads the player's saved score multiplier with argument true, not a
            // stat; 10.0 or more sets it, and 9.9 does not.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_MULTIPLYING, 1.0f, false);
        }

        //JUMP 50 times over base lasers
        l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_JUMPING_JACKS, ((float)l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_JUMP_BASE_LASERS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME)) / 50.0f, false);

        //SLIDE 50 times over tree
        l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_LUMBERJACK, ((float)l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_JUNGLE_TREES, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME)) / 50.0f, false);

        //Death by acid
        if (l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_ACID, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME) > 0)
        {
            // Death checks read ALL_TIME, so once one acid death has been merged, this achievement
            // is set to 1.0 again on every later run as well.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_OH_BURN, 1.0f, false);
        }

        //Death by water
        if (l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_WATER, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME) > 0)
        {
            // Water uses the same rule: a lifetime count of 1 or of 40 gives the same result.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_SWIMMING_WITH_FISHES, 1.0f, false);
        }

        //Death by lava
        if (l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_LAVA, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME) > 0)
        {
            // Lava deaths set SMOKY under the same lifetime-above-zero rule.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_SMOKY, 1.0f, false);
        }

        //Death by laser
        if (l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_LASER, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME) > 0)
        {
            // Laser deaths set GOT_VAPOURIZED once any have been recorded.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_GOT_VAPOURIZED, 1.0f, false);
        }

        //Death by T junction
        if (l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_T_JUNCTION, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME) > 0)
        {
            // The T-junction death total controls BANANA_SPLIT in the same way.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_BANANA_SPLIT, 1.0f, false);
        }

        //Gold Finger & The Gold Man & The Crown Jewels
        cCharacterManager.eRunner _eEquippedCharacter = (cCharacterManager.eRunner)cSaveDataComponent_Player.GetInstance().GetSaveData().GetEquippedCharacter();

        // The equipped value is cast from the player save to cCharacterManager.eRunner. Because
        // these are else-if branches, a single run can satisfy at most one of GOLDFINGER, MIDAS
        // and THE_CROWN_JEWELS.
        if (_eEquippedCharacter == cCharacterManager.eRunner.AgentDash_Gold)
        {
            // GOLDFINGER is granted only while the gold Agent Dash variant is equipped, and only
            // when this run's points reach the social "Main" high score.
            if (ZendeNor.cSocialPlayerManager.GetInstance().GetMe().GetHighscore("Main") <= l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME))
            {
                // Equal scores count: a run of 120000 points against a Main high score of 120000
                // sets GOLDFINGER, while 119999 does not.
                l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_GOLDFINGER, 1.0f, false);
            }
        }
        else if (_eEquippedCharacter == cCharacterManager.eRunner.JoannaGoodtug_gold)
        {
            // MIDAS has no further condition: finishing a run with JoannaGoodtug_gold equipped is
            // enough.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_MIDAS, 1.0f, false);
        }
        else if (_eEquippedCharacter == cCharacterManager.eRunner.TheQueen)
        {
            // THE_CROWN_JEWELS needs TheQueen equipped and at least one base destroyed in this
            // run, which is a CURRENT_GAME value and not the lifetime count.
            if (l_cSaveDataComponent_Stats.GetIntStat(cStatsEnum.eIntStats.INTSTAT_BASES_DESTROYED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME) > 0)
            {
                l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_THE_CROWN_JEWELS, 1.0f, false);
            }
        }

        //All main characters owned
        if (cCharacterManager.GetInstance().AreAllMainCharactersOwned())
        {
            // This check runs on every call whatever character is equipped; whether every main
            // character is owned is decided by cCharacterManager.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_ALL_STAR_CAST, 1.0f, false);
        }

        //Facebook
        if (ZendeNor.cSocialPlayerManager.GetInstance().IsConnetedToFacebook())
        {
            // A Facebook connection alone sets FRIENDLY_AGENT; this uses IsConnetedToFacebook,
            // while EndGameAnalytics uses IsConnectedToSocialService with SOCIAL_FACEBOOK.
            // MISSION_BRIEFING, set next, has no condition, so every call of this method sets it.
            l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_FRIENDLY_AGENT, 1.0f, false);
        }

        //Mission briefing
        l_cAchievementManager.SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_MISSION_BRIEFING, 1.0f, false);

        //Finalize
        l_cAchievementManager.SubmitAchievements();
    }

    /// <summary>
    /// Builds one "Results" event whose value is this run's gem count, with key and value pairs
    /// alternating in the string array.
    /// </summary>
    public void EndGameAnalytics()
    {
        // The result is one of "Native", "FB", "Native+FB" or "None".
        string _sSocial = string.Empty;

        // Native is checked first, so whenever both services are connected it comes first in the
        // label.
        if (ZendeNor.cSocialPlayerManager.GetInstance().IsConnectedToSocialService(ZendeNor.eSocialType.SOCIAL_NATIVE))
        {
            // The label starts empty, so Native alone gives exactly "Native".
            _sSocial += "Native";
        }

        // Facebook is checked independently of Native, so both can be reported together.
        if (ZendeNor.cSocialPlayerManager.GetInstance().IsConnectedToSocialService(ZendeNor.eSocialType.SOCIAL_FACEBOOK))
        {
            // The "+" separator is added only when Native was already appended, giving
            // "Native+FB".
            if (_sSocial != string.Empty)
            {
                _sSocial += "+";
            }
            // With Facebook alone the label is just "FB", since the separator step was skipped.
            _sSocial += "FB";
        }

        // The label is still empty only when neither service is connected.
        if(_sSocial == string.Empty)
        {
            // This label and the audio flag are sent as string pairs below. Free Continues Used is
            // total minus paid continues, so 3 used with 1 paid gives "2". Gem Doubler is YES when
            // the Gem_Cloner store balance is above zero. The multiplier is formatted with float
            // ToString, which follows the current culture.
            _sSocial = "None";
        }

        // "ON" if either music or sound is enabled. It is "OFF" only when both are off.
        string _sAudio = cGameManager.GetInstance().m_bMusicEnabled || cGameManager.GetInstance().m_bSoundEnabled ? "ON" : "OFF";

        // This reads CURRENT_GAME stats, so it must run before the reset at the end of
        // EndGameStatsUpdate clears them. Otherwise it reports zeros.
        cAnalyticsManager.GetInstance().LogEvent("Results", (double)cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME), new string[]{
            "Agent Used",  cCharacterManager.GetInstance().GetCharacterDisplayName((cCharacterManager.eRunner)cSaveDataComponent_Player.GetInstance().GetSaveData().GetEquippedCharacter()),

            "Continues Used", cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_CONTINUES_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME).ToString(),
            "Free Continues Used", (cGameManager.GetInstance().m_ContinueUsed- cGameManager.GetInstance().m_PaidContinuesUsed).ToString(),
            "Gem Doubler", ElneRex.cFatStoreManager.GetInstance().GetItemBalance("Gem_Cloner") > 0? "YES" : "NO",
            "Social Used", _sSocial,
            "Distance", cSaveDataComponent_Stats.GetInstance().GetDistanceRunCategory(),
            "Audio", _sAudio,
            "Multiplier", cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier(true).ToString()
        });       
    }
}
