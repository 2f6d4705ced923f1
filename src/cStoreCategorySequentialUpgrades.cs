/*
 * Shows upgrade items one at a time in a paged scroll box, with previous and next buttons and an
 * optional level progress bar. Items are hidden as soon as they are made. The first Update after
 * creation, or after a disable, sets up the progress bar and snaps to the first item that is not
 * fully upgraded; that shows the item and updates the buttons. Disabling hides every item and
 * rearms that refresh. The price and free-upgrade helpers treat an item's list position as its
 * upgrade step.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Soomla.Store;
using Soomla;
using ElneRex;

public class cStoreCategorySequentialUpgrades : cStoreCategory
{
	int 				m_CurrentlyShowingIndex = 0;
	public string 		m_FullyUpgradedText = "Fully Upgraded";
	Mask 				m_Mask = null;
	public GameObject	m_PrevButton = null;
	public GameObject	m_NextButton = null;

	/// <summary>
	/// Starts true so that the first Update after creation, and after each disable, rebuilds the
	/// progress bar and picks a screen.
	/// </summary>
	bool 				m_RefreshProgressBar = true;

	void Update()
	{
		if(m_LevelProgressBar != null && m_RefreshProgressBar)
		{
			m_LevelProgressBar.SetupSlider(this);
			m_LevelProgressBar.PositionItems();
			m_LevelProgressBar.Refresh();

			// Counts the fully upgraded items at the front of the list. With items 0 and 1 done
			// and item 2 not, screen 2 is shown; if all are done, the screen equals the count.
			int screenToShow = 0;
			for(int i = 0; i < m_StoreItems.Count; i++)
			{
				if(IsStoreItemFullyUpgraded(i))
				{
					screenToShow++;
				}
				else
				{
					break;
				}
			}

			ScrollBoxSnapToScreen(screenToShow);

			m_RefreshProgressBar = false;
		}
	}

	void OnDisable()
	{
		m_RefreshProgressBar = true;

		foreach(var item in m_StoreItems)
		{
			item.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike the base method, this does not refresh the item. It records the index and passes the
	/// screen to the progress bar, and does all of this only when a snap component exists.
	/// </summary>
	public override void ScrollBoxSnapToScreen(int screen)
	{
		if(m_ScrollBoxSnap != null)
		{
			m_ScrollBoxSnap.MoveToScreen(screen, true);

			SetCurrentlyShowingIndex(screen);

			if(m_LevelProgressBar != null)
			{
				m_LevelProgressBar.ButtonPressed(screen);
			}
		}
	}	

	public void NextButtonPressed()
	{
		ScrollBoxSnapToScreen(m_CurrentlyShowingIndex+1);
	}

	public void PrevButtonPressed()
	{
		ScrollBoxSnapToScreen(m_CurrentlyShowingIndex-1);
	}


	public void SetCurrentlyShowingIndex(int index)
	{
		m_CurrentlyShowingIndex = index;
		UpdateItemVisiblity();
	}

	void UpdateItemVisiblity()
	{
		if(m_StoreItems.Count > 0)
		{
			// An index greater than the count resets to 0. An index equal to the count is kept but
			// shows no item.
			if(m_StoreItems.Count < m_CurrentlyShowingIndex)
			{
				m_CurrentlyShowingIndex = 0;
			}
			
			if(m_StoreItems.Count > m_CurrentlyShowingIndex)
			{
				// Items shown earlier stay active here; only OnDisable hides them.
				m_StoreItems[m_CurrentlyShowingIndex].gameObject.SetActive(true);
			}

			if(m_Mask == null)
			{
				m_Mask = GetComponent<Mask>();
			}
			if(m_Mask != null)
			{
				// Turning the mask off and on again makes Unity reapply its clipping to the newly
				// shown item.
				m_Mask.enabled = false;
				m_Mask.enabled = true;
			}

			if(m_PrevButton != null && m_NextButton != null)
			{
				// A list with one item takes this branch, so Next stays shown.
				if(m_CurrentlyShowingIndex == 0)
				{
					m_PrevButton.SetActive(false);
					m_NextButton.SetActive(true);
				}
				else if(m_CurrentlyShowingIndex == m_StoreItems.Count - 1)
				{
					m_NextButton.SetActive(false);
					m_PrevButton.SetActive(true);
				}
				else
				{
					if(!m_NextButton.activeSelf)
					{
						m_NextButton.SetActive(true);
					}
					
					if(!m_PrevButton.activeSelf)
					{
						m_PrevButton.SetActive(true);
					}
				}
			}
		}
		
	}


	public override void MakeStoreItem( VirtualGood vg)
	{
		GameObject newObj = Instantiate(m_StoreItemTemplate);
		cStoreItem storeItem = newObj.GetComponent<cStoreItem>();

		newObj.transform.SetParent(GetItemParent().transform, false);

		storeItem.CreateStoreItem(this, vg.ItemId, m_NumItems);

		m_StoreItems.Add(storeItem);

		// A progress-bar level is added only when the good has an upgrade.
		if(m_LevelProgressBar != null)
		{
			UpgradeVG uvg = StoreInfo.GetFirstUpgradeForVirtualGood(vg.ItemId);
			if(uvg != null)
			{
				m_LevelProgressBar.AddLevelItem(vg);
			}
		}

		m_NumItems++;
		
		Refresh();
		PositionStoreItems();
		// The new item stays hidden until UpdateItemVisiblity picks its index.
		storeItem.gameObject.SetActive(false);
	}

	public override void RefreshAllItems()
	{
		foreach(var item in m_StoreItems)
		{
			item.Refresh();
		}
	}

	public virtual void RefreshProgressBar()
	{
		if(m_LevelProgressBar != null)
		{
			m_LevelProgressBar.Refresh();
		}
	}

	public int GetNumStoreItems()
	{
		return m_StoreItems.Count;
	}

	public string GetStoreItemId(int index)
	{
		if(index >= 0 && index < m_StoreItems.Count)
		{
			return m_StoreItems[index].m_SoomlaItemID;
		}

		return string.Empty;
	}

	/// <summary>
	/// Adds up, from index down to 1, the cost of each item whose previous item is not fully
	/// upgraded. Example: at index 2, with item 0 done and item 1 not, only item 2's cost counts.
	/// The cast drops any fraction.
	/// </summary>
	public int CalculateAlternatePrice(int index)
	{
		if(index == 0)
		{
			return 0;
		}

		int price = 0;
		for(int i = index; i >= 1; i--)
		{
			if(m_StoreItems.Count > i)
			{
				if(!IsStoreItemFullyUpgraded(i-1))
				{
					price += (int)m_StoreItems[i].GetItemCostAsDouble(m_StoreItems[i].m_SoomlaItemID);
				}
			}
		}

		return price;
	}

	public void FullyUpgradeAllPreviousItems(int index)
	{
		// Upgrades only items whose runtime type is exactly cStoreItemUpgrade, so subclasses are
		// skipped.
		for(int i = 0; i < index; i++)
		{
			if(!IsStoreItemFullyUpgraded(i) && m_StoreItems[i].GetType() == typeof(cStoreItemUpgrade))
			{
				((cStoreItemUpgrade)m_StoreItems[i]).FullyUpgradeForFree();
			}
		}
	}

	public string GetFullyUpgradedText()
	{
		return m_FullyUpgradedText;
	}
}
