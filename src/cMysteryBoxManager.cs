/*
 * Singleton that turns mystery boxes held in the store inventory into rolled prizes and hands them
 * out through a popup. Boxes picked up during a run are counted, then ProcessDelayedMysteryBoxes
 * adds them to the store and starts a delay that Update counts down only outside gameplay.
 * CheckForMysteryBoxesInventory rolls one prize per box not yet queued, weighted by cTweakables
 * and filtered by m_bPrizesAllowed, and each roll opens the popup. PopupFinished gives the prize
 * at the head of m_CurrentList, removes it and takes one box from the store. SetupPrizes fills in
 * prize amounts and item ids from store data.
 */
using UnityEngine;
using System.Collections.Generic;

public class cMysteryBoxManager : MonoBehaviour 
{
	//-------------------------------------------------------------------
	private List<eMysteryPrizes>			m_CurrentList = new List<eMysteryPrizes>();
	/// <summary>
	/// Sum of the weights of allowed prizes, used as the upper bound of each roll.
	/// </summary>
	private float							m_PercentageTotal;
    /// <summary>
    /// One flag per prize. Awake sets them all to true, and ShouldGiveCollectable clears a flag
    /// when its character cannot be given; nothing here sets one back to true.
    /// </summary>
    private bool [] m_bPrizesAllowed = new bool[(int)eMysteryPrizes.PRIZE_COUNT];

    /// <summary>
    /// The three current-prize fields mirror m_CurrentList[0] and are refreshed by
    /// WorkOutCurrentPrize; they keep their old values when the queue is empty.
    /// </summary>
    [HideInInspector]
    public int m_CurrentPrizeAmount;
    [HideInInspector]
    public string							m_CurrentPrizeSoomlaID = string.Empty;
    [HideInInspector]
	public eMysteryPrizes                   m_CurrentMysteryPrize;
    
    //-------------------------------------------------------------------
    private struct sPrizeInfo
    {
        public bool     bIsCurrency;
        public string   Title;
		public string	PrizeSoomlaID;
        public int		iAmount;

        public void Setup(bool IsCurrency, string prizeSoomlaID, string title, int amount)
        {
            bIsCurrency = IsCurrency;
            Title = title;
            PrizeSoomlaID = prizeSoomlaID;
            iAmount = amount;
        }

        public void Reset()
        {
            bIsCurrency = false;
            Title = string.Empty;
			PrizeSoomlaID = string.Empty;
            iAmount = 0;
        }
    }
    /// <summary>
    /// Indexed by eMysteryPrizes. Entries whose store item is not found stay reset, with amount 0
    /// and empty strings.
    /// </summary>
    sPrizeInfo[] m_PrizeInfos = new sPrizeInfo[(int)eMysteryPrizes.PRIZE_COUNT];
	
	//-------------------------------------------------------------------
	private static cMysteryBoxManager m_Instance = null;

    //-------------------------------------------------------------------
    public static System.Action OnMysteryRewardGiven = delegate { };
    public static System.Action OnMysteryRewardDismissed = delegate { };

    //-------------------------------------------------------------------
    public static cMysteryBoxManager GetInstance()
	{
		return m_Instance;
	}

	//-------------------------------------------------------------------
	public enum eMysteryPrizes
	{
		PRIZE_TIER1_GEMS_CURRENCY,
		PRIZE_TIER2_GEMS_CURRENCY,
		PRIZE_TIER3_GEMS_CURRENCY,
		PRIZE_TIER4_GEMS_CURRENCY,
		PRIZE_TIER5_GEMS_CURRENCY,
		PRIZE_TIER6_GEMS_CURRENCY,
		PRIZE_TIER7_GEMS_CURRENCY,
		PRIZE_SMALL_MICROFILMS_CURRENCY,
		PRIZE_MEDIUM_MICROFILMS_CURRENCY,
		PRIZE_LARGE_MICROFILMS_CURRENCY,
        PRIZE_SMALL_BLOCKYDASH_CURRENCY,
        PRIZE_MEDIUM_BLOCKYDASH_CURRENCY,
        PRIZE_LARGE_BLOCKYDASH_CURRENCY,
        PRIZE_SMALL_BLOCKYRILEY_CURRENCY,
        PRIZE_MEDIUM_BLOCKYRILEY_CURRENCY,
        PRIZE_LARGE_BLOCKYRILEY_CURRENCY,
        PRIZE_SMALL_SWIMSUIT_DASH_CURRENCY,
        PRIZE_MEDIUM_SWIMSUIT_DASH_CURRENCY,
        PRIZE_LARGE_SWIMSUIT_DASH_CURRENCY,
        PRIZE_SMALL_SWIMSUIT_GOODTUG_CURRENCY,
        PRIZE_MEDIUM_SWIMSUIT_GOODTUG_CURRENCY,
        PRIZE_LARGE_SWIMSUIT_GOODTUG_CURRENCY,
        PRIZE_5X_MULTIPLIERS,
        PRIZE_AIRDROPS,
        PRIZE_STANDARD_DRONE,

        PRIZE_COUNT,
	};

    //-------------------------------------------------------------------
    void Awake () 
	{
		// The first instance is kept across scene loads, and later ones destroy their own
		// GameObject at once.
		if (m_Instance == null) 
		{
			m_Instance = this;

			// This is our singleton so don't let it get destroyed
			Object.DontDestroyOnLoad(gameObject);
		}
		else
		{
			// Delete this duplicate instance
			Object.DestroyImmediate (this.gameObject);
		}

        // Allow all prizes at first
        for (int i = 0; i < m_bPrizesAllowed.Length; i++)
        {
            m_bPrizesAllowed[i] = true;
        }
	}

    //-------------------------------------------------------------------
    public int GetCurrentBoxCount()
    {
        return m_CurrentList.Count;
    }

    //-------------------------------------------------------------------
    void Start () 
	{
        // The total must exist before any roll. SetupPrizes runs again after each store sync,
        // since prize data comes from the store.
        CalculateTotalPercentage();
        SetupPrizes();

		ElneRex.cFatStoreManager.OnSoomlaSyncFinished += SetupPrizes;
	}

	//-------------------------------------------------------------------
	private float						m_fShowPopupDelay = 0.0f;
	void Update () 
	{
		if (m_fShowPopupDelay > 0.0f) 
		{
			// The countdown is frozen during runner mode, the intro run and the continue state,
			// and resumes when none apply.
			if (cGameManager.GetInstance().IsRunnerMode() ||
				cGameManager.GetInstance().IsIntroRunStarted() ||
				cGameManager.GetInstance().GetContinueState()) 
			{
				return;
			}

			m_fShowPopupDelay -= Time.deltaTime;
			if (m_fShowPopupDelay <= 0.0f) 
			{
				m_fShowPopupDelay = 0.0f;
				CheckForMysteryBoxesInventory ();
			}
		}
	}

    //-------------------------------------------------------------------
    public void CheckForMysteryBoxesInventory()
    {
        // Example: a store balance of 3 with 1 prize already queued rolls 2 more. A balance at or
        // below the queue length rolls nothing, and each successful roll calls ShowPopup again.
        int iCurrentBoxes = ElneRex.cFatStoreManager.GetInstance().GetItemBalance("Mystery_Box") - m_CurrentList.Count;
        // Rolls one prize per box held. Boxes already queued are not rolled again.
        for (int i = 0; i < iCurrentBoxes; i++)
        {
            AddMysteryBox();
        }
	}

	//-------------------------------------------------------------------
	public void SetPrizeChance(eMysteryPrizes prize, float chance)
	{
		// Writes into the shared tweakables array, then recomputes the total so the roll range
		// matches the new weights.
		cTweakables.m_MysteryBoxPrizePercentages[(int)prize] = chance;
		CalculateTotalPercentage ();
	}

    //-------------------------------------------------------------------
    private int                         m_iDelayedBoxes = 0;
    public void AddDelayedMysteryBox()
    {
        m_iDelayedBoxes++;
    }

    //-------------------------------------------------------------------
    public void ProcessDelayedMysteryBoxes(bool purchased, float delay = 0.5f)
    {
        // Grants the collected boxes and records the pickup stat in one step. The counter is reset
        // and the delay armed even when nothing was collected, so held boxes still get checked.
        if (m_iDelayedBoxes > 0)
        {
            ElneRex.cFatStoreManager.GetInstance().GiveItemForFree("Mystery_Box", m_iDelayedBoxes, "Collected mystery box in run.");
            cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_MYSTERYBOXES_PICKED_UP, m_iDelayedBoxes);
        }
        m_iDelayedBoxes = 0;
        m_fShowPopupDelay = delay;
    }

	//-------------------------------------------------------------------
	public void AddMysteryBox()
	{
		// Cumulative weight walk. Example: allowed weights 50, 30 and 20 give a total of 100; a
		// roll of 65 passes 50 and lands under 80, so the second prize is picked. Zero-weight and
		// disallowed prizes are skipped, matching what CalculateTotalPercentage counts.
		float currentPercentage = 0.0f;
		float roll = Random.Range(0.0f, m_PercentageTotal);
		for (int i = 0; i < cTweakables.m_MysteryBoxPrizePercentages.Length; ++i)
		{
			if(cTweakables.m_MysteryBoxPrizePercentages[i] > 0.0f && m_bPrizesAllowed[i])
			{
				currentPercentage += cTweakables.m_MysteryBoxPrizePercentages[i];
				if (roll < currentPercentage)
				{
                    // Is this a character unlock?
                    switch ((eMysteryPrizes)i)
                    {
                        case eMysteryPrizes.PRIZE_SMALL_BLOCKYDASH_CURRENCY:
                        case eMysteryPrizes.PRIZE_MEDIUM_BLOCKYDASH_CURRENCY:
                        case eMysteryPrizes.PRIZE_LARGE_BLOCKYDASH_CURRENCY:
                            if (!ShouldGiveCollectable((eMysteryPrizes)i, cCharacterManager.eRunner.AgentDash_blocky))
                            {
                                // Don't add a new prize to this box
                                return;
                            }
                            break;

                        case eMysteryPrizes.PRIZE_SMALL_BLOCKYRILEY_CURRENCY:
                        case eMysteryPrizes.PRIZE_MEDIUM_BLOCKYRILEY_CURRENCY:
                        case eMysteryPrizes.PRIZE_LARGE_BLOCKYRILEY_CURRENCY:
                            if (!ShouldGiveCollectable((eMysteryPrizes)i, cCharacterManager.eRunner.AgentRiley_blocky))
                            {
                                return;
                            }
                            break;

                        case eMysteryPrizes.PRIZE_SMALL_SWIMSUIT_DASH_CURRENCY:
                        case eMysteryPrizes.PRIZE_MEDIUM_SWIMSUIT_DASH_CURRENCY:
                        case eMysteryPrizes.PRIZE_LARGE_SWIMSUIT_DASH_CURRENCY:
                            if (!ShouldGiveCollectable((eMysteryPrizes)i, cCharacterManager.eRunner.AgentDash_Swimsuit))
                            {
                                return;
                            }
                            break;

                        case eMysteryPrizes.PRIZE_SMALL_SWIMSUIT_GOODTUG_CURRENCY:
                        case eMysteryPrizes.PRIZE_MEDIUM_SWIMSUIT_GOODTUG_CURRENCY:
                        case eMysteryPrizes.PRIZE_LARGE_SWIMSUIT_GOODTUG_CURRENCY:
                            if (!ShouldGiveCollectable((eMysteryPrizes)i, cCharacterManager.eRunner.JoannaGoodtug_swimsuit))
                            {
                                return;
                            }
                            break;
                    }

                    m_CurrentList.Add ((eMysteryPrizes)i);
					ShowPopup();
					return;
				}
			}
		}
	}

	//-------------------------------------------------------------------
	private void CalculateTotalPercentage()
	{
		// Only allowed prizes count toward the total. Zero weights add nothing either way.
		m_PercentageTotal = 0.0f;
		for (int i = 0; i < cTweakables.m_MysteryBoxPrizePercentages.Length; ++i)
		{
            if (m_bPrizesAllowed[i])
            {
                m_PercentageTotal += cTweakables.m_MysteryBoxPrizePercentages[i];
            }
		}
	}

    //-------------------------------------------------------------------
    private bool ShouldGiveCollectable(eMysteryPrizes prize, cCharacterManager.eRunner runner)
    {
        // If we can't get this character or have already got it, ignore it completely
        if (!cCharacterManager.GetInstance().IsValidCharacter(runner) ||
            cCharacterManager.GetInstance().IsCharacterOwned(runner))
        {
            m_bPrizesAllowed[(int)prize] = false;
            CalculateTotalPercentage();
            AddMysteryBox();
            return false;
        }
        return true;
    }

	//-------------------------------------------------------------------
	private void WorkOutCurrentPrize()
	{
		// Copies amount and granted item id for the head of the queue. An empty queue leaves the
		// previous values in place.
		if (m_CurrentList.Count > 0)
		{
			eMysteryPrizes prize = m_CurrentList[0];

            m_CurrentPrizeAmount = m_PrizeInfos[(int)prize].iAmount;
            m_CurrentPrizeSoomlaID = m_PrizeInfos[(int)prize].PrizeSoomlaID;
            m_CurrentMysteryPrize = prize;
		}
	}

    //-------------------------------------------------------------------
    public void SetupPrizes()
    {
        // Rebuilds every entry from the store. Each prize's mystery_prize item is bought with a
        // virtual item, and that price's amount becomes the prize amount. Currency prizes grant
        // the price's own target item; item prizes grant the separate id from
        // GetSoomlaIDsForPrize. The title is the granted item's store name.
        for (int i = 0; i < (int)eMysteryPrizes.PRIZE_COUNT; i++)
        {
            m_PrizeInfos[i].Reset();

            // Default to currency
            bool isCurrency = true;

			// Prize SoomlaID
            string prizeSoomlaID = string.Empty;

            // Item SoomlaID
            string currencySoomlaID = string.Empty;
            
            GetSoomlaIDsForPrize((eMysteryPrizes)i, out prizeSoomlaID, out currencySoomlaID, out isCurrency);

            int amount = 0;
            string name = string.Empty;
            string targetItemName = string.Empty;

			Soomla.Store.PurchasableVirtualItem itemInfo = (Soomla.Store.PurchasableVirtualItem)Soomla.Store.StoreInfo.GetItemByItemId(prizeSoomlaID);

            if (itemInfo != null)
            {
                amount = ((Soomla.Store.PurchaseWithVirtualItem)itemInfo.PurchaseType).Amount;

                if (isCurrency)
                {
                    targetItemName = ((Soomla.Store.PurchaseWithVirtualItem)itemInfo.PurchaseType).TargetItemId;
                }
                else
                {
					targetItemName = currencySoomlaID;
                }

				name = Soomla.Store.StoreInfo.GetItemByItemId(targetItemName).Name;

                m_PrizeInfos[i].Setup(isCurrency, targetItemName, name, amount);
            }
        }
    }

    //-------------------------------------------------------------------
    private void GetSoomlaIDsForPrize(eMysteryPrizes prize, out string soomlaID, out string itemSoomlaID, out bool isCurrency)
    {
        // Defaults mark a prize as currency with no ids; every listed prize sets its store id.
        soomlaID = string.Empty;
        itemSoomlaID = string.Empty;
        isCurrency = true;

        switch(prize)
        {
            case eMysteryPrizes.PRIZE_TIER1_GEMS_CURRENCY:                  soomlaID = "mystery_prize_tier1_gems_currency"; break;
            case eMysteryPrizes.PRIZE_TIER2_GEMS_CURRENCY:                  soomlaID = "mystery_prize_tier2_gems_currency"; break;
            case eMysteryPrizes.PRIZE_TIER3_GEMS_CURRENCY:                  soomlaID = "mystery_prize_tier3_gems_currency"; break;
            case eMysteryPrizes.PRIZE_TIER4_GEMS_CURRENCY:                  soomlaID = "mystery_prize_tier4_gems_currency"; break;
            case eMysteryPrizes.PRIZE_TIER5_GEMS_CURRENCY:                  soomlaID = "mystery_prize_tier5_gems_currency"; break;
            case eMysteryPrizes.PRIZE_TIER6_GEMS_CURRENCY:                  soomlaID = "mystery_prize_tier6_gems_currency"; break;
            case eMysteryPrizes.PRIZE_TIER7_GEMS_CURRENCY:                  soomlaID = "mystery_prize_tier7_gems_currency"; break;
            case eMysteryPrizes.PRIZE_SMALL_MICROFILMS_CURRENCY:            soomlaID = "mystery_prize_small_microfilms_currency"; break;
            case eMysteryPrizes.PRIZE_MEDIUM_MICROFILMS_CURRENCY:           soomlaID = "mystery_prize_medium_microfilms_currency"; break;
            case eMysteryPrizes.PRIZE_LARGE_MICROFILMS_CURRENCY:            soomlaID = "mystery_prize_large_microfilms_currency"; break;
            case eMysteryPrizes.PRIZE_SMALL_BLOCKYDASH_CURRENCY:            soomlaID = "mystery_prize_small_blockydash_currency"; break;
            case eMysteryPrizes.PRIZE_MEDIUM_BLOCKYDASH_CURRENCY:           soomlaID = "mystery_prize_medium_blockydash_currency"; break;
            case eMysteryPrizes.PRIZE_LARGE_BLOCKYDASH_CURRENCY:            soomlaID = "mystery_prize_large_blockydash_currency"; break;
            case eMysteryPrizes.PRIZE_SMALL_BLOCKYRILEY_CURRENCY:           soomlaID = "mystery_prize_small_blockyriley_currency"; break;
            case eMysteryPrizes.PRIZE_MEDIUM_BLOCKYRILEY_CURRENCY:          soomlaID = "mystery_prize_medium_blockyriley_currency"; break;
            case eMysteryPrizes.PRIZE_LARGE_BLOCKYRILEY_CURRENCY:           soomlaID = "mystery_prize_large_blockyriley_currency"; break;
            case eMysteryPrizes.PRIZE_SMALL_SWIMSUIT_DASH_CURRENCY:         soomlaID = "mystery_prize_small_swimsuit_dash_currency"; break;
            case eMysteryPrizes.PRIZE_MEDIUM_SWIMSUIT_DASH_CURRENCY:        soomlaID = "mystery_prize_medium_swimsuit_dash_currency"; break;
            case eMysteryPrizes.PRIZE_LARGE_SWIMSUIT_DASH_CURRENCY:         soomlaID = "mystery_prize_large_swimsuit_dash_currency"; break;
            case eMysteryPrizes.PRIZE_SMALL_SWIMSUIT_GOODTUG_CURRENCY:      soomlaID = "mystery_prize_small_swimsuit_goodtug_currency"; break;
            case eMysteryPrizes.PRIZE_MEDIUM_SWIMSUIT_GOODTUG_CURRENCY:     soomlaID = "mystery_prize_medium_swimsuit_goodtug_currency"; break;
            case eMysteryPrizes.PRIZE_LARGE_SWIMSUIT_GOODTUG_CURRENCY:      soomlaID = "mystery_prize_large_swimsuit_goodtug_currency"; break;
            // These three prizes are not currency, so they name a second item that is actually
            // granted.
            case eMysteryPrizes.PRIZE_5X_MULTIPLIERS: soomlaID = "mystery_prize_5X_multipliers"; itemSoomlaID = "5X_Multiplier"; isCurrency = false; break;
            case eMysteryPrizes.PRIZE_AIRDROPS: soomlaID = "mystery_prize_airdrops"; itemSoomlaID = "Boost_AirDrop"; isCurrency = false; break;
            case eMysteryPrizes.PRIZE_STANDARD_DRONE: soomlaID = "mystery_prize_drones"; itemSoomlaID = "Standard_Drone"; isCurrency = false; break;
        }
    }

	//-------------------------------------------------------------------
	private void GiveCurrentPrize()
	{
        // Uses the current-prize fields, so WorkOutCurrentPrize must have run for the prize being
        // given.
        ElneRex.cFatStoreManager.GetInstance().GiveItemForFree(m_CurrentPrizeSoomlaID, m_CurrentPrizeAmount, "Mystery Box Prize");
	}

	//-------------------------------------------------------------------
	private void ShowPopup()
	{
		WorkOutCurrentPrize ();
		cPopupManager.GetInstance().OpenPopup ("popup_MysteryBriefcase");
	}

	//-------------------------------------------------------------------
	public void PopupFinished()
	{
		// Order: log and give the head prize, count it, dequeue it, then take one box from the
		// store so the balance and queue length both drop by one. Finally notify listeners and
		// refresh the current prize for the next queued box.
		cAnalyticsManager.GetInstance().LogEvent("Mystery Box", new string[]{"Type", m_CurrentMysteryPrize.ToString()});
		GiveCurrentPrize ();
        cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INSTAT_MYSTERYBOXES_OPENED, 1);
        if (m_CurrentList.Count > 0)
		{
			m_CurrentList.RemoveAt(0);
		}

		ElneRex.cFatStoreManager.GetInstance().TakeItem("Mystery_Box", 1, string.Empty);

        // Allow other objects to listen for this event
        OnMysteryRewardGiven();

		WorkOutCurrentPrize ();
	}

    //-------------------------------------------------------------------
    public void PopupHidden()
    {
        // Unlockable characters are checked only once the queue is empty, after the last box.
        if(m_CurrentList.Count <= 0)
        {
            cCharacterManager.GetInstance().CheckUnlockableCharacters();
        }

        // Allow other objects to listen for this event
        OnMysteryRewardDismissed();
    }

	//-------------------------------------------------------------------
	public void GetPrizeDetails(cMysteryBoxManager.eMysteryPrizes prize, out string title, out int amount)
	{
		// The title is made plural unless it already ends in s, so Gem becomes Gems; an empty
		// title becomes s.
		amount = m_PrizeInfos[(int)prize].iAmount;
		title = m_PrizeInfos[(int)prize].Title;

		// add an 's'
		if (!title.EndsWith ("s"))
		{
			title += "s";
		}
	}
}
