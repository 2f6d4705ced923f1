using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the program does (the host's builders and frame step) on a fresh data folder.
/// </summary>
static class GameStart
{
    /// <summary>A fresh world: no objects, a new empty data folder (returned).</summary>
    public static string FreshWorld()
    {
        PlayerLoopStandIn.Reset();
        // The store's events are static, as in the SDK: handlers of an earlier world's objects are dropped.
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
        // So are the game's own static events.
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
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
        return data;
    }

    /// <summary>Boots to the main menu ("HUB"), or to the tutorial run when playedTutorial is false.</summary>
    public static void Boot(bool playedTutorial = true)
    {
        Scenes.Register();
        Scenes.BuildBoot();
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_PLAYED_TUTORIAL, playedTutorial);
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
}
