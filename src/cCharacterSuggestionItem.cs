/*
 * Store item for a suggested-character popup. Its Soomla ID can be swapped at runtime, and a
 * successful purchase shows the character reward popup, zeroes the runs-since-character-bought
 * stat for all periods and notifies the popup controller if one is set.
 */
using UnityEngine;
using ElneRex;

public class cCharacterSuggestionItem : cStoreItem {

	[HideInInspector] public cPopupSuggestedPurchase_Character 		m_SuggestedCharacterController;

	public void ChangeSoomlaID(string soomlaID)
	{
		m_SoomlaItemID = soomlaID;
		Refresh();
	}
	
	public override void OnPurchaseSuccess () 
	{
		base.OnPurchaseSuccess();

		cUnlockedItemManager.GetInstance().ShowRewardPopup(cUnlockedItemManager.eUnlockRewardType.CHARACTER, m_SoomlaItemID);
		
		cSaveDataComponent_Stats.GetInstance().SetStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_CHARACTER_BOUGHT, 0);
		
		if(m_SuggestedCharacterController != null)
		{
			m_SuggestedCharacterController.SuccessfulPurchase();
		}
    }
}
