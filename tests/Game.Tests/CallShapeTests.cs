// Call shapes and enum values that calls between classes rely on, each under the job that runs through it: the briefcase popup's prizes,
// gadget placement, the track's loading check.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class CallShapeTests
{
    static TextMeshProUGUI Text(string name)
    {
        return new GameObject(name).AddComponent<TextMeshProUGUI>();
    }

    // cPopupMysteryBriefcase.cs:68,144 - GetPrizeDetails(prize, out name, out amount)
    [Fact]
    public void MysteryBriefcaseShowsEachPrizeWithItsStoreNameAndAmount()
    {
        GameStart.FreshWorld();
        GameStart.Boot();                                   // the mystery box manager read its prizes from the store
        GameObject popupObject = new GameObject("PopupMysteryBriefcase");
        popupObject.SetActive(false);
        cPopupMysteryBriefcase popup = popupObject.AddComponent<cPopupMysteryBriefcase>();
        popup.m_JackpotTitleText = Text("JackpotTitle");
        popup.m_JackpotAmountText = Text("JackpotAmount");
        popup.m_PrizeBoxes = new cMysteryBoxInfoBox[2];
        for (int i = 0; i < popup.m_PrizeBoxes.Length; i++)
        {
            cMysteryBoxInfoBox box = new GameObject("Prize_" + i).AddComponent<cMysteryBoxInfoBox>();
            box.m_Amount = new GameObject("Amount_" + i);
            box.m_AmountText = Text("AmountText_" + i);
            box.m_TitleText = Text("Title_" + i);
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

    // cSection.cs:1367,1391 - the spawnable gadgets are the boosts below COUNT_GADGET_BOOSTS
    [Fact]
    public void ASectionPlacesTheOneGadgetPickupNotAlreadyOutAndNoneWhenAllAreOut()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        cGameManager game = cGameManager.GetInstance();
        cBoostsManager boosts = game.m_BoostsManager;
        for (int i = 0; i < (int)cBoostsManager.eBoosts.BOOST_COUNT; i++)
        {
            boosts.m_Pickups[i].gameObject.SetActive(i != (int)cBoostsManager.eBoosts.BOOST_MULTIPLIER);   // the others are out on other sections
        }
        cSection section = new GameObject("env_section01").AddComponent<cSection>();
        section.m_SectionSets = new GameObject("Sets");
        section.m_SectionSets.transform.SetParent(section.transform, false);
        cSetItem spot = new cSetItem();
        spot.BuildSetItem("Pickup", "Sets", cSectionSetManager.eSetObjectType.OBJECT_GADGET, 0.0f, 1.0f, 10.0f);
        game.m_fNextGadgetPossibleIn = 0.0f;

        Assert.True(section.TryPlacingGadget(spot));
        GameObject multiplier = boosts.m_Pickups[(int)cBoostsManager.eBoosts.BOOST_MULTIPLIER].gameObject;
        Assert.True(multiplier.activeSelf);
        Assert.Same(section.m_SectionSets.transform, multiplier.transform.parent);
        Assert.Equal(new Vector3(0.0f, 1.0f, 10.0f), multiplier.transform.localPosition);
        Assert.Equal(cTweakables.m_PickupSpawnDistance, game.m_fNextGadgetPossibleIn);

        cSection next = new GameObject("env_section02").AddComponent<cSection>();
        next.m_SectionSets = new GameObject("Sets");
        game.m_fNextGadgetPossibleIn = 0.0f;
        Assert.False(next.TryPlacingGadget(spot));         // all five gadgets are out
    }

    // cSectionsManager.cs:1387,1398 - the loading stages compared are eProgress values
    [Fact]
    public void EnvironmentCountsAsLoadedOncePooledSectionsAreParkedAndPlacedOnesAreAtTheirGems()
    {
        GameStart.FreshWorld();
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
