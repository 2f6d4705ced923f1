/*
 * Popup for the value pack prompt. Its purchase and ignore handlers log a matching analytics
 * event, except when opened from the deals page, and then close the popup.
 */
using UnityEngine;
using Soomla.Store;

public class cPopupsValuePackPrompt : cPopupBase
{
	public override bool SetupPopup()
	{
		UpdateContents();
		return true;
	}

	protected override void UpdateContents()
	{
	}

	public void SuccessfulPurchase()
	{
		if(ShouldReportAnalytics() )
		{
			cAnalyticsManager.GetInstance().LogEvent("Custom Suggested Purchase Popup",
				"Type", "Value Pack Prompt",
				"Purchased", "Value Pack Prompt",
				"Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());
		}

		ClosePopup(  false );
	}

	public void IgnorePurchase()
	{
		if(ShouldReportAnalytics() )
		{
			cAnalyticsManager.GetInstance().LogEvent("Custom Suggested Purchase Popup",
				"Type", "Value Pack Prompt",
				"Ignored", "Value Pack Prompt",
				"Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());
		}

		// Only the ignore path plays the back sound before closing.
		cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK);

		ClosePopup( false );
	}

	bool ShouldReportAnalytics()
	{
		// Only the topmost overlay page group is checked. With no overlay open, the event is
		// always reported.
		if(cUIManager.GetInstance().GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY) != null)
		{
			string currentPage = cUIManager.GetInstance().GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY).GetCurrentPage();
			if(currentPage == "deals")
			{
				//we don't want to analytically report if this popup was called from the deals page
				return false;
			}
		}

		return true;
	}
}
