/*
 * Runs a daily word-collection challenge in which a word is drawn from a fixed list and the player
 * collects its letters in order. All persistent state lives in the player save data: the letters
 * collected, the day counter, the reward flag, the word index and the start timestamp. Update runs
 * a check once a second that measures elapsed time against one-day windows. When the current
 * window runs out, the day advances if the reward was claimed (restarting after day 5), otherwise
 * the whole run restarts, and either way a new word is drawn. Static events tell the UI when a
 * letter is collected, when the word is finished and when the word changes.
 */
using UnityEngine;
using System;
using ElneRex;


/// <summary>
/// Only one instance is kept, through Awake, and GetInstance returns it.
/// </summary>
public class cDailyChallengeManager : MonoBehaviour {
    /// <summary>
    /// Seconds in one day (24 × 60 × 60); each challenge day is one window of this length counted
    /// from the saved start timestamp.
    /// </summary>
    private int m_DayLength = 86400;
    /// <summary>
    /// Each part is padded to two digits, so 5, 3 and 9 become "05:03:09".
    /// </summary>
    private string m_TimeFormat = "{0:D2}:{1:D2}:{2:D2}";

    /// <summary>
    /// Position in the current word of the first letter not yet collected; UpdateNextLetter keeps
    /// it current.
    /// </summary>
    private int m_NextLetterIndex = 0;

    /// <summary>
    /// Countdown in seconds; each time it reaches zero, UpdateCheck runs and the countdown restarts
    /// at 1.
    /// </summary>
    private float m_fUpdateTimer = 1.0f;

    [HideInInspector]
    public int m_iNumOfLetters = 5;
    [HideInInspector]
    public string m_CurrentWord = "AGENT";

    private int m_CurrentRewardAmount = 1;
    private string m_CurrentRewardCurrency = string.Empty;

    /// <summary>
    /// Letter enums of the current word, in order; the size of 5 matches the longest words in the
    /// list.
    /// </summary>
    cDailyPlayLetters.eLetter[] m_NextLettersEnum = new cDailyPlayLetters.eLetter[5];
	
    /// <summary>
    /// Each event starts as an empty lambda, so raising it needs no null check; listeners attach
    /// with +=.
    /// </summary>
    public static System.Action OnLettersCompleted = () => { };
    public static System.Action OnLetterCollected = () => { };
    public static System.Action OnWordChanged = () => { };

    string[] m_AvailableWords = new string[] {
        "SPY",
        "BUG",
        "DIG",
        "GUN",
        "TAP",
        "DASH",
        "CODE",
        "MOLE",
        "BASE",
        "RING",
        "SCAN",
        "WIRE",
        "HACK",
        "SNEAK",
        "AGENT",

        "FRONT",
        "COVER",
        "DECOY",
        "ALIBI",
        "RECON",
        "SPOOK",
        "ASSET",
        "SHAPE",
        "SNOOP",
        "SCOUT"
    };

    /// <summary>
    /// Set by the first Awake and returned by GetInstance.
    /// </summary>
    static cDailyChallengeManager m_sInstance = null;

    /// <summary>
    /// The first instance survives scene loads, and any later copy destroys its whole GameObject at
    /// once.
    /// </summary>
    void Awake() {
        if (m_sInstance == null) {
            DontDestroyOnLoad(gameObject);
            m_sInstance = this;
        } else {
            DestroyImmediate(gameObject);
        }
    }

    // Use this for initialization
    void Start () {
        // Restores the saved word; if the saved index is out of range, SetCurrentWord draws a new
        // word instead.
        SetCurrentWord(cSaveDataComponent_Player.GetInstance().GetSaveData().GetDailyChallengeWordIndex());
    }

    public static cDailyChallengeManager GetInstance() {
        return m_sInstance;
    }

    void Update () {
        if (m_fUpdateTimer > 0.0f) {
            m_fUpdateTimer -= Time.deltaTime;
            if (m_fUpdateTimer <= 0.0f) {
                m_fUpdateTimer =1.0f;
                UpdateCheck();
            }
        }
    }

    public int GetDaysCompleted() {
        return cSaveDataComponent_Player.GetInstance().GetSaveData().GetCurrentDailyChallengeDay();
    }

    /// <summary>
    /// A zero timestamp is treated as unset, so it is stamped now and the result starts near zero.
    /// DateTime subtraction ignores Kind, so the current time here is the local clock reading
    /// counted in seconds from 1970.
    /// </summary>
    double CalculateTimeSinceChallengeStarted() {
        double startedTime = cSaveDataComponent_Player.GetInstance().GetSaveData().GetDailyChallengeTimeStamp();

        // if it doesn't have a start value set it, so we have an initial point
        if (startedTime == 0) {
            cSaveDataComponent_Player.GetInstance().GetSaveData().UpdateDailyChallengeTimeStamp();
            startedTime = cSaveDataComponent_Player.GetInstance().GetSaveData().GetDailyChallengeTimeStamp();
        }

        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        double currentEpochTime = (System.DateTime.UtcNow.ToLocalTime() - epochStart).TotalSeconds;

        double timeSinceChallengeStarted = currentEpochTime - startedTime;

        return timeSinceChallengeStarted;
    }

    /// <summary>
    /// Subtracts the completed days, then takes the rest of the current window. For example, with
    /// day 2 and 190000 s elapsed: 190000 − 172800 = 17200, and 86400 − 17200 = 69200 s left. A
    /// negative result means the window has passed.
    /// </summary>
    double GetTimeLeft() {
        int current_day = GetDaysCompleted();
        double timeSinceChallengeStarted = CalculateTimeSinceChallengeStarted();

        // remove the number of days completed
        timeSinceChallengeStarted -= (current_day * m_DayLength);

        // return opposite of the time
        double timeLeft = m_DayLength - timeSinceChallengeStarted;
        return timeLeft;
    }

    public string GetTimeLeftString() {
        double timeSecondsLeft = GetTimeLeft();
        // Adding the seconds to Now and subtracting Now again turns them into a TimeSpan. Only its
        // Hours, Minutes and Seconds are shown, so 69200 s reads "19:13:20", and any whole days
        // are dropped.
        DateTime currentTime = DateTime.Now.AddSeconds(timeSecondsLeft);

        TimeSpan ts = currentTime - DateTime.Now;
        return string.Format(m_TimeFormat, ts.Hours, ts.Minutes, ts.Seconds);
    }

    public void UpdateCheck() {
        // The save component may not exist yet early on, in which case the check waits for the
        // next second.
        if (cSaveDataComponent_Player.GetInstance() == null) {
            return;
        }

        // if the time has run out
        double timeCheck = GetTimeLeft();
        if (timeCheck < 0.0f) {

            // A claimed reward moves on to the next day. An unclaimed one restarts from day 0 with
            // a fresh timestamp.
            if (cSaveDataComponent_Player.GetInstance().GetSaveData().IsDailyChallengeRewarded() == true) {
                // increment the day and deal with the reward
                cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementDailyChallengeDay();
                cSaveDataComponent_Player.GetInstance().GetSaveData().SetDailyChallengeRewarded(false);
                cSaveDataComponent_Player.GetInstance().GetSaveData().ResetDailyChallengeLetters();

                // The day was just incremented, so reaching 5 here restarts the run.
                if (cSaveDataComponent_Player.GetInstance().GetSaveData().GetCurrentDailyChallengeDay() >= 5) {
                    // if it's reached day 5 then reset
                    ResetDailyChallenges();
                }
            } else {
                // reset the challenges
                ResetDailyChallenges();
            }

            // Every expiry draws a new word, and the game is saved unless runner mode is active.
            ChangeCurrentWord();
            if (cGameManager.GetInstance() != null && !cGameManager.GetInstance().IsRunnerMode()) {
                cSaveDataManager.GetInstance().SaveGame();
            }
        }
    }

    /// <summary>
    /// The fresh timestamp makes GetTimeLeft measure a full day from now.
    /// </summary>
    void ResetDailyChallenges() {
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetCurrentDailyChallengeDay(0);
        cSaveDataComponent_Player.GetInstance().GetSaveData().UpdateDailyChallengeTimeStamp();
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetDailyChallengeRewarded(false);
        cSaveDataComponent_Player.GetInstance().GetSaveData().ResetDailyChallengeLetters();
    }

    /// <summary>
    /// Returns true whenever every letter is collected. The completion event fires only while the
    /// reward flag is unset, and setting the flag straight after makes it fire once per word.
    /// </summary>
    bool CheckForCompletion() {
        if (cSaveDataComponent_Player.GetInstance().GetSaveData().IsAllDailyChallengeLettersCollected(m_iNumOfLetters)) {
            // notify of completion
            if (cSaveDataComponent_Player.GetInstance().GetSaveData().IsDailyChallengeRewarded() == false) {
                OnLettersCompleted();
                cSaveDataComponent_Player.GetInstance().GetSaveData().SetDailyChallengeRewarded(true);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The order matters: the letter is marked in the save, completion is checked (which may raise
    /// the completion event and set the reward flag), listeners are notified, and then the next
    /// index moves on before the save.
    /// </summary>
    public void CollectLetter(int index) {
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetDailyChallengeLetterCollected(index);

        // notification of completion
        CheckForCompletion();

        OnLetterCollected();
        UpdateNextLetter();

        if (!cGameManager.GetInstance().IsRunnerMode()) {
            // save the game
            cSaveDataManager.GetInstance().SaveGame();
        }
    }

    /// <summary>
    /// Collects the letter that UpdateNextLetter last found uncollected.
    /// </summary>
    public void CollectNextLetter() {
        CollectLetter(m_NextLetterIndex);
    }

    /// <summary>
    /// If the roll matches the saved index, it steps back by one and wraps. With 25 words, a roll
    /// of 0 against a saved 0 becomes −1 and then 24. Any other roll is kept as it is.
    /// </summary>
    void ChangeCurrentWord() {
        int word = UnityEngine.Random.Range(0, m_AvailableWords.Length);

        // ensure we are never on the same word as before
        if (word == cSaveDataComponent_Player.GetInstance().GetSaveData().GetDailyChallengeWordIndex()) {
            word--;
        }
        if (word == -1) {
            word = m_AvailableWords.Length - 1;
        }

        cSaveDataComponent_Player.GetInstance().GetSaveData().SetDailyChallengeWordIndex(word);
        SetCurrentWord(word);
    }

    /// <summary>
    /// Out-of-range indices reroll through ChangeCurrentWord. The enum array is filled only after
    /// UpdateNextLetter and OnWordChanged have run.
    /// </summary>
    void SetCurrentWord(int index) {
        if (index < 0 || index >= m_AvailableWords.Length) {
            ChangeCurrentWord();
            return;
        }

        string wordString = m_AvailableWords[index];
        m_iNumOfLetters = wordString.Length;
        m_CurrentWord = wordString;

        UpdateNextLetter();
        OnWordChanged();

        for (int i = 0; i < m_iNumOfLetters; i++) {
            // Each character is parsed by name, so every letter of every listed word must exist as
            // an eLetter member with the same name.
            m_NextLettersEnum[i] = (cDailyPlayLetters.eLetter)Enum.Parse(typeof(cDailyPlayLetters.eLetter), wordString[i].ToString());
        }
    }

    public void SetCurrentRewardAmount(int amount) {
        m_CurrentRewardAmount = amount;
    }

    public int GetCurrentRewardAmount() {
        return m_CurrentRewardAmount;
    }

    public void SetCurrentRewardCurrency(string currency) {
        m_CurrentRewardCurrency = currency;
    }

    public string GetCurrentRewardCurrency() {
        return m_CurrentRewardCurrency;
    }

    /// <summary>
    /// If every letter is already collected, the index keeps its previous value.
    /// </summary>
    void UpdateNextLetter() {
        for (int i = 0; i < m_iNumOfLetters; ++i) {
            if (cSaveDataComponent_Player.GetInstance().GetSaveData().IsDailyChallengeLetterCollected(i) == false) {
                m_NextLetterIndex = i;
                break;
            }
        }
    }
	
    public cDailyPlayLetters.eLetter GetNextLetterToCollectAsEnum() {
        return m_NextLettersEnum[m_NextLetterIndex];
    }
}
