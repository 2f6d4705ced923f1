/*
 * Shows a store currency balance in a TextMeshPro label. Once the store is initialised, it polls
 * the balance every m_UpdateFrequency seconds. When a poll finds a new balance and
 * m_CountTimeWhenChanged is positive, the label counts toward the new value over that time instead
 * of jumping. Enabling the object snaps both stored balances to the current value, so re-enabling
 * shows no count animation.
 */
using UnityEngine;
using TMPro;

public class cCurrencyBalance : MonoBehaviour 
{
    private TextMeshProUGUI m_TextMeshProComponent;

    public string m_Currency = string.Empty;
    public float m_UpdateFrequency = 0.2f;

    /// <summary>
    /// A value of zero or less turns the count animation off and writes changes straight to the
    /// label.
    /// </summary>
    public float m_CountTimeWhenChanged = 0.0f;
    private float m_ChangedTimer = 0.0f;

    private bool m_bAnimatingChange = false;

    public bool m_RefreshBalanceRequested = true;

    private float m_Timer = 0.0f;

    private int m_Balance;
    private int m_PreviousBalance;

    private bool m_NeedsSetup = false;

	void Start()
    {
        m_TextMeshProComponent = GetComponent<TextMeshProUGUI>();

        if(m_TextMeshProComponent != null)
        {
            StartCoroutine("UpdateBalance", m_UpdateFrequency);
        }
	}

    void Update()
    {
        if(m_NeedsSetup)
        {
            if(ElneRex.cFatStoreManager.GetInstance() == null)
            {
                return;
            }

            if(!ElneRex.cFatStoreManager.GetInstance().HasSoomlaBeenInitialised())
            {
                return;
            }

            m_PreviousBalance = ElneRex.cFatStoreManager.GetInstance().GetItemBalance(m_Currency);
            m_Balance = m_PreviousBalance;

            UpdateBalance();

            m_Timer = 0.0f;
            m_ChangedTimer = 0.0f;
            m_bAnimatingChange = false;
            m_NeedsSetup = false;
        }

        m_Timer += Time.deltaTime;

        if(m_Timer > m_UpdateFrequency)
        {
            UpdateBalance();
            m_Timer = 0.0f;
        }

        if(m_bAnimatingChange)
        {
            // If time runs out before the target is reached, the last shown value stays until the
            // next poll, which finds no change and writes the exact balance.
            if(m_ChangedTimer <= 0.0f)
            {
                m_bAnimatingChange = false;
                return;
            }

            // Lerps from the last shown value rather than the starting one, so the steps shrink.
            // Counting from 100 to 200 over 1s with 0.75s left gives t = 0.25, so 125 is shown,
            // and the next frame starts from 125.
            int delta = (int)Mathf.Lerp(m_PreviousBalance, m_Balance, 1.0f - (m_ChangedTimer / m_CountTimeWhenChanged));

            m_TextMeshProComponent.text = delta.ToString("#,##0");

            m_PreviousBalance = delta;

            m_ChangedTimer -= Time.deltaTime;

            // the delta should have reached the destination within a margin of one
            if(Mathf.Abs(delta - m_Balance) <= 1)
            {
                m_bAnimatingChange = false;
                m_ChangedTimer = 0.0f;
            }
        }
    }

    void OnEnable()
    {
        m_NeedsSetup = true;
    }

    public void RequestBalanceRefresh()
    {
        m_RefreshBalanceRequested = true;
    }

    private void UpdateBalance()
    {
        if(ElneRex.cFatStoreManager.GetInstance() == null)
        {
            return;
        }

        if(!ElneRex.cFatStoreManager.GetInstance().HasSoomlaBeenInitialised())
        {
            return;
        }

        if (m_TextMeshProComponent == null)
        {
            m_TextMeshProComponent = GetComponent<TextMeshProUGUI>();
        }

        // Polling stops while counting, so the target cannot move during the animation.
        if(m_bAnimatingChange)
        {
            return;
        }
        m_PreviousBalance = m_Balance;
        m_Balance = ElneRex.cFatStoreManager.GetInstance().GetItemBalance(m_Currency);

        if(m_PreviousBalance != m_Balance && m_CountTimeWhenChanged > 0.0f)
        {
            m_bAnimatingChange = true;
            m_ChangedTimer = m_CountTimeWhenChanged;
        }
        else
        {
            // The #,##0 format adds group separators; for example, 12345 shows as 12,345 in a
            // culture that uses commas.
            m_TextMeshProComponent.text = m_Balance.ToString("#,##0");
        }

        m_RefreshBalanceRequested = false;
    }
}
