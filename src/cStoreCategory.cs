/*
 * Builds and lays out one store category's items in a Unity UI. Items are copies of a template,
 * placed under either a chosen object or this one, and tracked in a list with a running count.
 * Initialise runs once, from Start: it registers the category with the store manager and caches
 * the rect transform, the scroll rect and an optional snap component. Enabling the object or
 * adding an item calls Refresh, which scrolls to the top. PositionStoreItems then lines up the
 * parent's children and resizes the parent to fit them. Only the two scroll-box types get a
 * layout; tile types are left where they are.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using Soomla.Store;
using Soomla;
using ElneRex;

public class cStoreCategory : MonoBehaviour
{
	public enum eStoreType
	{
		SCROLL_BOX_VERTICAL,
		SCROLL_BOX_HORIZONTAL,
		TILE_VERTICAL,
		TILE_HORIZONTAL
	}

	/// <summary>
	/// Guards Initialise so that registration and the cached lookups happen only once.
	/// </summary>
	protected bool 				m_Initialised = false;
	public string 				m_StoreCategory = string.Empty;
	public eStoreType			m_StoreType = eStoreType.SCROLL_BOX_VERTICAL;
	[Tooltip("Leave this blank to add store items to this gameObject")]
	public GameObject			m_AddItemsToObject = null;
	/// <summary>
	/// Filled in by GetItemParent; PositionStoreItems reads the child count from it.
	/// </summary>
	protected Transform			m_AddItemsToObjectTransform = null;
	protected RectTransform		m_RectTransform = null;
	public ScrollRect			m_ScrollRect = null;
	protected cScrollBoxSnap 	m_ScrollBoxSnap = null;
	public GameObject			m_StoreItemTemplate = null;
	public float				m_ItemHeight = 100.0f;
	public float				m_ItemWidth = 100.0f;
	public cUpgradeLevelProgress m_LevelProgressBar = null;
	[Tooltip("Tick this to automatically get the item width based on the scroll box width. This is useful when having a fixed, paging scroll box.")]
	public bool m_GetItemWidthFromScrollRect = false;
	/// <summary>
	/// In vertical layout this is added twice to the height and sets the first item's centre. In
	/// horizontal layout it is added once to the width and does not shift any item.
	/// </summary>
	public float m_FirstItemPos = 0.0f;
	public TextMeshProUGUI m_CategoryTitle = null;
	public string m_PreFixTitle = "<i>";
	public string m_PostFixTitle = "</i>";

	/// <summary>
	/// Counts only items made through MakeStoreItem and sets the parent's size. Positioning walks
	/// every child of the parent, so the two differ if the parent holds other objects.
	/// </summary>
	protected int m_NumItems = 0;
	protected List<cStoreItem> m_StoreItems = new List<cStoreItem>();

	[Tooltip("This can be used to show a 'please wait' popup in the case of in app purchases taking some time etc")]
	public string m_PopupToShowOnStartPurchase = string.Empty;

	public string GetName()
	{
		return m_StoreCategory;
	}

	public bool IsScrollBox()
	{
		return m_StoreType == eStoreType.SCROLL_BOX_HORIZONTAL || m_StoreType == eStoreType.SCROLL_BOX_VERTICAL;
	}

	void Start()
	{
		// Unity calls OnEnable before Start, so the first Refresh runs before Initialise.
		// PositionStoreItems copes with this by looking up the parent and the rect transform
		// itself.
		Initialise();
	}

	protected void Initialise()
	{
		if(m_Initialised)
			return;

		// If either value is missing, the category is logged and not registered, but the lookups
		// below still run.
		if(m_StoreItemTemplate == null || m_StoreCategory.Length == 0)
		{
			Debug.LogError("Store Category or Item Template for " + gameObject.name + " has not been set.");
		}
		else
		{
			cFatStoreManager.GetInstance().RegisterStoreCategory(this, true);
		}
		
		SetRectTransform();
		SetScrollRect();

		if(m_ScrollRect != null)
		{
			m_ScrollBoxSnap = m_ScrollRect.GetComponent<cScrollBoxSnap>();
		}
		
		m_Initialised = true;
	}

	void OnEnable()
	{
		Refresh();
	}

	void OnDisable()
	{

	}

	public void Refresh()
	{
		if(m_ScrollRect != null)
		{
			// A vertical normalized position of 1 is the top of the scroll area.
			m_ScrollRect.verticalNormalizedPosition = 1.0f;
		}

		PositionStoreItems();
	}

	public virtual void RefreshAllItems()
	{
		foreach(var item in m_StoreItems)
		{
			item.Refresh();
		}
	}

	/// <summary>
	/// Also caches the parent's transform, so code that reads m_AddItemsToObjectTransform depends
	/// on this having been called.
	/// </summary>
	public GameObject GetItemParent()
	{
		if(m_AddItemsToObject == null)
		{
			m_AddItemsToObjectTransform = transform;
			return gameObject;
		}

		m_AddItemsToObjectTransform = m_AddItemsToObject.transform;
		return m_AddItemsToObject;
	}

	public void SetRectTransform()
	{
		m_RectTransform = GetItemParent().GetComponent<RectTransform>();
		
		if(m_RectTransform == null)
		{
			Debug.LogError("Can not find Rect Transform on " + GetItemParent().gameObject.name);
		}
	}

	public void SetScrollRect()
	{
		if(IsScrollBox() && m_ScrollRect == null)
		{
			// Searches children only for scroll-box types, and only when no scroll rect was
			// assigned in the inspector.
			m_ScrollRect = GetComponentInChildren<ScrollRect>();
		}
	}

	public void SetCategoryTitle(string title)
	{
		if(m_CategoryTitle != null)
		{
			// For example, the title "Weapons" with the default prefix and postfix gives
			// "<i>Weapons</i>".
			m_CategoryTitle.text = m_PreFixTitle;
			m_CategoryTitle.text += title;
			m_CategoryTitle.text += m_PostFixTitle;
		}
	}

	public virtual void ScrollBoxSnapToScreen(int screen)
	{
		if(m_ScrollBoxSnap != null)
		{
			m_ScrollBoxSnap.MoveToScreen(screen, true);

			// The snap moves for any screen number, but only an index inside the item list
			// refreshes an item. Screen i is treated as item i.
			if(screen >= 0 && screen < m_StoreItems.Count)
			{
				if(m_StoreItems[screen] != null)
				{
					m_StoreItems[screen].Refresh();
				}
			}
		}
	}

	public virtual void MakeStoreItem(VirtualGood vg)
	{
		// Each new item gets the current count as its index, so indices match list positions.
		// SetParent with false keeps the template's local layout values.
		GameObject newObj = Instantiate(m_StoreItemTemplate);
		cStoreItem storeItem = newObj.GetComponent<cStoreItem>();
		
		newObj.transform.SetParent(GetItemParent().transform, false);
		storeItem.CreateStoreItem(this, vg.ItemId, m_NumItems);
		
		m_StoreItems.Add(storeItem);
		
		m_NumItems++;
		
		Refresh();
	}

	/// <summary>
	/// Takes the same steps for a currency pack, but this overload is not virtual.
	/// </summary>
	public void MakeStoreItem(VirtualCurrencyPack cp)
	{
		GameObject newObj = Instantiate(m_StoreItemTemplate);
		cStoreItem storeItem = newObj.GetComponent<cStoreItem>();

		newObj.transform.SetParent(GetItemParent().transform, false);
		storeItem.CreateStoreItem(this, cp.ItemId, m_NumItems);

		m_StoreItems.Add(storeItem);
		
		m_NumItems++;

		Refresh();
	}

	public bool IsStoreItemFullyUpgraded(int index)
	{
		if(index >= 0 && index < m_StoreItems.Count)
		{
			return m_StoreItems[index].IsItemFullyUpgraded();
		}

		return false;
	}

	public bool IsStoreItemBalanceGreaterThanZero(int index)
	{
		if(index >= 0 && index < m_StoreItems.Count)
		{
			// Checks the balance under the item's own stored id; an index out of range gives
			// false.
			return m_StoreItems[index].GetItemBalance(m_StoreItems[index].m_SoomlaItemID) > 0;
		}
		
		return false;
	}

	public void PositionStoreItems()
	{
		if(IsScrollBox())
		{
			if(m_ScrollRect != null && m_GetItemWidthFromScrollRect)
			{
				// The width is read once from the scroll rect's rect. The flag is then cleared so
				// later refreshes keep that width.
				m_ItemWidth = m_ScrollRect.gameObject.GetComponent<RectTransform>().rect.width;
				m_GetItemWidthFromScrollRect = false;
			}

			if(m_AddItemsToObjectTransform == null)
				GetItemParent();

			if(m_RectTransform == null)
				SetRectTransform();

			// The layout covers every child of the parent, not only store items.
			int numChildren = m_AddItemsToObjectTransform.childCount;

			if(m_StoreType == eStoreType.SCROLL_BOX_VERTICAL)
			{
				// Example: 3 items, height 100, first position 20. The parent height is 340, and
				// the children sit at y = -30, -130 and -230.
				float rectHeight = (m_ItemHeight * m_NumItems);
				m_RectTransform.sizeDelta = new Vector2(m_RectTransform.sizeDelta.x, rectHeight + (m_FirstItemPos*2.0f));
				
				float startY = (m_FirstItemPos-(m_ItemHeight/2.0f));
				
				Vector3 pos = new Vector3(0, startY, 0);
				for(int i = 0; i < numChildren; i++)
				{
					Transform childTransform = m_AddItemsToObjectTransform.GetChild(i).transform;
					childTransform.localPosition = pos;
					childTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					pos.y -= m_ItemHeight;
				}
			}
			else if(m_StoreType == eStoreType.SCROLL_BOX_HORIZONTAL)
			{
				float rectWidth = (m_ItemWidth * m_NumItems);
				// Example: 3 items, width 100, first position 20. The parent width is 320, and the
				// children sit at x = 0, 100 and 200.
				m_RectTransform.sizeDelta = new Vector2(rectWidth + (m_FirstItemPos), m_RectTransform.sizeDelta.y);
				
				float startX = 0.0f;
				
				Vector3 pos = new Vector3(startX, 0.0f, 0.0f);
				for(int i = 0; i < numChildren; i++)
				{
					Transform childTransform = m_AddItemsToObjectTransform.GetChild(i).transform;
					childTransform.localPosition = pos;
					childTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					pos.x += m_ItemWidth;
				}

			}

			if(m_ScrollBoxSnap != null)
			{
				// The snap component gets one screen per child.
				m_ScrollBoxSnap.ResetToDefault(numChildren);
			}
		}
	}


}
