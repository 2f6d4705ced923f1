using UnityEngine;
using TMPro;


/// <summary>
/// Shown if the store is in the middle of syncing to the soomla store.
/// </summary>
public class cPopupSync : cPopupBase
{
    [Multiline]
    public string m_Body = string.Empty;
    public string m_ButtonText = string.Empty;

    public TextMeshProUGUI m_TitleComponent;
    public TextMeshProUGUI m_BodyComponent;
    public TextMeshProUGUI m_ButtonTextComponent;

    [Tooltip("If there is a problem and this screen stays visible, how long till it auto-dismisses itself?")]
    public float m_Timeout = 60f;

    public float m_RecheckTime = 7f;

    private bool m_HasRechecked = false;
    private float m_Timer = 0f;

    public override bool SetupPopup()
    {
        UpdateContents();

        return true;
    }

    protected override void UpdateContents()
    {
        m_Timer = 0f;
        m_HasRechecked = false;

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

        // The recheck happens at most once per opening, and only after m_RecheckTime once the
        // store no longer reports a pending sync.
        if(m_Timer > m_RecheckTime && m_HasRechecked == false && ElneRex.cFatStoreManager.GetInstance().IsWaitingForSoomlaSync() == false)
        {
            // Something's a bit off, the soomla store perhaps respawned before we could receive a report
            // Recheck the state to see if we should bring up a new popup instead.
            m_HasRechecked = true;
            // The timer is reset so the timeout check below cannot close the popup a second time
            // in the same frame.
            m_Timer = 0;

            ClosePopup();
        }

        // This is the fallback close if the sync never finishes, for example 60 seconds with the
        // defaults.
        if (m_Timer > m_Timeout)
        {
            m_Timer = 0f;

            ClosePopup();
        }
    }
}
