using UnityEngine;

/// <summary>
/// Persistent singleton that drives the "new" badges on store tabs and on the anything-new icons.
/// </summary>
public class cNewItemNotificationManager : MonoBehaviour 
{
	public GameObject[] m_AnythingNewIcons;


	public GameObject[] m_TabGadgetIcons;
	public GameObject[] m_TabCharacterIcons;
	public GameObject[] m_TabAreaIcons;
	public GameObject[] m_TabGoodieIcons;
	public GameObject[] m_TabDealIcons;

    public GameObject[] m_CharactersItemsIcons = new GameObject[27];
	public GameObject[] m_GadgetsItemsIcons;
	public GameObject[] m_AreasItemsIcons;
	public GameObject[] m_GoodiesItemsIcons;
	public GameObject[] m_DealsItemsIcons;

	public cSingleUseStoreItemManager m_SingleUseItemsManager;

	#region Singleton Management

	/// <summary>
	/// The instance of the cNewItemNotificationManager object.
	/// </summary>
	private static cNewItemNotificationManager m_Instance = null;
	
	/// <summary>
	/// Called by Unity3D. Used to implement the Singleton pattern which ensures that only one object of type cNewItemNotificationManager
	/// can exist at any one time, and provides a global access point to the cNewItemNotificationManager.
	/// </summary>
	private void Awake()
	{
 		if (m_Instance == null)
 		{
			m_Instance = this;
			
			DontDestroyOnLoad(gameObject);

			// The 27 slots are cleared on the surviving instance, so character icons start empty
			// until they are filled in later.
			for ( int i = 0; i < m_CharactersItemsIcons.Length; ++i) 
			{
				m_CharactersItemsIcons[i] = null;
			}
 		}
 		else
 		{
 			DestroyImmediate(gameObject);
 		}
	}

	void Start()
	{
		cUITab.OnTabPressed += RefreshNewIcons;
	}

	public static cNewItemNotificationManager GetInstance()
	{
		return m_Instance;
	}
	
	#endregion Singleton Management

	public void RefreshNewIcons()
	{
		if(m_SingleUseItemsManager != null)
		{
			m_SingleUseItemsManager.CheckNewBanners();
		}

		WorkoutShopButtonsVisibility();
	}

	/// <summary>
	/// Sets every tab badge to the same value and returns it. The badge shows if any item icon is
	/// active or the store page has never been visited. An empty tab array returns false without
	/// checking anything.
	/// </summary>
	bool CheckAnyItemsVisible(GameObject[] items, GameObject[] tab, cStatsEnum.eIntStats statToCheck)
	{
		if (tab.Length == 0)
			return false;

		bool shouldShowBanner = false;
		bool arrayNonNull = false;
		for ( int index=0; index<items.Length; ++index )
		{
			if (items[index] != null)
			{
				arrayNonNull = true;
				if (items[index].activeSelf)
				{
					shouldShowBanner = true;
				}
			}
		}

		// New players will have null arrays to check for because the UI is not there.... just workout based on counters
		if (shouldShowBanner == false && cSaveDataComponent_Stats.GetInstance().GetIntStat(statToCheck, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME) <= 0)
		{
			shouldShowBanner = true;
		}

		// Unless specified exactly, don't put the arrow up, see B-25601
		if( arrayNonNull == false && statToCheck == cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_CHARACTERSELECT
			&& cSaveDataComponent_Player.GetInstance().GetSaveData().HasSeenAllScrollCharacters() == false )
		{
			shouldShowBanner = true;
		}

		for ( int index=0; index<tab.Length; ++index )
		{
			tab[index].SetActive(shouldShowBanner);
		}

		return shouldShowBanner;
	}

	bool WorkoutTabsVisibility()
	{
		bool notify = false;
		
		if (CheckAnyItemsVisible(m_GadgetsItemsIcons, m_TabGadgetIcons, cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_GADGETS))
			notify = true;

		if (CheckAnyItemsVisible(m_CharactersItemsIcons, m_TabCharacterIcons, cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_CHARACTERSELECT))
			notify = true;

		if (CheckAnyItemsVisible(m_AreasItemsIcons, m_TabAreaIcons, cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_STARTINGAREAS))
			notify = true;

		if (CheckAnyItemsVisible(m_GoodiesItemsIcons, m_TabGoodieIcons, cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_GOODIES))
			notify = true;

		if (CheckAnyItemsVisible(m_DealsItemsIcons, m_TabDealIcons, cStatsEnum.eIntStats.INTSTAT_VISIT_STORE_PAGE_DEALS))
			notify = true;

		return notify;
	}

	void WorkoutShopButtonsVisibility()
	{
		// Every category is evaluated, with no short-circuit, so each tab's badges get updated
		// even after one is found to be true.
		bool extraNotifications = WorkoutTabsVisibility();

		for(int i=0; i<m_AnythingNewIcons.Length; i++)
		{
			m_AnythingNewIcons[i].SetActive(extraNotifications);
		}
	}
}
