/*
 * Facebook welcome pop-up view: SetUpNotification fills the text template with the player's
 * Facebook first name and shows the canvas, which Start hid and DisableCanvas hides again.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ZendeNor;

public class cFacebookWelcomeNotification : MonoBehaviour 
{
    public TextMeshProUGUI		m_DescriptionText;
    Canvas              m_Canvas;

    public Animation    m_Animation;

    public string m_TextToShow = "Welcome [Player]!";

	// Use this for initialization
	void Start () 
    {
        // No Canvas is required on this object, so GetComponent can return null, which is why
        // every canvas access is guarded.
        m_Canvas = GetComponent<Canvas>();
        if (m_Canvas != null)
        {
            m_Canvas.enabled = false;
        }
	}

    public void SetUpNotification()
    {
        if (m_DescriptionText != null)
        {
            string friendFirstName = cSocialPlayerManager.GetInstance().GetMe().GetFirstName(eSocialType.SOCIAL_FACEBOOK);
            // Every "[Player]" token is replaced, so a first name of "Sam" turns the default
            // template into "Welcome Sam!".
            string valToReplace = m_TextToShow.Replace("[Player]", friendFirstName);
                    
            m_DescriptionText.SetText(valToReplace);
        }

        if (m_Canvas != null)
        {
            m_Canvas.enabled = true;
        }
    }

    public void DisableCanvas()
    {
        if (m_Canvas != null)
        {
            m_Canvas.enabled = false;
        }
    }
}
