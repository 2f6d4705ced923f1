/*
 * Counts a timer down from m_StartingNumber seconds and invokes m_ActionOnCompletion once when it
 * reaches zero. Whole seconds go to an optional text and the raw time to an optional slider.
 * Counting pauses while popups are queued or active (if m_PauseWhenPopupsOpen is set) or while any
 * listed UI page is visible. SkipPressed, called from cContinueSkip, takes time off unless a popup
 * is open or the bar is still too full. Each enable restarts the count.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class cCountdownTimer : MonoBehaviour
{
    public int m_StartingNumber = 3;
    private int m_CurrentNumber = 3;
    [Tooltip("If this is a text countdown, link to the textmesh component here")]
    public TextMeshProUGUI m_TextMeshComponent;
    [Tooltip("If this is a progress bar fill, link to the slider component here")]
    public Slider m_Slider;
    [Tooltip("Some sliders might look bad when they decrease to 0, so give a minimum value here")]
    public float m_MinSlideValue;
    private float m_Timer;
    public UnityEvent m_ActionOnCompletion;
    private bool m_Completed;

    [Tooltip("When skipping, how much should be taken off the time")]
    public float m_SkipAmount = 1f;
    [Tooltip("You shouldn't be able to skip if the bar is more than this percentage full")]
    public float m_CantSkipIfBarMoreThanPercentageFull = 70f;

    public bool m_PauseWhenPopupsOpen = true;

    public string[] m_PauseWhenPagesOpen;
    public cContinueButtonChoice m_ContinueButtonChoiceController;

    void OnEnable()
    {
        m_CurrentNumber = m_StartingNumber;
        m_Timer = m_StartingNumber;
        if (m_TextMeshComponent != null)
        {
            m_TextMeshComponent.text = m_CurrentNumber.ToString();
        }
        if (m_Slider != null)
        {
            m_Slider.maxValue = m_StartingNumber;
            m_Slider.value = m_StartingNumber;
        }
        m_Completed = false;
    }

    private void Update()
    {
        // Once the displayed number reaches 0 this block stops running, so the timer no longer
        // decreases.
        if (m_CurrentNumber > 0
            && !IsPopupOpen()
            && !IsPageScreenOpen())
        {
            // While counting, a purchase request is made on every frame in which the choice
            // controller reports an attempted buy.
            if (m_ContinueButtonChoiceController != null && m_ContinueButtonChoiceController.HasAttemptedToBuy() && m_ContinueButtonChoiceController != null)
            {
                m_ContinueButtonChoiceController.RequestPurchase();
            }

            m_Timer -= Time.deltaTime;
            int oldNumber = m_CurrentNumber;
            // Rounding up keeps the shown number at the start of each second: a timer of 2.4 shows
            // 3, and only a timer at or below 0 shows 0.
            m_CurrentNumber = Mathf.CeilToInt(m_Timer);
            if (m_CurrentNumber != oldNumber && m_TextMeshComponent != null)
            {
                m_TextMeshComponent.text = m_CurrentNumber.ToString();
            }
            if (m_Slider != null)
            {
                // m_MinSlideValue lifts the bar by a fixed amount so it never sits at the bare
                // remaining time.
                m_Slider.value = m_Timer + m_MinSlideValue;
            }
        }

        // m_Completed limits the completion event to one call per enable.
        if (m_CurrentNumber == 0 && !m_Completed)
        {
            m_ActionOnCompletion.Invoke();
            m_Completed = true;
        }
    }

    public void SkipPressed()
    {
        // Don't allow skips when a popup is open
        if(IsPopupOpen()) {
            return;
        }
        // If the slider bar has passed the threshold, don't allow a skip
        if (m_Slider.value / m_StartingNumber * 100f >= m_CantSkipIfBarMoreThanPercentageFull)
        {
            return;
        }
        // Clamping at 0 lets the next Update round to 0 and fire completion.
        m_Timer = Mathf.Max(m_Timer - m_SkipAmount, 0f);
    }

    private bool IsPopupOpen()
    {
        // Pop up manager
        if (cPopupManager.GetInstance() != null && m_PauseWhenPopupsOpen)
        {
            if (cPopupManager.GetInstance().AreAnyPopupsInQueue()
                || cPopupManager.GetInstance().AreAnyPopupsActive())
            {
                return true;
            }
        }
        return false;
    }

    private bool IsPageScreenOpen()
    {
        if (cUIManager.GetInstance() != null
            && m_PauseWhenPagesOpen != null)
        {
            for (int i = 0; i < m_PauseWhenPagesOpen.Length; i++)
            {
                if (cUIManager.GetInstance().IsPageVisible(m_PauseWhenPagesOpen[i]))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
