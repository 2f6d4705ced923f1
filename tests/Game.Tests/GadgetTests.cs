// The multiplier gadget: started through GameStart, picked up as cRunnerCollisions reports a touch.
using TMPro;
using UnityEngine;
using Xunit;

public class GadgetTests
{
    static string HudMultiplier() { return GameObject.Find("Multiplier").GetComponent<TextMeshProUGUI>().text; }

    /// <summary>The multiplier gadget doubles the run's score multiplier while it lasts; then it drops back.</summary>
    [Fact]
    public void TheMultiplierGadgetDoublesTheMultiplierWhileItLasts()
    {
        GameStart.FreshWorld();
        GameStart.StartRun();
        Physics.autoSimulation = false;                     // no obstacle ends the run meanwhile
        cBoostsManager boosts = cGameManager.GetInstance().m_BoostsManager;
        Assert.Equal("x1", HudMultiplier());

        Collider pickup = boosts.m_Pickups[(int)cBoostsManager.eBoosts.BOOST_MULTIPLIER].GetComponent<Collider>();
        Object.FindObjectOfType<cRunnerCollisions>().SendMessage("OnTriggerEnter", pickup);
        Program.Step();
        Assert.NotNull(boosts.IsBoostActive(cBoostsManager.eBoosts.BOOST_MULTIPLIER));
        Assert.Equal("x2", HudMultiplier());

        Program.Wait(boosts.IsBoostActive(cBoostsManager.eBoosts.BOOST_MULTIPLIER).m_fMaxTimer + 1.0f);
        Assert.Null(boosts.IsBoostActive(cBoostsManager.eBoosts.BOOST_MULTIPLIER));
        Assert.Equal("x1", HudMultiplier());
    }
}
