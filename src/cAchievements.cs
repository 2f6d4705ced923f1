/// <summary>
/// Owner of the achievement ids that the game reports progress for through
/// cAchievementManager.SetAchievementProgress.
/// </summary>
public class cAchievements
{
    /// <summary>
    /// Members after ACHIEVEMENT_WARM_UP take consecutive values counting up from 0, and the
    /// regions do not affect the numbering. Inserting a member therefore shifts every later value,
    /// so any code that keeps these ids as numbers would then refer to different achievements.
    /// </summary>
    public enum eAchievements
    {
        #region Distance
        ACHIEVEMENT_WARM_UP = 0,
        ACHIEVEMENT_OOOOH_BETTY,
        ACHIEVEMENT_WORK_OUT,               // 10 miles all-time
        ACHIEVEMENT_GREAT_PACE,             // 15 miles
        ACHIEVEMENT_NO_SWEAT,               // 25 miles
        ACHIEVEMENT_SPRINTER,               // 50 miles
        ACHIEVEMENT_MARATHON_RUNNER,        // 100 miles
        #endregion

        #region Runs
        /// <summary>
        /// Counting on from 0 this is 7, because the distance region holds values 0 to 6.
        /// </summary>
        ACHIEVEMENT_TOP_AGENT,
        ACHIEVEMENT_KUDOS,
        ACHIEVEMENT_MULTIPLYING,
        ACHIEVEMENT_JUMPING_JACKS,
        ACHIEVEMENT_LUMBERJACK,
        #endregion

        #region Deaths
        /// <summary>
        /// Counting on from 0 this is 12.
        /// </summary>
        ACHIEVEMENT_OH_BURN,
        ACHIEVEMENT_SWIMMING_WITH_FISHES,
        ACHIEVEMENT_SMOKY,
        ACHIEVEMENT_GOT_VAPOURIZED,
        ACHIEVEMENT_BANANA_SPLIT,
        #endregion

        #region Collecting and unlocking
        /// <summary>
        /// Counting on from 0 this is 17. The last member, ACHIEVEMENT_NUMBER_ONE, is 25, which
        /// makes 26 ids in all.
        /// </summary>
        ACHIEVEMENT_GOLDFINGER,
        ACHIEVEMENT_MIDAS,
        ACHIEVEMENT_THE_CROWN_JEWELS,
        ACHIEVEMENT_ALL_STAR_CAST,
        ACHIEVEMENT_FRIENDLY_AGENT,
        ACHIEVEMENT_MISSION_BRIEFING,
        ACHIEVEMENT_TECH_ENHANCEMENT,
        ACHIEVEMENT_FULLY_EQUIPPED,
        ACHIEVEMENT_NUMBER_ONE,
        #endregion
    }
}
