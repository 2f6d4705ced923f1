/*
 * Finds the suggested-purchase upgrade popup by name and tells it which upgrade to show; it does
 * nothing if the manager or popup is missing.
 */
using UnityEngine;

public class cSetupSuggestedPopup : MonoBehaviour
{
	public void SetupSuggestedPopup(string item)
	{
		if(cPopupManager.GetInstance() != null)
		{
			cPopupSuggestedPurchase_Upgrade popup = (cPopupSuggestedPurchase_Upgrade)cPopupManager.GetInstance().GetPopup("popup_Suggested_Purchase_Upgrade");
			if(popup != null)
			{
				popup.ShowUpgradeType(item);
			}
		}
	}
}
