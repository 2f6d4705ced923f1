using UnityEngine;

/// <summary>
/// The game's tuning values, read as statics. The component sits on the tweakables asset that
/// cGameManager.Awake instantiates.
/// </summary>
public class cTweakables : MonoBehaviour
{
    /// <summary>
    /// Section numbers as they appear in the section names, so the value of _N is N.
    /// </summary>
    public enum eSectionNumber
    {
        _1 = 1,
        _2 = 2,
        _4 = 4,
        _5 = 5,
        _7 = 7,
        _8 = 8,
        _9 = 9,
        _10 = 10,
        _11 = 11,
        _12 = 12,
        _13 = 13,
        _14 = 14,
        _15 = 15,
        _17 = 17,
        _18 = 18,
        _19 = 19
    }

    #region Statics
    // Runner speed (units per second). Speed starts at the start speed and grows by the
    // acceleration every second up to the maximum, whose cap rises with each difficulty level.
    public static float m_fRunnerStartSpeed = 25.0f;
    public static float m_fRunnerAcceleration = 0.2f;
    private const float m_fMaximumSpeed = 40.0f;
    private const float m_fMaximumSpeedPerDifficulty = 2.5f;
    public static float m_fJetpackSpeed = 45.0f;
    public static float m_fAirDropSpeed = 40.0f;

    // Movement times (seconds) and blends.
    public static float m_fLaneSwitchTime = 0.2f;
    public static float m_fJetpackLaneSwitchTime = 0.3f;
    public static float m_fSlideTime = 1.0f;
    public static float m_TurnAnimationBlendSpeed = 4.0f;
    public static float m_fSloMoSpeed = 0.5f;
    // A drag shorter than this (pixels) is a tap, a longer one a swipe.
    private const float m_fMinimalSwipeLength = 50.0f;

    // Score and gems. Score is added per frame's step and truncated to whole points, so the score
    // per metre must turn a step (about 0.4 m at 25 m/s and 60 fps) into several points.
    public static float m_ScorePerMeter = 10.0f;
    public static float m_ScorePerShotPistolDefault = 10.0f;
    public static int m_NumberOfShots = 10;
    public static int m_WhiteGemsScore = 10;
    public static int m_BlueGemsScore = 30;
    public static int m_RedGemsScore = 50;
    public static int m_GemsPerWhiteGem = 1;
    public static int m_GemsPerBlueGem = 3;
    public static int m_GemsPerRedGem = 5;
    // Difficulty levels from which red, then also blue gems are placed.
    public static int m_DifficultyLevelForRedGems = 2;
    public static int m_DifficultyLevelForBlueGems = 3;

    // Spawning (distances in metres).
    public static float m_PickupSpawnDistance = 300.0f;
    public static float m_DailyLetterSpawnDistance = 500.0f;
    public static float m_NoFallingTreesUntil = 500.0f;
    public static float m_fGadgetYPosition = 0.0f;
    public static int m_MysteryBoxMinDist = 1000;
    public static int m_MysteryBoxMaxDist = 3000;
    // Runs without a mystery box after one was collected or spawned.
    public static int m_MysteryBoxCollectedRunWait = 3;
    public static int m_MysteryBoxSpawnedRunWait = 1;
    // Weights of the mystery box prizes, indexed by cMysteryBoxManager.eMysteryPrizes.
    public static float[] m_MysteryBoxPrizePercentages = new float[(int)cMysteryBoxManager.eMysteryPrizes.PRIZE_COUNT]
    {
        20.0f, 15.0f, 10.0f, 6.0f, 4.0f, 2.0f, 1.0f,    // gems, tier 1 to 7
        8.0f, 4.0f, 2.0f,                               // microfilms
        1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f,             // blocky Dash, blocky Riley
        1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f,             // swimsuit Dash, swimsuit Goodtug
        5.0f, 5.0f, 3.0f                                // 5x multipliers, air drops, drone
    };

    // Air drop.
    public static float m_fAirDropButtonTime = 5.0f;
    public static float m_fAirdropScreenFlashTime = 0.5f;

    // Start area: set from the equipped starting area when the sections load.
    public static cSectionsManager.eEnvironment m_StartInEnvironment = cSectionsManager.eEnvironment.JUNGLE;
    private const cSectionsManager.eEnvironment m_BackupStartingArea = cSectionsManager.eEnvironment.JUNGLE;

    // Debug: a boost other than BOOST_COUNT replaces every spawned boost, at this level.
    public static cBoostsManager.eBoosts m_BoostSpawned = cBoostsManager.eBoosts.BOOST_COUNT;
    public static int m_BoostLevel = 0;
    public static bool m_bRunnerCollisionsDisabled = false;
    #endregion

    #region Getters
    /// <summary>
    /// The speed cap of the current difficulty level: level 1 has the base maximum.
    /// </summary>
    public static float GetMaximumSpeed()
    {
        int l_iDifficulty = 1;
        if (cGameManager.GetInstance() != null)
        {
            l_iDifficulty = Mathf.Max(1, cGameManager.GetInstance().m_DifficultyLevel);
        }
        return m_fMaximumSpeed + m_fMaximumSpeedPerDifficulty * (l_iDifficulty - 1);
    }

    /// <summary>
    /// Squared, because the input code compares squared drag lengths: 50 pixels give 2500.
    /// </summary>
    public static float GetMinimalSwipeLength()
    {
        return m_fMinimalSwipeLength * m_fMinimalSwipeLength;
    }

    /// <summary>
    /// The start area used when the store has not said which one is equipped.
    /// </summary>
    public static cSectionsManager.eEnvironment GetBackupStartingArea()
    {
        return m_BackupStartingArea;
    }
    #endregion
}
