using UnityEngine;

/// <summary>
/// Pays the gems from the run that just ended into the store balance, after a delay, once
/// ProcessUpdates has been called.
/// </summary>
public class cResultsUpdateCurrency : MonoBehaviour
{
	public string m_GemsSoomlaID="currency_gems";
	public string m_MicrofilmsSoomlaID="currency_microfilms";
	[Tooltip("If you want the currency to be increased after a delay then enter teh delay in seconds here")]
	public float m_GemsDelay = 1.0f;
	[Tooltip("If you want the currency to be increased after a delay then enter teh delay in seconds here")]
	public float m_MicrofilmsDelay = 1.0f;

	private float m_GemsTimer = 0.0f;
	private float m_MicrofilmsTimer = 0.0f;
	private int m_Gems = 0;
	private int m_Microfilms = 0;

	void Update()
	{
		// If the amount is greater than 0 then increment this timer
		if(m_Gems>0)
		{
			m_GemsTimer += Time.deltaTime;
			if(m_GemsTimer>m_GemsDelay)
			{
				ChangeCurrency(m_GemsSoomlaID,m_Gems);
				// Clearing the amount stops the payout from repeating and lets the microfilm
				// branch run on later frames.
				m_Gems = 0;
			}
		}
		// Only do microfilms if gems are processed first
		else if(m_Microfilms>0)
		{
			m_MicrofilmsTimer += Time.deltaTime;
			if(m_MicrofilmsTimer>m_MicrofilmsDelay)
			{
				ChangeCurrency(m_MicrofilmsSoomlaID,m_Microfilms);
				m_Microfilms = 0;
			}
		}
	}

	public void ProcessUpdates()
    {
        UpdateGems();
        UpdateMicrofilms();

        // The level is marked as ended every time this is called, whether or not any gems were
        // collected.
        ElneRex.cFatStoreManager.GetInstance().LevelUpEndLevel("mainLevel", true); 
	}

    private void UpdateGems()
    {
        if (cGameManager.GetInstance() != null)
        {
            // The timer is reset only here, so calling ProcessUpdates again restarts the gem
            // delay.
            m_GemsTimer = 0.0f;
            m_Gems = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
            // Just a test for wanting to see just in case we still have an issue with this!
            if(m_Gems > 1000000)
            {
                int statsInformation = m_Gems;
                int sootmelovedOutput = ElneRex.cFatStoreManager.GetInstance().GetItemBalance("currency_gems");
                m_Gems = 0;
                throw new System.Exception("[Custom Exception] Gems given during last run [stats]: " + statsInformation + " [Overall gems - from Soomla]: " + sootmelovedOutput);
            }
        }
    }

	private void UpdateMicrofilms()
    {
        // Microfilms are removed from the game!
	}

	private void ChangeCurrency(string currencyId,int amount)
    {		
		// A negative amount takes currency away, capped at the current balance; zero or positive
		// amounts are given as free currency (the store reports the gift to analytics).
		if(amount<0)
        {
			int availableAmount=ElneRex.cFatStoreManager.GetInstance().GetItemBalance(currencyId);
			if((availableAmount-amount)<0)
            {
				amount=availableAmount;
			}
			ElneRex.cFatStoreManager.GetInstance().TakeItem(currencyId,amount,"Results");
		}
        else
        {
			ElneRex.cFatStoreManager.GetInstance().GiveItemForFree(currencyId,amount,"Results");
		}	
	}

}
