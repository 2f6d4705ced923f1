/*
 * Keeps one persistent component that owns the player's save record and hands it out through
 * GetInstance. Awake on the first instance keeps its GameObject across scene loads and creates a
 * cSaveDataPlayer with default values. Any later instance destroys its own GameObject at once, so
 * only the first instance's data is ever used. ObjectToSaveData replaces the whole record with a
 * loaded one, and GetSaveData casts the base-class field back to cSaveDataPlayer for callers. The
 * nested record holds plain fields behind getters and setters, and reads from other objects only
 * for the scroll-character check and the run multiplier.
 */
using UnityEngine;

/// <summary>
/// Holds the player's own saved state: settings, the equipped character, score and gem
/// multipliers, the daily challenge and daily play progress and the social button state. Awake
/// keeps the first instance across scene loads and destroys any later copy.
/// </summary>
public class cSaveDataComponent_Player : cSaveDataComponent
{
    public enum ePlayerSettings
    {
        PLAYER_SETTINGS_PLAYED_TUTORIAL = 0,
        PLAYER_SETTINGS_MUSIC_DISABLED,
        PLAYER_SETTINGS_SFX_DISABLED,

        PLAYER_SETTINGS_COUNT
    }

    /// <summary>
    /// This stays null until the first Awake runs, and GetInstance returns it unchanged, so any
    /// caller before that point gets null.
    /// </summary>
    private static cSaveDataComponent_Player m_Instance = null;

    void Awake()
    {
        if (m_Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            m_Instance = this;
            m_SaveData = new cSaveDataPlayer();
        }
        else
        {
            // DestroyImmediate removes the duplicate within this call, and this branch never
            // assigns m_SaveData. The surviving instance's record is therefore the only one.
            DestroyImmediate(gameObject);
        }
    }

    public static cSaveDataComponent_Player GetInstance()
    {
        return m_Instance;
    }

    public override void ObjectToSaveData(System.Object obj)
    {
        // The cast throws InvalidCastException when obj is any other type. A null obj passes the
        // cast and is stored as null.
        m_SaveData = (cSaveDataPlayer)obj;
    }

    public cSaveDataPlayer GetSaveData()
    {
        return (cSaveDataPlayer)m_SaveData;
    }

    #region SAVE_DATA
    /// <summary>
    /// Marked serializable so the record, private fields included, can be written out and read
    /// back. The field initializers below are a new player's starting values.
    /// </summary>
    [System.Serializable]
    public class cSaveDataPlayer : cSaveDataComponent.cSaveData
    {
        /// <summary>
        /// The social buttons are offered again after this many runs since they were last shown.
        /// </summary>
        private const int m_SocialButtonRunInterval = 3;
        /// <summary>
        /// Fixed capacity of the letter flags. The setter ignores indices outside 0 to 15, and the
        /// getter reads them as not collected.
        /// </summary>
        private const int m_MaxDailyChallengeLetters = 16;

        /// <summary>
        /// The array is sized by PLAYER_SETTINGS_COUNT, so a setting added before that member gets
        /// its own slot. Every flag starts false, meaning the tutorial is not played and music and
        /// sound are enabled.
        /// </summary>
        [SerializeField]
        private bool[] m_PlayerSettings = new bool[(int)ePlayerSettings.PLAYER_SETTINGS_COUNT];

        /// <summary>
        /// Holds the int of a cCharacterManager.eRunner value and defaults to AgentDash.
        /// SetEquippedCharacter stores any int without checking it.
        /// </summary>
        [SerializeField]
        private int m_iEquippedCharacter = (int)cCharacterManager.eRunner.AgentDash;

        [SerializeField]
        private bool[] m_CharactersSeen = new bool[(int)cCharacterManager.eRunner.CHARACTER_COUNT];

        #region Multipliers
        /// <summary>
        /// The earned multiplier, raised by completing mission sets. The temporary (5X item) and
        /// perk multipliers are added on top when asked for.
        /// </summary>
        [SerializeField]
        private float m_fScoreMultiplier = 1.0f;

        /// <summary>
        /// Starts at 0, not 1, because it is added to the earned multiplier rather than multiplied
        /// with it.
        /// </summary>
        [SerializeField]
        private float m_fTemporaryScoreMultiplier = 0.0f;

        [SerializeField]
        private float m_fPerkScoreMultiplier = 0.0f;

        /// <summary>
        /// Starts at 1, unlike the score bonuses above, which are additive and start at 0.
        /// </summary>
        [SerializeField]
        private int m_iTemporaryDiamondMultiplier = 1;
        #endregion

        #region Daily challenge
        [SerializeField]
        private int m_iDailyChallengeDay = 0;

        /// <summary>
        /// Seconds since 1970 when the current run of days started, measured as
        /// cDailyChallengeManager measures the current time; 0 until first set.
        /// </summary>
        [SerializeField]
        private double m_DailyChallengeTimeStamp = 0;

        [SerializeField]
        private int m_iDailyChallengeWordIndex = 0;

        [SerializeField]
        private bool m_bDailyChallengeRewarded = false;

        [SerializeField]
        private bool[] m_DailyChallengeLetters = new bool[m_MaxDailyChallengeLetters];
        #endregion

        #region Daily play
        [SerializeField]
        private int m_iDailyPlayDay = 0;

        [SerializeField]
        private bool m_bDailyPlayRewarded = false;
        #endregion

        #region Social buttons
        [SerializeField]
        private int m_iSocialButtonRunCounter = 0;

        [SerializeField]
        private bool m_bPressedFBSocialButton = false;

        [SerializeField]
        private bool m_bPressedTwitterSocialButton = false;
        #endregion

        #region Settings
        /// <summary>
        /// Indexes the array directly, so setting must be below PLAYER_SETTINGS_COUNT or the access
        /// throws IndexOutOfRangeException.
        /// </summary>
        public bool GetPlayerSetting(ePlayerSettings setting)
        {
            return m_PlayerSettings[(int)setting];
        }

        public void SetPlayerSetting(ePlayerSettings setting, bool value)
        {
            m_PlayerSettings[(int)setting] = value;
        }
        #endregion

        #region Characters
        public int GetEquippedCharacter()
        {
            return m_iEquippedCharacter;
        }

        public void SetEquippedCharacter(int character)
        {
            m_iEquippedCharacter = character;
        }

        public bool GetCharacterSeen(cCharacterManager.eRunner runner)
        {
            // A runner outside the array reads as not seen instead of throwing. SetCharacterSeen
            // likewise ignores such runners.
            if ((int)runner < 0 || (int)runner >= m_CharactersSeen.Length)
                return false;

            return m_CharactersSeen[(int)runner];
        }

        public void SetCharacterSeen(cCharacterManager.eRunner runner)
        {
            if ((int)runner >= 0 && (int)runner < m_CharactersSeen.Length)
                m_CharactersSeen[(int)runner] = true;
        }

        /// <summary>
        /// True once every character on the selection scroll has been looked at.
        /// </summary>
        public bool HasSeenAllScrollCharacters()
        {
            // With no character manager there is nothing to check, so the result is true. The
            // result is also true when the scroll has no characters.
            cCharacterManager characterManager = cCharacterManager.GetInstance();
            if (characterManager == null)
                return true;

            for (int i = 0; i < characterManager.GetScrollCharactersCount(); i++)
            {
                if (!GetCharacterSeen(characterManager.GetScrollCharacterFromIndex(i)))
                    return false;
            }
            return true;
        }
        #endregion

        #region Multipliers
        /// <summary>
        /// The earned multiplier alone, or with the temporary and perk bonuses added for a run,
        /// doubled while the multiplier gadget ("Multiply score") is active.
        /// </summary>
        public float GetScoreMultiplier(bool includeBonuses = false)
        {
            // Example: earned 2, temporary 4 and perk 0.5 sum to 6.5, which becomes 13 while
            // BOOST_MULTIPLIER is active. Without bonuses only the earned 2 is returned, and the
            // boost is never checked.
            if (includeBonuses)
            {
                float multiplier = m_fScoreMultiplier + m_fTemporaryScoreMultiplier + m_fPerkScoreMultiplier;
                cGameManager game = cGameManager.GetInstance();
                // Each link is tested before it is used. The boost counts as active whenever
                // IsBoostActive returns anything other than null.
                if (game && game.m_BoostsManager && game.m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_MULTIPLIER) != null)
                    multiplier *= 2.0f;
                return multiplier;
            }

            return m_fScoreMultiplier;
        }

        public void SetScoreMultiplier(float multiplier)
        {
            m_fScoreMultiplier = multiplier;
        }

        public void SetTemporaryScoreMultiplier(float multiplier)
        {
            m_fTemporaryScoreMultiplier = multiplier;
        }

        public void SetPerkScoreMultiplier(float multiplier)
        {
            m_fPerkScoreMultiplier = multiplier;
        }

        public int GetTemporaryDiamondMultiplier()
        {
            return m_iTemporaryDiamondMultiplier;
        }

        public void SetTemporaryDiamondMultiplier(int multiplier)
        {
            m_iTemporaryDiamondMultiplier = multiplier;
        }
        #endregion

        #region Daily challenge
        public int GetCurrentDailyChallengeDay()
        {
            return m_iDailyChallengeDay;
        }

        public void SetCurrentDailyChallengeDay(int day)
        {
            m_iDailyChallengeDay = day;
        }

        public void IncrementDailyChallengeDay()
        {
            m_iDailyChallengeDay++;
        }

        public double GetDailyChallengeTimeStamp()
        {
            return m_DailyChallengeTimeStamp;
        }

        /// <summary>
        /// Stamps the current time the same way cDailyChallengeManager reads it.
        /// </summary>
        public void UpdateDailyChallengeTimeStamp()
        {
            System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            // DateTime subtraction ignores Kind, so local time is measured as if it were UTC. The
            // stored value is Unix seconds shifted by the device's UTC offset, for example 3600
            // more at UTC+1.
            m_DailyChallengeTimeStamp = (System.DateTime.UtcNow.ToLocalTime() - epochStart).TotalSeconds;
        }

        public int GetDailyChallengeWordIndex()
        {
            return m_iDailyChallengeWordIndex;
        }

        public void SetDailyChallengeWordIndex(int index)
        {
            m_iDailyChallengeWordIndex = index;
        }

        public bool IsDailyChallengeRewarded()
        {
            return m_bDailyChallengeRewarded;
        }

        public void SetDailyChallengeRewarded(bool rewarded)
        {
            m_bDailyChallengeRewarded = rewarded;
        }

        public bool IsDailyChallengeLetterCollected(int index)
        {
            if (index < 0 || index >= m_DailyChallengeLetters.Length)
                return false;

            return m_DailyChallengeLetters[index];
        }

        public void SetDailyChallengeLetterCollected(int index)
        {
            if (index >= 0 && index < m_DailyChallengeLetters.Length)
                m_DailyChallengeLetters[index] = true;
        }

        public bool IsAllDailyChallengeLettersCollected(int numLetters)
        {
            // Checks indices 0 to numLetters minus 1, so numLetters 5 needs flags 0 to 4. Zero or
            // a negative count gives true. A count above 16 gives false, because the extra indices
            // read as not collected.
            for (int i = 0; i < numLetters; i++)
            {
                if (!IsDailyChallengeLetterCollected(i))
                    return false;
            }
            return true;
        }

        public void ResetDailyChallengeLetters()
        {
            // Clears all 16 slots, however long the current word is.
            for (int i = 0; i < m_DailyChallengeLetters.Length; i++)
                m_DailyChallengeLetters[i] = false;
        }
        #endregion

        #region Daily play
        public int GetCurrentDailyPlayDay()
        {
            return m_iDailyPlayDay;
        }

        public void SetCurrentDailyPlayDay(int day)
        {
            m_iDailyPlayDay = day;
        }

        public bool IsDailyPlayRewarded()
        {
            return m_bDailyPlayRewarded;
        }

        public void SetDailyPlayRewarded(bool rewarded)
        {
            m_bDailyPlayRewarded = rewarded;
        }
        #endregion

        #region Social buttons
        public bool CanShowSocialButton()
        {
            // With an interval of 3, this is false after one or two calls to
            // IncrementSocialButtonRunCounter and true after the third. It stays true until
            // ResetSocialButtonRunCounter sets the counter back to 0.
            return m_iSocialButtonRunCounter >= m_SocialButtonRunInterval;
        }

        public void IncrementSocialButtonRunCounter()
        {
            m_iSocialButtonRunCounter++;
        }

        public void ResetSocialButtonRunCounter()
        {
            m_iSocialButtonRunCounter = 0;
        }

        public bool HasPressedFBSocialButton()
        {
            return m_bPressedFBSocialButton;
        }

        public void PressedFBSocialButton()
        {
            // Only ever set to true, and nothing in this record clears it again. The Twitter flag
            // behaves the same way.
            m_bPressedFBSocialButton = true;
        }

        public bool HasPressedTwitterSocialButton()
        {
            return m_bPressedTwitterSocialButton;
        }

        public void PressedTwitterSocialButton()
        {
            m_bPressedTwitterSocialButton = true;
        }
        #endregion
    }
    #endregion
}
