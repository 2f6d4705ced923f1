/*
 * Each time the object is enabled, shows "+200", or "+400" when the perk manager reports doubled
 * crate score, then moves it back to the position Awake recorded and makes the text fully
 * transparent.
 */
using UnityEngine;

using TMPro;

public class cCratePoints : MonoBehaviour 
{
 	public TextMeshPro m_Text;
	private static Color COLOR_TRANSPARENT =  new Color(1, 1, 1, 0);
	public Vector3 m_InitialLocalPosition = Vector3.zero;

	void Awake () 
	{
		// Awake runs before the first OnEnable, so this position is ready for every reset.
		m_InitialLocalPosition = transform.localPosition;
	}

	void OnEnable()
	{
		if (m_Text) 
		{
			var pointsValue = 200;

			if (cCharacterPerkManager.GetInstance() && cCharacterPerkManager.GetInstance().ShouldCrateScoreBeDoubled())
			{
				pointsValue *= 2;
			}

			m_Text.SetText("+{0}", pointsValue);

			//Reset transform
			transform.localPosition = m_InitialLocalPosition;
			m_Text.color = COLOR_TRANSPARENT;
			
			m_Text.hasChanged = true;
		}
	}
}
