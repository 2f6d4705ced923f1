/*
 * Applies a player's older save to the current store and character data. The save arrives as a
 * dictionary through the database controller's legacy-data event. Each non-null payload starts a
 * coroutine that waits six seconds of frame time, then waits for the store manager's sync to
 * finish. After that it can reject payloads whose currency values reach the configured caps.
 * Otherwise it grants currency, unlocks characters from a bit mask through two index-mapping
 * tables, and raises upgrade levels. When both character and upgrade data were present, it records
 * a conversion count in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handles Download previous FB Save and update Save Data if safe
/// 
/// Optionally prevents hackers from Getting excessive microfilms or gems
/// </summary>
public class cDownloadPreviousSaveData : MonoBehaviour
{
    private const string m_DBDataKey = "download_legacy_data";
    /// <summary>
    /// This counts seconds of scaled Time.deltaTime, so the wait stretches when the time scale is
    /// lowered.
    /// </summary>
    private const float m_TimeBeforeProcessing = 6f;

    /// <summary>
    /// When false, the cap checks are skipped and every payload value is applied.
    /// </summary>
    public bool m_HackerDetection = true;
    /// <summary>
    /// This cap is compared with the payload's "gems" value; a value equal to or above it rejects
    /// the payload.
    /// </summary>
    public int m_MaxMicrofilms = 400000;
    /// <summary>
    /// This cap is compared with the payload's "coins" value; a value equal to or above it rejects
    /// the payload.
    /// </summary>
    public int m_MaxGems = 80000000;

    /// <summary>
    /// Every running coroutine reads this one field, so a new payload also restarts the wait of any
    /// coroutine still waiting.
    /// </summary>
    private float m_DelayTimer = 0;

    // Use this for initialization
    private void Start()
    {
        // The handler runs for each legacy-data download raised after Start.
        cFFDatabaseController.OnDatabaseDownloadLegacyData += OnDownloadDataFromDatabase;
    }

    private void OnDownloadDataFromDatabase(Dictionary<string, object> dict)
    {
        // A null payload is ignored: the timer is not reset and no coroutine starts.
        if (dict != null)
        {
            // Start timer before actual execution.
            // The reason for this is to give some Soomla events time to return to callback (Restore Transaction update all owned pageness).
            // Since that takes time, we'd wait here before proceeding
            m_DelayTimer = 0f;
            StartCoroutine(OnDownloadDataFromDatabase_Delay(dict));
        }
    }

    System.Collections.IEnumerator OnDownloadDataFromDatabase_Delay(Dictionary<string, object> dict)
    {
        // At 60 fps deltaTime is about 0.0167, so roughly 360 frames pass before this loop exits.
        while (m_DelayTimer < m_TimeBeforeProcessing)
        {
            m_DelayTimer += Time.deltaTime;
            yield return null;
        }

        // Wait for sync
        while (ElneRex.cFatStoreManager.GetInstance().IsWaitingForSoomlaSync())
        {
            yield return null;
        }

		// This is set when either cap is reached, and it blocks the progress section below as well
		// as the currency grant. The sync wait above polls every frame, so the coroutine goes no
		// further while the sync stays pending.
		bool isHacker = false;
		
		bool completedCharacters = false;
		bool completedGadgets = false;

        bool giveCurrency = true;

        // A payload with a "fixup" key, whatever its value, skips currency but still restores
        // progress.
        if (dict.ContainsKey("fixup"))
        {
            giveCurrency = false;
        }

        // PURCHASE DATA        
        if (giveCurrency && dict.ContainsKey("purchase_data"))
        {
            var purchaseData = dict["purchase_data"] as Dictionary<string, object>;

			if(m_HackerDetection)
			{
				if (purchaseData.ContainsKey("coins"))
	            {					
		            // Convert accepts any boxed numeric type or numeric string; a non-numeric
		            // string throws, which ends the coroutine.
		            int coinValue = System.Convert.ToInt32(purchaseData["coins"]);
		
		            // With the default caps, 80000000 or more coins, or 400000 or more gems, marks
		            // the payload as rejected.
		            if (coinValue >= m_MaxGems)
		            {
			            isHacker = true;            
						// The yield only pauses one frame; the coroutine then continues with the
						// flag set.
						yield return null;
		            }
	            }
	
	            if (purchaseData.ContainsKey("gems"))
	            {					
		            int gemValue = System.Convert.ToInt32(purchaseData["gems"]);
		
		            if (gemValue >= m_MaxMicrofilms)
		            {
			            isHacker = true;
						yield return null;
		            }
	            }
			}

            if (!isHacker)
            {
                // Give coins		
                if (purchaseData.ContainsKey("coins"))
                {
                    int coinValue = System.Convert.ToInt32(purchaseData["coins"]);

                    Debug.Log("Coins: " + coinValue);

                    if (coinValue > 0)
                    {
                        // Zero and negative values are skipped, and positive "coins" go to
                        // currency_gems through the store's if-higher grant.
                        ElneRex.cFatStoreManager.GetInstance().GiveAmountForFreeIfHigherThanCurrent("currency_gems", coinValue, "From Previous FB Data");
                    }
                }

                // Give gems		
                if (purchaseData.ContainsKey("gems"))
                {
                	int gemValue = System.Convert.ToInt32(purchaseData["gems"]);
                
                	Debug.Log("Coins: " + gemValue);
                
                	if(gemValue > 0)
                	{
                		// The payload's "gems" go to currency_microfilms.
                		ElneRex.cFatStoreManager.GetInstance().GiveAmountForFreeIfHigherThanCurrent("currency_microfilms", gemValue, "From Previous FB Data");
                	}
                }
            }
        }

		// A rejected payload also skips all progress restoration.
		if(isHacker == false)
		{
	        // PROGRESS
	        if (dict.ContainsKey("progress"))
	        {
	            var progress = dict["progress"] as Dictionary<string, object>;
	
	            if (progress.ContainsKey("charunlock"))
	            {
	                // charunlock is a bit mask where bit i set means old slot i is unlocked; for
	                // example, 5 (binary 101) sets slots 0 and 2.
	                uint charUnlock = System.Convert.ToUInt32(progress["charunlock"]);
	
	                // Just set number of keys that we are interested in
	                bool[] isCharacterUnlocked = new bool[15];
	
	
	                // Only the low 15 bits are read, and any higher bits are ignored.
	                for (int i = 0; i < 15; ++i)
	                {
	                    try
	                    {
	                        uint shift = (uint)1 << i;
	                        if ((charUnlock & shift) != 0)
	                        {
	                            isCharacterUnlocked[i] = true;	                     
	                        }
	                        else
	                        {
	                            isCharacterUnlocked[i] = false;
	                        }
	                    }
	                    catch
	                    {
	                        isCharacterUnlocked[i] = false;
	                    }
	                }

	                // The array is indexed by old bit position, and the callee maps each new index
	                // to its bit through GetOldSaveFlags.
	                TransformCharactersSaveData(isCharacterUnlocked);
					
					completedCharacters = true;
	            }
	
	            // Gadget upgrade levels
	            if (progress.ContainsKey("upgrades"))
	            {            
	                // A list of exactly four entries is required, ordered cloak, jetpack, magnet,
	                // slowmo. Any other shape applies nothing but still counts as completed below.
	                var upgradeLevels = progress["upgrades"] as List<object>;
	                                                                
	                if (upgradeLevels != null && upgradeLevels.Count == 4)
	                {
	                    int jetpack    = System.Convert.ToInt32(upgradeLevels[1]);
	                    int slowmo     = System.Convert.ToInt32(upgradeLevels[3]);
	                    int cloak      = System.Convert.ToInt32(upgradeLevels[0]);
	                    int magnet     = System.Convert.ToInt32(upgradeLevels[2]);
	
	                    // Each upgrade is applied only when the stored level is below the old
	                    // level, so levels are never lowered.
	                    if(ElneRex.cFatStoreManager.GetInstance().GetVirtualGoodUpgradeLevel("Upgrade_Jetpack") < jetpack)
	                    {
	                        ElneRex.cFatStoreManager.GetInstance().UpgradeVirtualGoodToLevel("Upgrade_Jetpack", jetpack, true, "From Previous FB Data");
	                    }
	
	                    if(ElneRex.cFatStoreManager.GetInstance().GetVirtualGoodUpgradeLevel("Upgrade_Magnet") < magnet)
	                    {
	                        ElneRex.cFatStoreManager.GetInstance().UpgradeVirtualGoodToLevel("Upgrade_Magnet", magnet, true, "From Previous FB Data");
	                    }
	
	                    if(ElneRex.cFatStoreManager.GetInstance().GetVirtualGoodUpgradeLevel("Upgrade_Slowmo") < slowmo)
	                    {
	                        ElneRex.cFatStoreManager.GetInstance().UpgradeVirtualGoodToLevel("Upgrade_Slowmo", slowmo, true, "From Previous FB Data");
	                    }
	
	                    if(ElneRex.cFatStoreManager.GetInstance().GetVirtualGoodUpgradeLevel("Upgrade_Cloak") < cloak)
	                    {
	                        ElneRex.cFatStoreManager.GetInstance().UpgradeVirtualGoodToLevel("Upgrade_Cloak", cloak, true, "From Previous FB Data");
	                    }
	                }
	
					completedGadgets = true;
	            }


				// The key becomes 1 on the first payload that has both sections and is incremented
				// on each later one.
				if(completedCharacters && completedGadgets)
				{
					int currentInt = 1;
					
					if(PlayerPrefs.HasKey("data_hasconverted"))
					{
						currentInt = PlayerPrefs.GetInt("data_hasconverted")+1;
					}
					
					PlayerPrefs.SetInt("data_hasconverted", currentInt);
				}
	        }
		}
		
        yield return null;
    }

    /// <summary>
    /// For each index i, this reads the old bit chosen by GetOldSaveFlags(i). If the bit is set, it
    /// converts i to a runner. Non-main runners first grant their scroll's main character, then the
    /// runner itself. Because the array has 15 entries, only indices 0 to 14 are visited. An
    /// exception skips just that character. Example: i = 1 reads bit 7 and, if set, grants
    /// AgentDash_Tuxedo.
    /// </summary>
    private void TransformCharactersSaveData(bool[] characterUnlocked)
    {
        for (int i = 0; i < characterUnlocked.Length; ++i)
        {
            try
            {
                // Early out
                if (!characterUnlocked[GetOldSaveFlags(i)])
                {
                    continue;
                }

                // Transform to collapsed character index
                var convertedId = convertCharacterIndex(i);

                // If not main
                if (!cCharacterManager.GetInstance().IsAMainCharacter(convertedId))
                {
                    // We need to make sde main is unlocked first
                    var scrollMainId = cCharacterManager.GetInstance().GetScrollCharacterFromIndex(cCharacterManager.GetInstance().GetScrollIndex(convertedId));
                    // The enum is cast to int to index m_CharacterItemIDs, so that array must be
                    // ordered by eRunner value. An empty id grants nothing.
                    var ItemIdMain = cCharacterManager.GetInstance().m_CharacterItemIDs[(int)scrollMainId];

                    // Might be null if we have yet to fully port over all outfits
                    if (!string.IsNullOrEmpty(ItemIdMain))
                    {
                        ElneRex.cFatStoreManager.GetInstance().GiveItemForFreeIfNotOwned(ItemIdMain, "Previous SaveData unlocks an outfit. Ensuring main is unlocked.");
                    }
                }

                var ItemId = cCharacterManager.GetInstance().m_CharacterItemIDs[(int)convertedId];

                // Might be null if we have yet to fully port over all outfits
                if (!string.IsNullOrEmpty(ItemId))
                {
                    ElneRex.cFatStoreManager.GetInstance().GiveItemForFreeIfNotOwned(ItemId, "Giving Previous SaveData Character");
                }
            }
            catch
            {
                // Don't process this character but continue I guess...?
            }
        }
    }

    /// <summary>
    /// Maps an old character index to its bit position in the old save. Unlisted ids fall back to 0.
    /// </summary>
    private int GetOldSaveFlags(int id)
    {
        // This shares its index with convertCharacterIndex; for example, index 12 reads bit 8 and
        // becomes TheQueen.
        switch (id)
        {
            case 0: { return 0; /* Old Agent D */ }
            case 1: { return 7; /* Agent D Tux */ }
            case 2: { return 5; /* Agent D Groovy */ }
            case 3: { return 4; /* Agent D Tactical */ }
            case 12: { return 8; /* Q */ }
            case 13: { return 10; /* Jo Tindas */ }
            case 14: { return 12; /* Jo Gold */ }
            case 10: { return 14; /* Viscount V */ }
            case 11: { return 13; /* Jo Groovy */ }
            case 4: { return 2; /*  Bobajob */ }
            case 5: { return 11; /*  JawBone */ }
            case 6: { return 1; /*  Jo */ }
            case 7: { return 9; /*  Jo Dash */ }
            case 8: { return 3; /*  DrQFinger */ }
            case 9: { return 6; /*  Jo Cat */ }
            case 15: { return 15; /* Jo Bikini */ }
            case 16: { return 16; /* Agent D Golf */ }
        }

        return 0;
    }

    private cCharacterManager.eRunner convertCharacterIndex(int index)
    {
        // This is the default for indices outside 0 to 16, and index 16 also maps to AgentDash.
        cCharacterManager.eRunner enumValue = cCharacterManager.eRunner.AgentDash;

        switch (index)
        {
            case 0: enumValue = cCharacterManager.eRunner.AgentDash; break;
            case 1: enumValue = cCharacterManager.eRunner.AgentDash_Tuxedo; break;
            case 2: enumValue = cCharacterManager.eRunner.AgentDash_Groovy; break;
            case 3: enumValue = cCharacterManager.eRunner.AgentDash_Tacticalturtleneck; break;
            case 4: enumValue = cCharacterManager.eRunner.Bobajob; break;
            case 5: enumValue = cCharacterManager.eRunner.JawBone; break;
            case 6: enumValue = cCharacterManager.eRunner.JoannaGoodtug_flying; break;
            case 7: enumValue = cCharacterManager.eRunner.JoannaGoodtug; break;
            case 8: enumValue = cCharacterManager.eRunner.DrQuantumFinger; break;
            case 9: enumValue = cCharacterManager.eRunner.JoannaGoodtug_catsuit; break;
            case 10: enumValue = cCharacterManager.eRunner.ViscountVoodoo; break;
            case 11: enumValue = cCharacterManager.eRunner.JoannaGoodtug_groovy; break;
            case 12: enumValue = cCharacterManager.eRunner.TheQueen; break;
            case 13: enumValue = cCharacterManager.eRunner.JoannaGoodtug_gold; break;
            case 14: enumValue = cCharacterManager.eRunner.AgentDash_Gold; break;
            case 15: enumValue = cCharacterManager.eRunner.JoannaGoodtug_swimsuit; break;
            case 16: enumValue = cCharacterManager.eRunner.AgentDash; break;
        }

        return enumValue;
    }

}
