/*
 * Lets callers set and read text through one property on either a TextMeshPro or a legacy Unity
 * text field; TextMeshPro wins when both are set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[Serializable]
public class cTemporaryTextHolder
{
	public TextMeshProUGUI m_TextMeshPro = null;
	public Text m_UnityText = null;

	cUITextMeshProCenter m_AutoCenterComponent = null;

	public string text
	{
		get
		{
			if(m_TextMeshPro != null)
			{
				return m_TextMeshPro.text;
			}
			
			if(m_UnityText != null)
			{
				return m_UnityText.text;
			}

			// Returns null when neither text component is assigned.
			return null;
		}
		
		set
		{
			if(m_TextMeshPro != null)
			{
				m_TextMeshPro.text = value;
				
				// Recentres only after SetupAutoCenterComponent has found the component; legacy
				// text never recentres.
				if(m_AutoCenterComponent != null)
				{
					m_AutoCenterComponent.DoUpdate();
				}
			}
			else if(m_UnityText != null)
			{
				m_UnityText.text = value;
			}
		}
	}

	public void SetupAutoCenterComponent()
	{
		// Looks the component up once; later calls do nothing after it is found.
		if(m_TextMeshPro != null && m_AutoCenterComponent == null)
		{
			m_AutoCenterComponent = m_TextMeshPro.gameObject.GetComponent<cUITextMeshProCenter>();
		}
	}
}
