/*
 * Store entry that runs an inspector-set event after a purchase. After a purchase or a restore, it
 * refreshes itself about 0.1 seconds later from Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class cStoreSpecialItem : cStoreItem 
{
	public UnityEngine.Events.UnityEvent m_Action_OnSuccess;
	
	public float m_RefreshDelay = 0.0f;

	public override void OnPurchaseSuccess()
	{
		base.OnPurchaseSuccess();

		m_Action_OnSuccess.Invoke();

		SetRefeshDelay();
	}

	public override void RestoreItemsProcessed(bool success)
	{
		base.RestoreItemsProcessed(success);
		SetRefeshDelay();
	}

	public void SetRefeshDelay()
	{
		m_RefreshDelay = 0.1f;
	}

	public void Update()
	{
		// Refresh runs once, when the countdown reaches zero. Setting a new delay during the wait
		// restarts it.
		if (m_RefreshDelay > 0.0f)
		{
			m_RefreshDelay -= Time.deltaTime;
			if (m_RefreshDelay <= 0.0f)
			{
				m_RefreshDelay = 0.0f;
				Refresh();
			}
		}
	}
}
