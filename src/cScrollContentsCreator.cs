/*
 * Builds the character scroll list at Start. It sizes the content rect and layout padding so the
 * end items can be centred, then creates one cScrollCharacter per scroll character and registers
 * each new badge with the notification manager. It also marks the saved equipped character. Each
 * frame it scales items up as they near the snap point, and the store manager calls its tick and
 * new-badge refresh methods when selection or ownership changes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class cScrollContentsCreator : MonoBehaviour {
	
	public GameObject m_ScrollItem;
	public cScrollBoxSnap m_ScrollSnap;
	RectTransform m_RectTransform;
	public HorizontalLayoutGroup m_Layout;
	
	List<cScrollCharacter> m_Items = new List<cScrollCharacter>();
	
	public cCharacterChangeController m_CharacterChangeController;
	
	public float m_BaseScale = 0.5f;
	public float m_ExtraScale = 0.3f;
	public float m_DistanceForScale = 80.0f;
	
	void Start () 
	{
		if(cCharacterManager.GetInstance() == null) {
			return;
		}
		
		m_RectTransform = gameObject.GetComponent<RectTransform>();
		
		SetupScrollBox();

		// Each item takes Characters[i]'s type as both slot and outfit runner, so list order
		// follows Characters and SetTick's indexes.
		for(int i = 0; i < cCharacterManager.GetInstance().GetScrollCharactersCount(); ++i)
		{
			GameObject _kid = Instantiate(m_ScrollItem, transform.position, transform.rotation) as GameObject;
			_kid.transform.SetParent(this.transform);
			// this fixes the main screen scrolling, causes problems in the store...
			_kid.transform.localScale = new Vector3(1,1,1);
			
			cScrollCharacter _comp = _kid.GetComponent<cScrollCharacter>();

			if(_comp)
			{
				_comp.m_OutfitRunner = _comp.m_ScrollRunner = 
					cCharacterManager.GetInstance().Characters[i].m_Type;
			
				_comp.m_ScrollBoxSnap = m_ScrollSnap;
				_comp.m_CharacterChangeController = m_CharacterChangeController;

				_comp.Init();

				m_Items.Add(_comp);
				m_Items[i].UpdateNewIcon();

				cNewItemNotificationManager.GetInstance().m_CharactersItemsIcons[(int)_comp.m_ScrollRunner] = m_Items[i].GetNewIcon();
			}
		}

		cCharacterManager.eRunner equippedCharacter = 
			(cCharacterManager.eRunner)cSaveDataComponent_Player.GetInstance().GetSaveData().GetEquippedCharacter();

		// The slot holding the equipped runner switches to that outfit and shows the selection
		// tick.
		m_Items[cCharacterManager.GetInstance().GetScrollIndex(equippedCharacter)].ChangeToOutfitCharacter(equippedCharacter);
		m_Items[cCharacterManager.GetInstance().GetScrollIndex(equippedCharacter)].SetTickVisible(true);

		UpdatedPurchasedTicks();

		if(m_CharacterChangeController) {
			m_CharacterChangeController.FirstScroll();
		}
	}

	public void SetTick(int index)
	{
		for(int i = 0; i < m_Items.Count; ++i)
		{
			m_Items[i].SetTickVisible(i == index);
		}
	}

	public void UpdatedPurchasedTicks()
	{
		for(int i = 0; i < m_Items.Count; ++i)
		{
			m_Items[i].UpdateTickPurchasedVisible();
		}
	}

	public void UpdateNewIcons()
	{
		for(int i = 0; i < m_Items.Count; ++i)
		{
			m_Items[i].UpdateNewIcon();
		}
	}
	
	public bool OutfitButtonClicked(int scrollIndex, int buttonIndex)
	{
		return m_Items[scrollIndex].ChangeOutfitCharacter(buttonIndex);
	}
	
	public void SetupScrollBox()
	{
		int count = cCharacterManager.GetInstance().GetScrollCharactersCount();
		Vector2 newSize = m_RectTransform.sizeDelta;
		
		float itemWidth = m_ScrollItem.gameObject.GetComponent<RectTransform>().rect.width;
		
		RectTransform _scrollBoxTransform = m_ScrollSnap.gameObject.GetComponent<RectTransform>();
		// Padding of half the viewport minus half an item lets the end items reach the centre: a
		// 600-wide box and a 200-wide item give 200 on each side.
		int padding = (int)((_scrollBoxTransform.rect.width / 2) - (itemWidth / 2));
		m_Layout.padding.left = padding;
		m_Layout.padding.right = padding;

		// Five items of width 200 with spacing 10 and padding 200 give 1000 + 40 + 400 = 1440.
		newSize.x = itemWidth * count 
			+ (m_Layout.spacing * (count - 1)) 
				+ ((padding) * 2);

		m_RectTransform.sizeDelta = newSize;
		
		// Called here directly, before ResetToDefault, instead of waiting for Unity to run the
		// snap component's Start.
		m_ScrollSnap.Start();
		m_ScrollSnap.ResetToDefault(count);
	}

	public cScrollCharacter GetCurrentScrollCharacter()
	{
		return m_Items[m_ScrollSnap.GetCurrentScreen()];
	}

	public cScrollCharacter GetScrollCharacter(int index)
	{
		return m_Items[index];
	}

	void Update()
	{
		for(int i = 0; i < m_Items.Count; ++i)
		{
			float distance = m_ScrollSnap.GetItemXDistance(i);
			float scale = m_BaseScale;
			{
				if(distance < m_DistanceForScale)
				{
					// Items nearer than m_DistanceForScale grow linearly toward base plus extra:
					// at distance 40 of 80 the scale is 0.5 + 0.5 * 0.3 = 0.65, and at 0 it is
					// 0.8.
					scale += (1.0f - (distance / m_DistanceForScale)) * m_ExtraScale;
				}
			}
			m_Items[i].SetImageScale(scale);
		}
	}
}
