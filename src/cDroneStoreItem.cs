/*
 * Store entry for drones. It fills a [SECONDS] placeholder in the description with the current
 * drone's duration and counts each purchase in the all-time stats. It also hides the new banner
 * once any drone has been bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class cDroneStoreItem : cStoreItem
{
	public GameObject m_NewBanner = null;

	protected override void SetDescriptionText(string description)
	{
		if(m_DescriptionText != null && m_DescriptionText.m_TextMeshPro != null)
		{
			if(description.Contains("[SECONDS]") == true)
			{
				if(cGameManager.GetInstance().GetCharacterController().ForceGetDrone() != null)
				{
					float duration = cGameManager.GetInstance().GetCharacterController().ForceGetDrone().GetDuration();
					// The duration is cast to int, so 7.9 seconds shows as 7. If no drone is
					// returned, the placeholder stays in the text.
					description = description.Replace("[SECONDS]", ((int)duration).ToString());
				}
			}

			m_DescriptionText.text = description;
		}
	}

	public override void OnPurchaseSuccess()
	{
		base.OnPurchaseSuccess();
		UpdateNewBanner(true);

		cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_DRONES_PURCHASED, 1);
	}

	public override void Refresh()
	{
		base.Refresh();
		UpdateNewBanner(false);
	}

	public void UpdateNewBanner(bool force)
	{
		if(m_NewBanner != null)
		{
			// After a purchase the hide is forced. On a refresh, the banner hides only when the
			// all-time drones-purchased stat is above zero. Nothing here ever shows it again.
			if(force == true || (cSaveDataComponent_Stats.GetInstance() && cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_DRONES_PURCHASED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME) > 0))
			{
				m_NewBanner.SetActive(false);
			}
		}
	}
}
