// J22-J24: the store as the game uses it: ElneRex.cFatStoreManager over the Soomla stand-in, with the FatStore catalogue.
using System;
using System.IO;
using ElneRex;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests : IDisposable
{
    const float kFrame = 1f / 60f;

    bool m_Started, m_Succeeded, m_Failed;

    public StoreTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "store-tests-" + Guid.NewGuid().ToString("N")));
        SoomlaStore.TestOnlyMarketPays = false;
    }

    public void Dispose()
    {
        PlayerLoopStandIn.Reset();
    }

    /// <summary>
    /// The store object of the boot scene: the manager initialises Soomla with FatStore in Start.
    /// The store events are static: handlers of objects destroyed by an earlier test are dropped.
    /// </summary>
    static cFatStoreManager StartStore()
    {
        PlayerLoopStandIn.Reset();
        StoreEvents.OnSoomlaStoreInitialized = delegate { };
        StoreEvents.OnItemPurchased = delegate { };
        StoreEvents.OnMarketPurchaseStarted = delegate { };
        StoreEvents.OnMarketPurchase = delegate { };
        StoreEvents.OnMarketPurchaseCancelled = delegate { };
        StoreEvents.OnRestoreTransactionsFinished = delegate { };
        StoreEvents.OnUnexpectedErrorInStore = delegate { };
        GameObject go = new GameObject("Store");
        go.AddComponent<cFatStoreManager>();
        go.AddComponent<StoreEventHandler_ConflictResolver>();
        PlayerLoopStandIn.Step(kFrame);
        Assert.True(cFatStoreManager.GetInstance().HasSoomlaBeenInitialised());
        return cFatStoreManager.GetInstance();
    }

    void Buy(cFatStoreManager store, string itemId)
    {
        m_Started = m_Succeeded = m_Failed = false;
        store.StartPurchaseItem(itemId, false, () => m_Started = true, () => m_Succeeded = true, () => m_Failed = true);
    }

    [Fact]
    public void BuyingAnUpgradeWithGemsTakesItsPriceAndRaisesItsLevel()
    {
        cFatStoreManager store = StartStore();
        store.AddRule_alwaysHaveItem("Upgrade_Jetpack", "Setting up Upgradable items");
        store.GiveItemForFree("currency_gems", 2000, "test");

        Buy(store, "Upgrade_Jetpack_001");                      // tier 1 costs 750 gems

        Assert.True(m_Started && m_Succeeded && !m_Failed);
        Assert.Equal(1250, store.GetItemBalance("currency_gems"));
        Assert.Equal(1, store.GetVirtualGoodUpgradeLevel("Upgrade_Jetpack"));
        Assert.Equal("Upgrade_Jetpack_001", store.GetVirtualGoodCurrentUpgrade("Upgrade_Jetpack"));

        Buy(store, "Upgrade_Jetpack_003");                      // out of turn: refused, nothing taken
        Assert.True(m_Failed && !m_Succeeded);
        Assert.Equal(1250, store.GetItemBalance("currency_gems"));
        Assert.Equal(1, store.GetVirtualGoodUpgradeLevel("Upgrade_Jetpack"));
    }

    [Fact]
    public void BuyingWhatYouCantAffordChangesNothingAndAsksForTheTopUpPopup()
    {
        cFatStoreManager store = StartStore();
        store.GiveItemForFree("currency_gems", 500, "test");
        string shortOf = null;
        Action<string, string, int, int> onCantAfford = (item, currency, cost, needed) => shortOf = item + " " + currency + " " + cost + " " + needed;
        cFatStoreManager.OnCantAffordVirtualItem += onCantAfford;
        try
        {
            Buy(store, "Upgrade_Jetpack_001");
        }
        finally
        {
            cFatStoreManager.OnCantAffordVirtualItem -= onCantAfford;
        }

        Assert.True(m_Failed && !m_Succeeded);
        Assert.Equal("Upgrade_Jetpack_001 currency_gems 750 250", shortOf);
        Assert.Equal(500, store.GetItemBalance("currency_gems"));
        Assert.Equal(0, store.GetVirtualGoodUpgradeLevel("Upgrade_Jetpack"));
    }

    [Fact]
    public void ARealMoneyPackIsNotPaidAndCreditsNothing()
    {
        cFatStoreManager store = StartStore();
        int marketOperations = 0;
        Action onStart = () => marketOperations++;
        Action onEnd = () => marketOperations--;
        cFatStoreManager.OnStartMarketPurchase += onStart;
        cFatStoreManager.OnEndMarketPurchase += onEnd;
        try
        {
            Buy(store, FatStore.BAG_OF_PACK_ITEM_ID);           // 7,500 gems for 0.99
        }
        finally
        {
            cFatStoreManager.OnStartMarketPurchase -= onStart;
            cFatStoreManager.OnEndMarketPurchase -= onEnd;
        }

        Assert.True(m_Started && m_Failed && !m_Succeeded);
        Assert.Equal(0, marketOperations);                     // the wait popup opened and closed again
        Assert.Equal(0, store.GetItemBalance("currency_gems"));
    }

    [Fact]
    public void BalancesEquippedGoodsAndUpgradesSurviveARestartOfTheStore()
    {
        cFatStoreManager store = StartStore();
        store.AddRule_alwaysHaveItem("Character_Agent_Dash", "Giving Default Character", true);
        store.GiveItemForFree("currency_gems", 1234, "test");
        store.GiveItemForFreeIfNotOwned("Character_Riley", "test");
        store.UpgradeVirtualGoodToLevel("Upgrade_Magnet", 3, true, "test");
        store.EquipItem("Character_Riley", false);               // same category: Agent Dash comes off
        Assert.False(store.IsEquipped("Character_Agent_Dash"));

        store = StartStore();

        Assert.Equal(1234, store.GetItemBalance("currency_gems"));
        Assert.True(store.IsEquipped("Character_Riley"));
        Assert.False(store.IsEquipped("Character_Agent_Dash"));
        Assert.Equal(3, store.GetVirtualGoodUpgradeLevel("Upgrade_Magnet"));
    }
}
