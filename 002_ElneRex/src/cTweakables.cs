using UnityEngine;

/// <summary>
/// The game's tuning values. The game reads them as statics; the Tweak fields are the tweakables
/// asset's inspector face, and a copy of the asset (instantiated by cGameManager.Awake) writes
/// them into the statics in its Awake. Each Tweak field starts at its static's default.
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
        _3 = 3,
        _4 = 4,
        _5 = 5,
        _6 = 6,
        _7 = 7,
        _8 = 8,
        _9 = 9,
        _10 = 10,
        _11 = 11,
        _12 = 12,
        _13 = 13,
        _14 = 14,
        _15 = 15,
        _16 = 16,
        _17 = 17,
        _18 = 18,
        _19 = 19
    }

    #region Statics
    // Runner speed (units per second). Speed starts at the start speed and grows by the
    // acceleration every second up to the maximum, whose cap rises with each difficulty level.
    public static float m_fRunnerStartSpeed = 25.0f;
    public static float m_fRunnerAcceleration = 0.2f;
    private static float m_fMaximumSpeed = 40.0f;
    private static float m_fMaximumSpeedPerDifficulty = 2.5f;
    public static float m_fJetpackSpeed = 45.0f;
    public static float m_fAirDropSpeed = 40.0f;

    // Movement times (seconds) and blends.
    public static float m_fLaneSwitchTime = 0.2f;
    public static float m_fJetpackLaneSwitchTime = 0.3f;
    public static float m_fSlideTime = 1.0f;
    public static float m_TurnAnimationBlendSpeed = 4.0f;
    public static float m_fSloMoSpeed = 0.5f;
    // A drag shorter than this (pixels) is a tap, a longer one a swipe.
    private static float m_fMinimalSwipeLength = 50.0f;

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
    private static cSectionsManager.eEnvironment m_BackupStartingArea = cSectionsManager.eEnvironment.JUNGLE;

    // Debug: a boost other than BOOST_COUNT replaces every spawned boost, at this level.
    public static cBoostsManager.eBoosts m_BoostSpawned = cBoostsManager.eBoosts.BOOST_COUNT;
    public static int m_BoostLevel = 0;
    public static bool m_bRunnerCollisionsDisabled = false;
    #endregion

    #region Tweaks
    public float TweakRunnerStartSpeed = m_fRunnerStartSpeed;
    public float TweakRunnerAcceleration = m_fRunnerAcceleration;
    public float TweakMaximumSpeed = m_fMaximumSpeed;
    public float TweakMaximumSpeedPerDifficulty = m_fMaximumSpeedPerDifficulty;
    public float TweakJetpackSpeed = m_fJetpackSpeed;
    public float TweakAirDropSpeed = m_fAirDropSpeed;
    public float TweakLaneSwitchTime = m_fLaneSwitchTime;
    public float TweakJetpackLaneSwitchTime = m_fJetpackLaneSwitchTime;
    public float TweakSlideTime = m_fSlideTime;
    public float TweakTurnAnimationBlendSpeed = m_TurnAnimationBlendSpeed;
    public float TweakSloMoSpeed = m_fSloMoSpeed;
    public float TweakMinimalSwipeLength = m_fMinimalSwipeLength;
    public float TweakScorePerMeter = m_ScorePerMeter;
    public float TweakScorePerShotPistolDefault = m_ScorePerShotPistolDefault;
    public int TweakNumberOfShots = m_NumberOfShots;
    public int TweakWhiteGemsScore = m_WhiteGemsScore;
    public int TweakBlueGemsScore = m_BlueGemsScore;
    public int TweakRedGemsScore = m_RedGemsScore;
    public int TweakGemsPerWhiteGem = m_GemsPerWhiteGem;
    public int TweakGemsPerBlueGem = m_GemsPerBlueGem;
    public int TweakGemsPerRedGem = m_GemsPerRedGem;
    public int TweakDifficultyLevelForRedGems = m_DifficultyLevelForRedGems;
    public int TweakDifficultyLevelForBlueGems = m_DifficultyLevelForBlueGems;
    public float TweakPickupSpawnDistance = m_PickupSpawnDistance;
    public float TweakDailyLetterSpawnDistance = m_DailyLetterSpawnDistance;
    public float TweakNoFallingTreesUntil = m_NoFallingTreesUntil;
    public float TweakGadgetYPosition = m_fGadgetYPosition;
    public int TweakMysteryBoxMinDist = m_MysteryBoxMinDist;
    public int TweakMysteryBoxMaxDist = m_MysteryBoxMaxDist;
    public int TweakMysteryBoxCollectedRunWait = m_MysteryBoxCollectedRunWait;
    public int TweakMysteryBoxSpawnedRunWait = m_MysteryBoxSpawnedRunWait;
    public float[] TweakMysteryBoxPrizePercentages = (float[])m_MysteryBoxPrizePercentages.Clone();
    public float TweakAirDropButtonTime = m_fAirDropButtonTime;
    public float TweakAirdropScreenFlashTime = m_fAirdropScreenFlashTime;
    public cSectionsManager.eEnvironment TweakBackupStartingArea = m_BackupStartingArea;
    public cBoostsManager.eBoosts TweakBoostSpawned = m_BoostSpawned;
    public int TweakBoostLevel = m_BoostLevel;
    public bool TweakRunnerCollisionsDisabled = m_bRunnerCollisionsDisabled;
    #endregion

    void Awake()
    {
        m_fRunnerStartSpeed = TweakRunnerStartSpeed;
        m_fRunnerAcceleration = TweakRunnerAcceleration;
        m_fMaximumSpeed = TweakMaximumSpeed;
        m_fMaximumSpeedPerDifficulty = TweakMaximumSpeedPerDifficulty;
        m_fJetpackSpeed = TweakJetpackSpeed;
        m_fAirDropSpeed = TweakAirDropSpeed;
        m_fLaneSwitchTime = TweakLaneSwitchTime;
        m_fJetpackLaneSwitchTime = TweakJetpackLaneSwitchTime;
        m_fSlideTime = TweakSlideTime;
        m_TurnAnimationBlendSpeed = TweakTurnAnimationBlendSpeed;
        m_fSloMoSpeed = TweakSloMoSpeed;
        m_fMinimalSwipeLength = TweakMinimalSwipeLength;
        m_ScorePerMeter = TweakScorePerMeter;
        m_ScorePerShotPistolDefault = TweakScorePerShotPistolDefault;
        m_NumberOfShots = TweakNumberOfShots;
        m_WhiteGemsScore = TweakWhiteGemsScore;
        m_BlueGemsScore = TweakBlueGemsScore;
        m_RedGemsScore = TweakRedGemsScore;
        m_GemsPerWhiteGem = TweakGemsPerWhiteGem;
        m_GemsPerBlueGem = TweakGemsPerBlueGem;
        m_GemsPerRedGem = TweakGemsPerRedGem;
        m_DifficultyLevelForRedGems = TweakDifficultyLevelForRedGems;
        m_DifficultyLevelForBlueGems = TweakDifficultyLevelForBlueGems;
        m_PickupSpawnDistance = TweakPickupSpawnDistance;
        m_DailyLetterSpawnDistance = TweakDailyLetterSpawnDistance;
        m_NoFallingTreesUntil = TweakNoFallingTreesUntil;
        m_fGadgetYPosition = TweakGadgetYPosition;
        m_MysteryBoxMinDist = TweakMysteryBoxMinDist;
        m_MysteryBoxMaxDist = TweakMysteryBoxMaxDist;
        m_MysteryBoxCollectedRunWait = TweakMysteryBoxCollectedRunWait;
        m_MysteryBoxSpawnedRunWait = TweakMysteryBoxSpawnedRunWait;
        // A copy, so prize chances changed at run time never write back into the asset.
        if (TweakMysteryBoxPrizePercentages != null && TweakMysteryBoxPrizePercentages.Length == (int)cMysteryBoxManager.eMysteryPrizes.PRIZE_COUNT)
        {
            m_MysteryBoxPrizePercentages = (float[])TweakMysteryBoxPrizePercentages.Clone();
        }
        else
        {
            Debug.LogWarning("cTweakables: mystery box prize percentages need one value per prize, the defaults are kept");
        }
        m_fAirDropButtonTime = TweakAirDropButtonTime;
        m_fAirdropScreenFlashTime = TweakAirdropScreenFlashTime;
        m_BackupStartingArea = TweakBackupStartingArea;
        m_BoostSpawned = TweakBoostSpawned;
        m_BoostLevel = TweakBoostLevel;
        m_bRunnerCollisionsDisabled = TweakRunnerCollisionsDisabled;
    }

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
