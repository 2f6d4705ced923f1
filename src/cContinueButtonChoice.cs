/*
 * Picks which continue prompt to show when the object is enabled: a single-button layout, or a
 * two-button layout that adds a rewarded video. Purchase queries and requests then go to the
 * cStoreItemContinue under whichever holder is active, which is looked up lazily and cached per
 * holder. The video button shows the ad, continues the run, marks the video continue as used and
 * logs an analytics event.
 */
using UnityEngine;

public class cContinueButtonChoice : MonoBehaviour
{
    public GameObject m_OneButtonHolder;
    public GameObject m_TwoButtonHolder;

    private cStoreItemContinue m_OneButtonContinueItem = null;
    private cStoreItemContinue m_TwoButtonContinueItem = null;

	void OnEnable()
    {
        // Nothing is switched if either holder is unassigned, so both keep their current state.
        if(m_OneButtonHolder == null || m_TwoButtonHolder == null)
        {
            return;
        }

        bool cameraReady = true;

        if(cameraReady)
        {
            // Shows one button when a free first continue applies (the perk grants it and no
            // continues have been used) or when a Continue_Running item is owned. Shows two
            // buttons only when a rewarded video can be shown and the video continue is unused.
            // Otherwise it shows one button.
            if((cCharacterPerkManager.GetInstance().ShouldGiveFirstFreeContinue() && cGameManager.GetInstance().GetContinuesUsed() <= 0) || ElneRex.cFatStoreManager.GetInstance().GetItemBalance("Continue_Running") > 0)
            {
                m_OneButtonHolder.SetActive(true);
                m_TwoButtonHolder.SetActive(false);
            }
            else if(AdFrameworkManager.GetInstance().CanShowRewardedVideo("Continue") && !cGameManager.GetInstance().m_bVideoContinueUsed)
            {
                m_OneButtonHolder.SetActive(false);
                m_TwoButtonHolder.SetActive(true);
            }
            else
            {
                m_OneButtonHolder.SetActive(true);
                m_TwoButtonHolder.SetActive(false);
            }
        }
        else
        {
            m_OneButtonHolder.SetActive(true);
            m_TwoButtonHolder.SetActive(false);
        }
	}

    public void VideoButtonPressed()
    {
        cGameManager.GetInstance().ShowContinueVideoAd();

        cEasyMenu.GetInstance().ButtonContinuePressed();

		// Stops later OnEnable calls from choosing the two-button layout.
		cGameManager.GetInstance().m_bVideoContinueUsed = true;

		// Alternating key and value strings: Type=Watched, Watched=continues used so far,
		// Distance=distance category.
		string[] keyValuePairs = 
		{ 
			"Type", "Watched",
			"Watched", cGameManager.GetInstance().GetContinuesUsed().ToString(),
			"Distance", cSaveDataComponent_Stats.GetInstance().GetDistanceRunCategory()
		};
		cAnalyticsManager.GetInstance().LogEvent("Continue", keyValuePairs);

		cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);
    }

    /// <summary>
    /// Answers for the item under the active holder, and returns false when neither holder is
    /// active or no item was found.
    /// </summary>
    public bool HasAttemptedToBuy()
    {
        SetupContinueItems();

        if(m_OneButtonHolder.activeSelf)
        {
            if (m_OneButtonContinueItem != null)
            {
                return m_OneButtonContinueItem.HasAttemptedToBuy();
            }
        }
        else if(m_TwoButtonHolder.activeSelf)
        {
            if(m_TwoButtonContinueItem != null)
            {
                return m_TwoButtonContinueItem.HasAttemptedToBuy();
            }
        }

        return false;
    }

    /// <summary>
    /// Buys through the active holder's item if the player can afford it; otherwise clears that
    /// item's attempted-to-buy flag.
    /// </summary>
    public void RequestPurchase()
    {
        SetupContinueItems();

        if(m_OneButtonHolder.activeSelf)
        {
            if (m_OneButtonContinueItem != null)
            {
                if(m_OneButtonContinueItem.CanAfford())
                {
                    m_OneButtonContinueItem.PurchaseItem();
                }
                else
                {
                    m_OneButtonContinueItem.SetAttemptedToBuy(false);
                }
            }
        }
        else if(m_TwoButtonHolder.activeSelf)
        {
            if(m_TwoButtonContinueItem != null)
            {
                if(m_TwoButtonContinueItem.CanAfford())
                {
                    m_TwoButtonContinueItem.PurchaseItem();
                }
                else
                {
                    m_TwoButtonContinueItem.SetAttemptedToBuy(false);
                }
            }
        }
    }

    /// <summary>
    /// Searches only under the active holder, because GetComponentInChildren skips inactive objects
    /// by default. A failed lookup stays null and is retried on the next call.
    /// </summary>
    private void SetupContinueItems()
    {
        if(m_OneButtonHolder.activeSelf)
        {
            if(m_OneButtonContinueItem == null)
            {
                m_OneButtonContinueItem = m_OneButtonHolder.GetComponentInChildren<cStoreItemContinue>();
            }
        }
        else if(m_TwoButtonHolder.activeSelf)
        {
            if (m_TwoButtonContinueItem == null)
            {
                m_TwoButtonContinueItem = m_TwoButtonHolder.GetComponentInChildren<cStoreItemContinue>();
            }
        }
    }
}
