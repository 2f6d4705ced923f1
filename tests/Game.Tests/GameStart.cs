// Shared start of the tests: the game started as the program starts it (the host's builders and frame step), on a fresh data folder.
using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

static class GameStart
{
    static string m_Data;

    /// <summary>A fresh world: no objects, the static state of a new process, a new empty data folder (returned).</summary>
    public static string FreshWorld()
    {
        NewProcess();
        if (m_Data != null && Directory.Exists(m_Data))
        {
            Directory.Delete(m_Data, true);
        }
        m_Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(m_Data);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_Data);
        return m_Data;
    }

    /// <summary>Boots to the main menu ("HUB"), or to the tutorial run when playedTutorial is false.</summary>
    public static void Boot(bool playedTutorial = true)
    {
        Scenes.Register();
        Scenes.BuildBoot();
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_PLAYED_TUTORIAL, playedTutorial);
        Assert.True(Program.Boot(60.0f));
    }

    /// <summary>The program started again on the same data folder: it boots on what was saved.</summary>
    public static void Restart()
    {
        NewProcess();
        Scenes.Register();
        Scenes.BuildBoot();
        Assert.True(Program.Boot(60.0f));
    }

    /// <summary>Boots to the main menu and taps to start a run; returns when the runner runs.</summary>
    public static void StartRun()
    {
        Boot(true);
        Program.Tap();
        Program.Wait(4.0f);
        Assert.True(cGameManager.GetInstance().IsRunnerMode());
    }

    /// <summary>The runner hits an obstacle (as cRunnerCollisions reports it); returns when the results page is up.</summary>
    public static void EndRun()
    {
        cGameManager.GetInstance().SetRunnerDead(true, cRunner.eAnimationTime.DEATH_HIT);
        for (float t = 0.0f; t < 20.0f && !cUIManager.GetInstance().IsPageVisible("Results_Results"); t += Program.FRAME)
        {
            Program.Step();
        }
        Assert.True(cUIManager.GetInstance().IsPageVisible("Results_Results"));
    }

    /// <summary>No objects; the static events of the store and of the game hold no handlers of an earlier world's objects.</summary>
    static void NewProcess()
    {
        PlayerLoopStandIn.Reset();
        Physics.autoSimulation = true;
        StoreEvents.OnSoomlaStoreInitialized = delegate { };
        StoreEvents.OnItemPurchased = delegate { };
        StoreEvents.OnMarketPurchaseStarted = delegate { };
        StoreEvents.OnMarketPurchase = delegate { };
        StoreEvents.OnMarketPurchaseCancelled = delegate { };
        StoreEvents.OnRestoreTransactionsFinished = delegate { };
        StoreEvents.OnMarketItemsRefreshFinished = delegate { };
        StoreEvents.OnUnexpectedErrorInStore = delegate { };
        StoreEvents.OnUnexpectedStoreError = delegate { };
        SoomlaStore.TestOnlyMarketPays = false;
        cUIPage.OnPageShow = delegate { };
        cUIPage.OnPageHide = delegate { };
        cUIPage.OnPageEnterAction = delegate { };
        cUIPage.OnPageExitAction = delegate { };
        cUIPage.OnPageClosedViaBackButton = delegate { };
        cUITab.OnTabPressed = delegate { };
        cPopupManager.OnPopupAdded = delegate { };
        cMissionManager.OnMissionsChanged = delegate { };
        cDailyChallengeManager.OnLettersCompleted = delegate { };
        cDailyChallengeManager.OnLetterCollected = delegate { };
        cDailyChallengeManager.OnWordChanged = delegate { };
        cMysteryBoxManager.OnMysteryRewardGiven = delegate { };
        cMysteryBoxManager.OnMysteryRewardDismissed = delegate { };
        // The loading bar's sum is static, as in the game: a new process starts it at 0.
        cGameInit.m_fLoadingProgress = 0.0f;
    }
}
