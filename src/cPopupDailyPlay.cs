/*
 * Shows the daily play track with prizes revealed up to the number of days completed, and lets the
 * player collect the latest day's reward once before closing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class cPopupDailyPlay : cPopupBase
{
    public cDailyPlayItem[] m_Days;
    public TextMeshProUGUI m_ButtonText;

    private int m_CurrentDay = 0;

    public override bool SetupPopup()
    {
        UpdateContents();
        return true;
    }

    protected override void UpdateContents()
    {
        m_CurrentDay = cDailyPlayManager.GetInstance().GetDaysCompleted();
        // Past the last entry, the save's day is reset to 0, but m_CurrentDay keeps its value for
        // this refresh.
        if (m_CurrentDay >= m_Days.Length)
        {
            cSaveDataComponent_Player.GetInstance().GetSaveData().SetCurrentDailyPlayDay(0);
        }

        for (int i = 0; i < m_Days.Length; i++)
        {
            m_Days[i].Init();
            // Entries below the completed count show their prize: 3 days completed shows entries 0
            // to 2.
            m_Days[i].SetPrizeVisible(i < m_CurrentDay);
        }

        // See if it has already been collected and change the button text to continue
        if (cSaveDataComponent_Player.GetInstance().GetSaveData().IsDailyPlayRewarded())
        {
            m_ButtonText.SetText("Continue");
        }
        else
        {
            m_ButtonText.SetText("Collect!");
        }
    }

    public void OnCollectButtonPressed()
    {
        if (!cSaveDataComponent_Player.GetInstance().GetSaveData().IsDailyPlayRewarded())
        {
            // The reward comes from the last completed day, so 3 days completed pays m_Days[2].
            // The rewarded flag stops a second collection.
            m_Days[m_CurrentDay - 1].GiveReward();
            cSaveDataComponent_Player.GetInstance().GetSaveData().SetDailyPlayRewarded(true);
            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_PURCHASE);
        }
        else
        {
            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS);
        }

        ClosePopup();

    }
}
