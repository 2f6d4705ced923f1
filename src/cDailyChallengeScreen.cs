/*
 * Daily challenge screen showing the day items, the letter display, a countdown and the current
 * reward. Setup waits until the store manager reports it is initialised and not syncing; until
 * then each RefreshItems call only retries that setup. Once set up, the screen subscribes to the
 * challenge manager's static events so that completing the word grants the day item's reward,
 * collecting a letter shows a notification, and a new word repaints the screen. RefreshItems sets
 * prize visibility from the saved day, fills in the reward text and icon, and switches the top
 * section between active and complete.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using ElneRex;

public class cDailyChallengeScreen : MonoBehaviour {

    public cDailyChallengeItem[] m_Days;
    public cDailyChallengeLettersDisplay m_LetterDisplay;

    public TextMeshProUGUI m_TimeRemaining;

    public TextMeshProUGUI m_CurrentRewardText;
    public TMPro.TextMeshProUGUI m_CompletedChallengeText;
    public Image m_CurrentRewardIcon;


    public Sprite m_LargeGemsSprite;
    public Sprite m_LargeMicrofilmsSprite;

    public GameObject m_Briefcase_Image;

    public GameObject m_Currency_Image;

    public GameObject m_TopSectionActive;
    public GameObject m_TopSectionComplete;

    /// <summary>
    /// Guards the one-time event subscription and also gates the countdown in Update.
    /// </summary>
    private bool m_bHasInit = false;
    float m_fRefreshTimeText = 1.0f;
    // Use this for initialization
    void OnEnable () {
        // May run InitItems if the store is already ready.
        RefreshItems();

        if (cDailyChallengeManager.GetInstance() != null) {
            string timeLeft = cDailyChallengeManager.GetInstance().GetTimeLeftString();
            m_TimeRemaining.SetText(timeLeft);
            string timeToDisplay = "Come back in " + timeLeft + "\nfor a new challenge!";
            m_CompletedChallengeText.SetText(timeToDisplay);
        }

        // With no day items, the screen is marked as set up directly, and InitItems then skips the
        // event subscription.
        if (m_Days.Length <= 0) {
            m_bHasInit = true;
        }
    }

    public void InitItems() {
        if (!m_bHasInit) {
            cDailyChallengeManager.OnLettersCompleted += CollectReward;
            cDailyChallengeManager.OnLetterCollected += ShowNotification;
            cDailyChallengeManager.OnWordChanged += RefreshItems;

            m_bHasInit = true;

            for (int i = 0; i < m_Days.Length; ++i) {
                m_Days[i].Init();
            }
        }
        RefreshItems();
    }

    /// <summary>
    /// Unsubscribing from events that were never joined has no effect, so this is harmless before
    /// setup.
    /// </summary>
    void OnDestroy() {
        cDailyChallengeManager.OnLettersCompleted -= CollectReward;
        cDailyChallengeManager.OnLetterCollected -= ShowNotification;
        cDailyChallengeManager.OnWordChanged -= RefreshItems;
    }

    void Update () {
        if (!m_bHasInit) {
            return;
        }

        if (m_fRefreshTimeText > 0.0f) {
            m_fRefreshTimeText -= Time.deltaTime;
            if (m_fRefreshTimeText <= 0.0f) {
                m_fRefreshTimeText = 1.0f;

                string timeLeft = cDailyChallengeManager.GetInstance().GetTimeLeftString();
                m_TimeRemaining.SetText(timeLeft);
                string timeToDisplay = "Come back in " + timeLeft + "\nfor a new challenge!";
                m_CompletedChallengeText.SetText(timeToDisplay);
            }
        }
    }

    void RefreshItems() {
        if (!m_bHasInit) {
            // Setup runs only once the store manager exists, is initialised and is not waiting for
            // a sync.
            if (ElneRex.cFatStoreManager.GetInstance() && ElneRex.cFatStoreManager.GetInstance().HasSoomlaBeenInitialised() && !ElneRex.cFatStoreManager.GetInstance().IsWaitingForSoomlaSync()) {
                InitItems();
            }
            return;
        }

        if (cSaveDataComponent_Player.GetInstance() == null) {
            return;
        }

        int day = cSaveDataComponent_Player.GetInstance().GetSaveData().GetCurrentDailyChallengeDay();


        // set the current reward amount to update the countdown timer
        if(day < m_Days.Length) {
            cDailyChallengeManager.GetInstance().SetCurrentRewardAmount((int)m_Days[day].GetItemCostAsDouble(m_Days[day].m_SoomlaItemID));
            cDailyChallengeManager.GetInstance().SetCurrentRewardCurrency(m_Days[day].GetCurrencyID());
        }


        if (m_Days.Length > 0) {
            for (int i = 0; i < m_Days.Length; ++i) {
                m_Days[i].Init();

                // Days before the current one show their prize; the current day shows it only once
                // rewarded.
                if (i < day) {
                    m_Days[i].SetPrizeVisible(true);
                } else if (i == day && cSaveDataComponent_Player.GetInstance().GetSaveData().IsDailyChallengeRewarded()) {
                    m_Days[i].SetPrizeVisible(true);
                } else {
                    m_Days[i].SetPrizeVisible(false);
                }
            }
        }

        m_LetterDisplay.Refresh();
        m_TimeRemaining.SetText(cDailyChallengeManager.GetInstance().GetTimeLeftString());

        // A reward of 0 shows "?" and the briefcase in place of the currency icon.
        int currentReward = 0;
        if (day < m_Days.Length) {
            currentReward = (int)m_Days[day].GetItemCostAsDouble(m_Days[day].m_SoomlaItemID);
        } else {
            currentReward = cDailyChallengeManager.GetInstance().GetCurrentRewardAmount();
        }

        if (m_CurrentRewardText != null) {
            if (currentReward != 0) {
                m_CurrentRewardText.SetText("" + currentReward);
            } else {
                m_CurrentRewardText.SetText("?");
            }
        }

        if (m_CurrentRewardIcon) {
            if (currentReward > 0) {

                if (m_Briefcase_Image) {
                    m_Briefcase_Image.SetActive(false);
                }

                if (m_Currency_Image) {
                    m_Currency_Image.SetActive(true);
                }

                string currency = "currency_gems";
                if (day < m_Days.Length) {
                    currency = m_Days[day].GetCurrencyID();
                } else {
                    currency = cDailyChallengeManager.GetInstance().GetCurrentRewardCurrency();
                }

                // Any currency other than microfilms, including an unknown one, uses the gems
                // sprite.
                if (currency == "currency_gems") {
                    m_CurrentRewardIcon.sprite = m_LargeGemsSprite;
                } else if (currency == "currency_microfilms") {
                    m_CurrentRewardIcon.sprite = m_LargeMicrofilmsSprite;
                } else {
                    m_CurrentRewardIcon.sprite = m_LargeGemsSprite;
                }
            } else {
                if (m_Briefcase_Image) {
                    m_Briefcase_Image.SetActive(true);
                }

                if (m_Currency_Image) {
                    m_Currency_Image.SetActive(false);
                }
            }
        }

        // get the info
        SetTopSectionActive(!(cSaveDataComponent_Player.GetInstance().GetSaveData().IsDailyChallengeRewarded()));
    }
		

    /// <summary>
    /// Runs on the completion event and gives the current day item's reward; a day outside the item
    /// range is ignored.
    /// </summary>
    public void CollectReward() {
        int day = cSaveDataComponent_Player.GetInstance().GetSaveData().GetCurrentDailyChallengeDay();
        if (day >= 0 && m_Days.Length > day) {
            m_Days[day].GiveReward();
        }
    }

    public void SetTopSectionActive(bool challengeActive) {
        m_TopSectionActive.SetActive(challengeActive);
        m_TopSectionComplete.SetActive(!challengeActive);
    }

    /// <summary>
    /// Repaints the letters and lets the current day item show its notification, skipping a day
    /// that is out of range.
    /// </summary>
    public void ShowNotification() {
        m_LetterDisplay.Refresh();
        int day = cSaveDataComponent_Player.GetInstance().GetSaveData().GetCurrentDailyChallengeDay();
        if (day >= 0 && m_Days.Length > day) {
            m_Days[day].ShowNotification();
        }
    }
}
