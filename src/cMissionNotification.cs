/*
 * Mission pop-up view: Start hides the canvas, SetUpNotification copies the popup's name and
 * description into the two text fields and shows the canvas, and DisableCanvas hides it once the
 * notification manager sees the animation end.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(Canvas))]
public class cMissionNotification : MonoBehaviour 
{
    public TextMeshProUGUI		m_NameText;
    public TextMeshProUGUI		m_DescriptionText;
    Canvas              m_Canvas;

    public Animation    m_Animation;

	// Use this for initialization
	void Start () 
    {

        m_Canvas = GetComponent<Canvas>();
        if (m_Canvas != null)
        {
            m_Canvas.enabled = false;
        }
	}

    /// <summary>
    /// Unassigned text fields are skipped, so a view with only a title still appears.
    /// </summary>
    public void SetUpNotification(cNotificationManager.sPopup popupInfo)
    {
        if (m_NameText != null)
        {
            m_NameText.SetText(popupInfo.name);
        }

        if (m_DescriptionText != null)
        {
            m_DescriptionText.SetText(popupInfo.description);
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
