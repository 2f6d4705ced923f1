/*
 * Blocks input while some work is in progress. Opening turns the popup manager's graphic raycaster
 * off, and closing turns it back on after the base close. Setup resets the timer and copies any
 * non-empty title, body and button strings into their labels. Each update adds the frame time and
 * closes the popup once the total exceeds m_Timeout (60 seconds by default).
 */
using UnityEngine;
using TMPro;


/// <summary>
/// Shown while waiting; blocks other input until it closes or times out.
/// </summary>
public class cPopupWait : cPopupBase
{
    [Multiline]
    public string m_Body = string.Empty;
    public string m_ButtonText = string.Empty;

    public TextMeshProUGUI m_TitleComponent;
    public TextMeshProUGUI m_BodyComponent;
    public TextMeshProUGUI m_ButtonTextComponent;

    [Tooltip("If there is a problem and this screen stays visible, how long till it auto-dismisses itself?")]
    public float m_Timeout = 60f;

    /// <summary>
    /// Reset on every setup, so a reopened popup gets the full timeout again.
    /// </summary>
    private float m_Timer = 0f;

    public override bool SetupPopup()
    {
        UpdateContents();

        return true;
    }

    protected override void UpdateContents()
    {
        m_Timer = 0f;

        if (m_TitleComponent != null && !string.IsNullOrEmpty(m_Title))
        {
            m_TitleComponent.text = m_Title;
        }
        if (m_BodyComponent != null && !string.IsNullOrEmpty(m_Body))
        {
            m_BodyComponent.text = m_Body;
        }
        if (m_ButtonTextComponent != null && !string.IsNullOrEmpty(m_ButtonText))
        {
            m_ButtonTextComponent.text = m_ButtonText;
        }
    }

    protected override void UpdatePopup()
    {
        m_Timer += Time.deltaTime;

        // With the 60-second default, the popup closes on the first frame after 60 seconds have
        // passed.
        if (m_Timer > m_Timeout)
        {
            m_Timer = 0f;

            ClosePopup();
        }
    }

    public override bool OpenPopup(bool immediate = false)
    {
        // The raycaster is switched off before the base open runs, so input is blocked from the
        // moment the popup starts opening.
        cPopupManager.GetInstance().EnableGraphicRaycaster(false);

        return base.OpenPopup(immediate);
    }

		public override void ClosePopup(bool immediate = false)
    {
        base.ClosePopup(immediate);

        cPopupManager.GetInstance().EnableGraphicRaycaster(true);
    }
}
