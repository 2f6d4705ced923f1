/*
 * Currency reward pop-up view: Start hides the canvas, SetUpNotification shows the reward sentence
 * and chooses the gems or microfilms icon from the currency ID in the popup's name, and
 * DisableCanvas hides the canvas again.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[RequireComponent(typeof(Canvas))]
public class cMoneyRewardNotification : MonoBehaviour
{
    public TextMeshProUGUI		m_DescriptionText;
    public Image                m_CurrencyIcon;
    public Sprite               m_GemsSprite;
    public Sprite               m_MicrofilmsSprite;

    Canvas              m_Canvas;
    public Animation    m_Animation;

    // Use this for initialization
    void Start()
    {

        m_Canvas = GetComponent<Canvas>();
        if (m_Canvas != null)
        {
            m_Canvas.enabled = false;
        }
    }

    public void SetUpNotification(cNotificationManager.sPopup popupInfo)
    {
        if (m_DescriptionText != null)
        {
            m_DescriptionText.SetText(popupInfo.description);
        }

        // The popup's name carries the currency ID. Any other ID keeps whatever sprite the icon
        // already had, and m_CurrencyIcon has no null check, so it must be assigned.
        string currencyID = popupInfo.name;
        if (currencyID == "currency_gems")
        {
            m_CurrencyIcon.sprite = m_GemsSprite;
        }
        else if (currencyID == "currency_microfilms")
        {
            m_CurrencyIcon.sprite = m_MicrofilmsSprite;
        }

        if (m_Canvas != null)
        {
            m_Canvas.enabled = true;
        }
    }

    public void DisableCanvas()
    {
        if (m_Canvas != null)
        {
            m_Canvas.enabled = false;
        }
    }
}
