// Issue 7: the jobs that run through the mended call shapes and enum values (J29 mystery box, J30 deals, J01 loading).
using System;
using System.Collections.Generic;
using System.IO;
using ElneRex;
using Soomla.Store;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class MendsTests : IDisposable
{
    const float kFrame = 1f / 60f;

    public MendsTests()
    {
        PlayerLoopStandIn.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "mends-tests-" + Guid.NewGuid().ToString("N")));
        SoomlaStore.TestOnlyMarketPays = false;
    }

    public void Dispose()
    {
        SoomlaStore.TestOnlyMarketPays = false;
        PlayerLoopStandIn.Reset();
    }

    static cFatStoreManager AddStore()
    {
        GameObject go = new GameObject("Store");
        go.AddComponent<cFatStoreManager>();
        go.AddComponent<StoreEventHandler_ConflictResolver>();
        return go.GetComponent<cFatStoreManager>();
    }

    static T Text<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>The game manager with its audio, not started (no frame is stepped after it).</summary>
    static cGameManager AddGameManager()
    {
        GameObject game = new GameObject("GameManager");
        game.SetActive(false);
        cGameManager gameManager = game.AddComponent<cGameManager>();
        gameManager.m_Tweakables = new GameObject("Tweakables");
        GameObject audio = new GameObject("Audio");
        audio.SetActive(false);
        gameManager.m_AudioManager = audio.AddComponent<cAudioManager>();
        gameManager.m_AudioManager.m_MusicSource = new AudioSource[] { new GameObject("Music_0").AddComponent<AudioSource>(), new GameObject("Music_1").AddComponent<AudioSource>() };
        game.SetActive(true);
        audio.SetActive(true);
        return gameManager;
    }

    // cPopupMysteryBriefcase.cs:68,144 - GetPrizeDetails(prize, out name, out amount)
    [Fact]
    public void MysteryBriefcaseShowsEachPrizeWithItsStoreNameAndAmount()
    {
        AddStore();
        cMysteryBoxManager mysteryBox = new GameObject("MysteryBoxManager").AddComponent<cMysteryBoxManager>();
        PlayerLoopStandIn.Step(kFrame);                     // store initialised, prizes read from it
        cFatStoreManager.OnSoomlaSyncFinished -= mysteryBox.SetupPrizes;

        GameObject popupObject = new GameObject("PopupMysteryBriefcase");
        popupObject.SetActive(false);
        cPopupMysteryBriefcase popup = popupObject.AddComponent<cPopupMysteryBriefcase>();
        popup.m_JackpotTitleText = Text<TextMeshProUGUI>("JackpotTitle");
        popup.m_JackpotAmountText = Text<TextMeshProUGUI>("JackpotAmount");
        popup.m_PrizeBoxes = new cMysteryBoxInfoBox[2];
        for (int i = 0; i < popup.m_PrizeBoxes.Length; i++)
        {
            cMysteryBoxInfoBox box = new GameObject("Prize_" + i).AddComponent<cMysteryBoxInfoBox>();
            box.m_Amount = new GameObject("Amount_" + i);
            box.m_AmountText = Text<TextMeshProUGUI>("AmountText_" + i);
            box.m_TitleText = Text<TextMeshProUGUI>("Title_" + i);
            popup.m_PrizeBoxes[i] = box;
        }

        Assert.True(popup.SetupPopup());

        // Jackpot: tier 7 diamonds, 100,000 of the "Diamonds" currency.
        Assert.Equal("Diamonds!", popup.m_JackpotTitleText.text);
        Assert.Equal("100,000", popup.m_JackpotAmountText.text);
        // First slot: tier 6 diamonds (5,000), shortened on the badge.
        Assert.Equal("Diamonds", popup.m_PrizeBoxes[0].m_TitleText.text);
        Assert.Equal("5k", popup.m_PrizeBoxes[0].m_AmountText.text);
        Assert.True(popup.m_PrizeBoxes[0].m_Amount.activeSelf);
        // Second slot: one microfilm, so the badge is hidden.
        Assert.Equal("Microfilms", popup.m_PrizeBoxes[1].m_TitleText.text);
        Assert.False(popup.m_PrizeBoxes[1].m_Amount.activeSelf);
    }

    // cDealsItem.cs:158 - AwardDealItems(m_DealsItem, false): a purchase is not a restore
    [Fact]
    public void BuyingADealAwardsEachOfItsItemsOnceEvenThoseARestoreWouldSkip()
    {
        cFatStoreManager store = AddStore();
        cDealsManager.cDealsManagerItem deal = new cDealsManager.cDealsManagerItem();
        deal.m_DealType = cDealsManager.eDealType.DEAL_PERMANENT;
        deal.m_SoomlaDealId = FatStore.PREMIUM_PACK_GOOD_ITEM_ID;
        foreach (string itemId in new string[] { FatStore.DEALPREMIUM_GEMS_GOOD_ITEM_ID, FatStore.DEALPREMIUM_MICROFILMS_GOOD_ITEM_ID, FatStore.DEALPREMIUM_AIRDROP_GOOD_ITEM_ID })
        {
            cDealsManager.cDealsManagerItem.cDealItems item = new cDealsManager.cDealsManagerItem.cDealItems();
            item.m_ItemSoomlaId = itemId;
            deal.m_DealItems.Add(item);
        }
        deal.m_DealItems[0].m_DealItemType = cDealsManager.eDealItemType.CANT_BE_RESTORED;   // gems are never restored
        new GameObject("DealsManager").AddComponent<cDealsManager>().m_DealItemsEditor = new List<cDealsManager.cDealsManagerItem> { deal };
        PlayerLoopStandIn.Step(kFrame);                     // store initialised, deals registered

        AddGameManager();                                   // the purchase feedback plays a sound through it

        GameObject button = new GameObject("DealButton");
        button.SetActive(false);
        cDealsItem dealsItem = button.AddComponent<cDealsItem>();
        dealsItem.m_SoomlaItemID = FatStore.PREMIUM_PACK_GOOD_ITEM_ID;
        dealsItem.m_ButtonAction = cDealsItem.eButtonAction.PURCHASE;
        dealsItem.m_RetainSoomlaID = true;
        dealsItem.m_ShowInfoPopupAction = new UnityEvent();
        dealsItem.m_OnCompletedPurchase = new UnityEvent();
        int completed = 0;
        dealsItem.m_OnCompletedPurchase.AddListener(() => completed++);
        button.SetActive(true);
        dealsItem.SetupFromDealsManager();

        SoomlaStore.TestOnlyMarketPays = true;              // this test's own purchase is paid
        dealsItem.PurchaseItem();

        Assert.Equal(1, completed);
        Assert.Equal(1, store.GetItemBalance(FatStore.PREMIUM_PACK_GOOD_ITEM_ID));
        Assert.Equal(50000, store.GetItemBalance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.Equal(100, store.GetItemBalance(FatStore.MICROFILMS_CURRENCY_ITEM_ID));
        Assert.Equal(10, store.GetItemBalance(FatStore.AIRDROP_GOOD_ITEM_ID));
    }

    // cSection.cs:1367,1391 - the spawnable gadgets are the boosts below COUNT_GADGET_BOOSTS
    [Fact]
    public void ASectionPlacesTheOneGadgetPickupNotAlreadyOutAndNoneWhenAllAreOut()
    {
        cGameManager gameManager = AddGameManager();
        new GameObject("CharacterPerkManager").AddComponent<cCharacterPerkManager>();
        GameObject boosts = new GameObject("BoostsManager");
        boosts.SetActive(false);
        cBoostsManager boostsManager = boosts.AddComponent<cBoostsManager>();
        boostsManager.m_PickupEffect = new GameObject("PickupEffect");
        for (cBoostsManager.eBoosts type = cBoostsManager.eBoosts.BOOST_MAGNET; type < cBoostsManager.eBoosts.BOOST_COUNT; type++)
        {
            GameObject pickup = new GameObject("Pickup_" + type);
            pickup.transform.SetParent(boosts.transform, false);
            pickup.AddComponent<cGenericPickup>().m_Type = type;
        }
        boosts.SetActive(true);                             // pickups registered and hidden
        gameManager.m_BoostsManager = boostsManager;

        cSection section = new GameObject("env_section01").AddComponent<cSection>();
        section.m_SectionSets = new GameObject("Sets");
        section.m_SectionSets.transform.SetParent(section.transform, false);
        cSetItem spot = new cSetItem();
        spot.BuildSetItem("Pickup", "Sets", cSectionSetManager.eSetObjectType.OBJECT_GADGET, 0.0f, 1.0f, 10.0f);

        for (int i = 0; i < (int)cBoostsManager.eBoosts.BOOST_MULTIPLIER; i++)
        {
            boostsManager.m_Pickups[i].gameObject.SetActive(true);      // already out on other sections
        }
        gameManager.m_fNextGadgetPossibleIn = 0.0f;

        Assert.True(section.TryPlacingGadget(spot));
        GameObject multiplier = boostsManager.m_Pickups[(int)cBoostsManager.eBoosts.BOOST_MULTIPLIER].gameObject;
        Assert.True(multiplier.activeSelf);
        Assert.Same(section.m_SectionSets.transform, multiplier.transform.parent);
        Assert.Equal(new Vector3(0.0f, 1.0f, 10.0f), multiplier.transform.localPosition);
        Assert.Equal(cTweakables.m_PickupSpawnDistance, gameManager.m_fNextGadgetPossibleIn);

        cSection next = new GameObject("env_section02").AddComponent<cSection>();
        next.m_SectionSets = new GameObject("Sets");
        gameManager.m_fNextGadgetPossibleIn = 0.0f;
        Assert.False(next.TryPlacingGadget(spot));         // all five gadgets are out
    }

    // cSectionsManager.cs:1387,1398 - the loading stages compared are eProgress values
    [Fact]
    public void EnvironmentCountsAsLoadedOncePooledSectionsAreParkedAndPlacedOnesAreAtTheirGems()
    {
        GameObject holder = new GameObject("SectionsManager");
        holder.SetActive(false);                            // only its loading check is exercised
        cSectionsManager sections = holder.AddComponent<cSectionsManager>();
        sections.m_MeshesManager = holder.AddComponent<cAsyncAssetsManager>();
        sections.m_bInitialLoading = false;
        for (int i = 0; i < sections.m_SectionsPool.Length; i++)
        {
            sections.m_SectionsPool[i] = new List<cSection>();
        }
        cSection pooled = new GameObject("env_section01").AddComponent<cSection>();
        cSection placed = new GameObject("env_section02").AddComponent<cSection>();
        sections.m_SectionsPool[0].Add(pooled);
        sections.m_SectionsPool[0].Add(placed);
        sections.m_SectionOnScene = new cSection[] { placed, null };

        pooled.m_LoadingProgress = cSection.eProgress.PRE_GAME_EFFECTS;
        placed.m_LoadingProgress = cSection.eProgress.IN_GAME_GEMS;
        Assert.False(sections.IsEnvironmentLoaded());       // a pooled section still loading its effects

        pooled.m_LoadingProgress = cSection.eProgress.PRE_GAME_COMPLETE;
        Assert.True(sections.IsEnvironmentLoaded());        // gems wait for the runner: not needed

        placed.m_LoadingProgress = cSection.eProgress.IN_GAME_OBSTACLES;
        Assert.False(sections.IsEnvironmentLoaded());       // a placed section still placing obstacles

        placed.m_LoadingProgress = cSection.eProgress.ALL_COMPLETE;
        Assert.True(sections.IsEnvironmentLoaded());
    }
}
