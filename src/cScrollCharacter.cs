/*
 * One entry in the character scroll list. It keeps the slot's base runner and the outfit currently
 * shown, loads that outfit's sprite from Resources, and toggles its selection tick, owned tick and
 * new badge. Init finds the child objects Tick, Tick_Purchased and NewIcon by name and must run
 * after both runners are set. A click passes the outfit to the character change controller and
 * snaps the scroll to the slot's scroll index.
 */
using UnityEngine;
using UnityEngine.UI;

public class cScrollCharacter : MonoBehaviour 
{
	public cCharacterChangeController m_CharacterChangeController;

	public cScrollBoxSnap m_ScrollBoxSnap;

	/// <summary>
	/// m_ScrollRunner decides ownership, seen state and scroll index, while m_OutfitRunner picks
	/// the displayed sprite and logo.
	/// </summary>
	[HideInInspector]public cCharacterManager.eRunner m_ScrollRunner;
	[HideInInspector]public cCharacterManager.eRunner m_OutfitRunner;
	
	Transform m_Tick;
	Transform m_TickPurchased;

	public Image m_Image;
	
	Transform m_NewIcon;

	public GameObject			m_GoodLogo;
	public GameObject			m_EvilLogo;
	
	/// <summary>
	/// Added after the image is raised by half its scaled height.
	/// </summary>
	float m_YOffset = -69.0f;

	const float m_Scale = 0.5f;
	
	public void Init()
	{
		m_Tick = gameObject.transform.FindChild("Tick");
		m_TickPurchased = gameObject.transform.FindChild("Tick_Purchased");
		m_NewIcon = gameObject.transform.FindChild("NewIcon");

		SetTickVisible(false);
		UpdateCharacterImage();

		m_Image.rectTransform.localScale = new Vector3(m_Scale, m_Scale, m_Scale);
		Vector3 position = m_Image.rectTransform.localPosition;
		// A 400-high image at scale 0.5 gives 400 / 2 * 0.5 = 100, and the offset then brings it
		// to 100 - 69 = 31.
		position.y = (m_Image.rectTransform.sizeDelta.y / 2) * m_Image.rectTransform.localScale.x;
		position.y += m_YOffset;
		m_Image.rectTransform.localPosition = position;
	}

	public void ItemClicked()
	{
		// move the character page
		if(cCharacterManager.GetInstance() != null && m_ScrollBoxSnap != null)
		{
			if(m_CharacterChangeController) {
				m_CharacterChangeController.ChangeCharacter((int)m_OutfitRunner);
			}
			m_ScrollBoxSnap.MoveToScreen(cCharacterManager.GetInstance().GetScrollIndex(m_ScrollRunner), false);
		}
	}

	public void SetTickVisible(bool visible)
	{
		if(m_Tick)
		{
			m_Tick.gameObject.SetActive(visible);
		}
	}
	
	public void UpdateTickPurchasedVisible()
	{
		if(m_TickPurchased) 
		{
			m_TickPurchased.gameObject.SetActive(cCharacterManager.GetInstance().IsCharacterOwned(m_ScrollRunner));
		}
	}
	
	public bool ChangeOutfitCharacter(int buttonIndex)
	{
		cCharacterManager _instance = cCharacterManager.GetInstance();
		// Returns false and changes nothing when buttonIndex is not below the slot's outfit count.
		if(cCharacterManager.GetInstance().Characters[_instance.GetScrollIndex(m_ScrollRunner)].m_Outfits.Count > buttonIndex)
		{
			m_OutfitRunner = 
				cCharacterManager.GetInstance().Characters[_instance.GetScrollIndex(m_ScrollRunner)].m_Outfits[buttonIndex].m_Outfit;	
			
			UpdateCharacterImage();
			return true;
		}

		return false;
	}
	
	public void ChangeToOutfitCharacter(cCharacterManager.eRunner runner)
	{
		// Only a runner with the same scroll index as this slot is accepted; any other is ignored.
		if(cCharacterManager.GetInstance().GetScrollIndex(m_ScrollRunner) == cCharacterManager.GetInstance().GetScrollIndex(runner))
		{
			m_OutfitRunner = runner;
			UpdateCharacterImage();
		}
	}
	
 	public void SetImageScale(float scale)
	{
		// The scale is set first because the height offset below reads localScale.x.
		m_Image.rectTransform.localScale = new Vector3(scale, scale, scale);
		
		Vector3 position = m_Image.rectTransform.localPosition;
		position.y = (m_Image.rectTransform.sizeDelta.y / 2) * m_Image.rectTransform.localScale.x;
		position.y += m_YOffset;
		m_Image.rectTransform.localPosition = position;
	}
	
	void UpdateCharacterImage()
	{
		// The outfit's enum name is appended, so each shown runner needs a sprite named like
		// character_AgentDash under a Resources/2D/CharacterSelect folder.
		string _base = "2D/CharacterSelect/character_";
		string _ext = m_OutfitRunner.ToString();
		string path =  _base + _ext;
		
		Sprite sprite = Resources.Load<Sprite>(path);
		
		m_Image.sprite = sprite;
		m_Image.SetNativeSize();
		
		bool isEvil = cCharacterManager.GetInstance().IsEvil(m_OutfitRunner);
		if(m_EvilLogo != null)
		{
			m_EvilLogo.SetActive(isEvil);
		}
	
		if(m_GoodLogo != null)
		{
			m_GoodLogo.SetActive(!isEvil);
		}
	}

	public void UpdateNewIcon()
	{
		if(m_NewIcon == null)
		{
			return;
		}
		
		// This method only ever hides the badge; an inactive one is left as it is.
		if(!m_NewIcon.gameObject.activeSelf)
		{
			return;
		}
		
		if(cSaveDataComponent_Player.GetInstance().GetSaveData().GetCharacterSeen(m_ScrollRunner))
		{
			m_NewIcon.gameObject.SetActive(false);
		}
	}
	
	public GameObject GetNewIcon()
	{
		return m_NewIcon.gameObject;
	}
}
