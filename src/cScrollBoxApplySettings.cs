/*
 * Each time it is enabled, sets the ScrollRect's horizontal and vertical scrolling to this
 * component's values, undoing any changes made elsewhere in the meantime.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent ( typeof ( ScrollRect ) )]
public class cScrollBoxApplySettings : MonoBehaviour
{
    public bool m_Vertical = false;
    public bool m_Horizontal = false;

    private ScrollRect m_ScrollRect;

    void OnEnable()
    {
        if( m_ScrollRect == null )
        {
            m_ScrollRect = GetComponent<ScrollRect>();
        }

        if( m_ScrollRect != null )
        {
            m_ScrollRect.horizontal = m_Horizontal;
            m_ScrollRect.vertical = m_Vertical;
        }
    }
}
