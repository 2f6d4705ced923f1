// The store's pages, items and offers as the program builds them (host/Store.cs), pressed from the main menu.
using System.IO;
using ElneRex;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreJobsTests
{
    private readonly string m_DataDir;

    public StoreJobsTests()
    {
        m_DataDir = GameStart.FreshWorld();
        GameStart.Boot();
        // The popup manager takes its popups in a few seconds after the start.
        Program.Wait(5.0f);
    }

    static cFatStoreManager StoreManager()
    {
        return cFatStoreManager.GetInstance();
    }

    static int Balance(string itemId)
    {
        return StoreManager().GetItemBalance(itemId);
    }

    static void Give(string itemId, int amount)
    {
        StoreManager().GiveItemForFree(itemId, amount, "test");
    }

    static bool PopupShown(string name)
    {
        return cPopupManager.GetInstance().IsPopupActive(name);
    }

    static int Stat(cStatsEnum.eIntStats stat)
    {
        return cSaveDataComponent_Stats.GetInstance().GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME);
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;
    }

    /// <summary>Presses a button and steps a second (page fades, popups open).</summary>
    static void Press(string name)
    {
        Assert.True(Program.Press(name), name);
        Program.Wait(1.0f);
    }

    /// <summary>Opens the store (the HUB's Shop button, on the gadgets) and presses a store tab.</summary>
    static void OpenStore(string tab)
    {
        Press("Shop");
        if (tab != null)
        {
            Press(tab);
        }
    }

    // At the start of a run an owned +5 multiplier is used for free; a drone and an airdrop are
    // bought with gems and used.
    [Fact]
    public void RunStartOffersUseAnOwnedMultiplierAndBuyADroneAndAnAirdrop()
    {
        Give(FatStore.FIVEX_MULTIPLIER_GOOD_ITEM_ID, 1);
        Give(FatStore.GEMS_CURRENCY_ITEM_ID, 3000);
        Physics.autoSimulation = false;
        Program.Tap();
        Program.Wait(3.5f);
        Assert.True(cGameManager.GetInstance().IsRunnerMode());
        foreach (string offer in new string[] { "Plus5Multiplier", "BuyDrone", "AirDrop" })
        {
            Assert.True(GameObject.Find(offer).GetComponent<cIngameButton>().m_bVisible, offer);
        }

        Press("Plus5Multiplier");
        Assert.Equal(3000, Balance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.Equal(0, Balance(FatStore.FIVEX_MULTIPLIER_GOOD_ITEM_ID));
        cSaveDataComponent_Player.cSaveDataPlayer player = cSaveDataComponent_Player.GetInstance().GetSaveData();
        Assert.Equal(5.0f, player.GetScoreMultiplier(true) - player.GetScoreMultiplier());

        int drones = cGameManager.GetInstance().m_DroneUsesLeftForRun;
        Press("BuyDrone");
        Assert.Equal(2500, Balance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.Equal(drones + 1, cGameManager.GetInstance().m_DroneUsesLeftForRun);
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_DRONES_PURCHASED));

        Press("AirDrop");
        Assert.Equal(500, Balance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.True(cGameManager.GetInstance().m_bStartInAirDrop);
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_AIRDROPS_USED));
        Assert.False(PopupShown("popup_Wait"));
    }

    // Short of gems, an item's buy button opens the top-up popup with packs that cover the
    // shortfall; with gems it is bought. The third shop entry prompts the starter pack.
    [Fact]
    public void BuyingWithGemsAndTheNotEnoughPopupAndTheStarterPackPromptOnTheThirdShopEntry()
    {
        OpenStore(null);
        Press("Buy_" + FatStore.MYSTERY_BOX_GOOD_ITEM_ID);
        Assert.True(PopupShown("popup_not_enough_gems"));
        Assert.Equal("Bag of Diamonds", Text("Name_Slot_1"));
        Press("Cancel");
        Assert.False(PopupShown("popup_not_enough_gems"));
        Assert.Equal(0, Balance(FatStore.MYSTERY_BOX_GOOD_ITEM_ID));

        Give(FatStore.GEMS_CURRENCY_ITEM_ID, 600);
        Press("Buy_" + FatStore.STANDARD_DRONE_GOOD_ITEM_ID);
        Assert.Equal(100, Balance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.Equal(1, Balance(FatStore.STANDARD_DRONE_GOOD_ITEM_ID));
        Assert.Equal("Items Owned: 1", Text("Owned_" + FatStore.STANDARD_DRONE_GOOD_ITEM_ID));

        Press("Store_Close");
        Press("Shop");
        Press("Store_Close");
        Assert.False(PopupShown("popup_StarterDeal"));
        Press("Shop");
        Assert.True(PopupShown("popup_StarterDeal"));
    }

    // The restore at the start found no paid deal; a real-money pack goes to the market, which
    // answers unpaid: nothing is credited.
    [Fact]
    public void NothingIsRestoredAndARealMoneyGemPackIsNotPaidAndCreditsNothing()
    {
        Assert.True(cDealsManager.GetInstance().GetDealItem(FatStore.VALUE_PACK_GOOD_ITEM_ID).IsDealValid());
        Press("Gems");
        Press("Buy_" + FatStore.BAG_OF_PACK_ITEM_ID);
        Assert.Equal(0, Balance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.False(PopupShown("popup_Wait"));
    }

    // Each press of the upgrade button buys the next level until it is fully upgraded.
    [Fact]
    public void UpgradingAGadgetToItsLastLevelShowsFullyUpgraded()
    {
        Give(FatStore.GEMS_CURRENCY_ITEM_ID, 1000000);
        OpenStore(null);
        for (int level = 1; level <= 6; level++)
        {
            Press("Buy_" + FatStore.MAGNET_GOOD_ITEM_ID);
            Assert.Equal(level, StoreManager().GetVirtualGoodUpgradeLevel(FatStore.MAGNET_GOOD_ITEM_ID));
        }
        Program.Wait(2.5f);
        Assert.True(StoreManager().IsVirtualGoodFullyUpgraded(FatStore.MAGNET_GOOD_ITEM_ID));
        Assert.Equal("Fully Upgraded", Text("Price_" + FatStore.MAGNET_GOOD_ITEM_ID));
    }

    // Pick a character in the carousel, buy it (it is equipped, the unlock popup shows), switch back.
    [Fact]
    public void BuyingACharacterEquipsItAndSwitchingBackEquipsTheOther()
    {
        Give(FatStore.GEMS_CURRENCY_ITEM_ID, 1000000);
        OpenStore("TabCharacters");
        Press("Character_" + cCharacterManager.eRunner.JoannaGoodtug);
        Assert.Equal("5,000", Text("CharacterPrice"));
        Press("Buy_Character");
        Assert.True(cCharacterManager.GetInstance().IsCharacterOwned(cCharacterManager.eRunner.JoannaGoodtug));
        Assert.True(cCharacterManager.GetInstance().IsCharacterEquipped(cCharacterManager.eRunner.JoannaGoodtug));
        Assert.True(PopupShown("popup_unlocked_message"));
        Assert.Equal(1000000 - 5000, Balance(FatStore.GEMS_CURRENCY_ITEM_ID));

        Press("Close");
        Press("Character_" + cCharacterManager.eRunner.AgentDash);
        Press("Equip_Character");
        Assert.True(cCharacterManager.GetInstance().IsCharacterEquipped(cCharacterManager.eRunner.AgentDash));
        Assert.False(cCharacterManager.GetInstance().IsCharacterEquipped(cCharacterManager.eRunner.JoannaGoodtug));
    }

    // The jungle is the free default; the town is locked below x5 and unlocked with microfilms.
    [Fact]
    public void ALockedStartingAreaIsUnlockedWithMicrofilmsAndEquipped()
    {
        OpenStore("TabAreas");
        Assert.True(StoreManager().IsEquipped(FatStore.JUNGLE_GOOD_ITEM_ID));
        Give(FatStore.MICROFILMS_CURRENCY_ITEM_ID, 20);
        Press("Buy_" + FatStore.TOWN_GOOD_ITEM_ID);
        Assert.Equal(5, Balance(FatStore.MICROFILMS_CURRENCY_ITEM_ID));
        Assert.True(StoreManager().IsEquipped(FatStore.TOWN_GOOD_ITEM_ID));
        Assert.False(StoreManager().IsEquipped(FatStore.JUNGLE_GOOD_ITEM_ID));
        Assert.False(PopupShown("popup_Wait"));
    }

    // Preview, buy (saved to the camera roll, goodie counted), and save again once owned for free.
    [Fact]
    public void AWallpaperIsPreviewedBoughtAndSavedToTheCameraRoll()
    {
        Give(FatStore.GEMS_CURRENCY_ITEM_ID, 10000);
        OpenStore("TabGoodies");
        Press("Preview_" + FatStore.SNOW_GOOD_ITEM_ID);
        Assert.True(cWallpaperPreview.GetInstance().m_PreviewObject.activeSelf);
        Press("ClosePreview");
        Assert.False(cWallpaperPreview.GetInstance().m_PreviewObject.activeSelf);

        Press("Buy_" + FatStore.SNOW_GOOD_ITEM_ID);
        Assert.Equal(0, Balance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_PURCHASE_GOODIE));
        Assert.Single(Directory.GetFiles(m_DataDir, "*.png", SearchOption.AllDirectories));
        Press("Buy_" + FatStore.SNOW_GOOD_ITEM_ID);
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_PURCHASE_GOODIE));
    }

    // A bought briefcase opens in the menu: tap to open, the prize is granted, the box is used.
    [Fact]
    public void ABoughtMysteryBoxOpensGrantsItsPrizeAndIsUsedUp()
    {
        Give(FatStore.GEMS_CURRENCY_ITEM_ID, 750);
        OpenStore(null);
        Press("Buy_" + FatStore.MYSTERY_BOX_GOOD_ITEM_ID);
        Assert.True(PopupShown("popup_MysteryBriefcase"));
        Assert.Equal(1, Balance(FatStore.MYSTERY_BOX_GOOD_ITEM_ID));

        Program.Tap();
        Program.Wait(2.0f);
        Assert.Equal(0, Balance(FatStore.MYSTERY_BOX_GOOD_ITEM_ID));
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INSTAT_MYSTERYBOXES_OPENED));
        Assert.NotEqual(string.Empty, Text("Prize"));
        Program.Tap();
        Program.Wait(1.0f);
        Assert.False(PopupShown("popup_MysteryBriefcase"));
    }

    // A deal card opens its purchase popup; unpaid nothing is given, paid (test's market) its bundle.
    [Fact]
    public void ADealCardOpensItsPurchasePopupAndAPaidDealGivesItsBundle()
    {
        OpenStore("TabDeals");
        Press("Buy_" + FatStore.VALUE_PACK_GOOD_ITEM_ID);
        Assert.True(PopupShown("popup_Deals_Purchase"));
        Press("Buy_Deal");
        Assert.Equal(0, Balance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.Equal(0, Balance(FatStore.VALUE_PACK_GOOD_ITEM_ID));

        SoomlaStore.TestOnlyMarketPays = true;
        Press("Buy_Deal");
        Assert.Equal(1, Balance(FatStore.VALUE_PACK_GOOD_ITEM_ID));
        Assert.Equal(15000, Balance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.Equal(45, Balance(FatStore.MICROFILMS_CURRENCY_ITEM_ID));
        Assert.Equal(5, Balance(FatStore.AIRDROP_GOOD_ITEM_ID));
        Assert.False(PopupShown("popup_Deals_Purchase"));
        Assert.Equal("Purchased", Text("Price_" + FatStore.VALUE_PACK_GOOD_ITEM_ID));
    }

    // After every second run a gadget upgrade is suggested in a popup that sells it.
    [Fact]
    public void AfterTheSecondRunAGadgetUpgradeIsSuggestedAndCanBeBought()
    {
        Physics.autoSimulation = false;
        for (int run = 1; run <= 2; run++)
        {
            Program.Tap();
            Program.Wait(5.0f);
            GameStart.EndRun();
            Program.Wait(2.0f);
            Assert.Equal(run == 2, PopupShown("popup_Suggested_Purchase_Upgrade") || cPopupManager.GetInstance().IsPopupInQueue("popup_Suggested_Purchase_Upgrade"));
            if (run == 1)
            {
                // Back to the menu, past what the results opened (rate-me, notifications).
                Press("Menu");
                for (int i = 0; i < 5 && cPopupManager.GetInstance().CloseTopMostPopup(); i++)
                {
                    Program.Wait(1.0f);
                }
            }
        }
        Assert.Equal("MAGNET", cSuggestedPurchaseManager.GetInstance().GetSuggestedPurchaseAsString());

        Give(FatStore.GEMS_CURRENCY_ITEM_ID, 750);
        Press("Buy_Suggested_" + FatStore.MAGNET_GOOD_ITEM_ID);
        Assert.Equal(1, StoreManager().GetVirtualGoodUpgradeLevel(FatStore.MAGNET_GOOD_ITEM_ID));
        Assert.False(PopupShown("popup_Suggested_Purchase_Upgrade"));
    }
}
