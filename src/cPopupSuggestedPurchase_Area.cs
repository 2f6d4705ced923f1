/*
 * Suggests buying a starting area other than the player's current start section. UpdateContents
 * picks a random option with a different environment, shows only that option and puts its name
 * into the text placeholder. PurchaseArea forwards the purchase to the visible option.
 * SuccessfulPurchase and IgnorePurchase log analytics and close the popup. OnDisable hides the
 * options and restores the original text for the next showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class cPopupSuggestedPurchase_Area : cPopupBase
{
    public cStartingAreaItem[] m_StartingAreaOptions;
    /// <summary>
    /// Filled once, in the same order as m_StartingAreaOptions, so index i in the fallback loop
    /// maps to option i.
    /// </summary>
    List<cSectionsManager.eEnvironment> m_Environments = new List<cSectionsManager.eEnvironment>();

    //Popup Text
    public TextMeshProUGUI m_Text;
    public string m_StringToReplace = string.Empty;
    /// <summary>
    /// Text from before the placeholder was replaced, restored in OnDisable so the placeholder is
    /// there again on the next UpdateContents.
    /// </summary>
    string m_OriginalString = string.Empty;
    string m_AreaString = string.Empty;

    private void OnDisable()
    {
        if (m_StartingAreaOptions != null)
        {
            foreach(cStartingAreaItem item in m_StartingAreaOptions)
            {
                if (item.gameObject != null)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        if (m_Text != null)
        {
            m_Text.text = m_OriginalString;
        }
    }

    public override bool SetupPopup()
    {
        UpdateContents();

        return true;
    }

    protected override void UpdateContents()
    {
        if (cGameManager.GetInstance() == null)
        {
            return;
        }

        cSectionsManager.eEnvironment playerStartingEnvironment = cGameManager.GetInstance().GetCurrentStartSection();
            
        bool firstTimePopulatingArea = false;
        // On first use every option is activated and its environment cached.
        if (m_Environments.Count == 0)
        {
            firstTimePopulatingArea = true;
            foreach (cStartingAreaItem obj in m_StartingAreaOptions)
            {
                obj.gameObject.SetActive(true);
                m_Environments.Add(obj.GetStartAreaEnvironmentForItem());
            }
        }

        //find random area that isn't curr area
        bool success = false;
        int maxNumTrials = 10;
        int numTrials = 0;
        int areaSelected = 0;
        // Integer Random.Range excludes the maximum, so each try picks a valid index. For example,
        // with three options where option 0 matches the current area, each try succeeds with
        // probability 2/3.
        while(numTrials < maxNumTrials)
        {
            int tempNum = UnityEngine.Random.Range(0, m_StartingAreaOptions.Length);
            if (m_StartingAreaOptions[tempNum].GetStartAreaEnvironmentForItem() != playerStartingEnvironment)
            {
                areaSelected = tempNum;
                success = true;
                break;
            }

            numTrials++;
        }


        //if it does not thhit area after max trials (fail conditions) just hit first non-curr area
        if (success == false)
        { 
            // If every option matches the current environment, areaSelected stays 0 and option 0
            // is shown anyway.
            for (int i = 0; i < m_StartingAreaOptions.Length; i++)
            {
                if (m_Environments[i] != playerStartingEnvironment)
                {
                    areaSelected = i;
                    success = true;
                    break;
                }
            }
        }

        m_AreaString = string.Empty;

        //set the items accordingly
        for (int i = 0; i < m_StartingAreaOptions.Length; i++)
        {
            if (i == areaSelected)
            {
                m_AreaString = m_StartingAreaOptions[i].GetItemName();

                m_StartingAreaOptions[i].gameObject.SetActive(true);
                // Options are refreshed only on the first population.
                if (firstTimePopulatingArea)
                {
                    m_StartingAreaOptions[i].Refresh();
                }
            }
            else
            {
                m_StartingAreaOptions[i].gameObject.SetActive(false);
            }
        }

        if (m_Text != null)
        {
            // Saved before replacing, so OnDisable can put the placeholder back.
            m_OriginalString = m_Text.text;
            if (!string.IsNullOrEmpty(m_StringToReplace) && m_Text.text.Contains(m_StringToReplace))
            {
                string newText = m_Text.text.Replace(m_StringToReplace, m_AreaString);
                m_Text.text = newText;
                m_Text.ForceMeshUpdate();
            }
        }
    }

    public void PurchaseArea()
    {
		// Buys every active option. After UpdateContents, that is only the selected one.
		for(int i = 0; i < m_StartingAreaOptions.Length; i++)
        {
            if (m_StartingAreaOptions[i].gameObject.activeSelf)
            {
                m_StartingAreaOptions[i].PurchaseItem();
            }
        }
    }

    public void SuccessfulPurchase()
    {
        // Logs "Area - name", while IgnorePurchase logs "Area: name".
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase", new string[] {
             "Type","Area",
            "Purchased", "Area - " + m_AreaString,
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory()
        });

        ClosePopup(false);
    }

    public void IgnorePurchase()
    {
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase", new string[] {
              "Type","Area",
            "Ignored", "Area: " + m_AreaString,
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory()
        });

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK);
        ClosePopup(false);
    }
}
