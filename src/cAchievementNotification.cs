/*
 * Achievement pop-up view: Start hides the canvas, SetUpNotification writes the popup's name and
 * shows the canvas, and DisableCanvas hides it again once the notification manager sees the
 * animation end.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(Canvas))]
public class cAchievementNotification : MonoBehaviour 
{
    public TextMeshProUGUI		m_NameText;

    public Animation    m_Animation;
    Canvas              m_Canvas;

	// Use this for initialization
	void Start () 
    {

        // The canvas is cached here, so a call made before Start finds m_Canvas null and neither
        // shows nor hides anything.
        m_Canvas = GetComponent<Canvas>();
        if (m_Canvas != null)
        {
            m_Canvas.enabled = false;
        }
	}

    public void SetUpNotification(cNotificationManager.sPopup popupInfo)
    {
        if (m_NameText != null)
        {
            m_NameText.SetText(popupInfo.name);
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
