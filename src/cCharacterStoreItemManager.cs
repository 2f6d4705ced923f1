/*
 * Runs the character store page. It creates one cCharacterStoreItem component for each of 27 fixed
 * slots and wires the selected item to the page's shared price, name, description and icon
 * widgets. It then decides which of the purchase, equip, equipped, locked and collect buttons is
 * shown. WorkOutStartingCharacter must run first to create the items, because SetCurrentItem,
 * OnEnable and the purchase flow all index into that array. The scroll list in m_ScrollCharacters
 * is kept in step by refreshing its ticks and new badges whenever the selection or ownership
 * changes.
 */
using UnityEngine;
using Soomla.Store;
using TMPro;
using UnityEngine.UI;
using ElneRex;

public class cCharacterStoreItemManager : MonoBehaviour {

	public TextMeshProUGUI m_ThePriceText;
	public TextMeshProUGUI m_LockedPriceText;
	public TextMeshProUGUI m_TheNameText;
	public TextMeshProUGUI m_DescriptionText;
	public TextMeshProUGUI m_LockedText;
	public TextMeshProUGUI m_CollectText;

	public Image m_TheCurrencyIcon;
	public Image m_LockedCurrencyIcon;
	public Image m_CollectCurrencyIcon;
	public Image m_CollectCurrencySecondIcon;

	public GameObject m_PurchaseButton;
	public GameObject m_EquipButton;
	public GameObject m_EquippedButton;
	public GameObject m_LockedButton;
	public GameObject m_CollectButton;
	
	public GameObject			m_EvilLogo;
	public GameObject			m_GoodLogo;
	
	public cScrollContentsCreator				m_ScrollCharacters;

	/// <summary>
	/// The same number is cast to cCharacterManager.eRunner throughout, so slot i stands for runner
	/// i.
	/// </summary>
	private int			m_CurrentItemIndex;
	private cCharacterStoreItem[]		m_CharStoreItems = new cCharacterStoreItem[27];

	void OnEnable () 
	{
		// Slot 0 is filled only once WorkOutStartingCharacter has run, so enabling the page before
		// that skips a refresh that would index empty slots.
		if(m_CharStoreItems[0] != null)
		{
			SetCurrentItem(m_CurrentItemIndex);
		}
	}

	public void WorkOutStartingCharacter() 
	{
		// create character store items
		for(int i = 0; i < 27; ++i) 
		{
			// The null check lets this method run more than once without adding duplicate
			// components.
			if(m_CharStoreItems[i] == null)
			{
				m_CharStoreItems[i] = gameObject.AddComponent<cCharacterStoreItem>();
				m_CharStoreItems[i].Init(cCharacterManager.GetInstance().m_CharacterItemIDs[i], this);
			}
		}
		
		int equippedCharacter = cSaveDataComponent_Player.GetInstance().GetSaveData().GetEquippedCharacter();
		// The saved index is used only if it is in range and that character is owned. Otherwise
		// the first item reporting IsEquipped is chosen, and failing that slot 0 is shown and
		// AgentDash equipped.
		if(equippedCharacter >= 0 
		   && equippedCharacter < 27
		   && cCharacterManager.GetInstance().IsCharacterOwned((cCharacterManager.eRunner)equippedCharacter))
		{
			SetCurrentItem(equippedCharacter);
			cCharacterManager.GetInstance().EquipCharacter((cCharacterManager.eRunner)equippedCharacter);
		}
		else
		{
			// find first char equiped
			for(int i = 0; i < 27; ++i) 
			{
				if(m_CharStoreItems[i].IsEquipped())
				{
					SetCurrentItem(i);
					cCharacterManager.GetInstance().EquipCharacter((cCharacterManager.eRunner)i);
					return;
				}
			}
		
			// jump to the first item
			SetCurrentItem(0);
			cCharacterManager.GetInstance().EquipCharacter(cCharacterManager.eRunner.AgentDash);
		}
	}

	public void SetCurrentItem(int index)
	{
		// An out-of-range index skips all setup but still reaches UpdateLogo with the unchanged
		// current index.
		if(index >= 0 && index < 27)
		{
			if(m_CurrentItemIndex >= 0)
			{
				// fix the potential null crashes
				for(int i = 0; i < 27; ++i) 
				{
					// Every item gets a text holder where one is missing, so the m_TextMeshPro
					// assignments below always have an object to write into.
					if(m_CharStoreItems[i].m_PriceText == null)
					{
						m_CharStoreItems[i].m_PriceText = new cTemporaryTextHolder();
					}
					
					if(m_CharStoreItems[i].m_LockedPriceText == null)
					{
						m_CharStoreItems[i].m_LockedPriceText = new cTemporaryTextHolder();
					}
					
					if(m_CharStoreItems[i].m_DescriptionText == null)
					{
						m_CharStoreItems[i].m_DescriptionText = new cTemporaryTextHolder();
					}
					
					if(m_CharStoreItems[i].m_NameText == null)
					{
						m_CharStoreItems[i].m_NameText = new cTemporaryTextHolder();
					}
				}
				
				// clear the last item
				m_CharStoreItems[m_CurrentItemIndex].ResetCurrencyIconAndPrice();
			}
			
			// The reset above must use the old index, so it has to run before this assignment.
			m_CurrentItemIndex = index;
			
			// setup the current item
			m_CharStoreItems[m_CurrentItemIndex].m_CurrencyIcon = m_TheCurrencyIcon;
			m_CharStoreItems[m_CurrentItemIndex].m_PriceText.m_TextMeshPro = m_ThePriceText;
			m_CharStoreItems[m_CurrentItemIndex].m_LockedPriceText.m_TextMeshPro = m_LockedPriceText;
			m_CharStoreItems[m_CurrentItemIndex].m_NameText.m_TextMeshPro = m_TheNameText;
			m_CharStoreItems[m_CurrentItemIndex].m_DescriptionText.m_TextMeshPro = m_DescriptionText;
			
			RefreshPurchaseButton(false);

			// These copies read m_CurrencyIcon after RefreshPurchaseButton, which ends with the
			// item's RefreshCurrencyIcon call, so the locked and collect buttons pick up the icon
			// after that refresh.
			m_LockedCurrencyIcon.sprite = m_CharStoreItems[m_CurrentItemIndex].m_CurrencyIcon.sprite;
			
			m_CollectCurrencyIcon.sprite = m_CharStoreItems[m_CurrentItemIndex].m_CurrencyIcon.sprite;
			m_CollectCurrencySecondIcon.sprite = m_CharStoreItems[m_CurrentItemIndex].m_CurrencyIcon.sprite;
			
			m_ScrollCharacters.UpdatedPurchasedTicks();

			// Marking the character seen must come before UpdateNewIcons, whose per-item check
			// then hides this character's new badge.
			cSaveDataComponent_Player.GetInstance().GetSaveData().SetCharacterSeen((cCharacterManager.eRunner)m_CurrentItemIndex);
			m_ScrollCharacters.UpdateNewIcons();
			cNewItemNotificationManager.GetInstance().RefreshNewIcons();
			m_CharStoreItems[m_CurrentItemIndex].Refresh();
			
			if(m_CharStoreItems[m_CurrentItemIndex].IsCollectable())
			{
				// Collect progress reads as balance over cost: a balance of 3 and a cost string of
				// "10" gives "3 / 10". An empty cost leaves the text as it was.
				var cost = m_CharStoreItems[m_CurrentItemIndex].GetItemCost(m_CharStoreItems[m_CurrentItemIndex].m_SoomlaItemID);
				var amount = cFatStoreManager.GetInstance().GetItemBalance(m_CharStoreItems[m_CurrentItemIndex].GetCurrencyID());
				if(m_CollectText != null && !string.IsNullOrEmpty(cost))
				{
					m_CollectText.text = amount.ToString() + " / " + cost;
					m_CollectText.ForceMeshUpdate();
				}
			}
		}
	
		UpdateLogo((cCharacterManager.eRunner)m_CurrentItemIndex);
	}

	public int GetCurrentItemIndex()
	{
		return m_CurrentItemIndex;
	}
	
	/// <summary>
	/// Equips the shown character and moves the selection tick to the position that GetScrollIndex
	/// returns for it, then refreshes the owned ticks and the buttons.
	/// </summary>
	public void EquipCurrentItem(bool playSound = true)
	{
		cCharacterManager.GetInstance().EquipCharacter((cCharacterManager.eRunner)m_CurrentItemIndex);
		
		m_ScrollCharacters.SetTick(cCharacterManager.GetInstance().GetScrollIndex((cCharacterManager.eRunner)m_CurrentItemIndex));
		m_ScrollCharacters.UpdatedPurchasedTicks();
		RefreshPurchaseButton(false);
		
		if(playSound)
		{
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_EQUIP);
		}
	}

	/// <summary>
	/// Leaves exactly one button visible. justPurchased forces Equipped, and an owned character
	/// shows Equipped or Equip. An unowned one shows Collect if collectable, or Purchase if it is a
	/// main character or its main character is owned. Otherwise it shows Locked with an "Unlock
	/// &lt;name&gt; First!" label.
	/// </summary>
	public void RefreshPurchaseButton(bool justPurchased)
	{
		// set the activity of the button
		cCharacterManager.eRunner mainCharacter = cCharacterManager.GetInstance().GetMainCharacter((cCharacterManager.eRunner)m_CurrentItemIndex);
		
		if(justPurchased)
		{
			m_PurchaseButton.SetActive(false);
			m_EquippedButton.SetActive(true);
			m_EquipButton.SetActive(false);
			m_LockedButton.SetActive (false);
			m_CollectButton.SetActive (false);
		}
		else if(cCharacterManager.GetInstance().IsCharacterOwned((cCharacterManager.eRunner)m_CurrentItemIndex))
		{
			m_PurchaseButton.SetActive(false);
			m_LockedButton.SetActive(false);
			m_CollectButton.SetActive(false);
			
			if(cCharacterManager.GetInstance().IsCharacterEquipped((cCharacterManager.eRunner)m_CurrentItemIndex))
			{
				m_EquippedButton.SetActive(true);
				m_EquipButton.SetActive(false);
			}
			else
			{
				m_EquippedButton.SetActive(false);
				m_EquipButton.SetActive(true);
			}
		}
		else
		{
			m_EquipButton.SetActive(false);
			m_EquippedButton.SetActive(false);
			
			if(m_CharStoreItems[m_CurrentItemIndex].IsCollectable())
			{
				m_CollectButton.SetActive(true);
				m_PurchaseButton.SetActive(false);
				m_LockedButton.SetActive(false);
			}
			else if(cCharacterManager.GetInstance().IsAMainCharacter((cCharacterManager.eRunner)m_CurrentItemIndex))
			{
				m_PurchaseButton.SetActive(true);
				m_LockedButton.SetActive(false);
				m_CollectButton.SetActive(false);
			}
			else
			{
				m_CollectButton.SetActive(false);
				if(cCharacterManager.GetInstance().IsCharacterOwned(mainCharacter))
				{
					m_PurchaseButton.SetActive(true);
					m_LockedButton.SetActive(false);
				}
				else
				{
					m_PurchaseButton.SetActive(false);
					m_LockedButton.SetActive(true);
					
					if(m_LockedText)
					{
						string lockedText = "Unlock ";
						lockedText += cCharacterManager.GetInstance().GetCharacterDisplayName(mainCharacter);
						lockedText += " First!";
						m_LockedText.SetText(lockedText, 0);
					}
				}
			}
		}
		
		// update the shop items icon as it keeps preserving the coins
		m_CharStoreItems[m_CurrentItemIndex].RefreshCurrencyIcon();
	}

	public void PurchaseItem()
	{
		m_CharStoreItems[m_CurrentItemIndex].PurchaseItem();
	}

	public void PurchaseSuccess()
	{
		// Equip runs first, then the justPurchased refresh sets the buttons to Equipped whatever
		// the ownership check would give.
		EquipCurrentItem();
		RefreshPurchaseButton(true);
		
		// check achievement for buying all
		if(cCharacterManager.GetInstance().AreAllMainCharactersOwned())
		{
			cAchievementManager.GetInstance().SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_ALL_STAR_CAST, 1, true);
		}
	}
	
	/// <summary>
	/// Shows one of the two logos based on the runner's alignment; either logo may be unassigned.
	/// </summary>
	public void UpdateLogo(cCharacterManager.eRunner runner)
	{
		// update logo with item
		bool isEvil = cCharacterManager.GetInstance().IsEvil(runner);
		
		if(m_EvilLogo != null)
		{
			m_EvilLogo.SetActive(isEvil);
		}

		if(m_GoodLogo != null)
		{
			m_GoodLogo.SetActive(!isEvil);
		}
	}
}
