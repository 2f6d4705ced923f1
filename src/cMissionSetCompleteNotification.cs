/*
 * Mission-set-complete pop-up view: Start hides the canvas, SetUpNotification copies the name,
 * description and multiplier from the popup and shows the canvas, and DisableCanvas hides it once
 * the manager sees the animation end.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(Canvas))]
public class cMissionSetCompleteNotification : MonoBehaviour 
{
    public TextMeshProUGUI		m_NameText;
    public TextMeshProUGUI		m_DescriptionText;
    public TextMeshProUGUI		m_Multiplier;
    public Animation    m_Animation;

    Canvas              m_Canvas;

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
        if (m_NameText != null)
        {
            m_NameText.SetText(popupInfo.name);
        }

        if (m_DescriptionText != null)
        {
            m_DescriptionText.SetText(popupInfo.description);
        }

        if (m_Multiplier != null)
        {
            // The multiplier arrives as already-formatted text from AddNewMissionSetCompletePopup
            // and is shown as given.
            m_Multiplier.SetText(popupInfo.multiplier);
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
