// The run: booted and started through GameStart, played with the host's touch screen.
using System;
using System.Linq;
using ElneRex;
using UnityEngine;
using Xunit;

/// <summary>
/// The run as the program joins it: booted and started through GameStart, played with
/// the host's touch screen. The physics pass is off (Physics.autoSimulation), so a long run
/// meets nothing: where the runner would touch something, the test reports the touch to the
/// runner's collider (cRunnerCollisions.OnTriggerEnter), as the physics engine would, with an
/// object the track placed from its collection sets (PhysicsTests plays with the pass on).
/// </summary>
public class RunTests
{
    static readonly Vector2 Left = new Vector2(-1.0f, 0.0f), Right = new Vector2(1.0f, 0.0f), Up = new Vector2(0.0f, 1.0f), Down = new Vector2(0.0f, -1.0f);

    static cGameManager Game { get { return cGameManager.GetInstance(); } }

    static cCharacterController Runner { get { return Game.GetCharacterController(); } }

    static int Stat(cStatsEnum.eIntStats stat) { return cSaveDataComponent_Stats.GetInstance().GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME); }

    static bool Visible(string page) { return cUIManager.GetInstance().IsPageVisible(page); }

    /// <summary>
    /// Steps frames until the condition holds; fails after the given game seconds. The player
    /// takes the two-way junctions to the left (one not taken ends at its wall, which needs physics).
    /// </summary>
    static void WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0.0f; !condition(); t += Program.FRAME)
        {
            Assert.True(t < seconds, "not reached within " + seconds + " s");
            cSectionsManager sections = Game.GetSectionsManager();
            if (sections.IsTurning() && sections.m_MainSection.m_Type == cSection.eSectionType.TYPE_TURN_BOTH && Runner.m_TargetLane == cCharacterController.eLane.LANE_MIDDLE && Game.IsRunnerAliveAndRunnerMode())
            {
                Program.Swipe(Left);
            }
            Program.Step();
        }
    }

    /// <summary>An active object the track placed from its sets (under a section's "Sets") that matches.</summary>
    static GameObject OnTrack(Func<GameObject, bool> match, float seconds = 30.0f)
    {
        GameObject found = null;
        WaitFor(() =>
        {
            found = UnityEngine.Object.FindObjectsOfType<Collider>().Select(c => c.gameObject)
                .FirstOrDefault(go => go.activeInHierarchy && InSets(go) && match(go));
            return found != null;
        }, seconds);
        return found;
    }

    static bool InSets(GameObject go)
    {
        Transform t = go.transform.parent;
        while (t != null && t.name != "Sets")
        {
            t = t.parent;
        }
        return t != null;
    }

    /// <summary>The runner's collider enters the other's trigger.</summary>
    static void Touch(GameObject other)
    {
        UnityEngine.Object.FindObjectOfType<cRunnerCollisions>().SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        Program.Step();
    }

    /// <summary>The deadly collider of an obstacle on the track (one a drone can take).</summary>
    static GameObject Obstacle() { return OnTrack(go => go.CompareTag("Collision_Stumble_Obstacle") || go.CompareTag("Collision_Hit_Obstacle") || go.CompareTag("Collision_Laser_Obstacle")); }

    /// <summary>The run speeds up, counts distance and score, and the track fills from the collection sets.</summary>
    [Fact]
    public void TheRunSpeedsUpScoresItsDistanceAndPlacesTheSets()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        float speed = Game.m_fCurrentRunnerSpeed;
        float distance = Game.m_fDistancePerRun;
        cSection first = Game.GetSectionsManager().m_MainSection;
        int score = Stat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED);

        Program.Wait(10.0f);

        Assert.True(Game.m_fCurrentRunnerSpeed > speed);
        Assert.True(Game.m_fDistancePerRun > distance + 200.0f);
        Assert.True(Stat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED) > score);
        Assert.NotEqual(first, Game.GetSectionsManager().m_MainSection);
        Assert.NotNull(OnTrack(go => go.GetComponent<cGems>() != null, 0.0f));
        Assert.NotNull(OnTrack(go => go.tag.StartsWith("Collision_"), 0.0f));
        Assert.True(Game.m_AudioManager.m_MusicSource[Game.m_AudioManager.m_CurrentMusicSource].isPlaying);
    }

    /// <summary>Swipes change lane, jump and slide; a swipe into the wall is refused.</summary>
    [Fact]
    public void SwipesChangeLaneJumpAndSlide()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();

        Program.Swipe(Left);
        Assert.Equal(cCharacterController.eLane.LANE_LEFT, Runner.m_TargetLane);
        Program.Wait(0.5f);
        Program.Swipe(Left);
        Assert.Equal(cCharacterController.eLane.LANE_LEFT, Runner.m_TargetLane);

        Program.Swipe(Up);
        Assert.True(Game.GetAnimationController().IsJumping());
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_JUMP));
        Program.Wait(1.5f);

        Program.Swipe(Down);
        Assert.True(Game.GetAnimationController().IsSliding());
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_SLIDE));
        Program.Swipe(Right);
        Assert.Equal(cCharacterController.eLane.LANE_MIDDLE, Runner.m_TargetLane);
        float slideLeft = Game.GetAnimationController().m_fSlideTimer;
        Program.Wait(0.5f);
        Assert.Equal(slideLeft - 0.5f, Game.GetAnimationController().m_fSlideTimer, 2);
    }

    /// <summary>A swipe in the turn window takes the turn; the runner comes out heading 90 degrees round.</summary>
    [Fact]
    public void ASwipeInTheTurnWindowTakesTheTurn()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        cSectionsManager sections = Game.GetSectionsManager();
        WaitFor(() => sections.m_MainSection.m_Type != cSection.eSectionType.TYPE_STRAIGHT && sections.IsTurning(), 60.0f);
        cSection turn = sections.m_MainSection;
        bool right = turn.m_Type == cSection.eSectionType.TYPE_TURN_RIGHT;
        float heading = turn.transform.eulerAngles.y;

        Program.Swipe(right ? Right : Left);

        Assert.Equal(right ? cCharacterController.eLane.LANE_RIGHT : cCharacterController.eLane.LANE_LEFT, Runner.m_TargetLane);
        if (turn.m_Type == cSection.eSectionType.TYPE_TURN_BOTH)
        {
            // The branch not taken goes back to the pool.
            Assert.Null(turn.m_NextSectionLink[2]);
            Assert.NotNull(turn.m_NextSectionLink[1]);
        }
        WaitFor(() => sections.m_MainSection != turn, 5.0f);
        Assert.Equal(cSection.eSectionType.TYPE_STRAIGHT, sections.m_MainSection.m_Type);
        float turned = (sections.m_MainSection.transform.eulerAngles.y - heading + 540.0f) % 360.0f - 180.0f;
        Assert.Equal(right ? 90.0f : -90.0f, turned, 1);
        Assert.True(Game.IsRunnerAliveAndRunnerMode());
    }

    /// <summary>A gem scores and counts once; it is hidden once collected.</summary>
    [Fact]
    public void AGemIsCollectedOnce()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        cGems gem = OnTrack(go => go.GetComponent<cGems>() != null).GetComponent<cGems>();
        int score = Stat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED);

        Touch(gem.gameObject);
        Touch(gem.gameObject);

        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED));
        Assert.False(gem.m_Renderer.enabled);
        Assert.True(Stat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED) >= score + cTweakables.m_WhiteGemsScore);
    }

    /// <summary>The track puts gadgets on its gadget spots; a magnet runs for its time and ends; a jetpack makes obstacles harmless.</summary>
    [Fact]
    public void GadgetsRunForTheirTime()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        cBoostsManager boosts = Game.m_BoostsManager;
        Assert.NotNull(OnTrack(go => go.GetComponent<cGenericPickup>() != null && go.layer == 25, 120.0f));

        Touch(boosts.m_Pickups[(int)cBoostsManager.eBoosts.BOOST_MAGNET].gameObject);
        Assert.NotNull(boosts.IsBoostActive(cBoostsManager.eBoosts.BOOST_MAGNET));
        WaitFor(() => boosts.IsBoostActive(cBoostsManager.eBoosts.BOOST_MAGNET) == null, 60.0f);

        GameObject obstacle = Obstacle();
        Touch(boosts.m_Pickups[(int)cBoostsManager.eBoosts.BOOST_JETPACK].gameObject);
        Assert.NotNull(boosts.IsBoostActive(cBoostsManager.eBoosts.BOOST_JETPACK));
        Touch(obstacle);
        Assert.True(Game.IsRunnerAlive());
    }

    /// <summary>An owned drone is launched from the HUD and absorbs one hit.</summary>
    [Fact]
    public void TheDroneAbsorbsAHit()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.Boot();
        cFatStoreManager.GetInstance().GiveItemForFree(FatStore.STANDARD_DRONE_GOOD_ITEM_ID, 1, "test");
        Program.Tap();
        Program.Wait(4.0f);
        Assert.Equal(1, Game.m_DroneUsesLeftForRun);
        Assert.False(Program.Press("UseDrone"));
        // The button shows once the run-start offers are gone.
        Program.Wait(cTweakables.m_fAirDropButtonTime);

        Assert.True(Program.Press("UseDrone"));
        Assert.True(Runner.IsDroneActivated());
        GameObject obstacle = Obstacle();
        Touch(obstacle);

        Assert.True(Game.IsRunnerAlive());
        Assert.False(obstacle.transform.parent.gameObject.activeSelf);
        Assert.Equal(0, cFatStoreManager.GetInstance().GetItemBalance(FatStore.STANDARD_DRONE_GOOD_ITEM_ID));
    }

    /// <summary>Sliding into a crate smashes it for points.</summary>
    [Fact]
    public void SlidingSmashesACrate()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        cSectionAnimation crate = OnTrack(go => go.GetComponent<cSectionAnimation>() != null, 180.0f).GetComponent<cSectionAnimation>();
        int score = Stat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED);

        Program.Swipe(Down);
        Touch(crate.gameObject);

        Assert.False(crate.m_MeshToDisable.enabled);
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED));
        Assert.True(Stat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED) >= score + 200);
        Assert.True(crate.m_EffectsToStart[0].activeSelf);
        Assert.True(Game.IsRunnerAlive());
    }

    /// <summary>At the villain base taps shoot it down; the run goes on into the next area.</summary>
    [Fact]
    public void ShootingDestroysTheBaseAndTheRunMovesToTheNextArea()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        cShootingManager shooting = Game.m_pShootingManager;
        WaitFor(() => shooting.IsShootingAllowed(), 180.0f);
        Assert.True(shooting.IsShootingActive());

        for (int i = 0; i < 20 && Stat(cStatsEnum.eIntStats.INTSTAT_BASES_DESTROYED) == 0; i++)
        {
            Program.Tap();
        }

        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_BASES_DESTROYED));
        Assert.True(Stat(cStatsEnum.eIntStats.INTSTAT_SHOTS_FIRED) >= cTweakables.m_NumberOfShots);
        WaitFor(() => Game.GetSectionsManager().m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.TOWN, 120.0f);
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_BASE));
        Assert.True(Game.IsRunnerAliveAndRunnerMode());
    }

    /// <summary>No video ready (one button); an unaffordable continue opens the not-enough popup, then, paid, the run goes on, its one death counted once.</summary>
    [Fact]
    public void AContinueBringsTheRunnerBack()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        Touch(Obstacle());
        WaitFor(() => Visible("GameOver"), 5.0f);
        Assert.False(GameObject.Find("TwoButtons"));

        Assert.True(Program.Press("Continue"));
        WaitFor(() => cPopupManager.GetInstance().IsPopupActive("popup_not_enough_microfilms"), 3.0f);
        Program.Wait(5.0f);
        Assert.False(Visible("Results_Results"));
        cFatStoreManager.GetInstance().GiveItemForFree(FatStore.MICROFILMS_CURRENCY_ITEM_ID, 1, "bought in the popup");
        Assert.True(Program.Press("Cancel"));
        WaitFor(() => Game.IsRunnerAliveAndRunnerMode() && !Game.m_bContinueMode, 10.0f);

        Assert.Equal(0, cFatStoreManager.GetInstance().GetItemBalance(FatStore.MICROFILMS_CURRENCY_ITEM_ID));
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_CONTINUES_USED));
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_DEATHS));
        Assert.True(Visible("InGame"));
        Assert.False(Visible("GameOver"));
        float distance = Game.m_fDistancePerRun;
        Program.Wait(1.0f);
        Assert.True(Game.m_fDistancePerRun > distance);
    }

    /// <summary>After a death the Pause button has faded out, so the GameOver page's Pause and Home can't end the run a second time.</summary>
    [Fact]
    public void NoSecondEndOfRunFromADeadRunsPause()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        Touch(Obstacle());
        WaitFor(() => Visible("GameOver"), 5.0f);

        Assert.False(Program.Press("Pause"));
        Program.Press("Home");
        WaitFor(() => Visible("Results_Results"), 10.0f);
        Program.Wait(2.0f);

        Assert.Equal(1, cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_DEATHS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME));
    }

    /// <summary>Ends the run on an obstacle; returns its score and the text of the highscore popup the results raised (null if none).</summary>
    static int EndRun(out string highscoreShown)
    {
        int score = Stat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED);
        GameStart.EndRun();
        highscoreShown = null;
        for (float t = 0.0f; t < 3.0f && highscoreShown == null; t += Program.FRAME)
        {
            Program.Step();
            if (cPopupManager.GetInstance().IsPopupActive("popup_unlocked_message"))
            {
                highscoreShown = UnityEngine.Object.FindObjectOfType<cPopupUnlockedMessage>().m_HighscoreText.text;
            }
        }
        return score;
    }

    /// <summary>From the results page, past its popups, straight into the next run.</summary>
    static void Retry()
    {
        while (cPopupManager.GetInstance().AreAnyPopupsActive())
        {
            cPopupManager.GetInstance().CloseAllPopups();
            Program.Wait(0.5f);
        }
        Assert.True(Program.Press("Retry"));
        Program.Wait(4.0f);
        Assert.True(Game.IsRunnerAliveAndRunnerMode());
    }

    /// <summary>
    /// When the countdown ends the results bank the run's gems and submit its score; only a
    /// better score replaces the highscore, and the results show it in a popup.
    /// </summary>
    [Fact]
    public void TheResultsBankTheGemsAndKeepTheBestScore()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        ZendeNor.cSocialPlayer me = ZendeNor.cSocialPlayerManager.GetInstance().GetMe();
        string shown;
        Touch(OnTrack(go => go.GetComponent<cGems>() != null));

        int first = EndRun(out shown);
        Assert.Equal(1, cFatStoreManager.GetInstance().GetItemBalance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.Equal(first, me.GetHighscore("Main"));
        Assert.Equal(first, cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME));
        Assert.Null(shown);                                     // the first score beats nothing

        Retry();
        Program.Wait(8.0f);
        int better = EndRun(out shown);
        Assert.True(better > first);
        Assert.Equal(better, me.GetHighscore("Main"));
        Assert.Equal(better.ToString("#,##0"), shown);

        Retry();
        int lower = EndRun(out shown);
        Assert.True(lower < better);
        Assert.Equal(better, me.GetHighscore("Main"));
        Assert.Null(shown);
    }

    /// <summary>The results keep Home locked until they are processed, so Menu pressed as they show still banks the run's gems.</summary>
    [Fact]
    public void MenuPressedAsTheResultsShowStillBanksTheGems()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        Touch(OnTrack(go => go.GetComponent<cGems>() != null));
        GameStart.EndRun();

        Assert.False(Program.Press("Menu"));
        Program.Wait(3.0f);
        Assert.Equal(1, cFatStoreManager.GetInstance().GetItemBalance(FatStore.GEMS_CURRENCY_ITEM_ID));
        Assert.True(Program.Press("Menu"));
    }

    /// <summary>An area score perk (+5) pays in its area (the jungle, where runs start) and not elsewhere.</summary>
    [Theory]
    [InlineData(cCharacterManager.eRunner.JoannaGoodtug_flying, "x6")]     // +5 in the jungle
    [InlineData(cCharacterManager.eRunner.DrQuantumFinger, "x1")]          // +5 in the town only
    public void AnAreaScorePerkPaysInItsArea(cCharacterManager.eRunner runner, string multiplier)
    {
        GameStart.FreshWorld();
        GameStart.Boot();
        cCharacterManager characters = cCharacterManager.GetInstance();
        cFatStoreManager.GetInstance().GiveItemForFreeIfNotOwned(characters.m_CharacterItemIDs[(int)runner], "test");
        characters.EquipCharacter(runner);
        Program.Wait(1.0f);

        Program.Tap();
        Program.Wait(4.0f);

        Assert.True(Game.IsRunnerMode());
        Assert.Equal(multiplier, GameObject.Find("InGame/InGame/Multiplier").GetComponent<TMPro.TextMeshProUGUI>().text);
    }

    /// <summary>A briefcase picked up in a run is banked and rolls its prize once when the run ends.</summary>
    [Fact]
    public void OneBriefcaseOnePrize()
    {
        GameStart.FreshWorld();
        Physics.autoSimulation = false;
        GameStart.StartRun();
        Touch(Game.GetSectionsManager().m_MysteryBox.m_Box);

        GameStart.EndRun();
        Program.Wait(4.0f);

        Assert.Equal(1, cFatStoreManager.GetInstance().GetItemBalance(FatStore.MYSTERY_BOX_GOOD_ITEM_ID));
        Assert.Equal(1, cMysteryBoxManager.GetInstance().GetCurrentBoxCount());
        Assert.True(cPopupManager.GetInstance().IsPopupActive("popup_MysteryBriefcase"));
    }
}
