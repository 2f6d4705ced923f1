/*
 * Each time the object is enabled, copies the two inspector flags onto the required CanvasGroup,
 * caching the CanvasGroup lookup on first use.
 */
using UnityEngine;

[RequireComponent (typeof (CanvasGroup))]
public class cCanvasGroupSetup : MonoBehaviour
{
	public bool m_Interactable = false;
	public bool m_BlocksRaycasts = false;

    private CanvasGroup m_CanvasGroup;

	void OnEnable()
	{
        GetCanvasGroup();

        m_CanvasGroup.interactable = m_Interactable;
        m_CanvasGroup.blocksRaycasts = m_BlocksRaycasts;
	}

    private void GetCanvasGroup()
    {
        if(m_CanvasGroup == null)
        {
            m_CanvasGroup = GetComponent<CanvasGroup>();
        }
    }
}
