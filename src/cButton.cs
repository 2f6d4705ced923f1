/*
 * Handles a UI button press by switching on the button type chosen in the inspector. The types
 * cover in-game controls (pause, slow motion, drone, score multiplier), menu pages and popups,
 * audio toggles and plain click sounds. Most actions go through the cGameManager, cUIManager,
 * cPopupManager and cEasyMenu singletons and play a feedback sound through the game manager's
 * audio manager. Several page-changing cases first check that the UI manager is not
 * mid-transition, so a quick second press is dropped. Every press, whatever its type, ends by
 * resetting the input manager.
 */
using UnityEngine;

public class cButton : MonoBehaviour 
{
	public enum eButton
	{
		PAUSE_HOME,
		INGAME_PAUSE,
		INGAME_SLOMO,
		TAP_TO_PLAY,
		SHOW_IAP_GEMS,
		SHOW_IAP_MICROFILMS,
		SHOW_MISSIONS,
		OPEN_DEALS_POPUP,
		CLOSE_ALL_POPUPS,
		TOGGLE_MUSIC,
		TOGGLE_SOUND,
		TUTORIAL,
		CREDITS,
		DEFAULT_BUTTON_PRESS,
		DEFAULT_BUTTON_CANCEL,
		DEFAULT_BUTTON_CONFIRM,
		SHOP,
		INGAME_PLUS_5_MULTIPLIER,
		INGAME_AIRDROP,
		OPEN_STARTERPACK,
		OPEN_BARGAINPACK,
		OPEN_VALUEPACK,
		OPEN_PREMIUM_PACK,
		INGAME_BUY_DRONE,
		INGAME_USE_DRONE,
        COUNT
	};
	/// <summary>
	/// Defaults to COUNT, which matches no case, so pressing an unconfigured button only resets
	/// input.
	/// </summary>
	public eButton m_ButtonType = eButton.COUNT;

    /// <summary>
    /// Reads m_ButtonType at press time, so changing the field at runtime changes what the next
    /// press does.
    /// </summary>
    public void ButtonPressed()
    {
		switch(m_ButtonType)
		{
		case eButton.PAUSE_HOME:
            // Ignored while UI pages are still transitioning. Otherwise it flags the exit as made
            // via pause, hides all active groups and starts the quit transition, then switches to
            // menu music and turns in-game sounds back on.
            if (!cUIManager.GetInstance().IsWaitingForPages())
            {
                cGameManager.GetInstance().SetExitedViaPause(true);

                cUIManager.GetInstance().HideAllActiveGroups();

                cGameManager.GetInstance().StartFullScreenTransitionOnGameQuit();

                cGameManager.GetInstance().m_AudioManager.PlayMusic(cAudioManager.eMusic.MENU);

                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_CONFIRM, null, true);
                cGameManager.GetInstance().m_AudioManager.ToggleInGameSounds(true);
            }
			break;
		case eButton.INGAME_PAUSE:
            if (!cUIManager.GetInstance().IsWaitingForPages())
            {
                // Records the pause in the store manager and marks the pause as player-made. It
                // then clears pending input and cancels the start counter before pausing and
                // showing the pause page, and turns in-game sounds off last.
                ElneRex.cFatStoreManager.GetInstance().LevelUpPauseLevel("mainLevel");
                cGameManager.GetInstance().m_bGamePausedByPlayer = true;
                cGameManager.GetInstance().m_InputManager.ResetInput();
                // cancel the start counter if we're in it.
                cGameManager.GetInstance().m_StartCounter.CancelCounter();

                // force player to stop running/jumping.
                cGameManager.GetInstance().SetPause(true);
                cUIManager.GetInstance().ShowPage("pause_ui_page");

                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);
                cGameManager.GetInstance().m_AudioManager.ToggleInGameSounds(false);
            }
			break;
        case eButton.INGAME_SLOMO:
            // With the tutorial on, the boost fires only when the tutorial manager allows the tap,
            // and the tutorial is told first; a press at any other time does nothing. Outside the
            // tutorial every press fires it, and in both cases the button is hidden afterwards.
            if (cGameManager.GetInstance().m_TutorialManager.m_bTutorialEnabled)
            {
                if (cGameManager.GetInstance().m_TutorialManager.CanTapSloMo())
                {
                    cGameManager.GetInstance().m_TutorialManager.TapSloMoButton();
                    cGameManager.GetInstance().m_BoostsManager.EnableBoost(cBoostsManager.eBoosts.BOOST_SLOMO);
                    cEasyMenu.GetInstance().HideButton(eButton.INGAME_SLOMO);
                }
            }
            else
            {
                cGameManager.GetInstance().m_BoostsManager.EnableBoost(cBoostsManager.eBoosts.BOOST_SLOMO);
                cEasyMenu.GetInstance().HideButton(eButton.INGAME_SLOMO);
            }
            break;
        case eButton.INGAME_USE_DRONE:
            {
            // The braces give these locals their own scope, because all switch sections otherwise
            // share one.
            cTutorialManager tutorial = cGameManager.GetInstance().m_TutorialManager;
            // Outside the tutorial, TryActivate is called only when no cooldown is running, and
            // the cooldown starts only if TryActivate returns true.
            cCharacterController charController = cGameManager.GetInstance().GetCharacterController();

            // If the tutorial is active, make sure we are waiting for a input of the correct type
            if (tutorial.m_bTutorialEnabled)
            {
                // In the tutorial the drone starts only if the tutorial is waiting for exactly the
                // ACTIVATE_DRONE input and the drone is not already active. The tutorial then goes
                // back to RUNNING, the cooldown starts and the button is hidden with a count of 0.
                bool correctInput = (tutorial.m_Stage == cTutorialManager.eStage.WAIT_FOR_INPUT && tutorial.m_WaitForInput == cTutorialManager.eInput.ACTIVATE_DRONE);

                // Only activate the drone if the correct input was requested
                if (correctInput && !charController.IsDroneActivated())
                {
                    charController.m_Drone.ActivateTutorialDrone();
                    tutorial.SetTutorialStage(cTutorialManager.eStage.RUNNING);

                    charController.SetDroneCooldown();

                    cEasyMenu.GetInstance().HideButton(eButton.INGAME_USE_DRONE, 0);
                }
            }
            else if (!charController.IsDroneOnCooldown() && charController.m_Drone.TryActivate())
            {
                // Activate the drone on cooldown, otherwise we run the normal code
                charController.SetDroneCooldown();
            }
            }
            break;
        case eButton.INGAME_PLUS_5_MULTIPLIER:
            // Consumes one multiplier item, then reads the balance left after that and passes it
            // to HideButton; for example, 3 owned becomes 2.
            ElneRex.cFatStoreManager.GetInstance().TakeItem("5X_Multiplier", 1, "In Game Use");
            int balance = ElneRex.cFatStoreManager.GetInstance().GetItemBalance("5X_Multiplier");

            // Stores 5 as the player's temporary score multiplier, then asks the game manager to
            // update the score multiplier.
            cSaveDataComponent_Player.GetInstance().GetSaveData().SetTemporaryScoreMultiplier(5);
            cGameManager.GetInstance().UpdateScoreMultiplier();

            cEasyMenu.GetInstance().HideButton(eButton.INGAME_PLUS_5_MULTIPLIER, balance);

            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);
            break;
		case eButton.INGAME_AIRDROP:
			break;
		case eButton.TAP_TO_PLAY:
            // Hides everything before telling cEasyMenu that play was pressed, unless pages are
            // still transitioning.
            if (!cUIManager.GetInstance().IsWaitingForPages())
            {
                cUIManager.GetInstance().HideEverything();

	            cEasyMenu.GetInstance().ButtonPlayPressed();
            }
			break;
		case eButton.SHOW_IAP_GEMS:
            // Gems, microfilms and missions share one guard: none of them opens while any of the
            // three is becoming visible or hidden, so a new page never starts during another's
            // transition. The next two cases repeat the same check.
            if (!cUIManager.GetInstance().IsPageBecomingHidden("Gradient_BG_Microfilms") 
                && !cUIManager.GetInstance().IsPageBecomingVisible("Gradient_BG_Microfilms") 
                && !cUIManager.GetInstance().IsPageBecomingHidden("Gradient_BG_Gems") 
                && !cUIManager.GetInstance().IsPageBecomingVisible("Gradient_BG_Gems")
                && !cUIManager.GetInstance().IsPageBecomingHidden("Mission_Objectives") 
                && !cUIManager.GetInstance().IsPageBecomingVisible("Mission_Objectives"))
            {
			    cUIManager.GetInstance().ShowPage("Gradient_BG_Gems");
                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);

            }
			break;
		case eButton.SHOW_IAP_MICROFILMS:
            if (!cUIManager.GetInstance().IsPageBecomingHidden("Gradient_BG_Microfilms")
                && !cUIManager.GetInstance().IsPageBecomingVisible("Gradient_BG_Microfilms")
                && !cUIManager.GetInstance().IsPageBecomingHidden("Gradient_BG_Gems")
                && !cUIManager.GetInstance().IsPageBecomingVisible("Gradient_BG_Gems")
                && !cUIManager.GetInstance().IsPageBecomingHidden("Mission_Objectives")
                && !cUIManager.GetInstance().IsPageBecomingVisible("Mission_Objectives"))
            {
			    cUIManager.GetInstance().ShowPage("Gradient_BG_Microfilms");
                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);
            }

			break;
		case eButton.SHOW_MISSIONS:
            if (!cUIManager.GetInstance().IsPageBecomingHidden("Gradient_BG_Microfilms")
                && !cUIManager.GetInstance().IsPageBecomingVisible("Gradient_BG_Microfilms")
                && !cUIManager.GetInstance().IsPageBecomingHidden("Gradient_BG_Gems")
                && !cUIManager.GetInstance().IsPageBecomingVisible("Gradient_BG_Gems")
                && !cUIManager.GetInstance().IsPageBecomingHidden("Mission_Objectives")
                && !cUIManager.GetInstance().IsPageBecomingVisible("Mission_Objectives"))
            {
			    cUIManager.GetInstance().ShowPage("Mission_Objectives");
                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);

            }

			break;
		case eButton.OPEN_DEALS_POPUP:
			// Each deal button opens its own named popup through the popup manager and plays no
			// sound.
			cPopupManager.GetInstance().OpenPopup("popup_Deals_Purchase");
			break;
		case eButton.OPEN_STARTERPACK:
			cPopupManager.GetInstance().OpenPopup("popup_StarterDeal");
			break;
		case eButton.OPEN_BARGAINPACK:
			cPopupManager.GetInstance().OpenPopup("popup_BargainDeal");
			break;
		case eButton.OPEN_VALUEPACK:
			cPopupManager.GetInstance().OpenPopup("popup_ValueDeal");
			break;
		case eButton.OPEN_PREMIUM_PACK:
			cPopupManager.GetInstance().OpenPopup("popup_PremiumDeal");
			break;
		case eButton.CLOSE_ALL_POPUPS:
            cPopupManager.GetInstance().CloseAllPopups();
			break;
		case eButton.TOGGLE_MUSIC:
			cGameManager.GetInstance().ToggleMusic();
			break;
		// The sound toggle plays its click after toggling, whereas the music toggle plays no
		// sound.
		case eButton.TOGGLE_SOUND:
			cGameManager.GetInstance().ToggleSound();
            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);
			break;
		case eButton.TUTORIAL:
			cGameManager.GetInstance().StartFullScreenTransitionOnTutorialStart();
            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_CONFIRM, null, true);
			break;
		case eButton.CREDITS:
            cUIManager.GetInstance().ShowPage("Credits");
            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);
			break;
		// The cancel, press and confirm defaults only play the back, press and confirm sounds.
		case eButton.DEFAULT_BUTTON_CANCEL:
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK, null, true);
			break;
		case eButton.DEFAULT_BUTTON_PRESS:
            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);
			break;
		case eButton.DEFAULT_BUTTON_CONFIRM:
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_CONFIRM, null, true);
			break;
		// Plays the click before showing the gadget page, then tells the starter pack prompt that
		// the shop was entered, but only if that singleton exists.
		case eButton.SHOP:
            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);
			cUIManager.GetInstance().ShowPage("gadget");

			if(cStarterPackPrompt.GetInstance() != null)
			{
				cStarterPackPrompt.GetInstance().HasEnteredShop();
			}
			break;
		default:
			break;
		}
		// Runs after every case, including the default case and presses that were ignored.
		cGameManager.GetInstance().m_InputManager.ResetInput();

    }
}
