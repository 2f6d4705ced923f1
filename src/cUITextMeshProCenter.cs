/*
 * Sizes this RectTransform's width to the text's first line plus m_AdditionalPadding, growing or
 * shrinking around the pivot. The resize runs from Update when the text reports a change or after
 * the object is enabled, and SetDirty forces one straight away.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
[RequireComponent(typeof(RectTransform))]
public class cUITextMeshProCenter : MonoBehaviour
{
    RectTransform m_RectTransform;
    TextMeshProUGUI m_TextMeshPro;
    float m_MinWidth;
    /// <summary>
    /// Set on every enable so the first Update after showing resizes even if the text reports no
    /// change.
    /// </summary>
    bool m_FirstUpdate = false;
    public float m_AdditionalPadding;

    void OnEnable()
    {
        m_FirstUpdate = true;
    }

	// Use this for initialization
	void Start ()
    {
	    m_TextMeshPro = GetComponent<TextMeshProUGUI>();
	    m_RectTransform = GetComponent<RectTransform>();
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        DoUpdate();
    }

    public void DoUpdate()
    {
        if (m_TextMeshPro != null)
        {
            if (m_TextMeshPro.hasChanged || m_FirstUpdate)
            {
                m_FirstUpdate = false;
                // Only lineInfo[0] is measured, so wrapped or multi-line text is sized to its
                // first line alone.
                m_MinWidth = m_AdditionalPadding + m_TextMeshPro.GetTextInfo(m_TextMeshPro.text).lineInfo[0].lineLength;
                SetWidth(m_MinWidth);
            }
        }
    }

    /// <summary>
    /// If called before Start, the components are still null and nothing resizes yet. The flag
    /// stays set, though, so the first Update does the resize.
    /// </summary>
    public void SetDirty()
    {
        m_FirstUpdate = true;
        DoUpdate();
    }

    /// <summary>
    /// Moves both offsets so the rectangle changes by deltaSize, split according to the pivot.
    /// Example: going from width 100 to 140 with pivot.x 0.5 lowers offsetMin.x by 20 and raises
    /// offsetMax.x by 20; with pivot.x 0, all 40 goes to the right.
    /// </summary>
    void SetSize(Vector2 newSize)
    {
        Vector2 oldSize = m_RectTransform.rect.size;
        Vector2 deltaSize = newSize - oldSize;
        m_RectTransform.offsetMin = m_RectTransform.offsetMin - new Vector2(deltaSize.x * m_RectTransform.pivot.x, deltaSize.y * m_RectTransform.pivot.y);
        m_RectTransform.offsetMax = m_RectTransform.offsetMax + new Vector2(deltaSize.x * (1f - m_RectTransform.pivot.x), deltaSize.y * (1f - m_RectTransform.pivot.y));
    }

    void SetWidth(float newSize)
    {
        SetSize(new Vector2(newSize, m_RectTransform.rect.size.y));
    }
}
