/*
 * Loads a named sprite from Resources under "2D/Loading Screen/" into this object's Image on
 * Awake, and unloads that sprite's texture on destroy; an empty name skips both.
 */
using UnityEngine;

using UnityEngine.UI;

public class cCleanAssetLoader : MonoBehaviour 
{
	public string m_SpriteAsset;
	private Image m_Image;

	void Awake () 
	{
		if(m_SpriteAsset.Length > 0)
		{
			m_Image = GetComponent<Image>();
			if(m_Image != null)
			{
				m_Image.sprite = Resources.Load<Sprite>("2D/Loading Screen/" + m_SpriteAsset);
			}
		}
	}

	void OnDestroy()
	{
		if(m_SpriteAsset.Length > 0)
		{
			Resources.UnloadAsset(GetComponent<Image>().sprite.texture);
			GetComponent<Image>().sprite = null;
		}
	}
}
