/*
 * Fills an info popup with the prizes a mystery box can give. SetupPopup calls UpdateContents,
 * which walks m_PrizeList in step with the m_PrizeBoxes slots by index. For each slot it picks an
 * icon through a prize-to-sprite switch, then reads the prize's amount and title from
 * cMysteryBoxManager.GetInstance(). The jackpot prize is read the same way but goes to its own two
 * text fields instead of a slot. The text fields, slots and sprites are all set in the Inspector.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Info popup that lists possible mystery box prizes, each with an icon, amount and title, plus the
/// jackpot amount.
/// </summary>
public class cPopupMysteryBriefcase : cPopupBase
{

	/// <summary>
	/// Both jackpot fields are written once per UpdateContents, after every prize slot has been
	/// filled.
	/// </summary>
	public TextMeshProUGUI m_JackpotAmountText;
    public TextMeshProUGUI m_JackpotTitleText;

    /// <summary>
    /// The loop count comes from this array, so its length, not m_PrizeList's, decides how many
    /// slots are visited.
    /// </summary>
    public cMysteryBoxInfoBox[] m_PrizeBoxes;

    /// <summary>
    /// Sprites are shared across prizes: all seven gem tiers use m_DiamondSprite, and each
    /// small/medium/large family uses one sprite, so an icon shows the category and not the size.
    /// </summary>
    public Sprite m_DiamondSprite;
    public Sprite m_MicrofilmSprite;
    public Sprite m_AirDropSprite;
    public Sprite m_ScoreBoostSprite;
    public Sprite m_DashBlockSprite;
    public Sprite m_RileyBlockSprite;
    public Sprite m_DashSwimsuitSprite;
    public Sprite m_GoodtugSwimsuitSprite;
    public Sprite m_DroneSprite;


    /// <summary>
    /// The order here is the display order, so entry i goes into m_PrizeBoxes[i]. Slots beyond this
    /// list keep their Inspector contents, and entries beyond the slot count are not shown.
    /// </summary>
    cMysteryBoxManager.eMysteryPrizes[] m_PrizeList = new cMysteryBoxManager.eMysteryPrizes[]
    {
        cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER6_GEMS_CURRENCY,
        cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_MICROFILMS_CURRENCY,
        cMysteryBoxManager.eMysteryPrizes.PRIZE_STANDARD_DRONE,
        cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER5_GEMS_CURRENCY,
        cMysteryBoxManager.eMysteryPrizes.PRIZE_5X_MULTIPLIERS,
        cMysteryBoxManager.eMysteryPrizes.PRIZE_AIRDROPS,
        cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER4_GEMS_CURRENCY,
        cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_BLOCKYDASH_CURRENCY,
        cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_BLOCKYRILEY_CURRENCY,
    };

    /// <summary>
    /// Kept out of m_PrizeList so it never takes a slot. Only its title and amount are shown, and
    /// no icon is set for it.
    /// </summary>
    private cMysteryBoxManager.eMysteryPrizes m_JackpotPrize = cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER7_GEMS_CURRENCY;

    /// <summary>
    /// Always returns true once the contents are filled; nothing here can report failure.
    /// </summary>
    public override bool SetupPopup()
	{
        UpdateContents();

		return true;
	}

    protected override void UpdateContents()
    {
        //loop through the prize list, and display the prizes accordingly
        for (int i = 0; i < m_PrizeBoxes.Length; i++)
        {
            // Guards against m_PrizeBoxes having more slots than there are listed prizes.
            if (i < m_PrizeList.Length)
            {
                // The icon and the text use the same prize and index, so slot i always describes
                // m_PrizeList[i].
                SwapIcon(m_PrizeList[i], i);
                SetUpText(m_PrizeList[i], i);
            }
        }

        // These initial values are placeholders, because C# requires GetPrizeDetails to assign
        // both out parameters before it returns.
        string jackpotTitle = string.Empty;
        int jackpotPrizeAmount = 0;
        cMysteryBoxManager.GetInstance().GetPrizeDetails(m_JackpotPrize, out jackpotTitle, out jackpotPrizeAmount);
        // The mark is added after the lookup, so a title such as "Gems" is shown as "Gems!".
        jackpotTitle += "!";

        m_JackpotTitleText.SetText(jackpotTitle);
        // The format adds thousands separators and shows 0 for zero, for example 25000 shows as
        // "25,000".
        m_JackpotAmountText.SetText(jackpotPrizeAmount.ToString("#,##0"));
    }

    /// <summary>
    /// A prize with no case here leaves the slot's existing icon unchanged.
    /// </summary>
    private void SwapIcon(cMysteryBoxManager.eMysteryPrizes prize, int prizeIndex)
    {
        // There is no default case, so a listed prize that is missing here still gets its text but
        // keeps whatever icon the slot already had.
        switch (prize)
        {
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER1_GEMS_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER2_GEMS_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER3_GEMS_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER4_GEMS_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER5_GEMS_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER6_GEMS_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER7_GEMS_CURRENCY:
                // Seven gem tiers share this one sprite, so the slot's amount text is what tells
                // them apart.
                m_PrizeBoxes[prizeIndex].ChangeIcon(m_DiamondSprite);
                break;

            case cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_MICROFILMS_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_MEDIUM_MICROFILMS_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_LARGE_MICROFILMS_CURRENCY:
                m_PrizeBoxes[prizeIndex].ChangeIcon(m_MicrofilmSprite);
                break;

            case cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_BLOCKYDASH_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_MEDIUM_BLOCKYDASH_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_LARGE_BLOCKYDASH_CURRENCY:
                m_PrizeBoxes[prizeIndex].ChangeIcon(m_DashBlockSprite);
                break;

            case cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_BLOCKYRILEY_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_MEDIUM_BLOCKYRILEY_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_LARGE_BLOCKYRILEY_CURRENCY:
                m_PrizeBoxes[prizeIndex].ChangeIcon(m_RileyBlockSprite);
                break;

            case cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_SWIMSUIT_DASH_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_MEDIUM_SWIMSUIT_DASH_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_LARGE_SWIMSUIT_DASH_CURRENCY:
                m_PrizeBoxes[prizeIndex].ChangeIcon(m_DashSwimsuitSprite);
                break;

            case cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_SWIMSUIT_GOODTUG_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_MEDIUM_SWIMSUIT_GOODTUG_CURRENCY:
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_LARGE_SWIMSUIT_GOODTUG_CURRENCY:
                m_PrizeBoxes[prizeIndex].ChangeIcon(m_GoodtugSwimsuitSprite);
                break;

            case cMysteryBoxManager.eMysteryPrizes.PRIZE_5X_MULTIPLIERS:
                m_PrizeBoxes[prizeIndex].ChangeIcon(m_ScoreBoostSprite);
                break;

            case cMysteryBoxManager.eMysteryPrizes.PRIZE_AIRDROPS:
                m_PrizeBoxes[prizeIndex].ChangeIcon(m_AirDropSprite);
                break;
            
            case cMysteryBoxManager.eMysteryPrizes.PRIZE_STANDARD_DRONE:
                m_PrizeBoxes[prizeIndex].ChangeIcon(m_DroneSprite);
                break;

        }
    }

    /// <summary>
    /// Uses the same lookup as the jackpot, but passes the amount to the box as a raw int, while
    /// the jackpot amount is formatted into a string in UpdateContents.
    /// </summary>
    private void SetUpText(cMysteryBoxManager.eMysteryPrizes prize, int prizeIndex)
    {
        // As with the jackpot, these are overwritten through the out parameters before they are
        // read.
        string prizeName = string.Empty;
        int prizeAmount = 0;

        cMysteryBoxManager.GetInstance().GetPrizeDetails(prize, out prizeName, out prizeAmount);
        // The amount is set before the title, and each call goes to the same slot, so a mismatch
        // between the two arrays cannot split them.
        m_PrizeBoxes[prizeIndex].ChangeAmount(prizeAmount);
        m_PrizeBoxes[prizeIndex].ChangeTitle(prizeName);
    }
}
