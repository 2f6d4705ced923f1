/*
 * Fills in a mystery box info panel's icon, title and amount badge. Each setter does nothing if
 * its target is unassigned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class cMysteryBoxInfoBox : MonoBehaviour
{
    public Image m_Icon;
    public GameObject m_Amount;
    public TextMeshProUGUI m_AmountText;
    public TextMeshProUGUI m_TitleText;

    public void ChangeIcon(Sprite newIcon)
    {
        if(m_Icon == null)
        {
            return;
        }
        m_Icon.sprite = newIcon;
    }

    public void ChangeTitle(string title)
    {
        if(m_TitleText == null)
        {
            return;
        }
        m_TitleText.SetText(title);
    }

    public void ChangeAmount(int amount)
    {
        if(m_Amount == null)
        {
            return;
        }
		
		// An amount of 1 or less hides the badge entirely.
		if(amount <= 1)
        {
            m_Amount.SetActive(false);   
        }
		else
		{
			string amountString = amount.ToString();
			// Thousands are shortened: 2000 becomes "2k" and 1500 becomes "1.5k". The "n" formats
			// use the current culture's separators.
			if(amount >= 1000)
			{
				float smallAmount = amount / 1000f;
				if((amount % 1000) == 0)
				{
					amountString = smallAmount.ToString("n0") + "k";
				}
				else
				{
					amountString = smallAmount.ToString("n1") + "k";
				}
			}

			m_AmountText.SetText(amountString);
			
			m_Amount.SetActive(true);
		}

    }
}
