/*
 * Daily challenge pop-up view: the canvas starts hidden, SetUpNotification refreshes the letters
 * display and then shows the canvas, and DisableCanvas hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[RequireComponent(typeof(Canvas))]
public class cDailyChallengeNotification : MonoBehaviour 
{
    public TextMeshProUGUI		m_DescriptionText;
    public Image                m_RewardIcon;

    Canvas              m_Canvas;
    public Animation    m_Animation;

    public cDailyChallengeLettersDisplay        m_LettersDisplay;

    // Use this for initialization
    void Start () 
    {

        m_Canvas = GetComponent<Canvas>();
        if (m_Canvas != null)
        {
            m_Canvas.enabled = false;
        }
	}

    public void SetUpNotification(cNotificationManager.sPopup popupInfo)
    {
        // popupInfo is not read here, and the letters display is refreshed without a null check,
        // so m_LettersDisplay must be assigned.
        m_LettersDisplay.Refresh();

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
