/*
 * A mystery box store entry that blocks repeat purchases. Purchase sets a flag, either purchase
 * callback starts a 0.2-second countdown, and Update clears the flag when the countdown ends. A
 * success also triggers the delayed mystery-box processing and hides the new banner.
 */
using UnityEngine;

public class cMysteryBoxStoreItem : cStoreItem
{
    bool m_bPurchasing = false;
    float m_fPurchasingDelay = 0f;

    // Purchase as a resource
    public void Purchase()
    {
        // Purchase is also refused while any popup is open. The flag stays set until a callback
        // starts the countdown.
        if (m_bPurchasing || cPopupManager.GetInstance().AreAnyPopupsActive())
            return;

        m_bPurchasing = true;
        PurchaseItem();
    }

    public override void OnPurchaseSuccess()
    {
        base.OnPurchaseSuccess();

		cMysteryBoxManager.GetInstance().ProcessDelayedMysteryBoxes(true, 0.1f);
        UpdateNewBanner(true);
        m_fPurchasingDelay = 0.2f;
    }


    public override void OnPurchaseFailed()
    {
        base.OnPurchaseFailed();
        m_fPurchasingDelay = 0.2f;
    }


    public override void Refresh()
    {
        base.Refresh();
        UpdateNewBanner(false);
    }

    public void Update()
    {
        if (m_fPurchasingDelay > 0f)
        {
            m_fPurchasingDelay -= Time.deltaTime;
            if (m_fPurchasingDelay <= 0f)
            {
                m_fPurchasingDelay = 0f;
                m_bPurchasing = false;
            }
        }
    }

    public void UpdateNewBanner(bool force)
    {
        if (m_NewBanner != null)
        {
            // The banner is hidden when forced or once the all-time opened count is above zero,
            // and nothing here reactivates it.
            if (force 
                || (cSaveDataComponent_Stats.GetInstance() && cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INSTAT_MYSTERYBOXES_OPENED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME) > 0))
            {
                m_NewBanner.SetActive(false);
            }
        }
    }

    public GameObject m_NewBanner;
}
