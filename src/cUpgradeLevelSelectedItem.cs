/*
 * Moves an indicator image along the item row, placing it at the given anchored x shifted left by
 * half the holder's width, with y held at 0.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class cUpgradeLevelSelectedItem : MonoBehaviour 
{
    public float m_RotationAmount = 0.1f;
    public Vector3 m_RotationVector = new Vector3(0,0,1);

    private RectTransform m_RectTransform;

    public RectTransform m_ItemHolderRectTransform;


	// Use this for initialization
	void Start () {
        m_RectTransform = GetComponent<RectTransform>();
	}

    public void SetAnchoredPosition(Vector2 position)
    {
        // The transform is cached in Start, so a call made before Start leaves the indicator where
        // it is.
        if (m_RectTransform != null)
        {
            m_RectTransform.anchoredPosition = new Vector2((-m_ItemHolderRectTransform.rect.width / 2) + position.x, 0);
        }
    }
}
