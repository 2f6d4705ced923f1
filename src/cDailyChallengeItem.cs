/*
 * Store item for a daily-challenge prize. SetupReward reads an amount and a target item ID from
 * the item's virtual-item purchase type. GiveReward grants that amount of the target item, or
 * queues a delayed mystery box when the amount is zero or below. Init refreshes the price and icon
 * before caching the reward, and m_Locked and m_Unlocked toggle whether the prize is revealed.
 */
using UnityEngine;
using UnityEngine.UI;
using ElneRex;

public class cDailyChallengeItem: cStoreItem
{
	public GameObject		m_Locked;
	public GameObject		m_Unlocked;

	// cached values for the reward
	int			m_RewardAmount;
	string 		m_CurrencyType = string.Empty;

	public void Init()
	{
		RefreshCurrencyIcon();
		SetupReward();
	}

	public void RefreshCurrencyIcon()
	{
		Refresh();

		// A cost of zero or less replaces the price with a fixed two-line label.
		if(GetItemCostAsDouble(m_SoomlaItemID) <= 0)
		{
			m_PriceText.text = "Mystery\nBriefcase";
		}

		if(m_CurrencyIcon != null)
		{
			// Every Image under the icon, including inactive ones, is given the same sprite.
			SetupCurrencyIcon(m_SoomlaItemID);

			// put a copy of currency icon on children
			Image[] imagesInChildren = m_CurrencyIcon.gameObject.GetComponentsInChildren<Image>(true);
			foreach(Image i in imagesInChildren)
			{
				i.sprite = m_CurrencyIcon.sprite;
			}
		}
	}

	public void SetPrizeVisible(bool visible)
	{
		m_Locked.SetActive(!visible);
		m_Unlocked.SetActive(visible);
	}

	public void SetupReward()
	{
		// The casts throw if the item is not purchased with a virtual item. The purchase amount
		// and target ID are reused as the reward.
		Soomla.Store.PurchasableVirtualItem purchsableItem = (Soomla.Store.PurchasableVirtualItem)GetVirtualItem(m_SoomlaItemID);

		if(purchsableItem != null)
		{
			// figure out how much the reward is
			m_RewardAmount = ((Soomla.Store.PurchaseWithVirtualItem)purchsableItem.PurchaseType).Amount;
			m_CurrencyType = ((Soomla.Store.PurchaseWithVirtualItem)purchsableItem.PurchaseType).TargetItemId;
		}
		else
		{
			Debug.LogError("Couldn't find virtual item - " + m_SoomlaItemID);
		}
	}

	public void GiveReward()
	{
		// Also reached when SetupReward found no item, since m_RewardAmount then stays 0.
		if(m_RewardAmount <= 0)
		{
			cMysteryBoxManager.GetInstance().AddDelayedMysteryBox();
		}
		else
		{
			cFatStoreManager.GetInstance().GiveItemForFree(m_CurrencyType, m_RewardAmount, "Daily Challenge");
		}
	}

	public void ShowNotification()
	{
		// cache the single item reward for the notification
		cNotificationManager.GetInstance().AddDailyChallengePopup( m_CurrencyType, m_RewardAmount );
	}
}
