/*
 * Shows a remotely supplied message with its title, body and optional link, and marks it as shown
 * whenever the contents refresh. A message with a link gets the two-button layout; one without a
 * link gets the single button.
 */
using TMPro;
using UnityEngine;

public class cPopupFFMessage : cPopupBase
{
    public TextMeshProUGUI m_TitleText = null;
    public TextMeshProUGUI m_BodyText = null;
    public GameObject m_Doublebuttons = null;
    public GameObject m_SingleButton = null;

    private string m_PopupTitle = string.Empty;
    private string m_PopupBody = string.Empty;
    private string m_URL = string.Empty;

    public override bool SetupPopup()
    {
        UpdateContents();
        return true;
    }

    protected override void UpdateContents()
    {
        cRemoteDataManager.GetInstance().SetFFMessageShown();

        m_PopupTitle = string.Empty;
        m_PopupBody = string.Empty;
        m_URL = string.Empty;

        if (cRemoteDataManager.GetInstance() != null)
        {
            cRemoteDataManager.GetInstance().GetFFMessageContents(out m_PopupTitle, out m_PopupBody, out m_URL);
        }

        // Even in this case, the message has already been marked shown above.
        if (string.IsNullOrEmpty(m_PopupTitle) || string.IsNullOrEmpty(m_PopupBody)
            || m_TitleText == null || m_BodyText == null)
        {
            // IF something did go wrong, close the popup. This will cause the next one to open (is there is one)
            ClosePopup();
            return;
        }

        m_TitleText.text = m_PopupTitle;
        m_BodyText.text = m_PopupBody;

        if (string.IsNullOrEmpty(m_URL))
        {
            SetButtons(false);
        }
        else
        {
            SetButtons(true);
        }
    }

    public void ButtonPressed()
    {
        // Without a link the press does nothing. With one, the popup closes and the link opens
        // through Application.OpenURL.
        if (!string.IsNullOrEmpty(m_URL))
        {
            ClosePopup();
            Application.OpenURL(m_URL);
        }
    }

    private void SetButtons(bool doubleVisible)
    {
        // Exactly one of the two button groups is active at a time.
        m_Doublebuttons.SetActive(doubleVisible);
        m_SingleButton.SetActive(!doubleVisible);
    }
}
