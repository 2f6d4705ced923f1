/*
 * Runs the main-menu hub. While the hub is active and the tutorial is done, Update counts down
 * staggered timers that open the daily-play popup, the starter-pack prompt, the new-item icon
 * refresh and a remote message popup. Page enter and exit events from cUIPage reset those timers
 * through OnActivateHUB. On returning from certain pages they also show an interstitial advert for
 * that page. Any advert records which audio was enabled, fades it out and blocks UI input, and
 * Update restores both once the ad framework stops reporting active. A coroutine polls every three
 * seconds to reveal the rewarded-video button.
 */
using UnityEngine;
using System.Collections;
using ElneRex;

public class cHUBActions : MonoBehaviour 
{
	public GameObject	m_VideoButton;
	public GameObject	m_FacebookLikeButton;
	public GameObject	m_TwitterFollowButton;

	// Internal
	private bool	m_bAdActive		= false;
	/// <summary>
	/// True while the CheckIfVideoIsAvailable poll is meant to run; OnPageEnter reads it to stop
	/// the poll when another page opens.
	/// </summary>
	private bool	m_bVideoChecking = false;

	/// <summary>
	/// Countdown timers in seconds, set by OnActivateHUB and consumed in Update; zero means that
	/// action has fired or been dropped.
	/// </summary>
	private float	m_fDailyPlayDelay;
	private float	m_fNewItemsNotificationDelay;
	private float	m_fFFMessageDelay;
	private float	m_fStarterPackDelay;

	/// <summary>
	/// Whether music and sound were enabled when an advert started, so Update turns back on only
	/// what UpdateSoundFadingOnAdvert turned off.
	/// </summary>
	private bool 	m_MusicWasPlaying = false;
	private bool 	m_SFXWasPlaying = false;

	/// <summary>
	/// Gates the popup timers in Update; set by OnActivateHUB and cleared when the HUB or
	/// Top_Bar_Hub page exits.
	/// </summary>
	private bool	m_bIsInHUB = false;

	// Set to true to show the Facebook Like window, set to false to show the Twitter Follow window
	private bool m_bShowFBButton = true;

	/// <summary>
	/// In low quality mode, menu music is started once, the first time Update passes the hub
	/// checks.
	/// </summary>
	private bool	m_bLowQualityStartMusicOnce = true;
	
	private void Start()
	{	
		// Subscribes to the static page events, so every return to the hub reschedules popups and
		// may show an advert.
		cUIPage.OnPageEnterAction	+= OnPageEnter;	
		cUIPage.OnPageExitAction	+= OnPageExit;

		cFatStoreManager.GetInstance().AddRule_alwaysHaveItem("Character_Agent_Dash", "Giving Default Character", true);
		OnActivateHUB();
	}

	public void		OnActivateHUB()
	{
		// The delays stagger the hub popups: new-item icons at 0.3 s, remote message at 0.5 s,
		// daily play at 0.8 s and starter pack at 1.0 s after the hub becomes active. Calling this
		// again restarts all four.
		m_fNewItemsNotificationDelay	= 0.3f;
		m_fDailyPlayDelay				= 0.8f;
		m_fFFMessageDelay				= 0.5f; 
		m_fStarterPackDelay				= 1.0f;

		BeginVideoAvailableCheck();		
		cPopupManager.GetInstance().AllowPopupsToBeScheduled(true);
		cMissionManager.GetInstance().RefreshActiveMissionsFromSaveData();

		m_bIsInHUB = true;
	}

	private void Update()
	{
		if (!cGameManager.GetInstance().IsGameLoaded())
			return;
		
		// The advert has ended once the framework stops reporting active, so the audio fade is
		// undone, input is re-enabled and the video poll restarts.
		if (m_bAdActive && !AdFrameworkManager.GetInstance().IsActive())
		{
			m_bAdActive	= false;

			if (m_MusicWasPlaying)
			{
				cGameManager.GetInstance().m_AudioManager.FadeMusic(true, 0.5f);
				m_MusicWasPlaying = false;
			}

			if (m_SFXWasPlaying)
			{
				// ToggleSound flips the setting, so this turns back on the sound that
				// UpdateSoundFadingOnAdvert toggled off.
				cGameManager.GetInstance().ToggleSound();
				m_SFXWasPlaying = false;
			}

			cEnableAllUIInput.EnableAllUIInput(true);
			BeginVideoAvailableCheck();
		}

		if(m_bIsInHUB == true && 													//are we in the HUB (main menu)
			cPopupManager.GetInstance().m_PopupsInitialised &&						// & has the intro movie ended
			cSaveDataComponent_Player.GetInstance().GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_PLAYED_TUTORIAL))	// & has the player completed his or her first run
		{
			if (m_bLowQualityStartMusicOnce && cGameManager.GetInstance().m_bLowQuality)
			{
				cGameManager.GetInstance().m_AudioManager.PlayMusic(cAudioManager.eMusic.MENU);
				m_bLowQualityStartMusicOnce = false;
			}

			// Advance the timer (0 once done)
			if (m_fFFMessageDelay != 0.0f)
			{
				if (cSaveDataComponent_Player.GetInstance() != null)
				{
					// With 0.5 s and 60 frames per second, the delay passes zero after about 30
					// frames.
					m_fFFMessageDelay -= Time.deltaTime;
					if (m_fFFMessageDelay <= 0)
					{
						// While other pop-ups are active or queued the delay stays below zero
						// without being reset, so the check is retried every frame until the
						// queue is clear.
						if(cRemoteDataManager.GetInstance() != null && 
							cPopupManager.GetInstance() != null &&
							!cPopupManager.GetInstance().AreAnyPopupsActive() && 
							!cPopupManager.GetInstance().AreAnyPopupsInQueue())
						{
							if(cRemoteDataManager.GetInstance().HasGotNewFFMessage())
							{
								cPopupManager.GetInstance().OpenPopup("popup_FF_Message");

								// If the popup opened or was queued the timer stops; if the
								// manager did not take it, the check runs again after another 0.5
								// s.
								if(cPopupManager.GetInstance().IsPopupActive("popup_FF_Message") || 
									cPopupManager.GetInstance().IsPopupInQueue("popup_FF_Message"))
								{
									m_fFFMessageDelay = 0.0f;
								}
								else
								{
									m_fFFMessageDelay = 0.5f;
								}
							}
							else
							{
								// No new message, so this check stops until the hub is next
								// activated.
								m_fFFMessageDelay = 0.0f;
							}
						}
					}
				}
				else
				{
					m_fFFMessageDelay = 0.0f;
				}
			}
			else
			{
				m_fFFMessageDelay = 0.0f;
			}

			// Advance the timer
			if (!cDailyPlayManager.IsDisabled())
			{
				// While daily play is disabled the delay is not decremented, so it stays pending
				// instead of firing.
				if (m_fDailyPlayDelay > 0.0f)
				{
					m_fDailyPlayDelay -= Time.deltaTime;
					if (m_fDailyPlayDelay <= 0.0f)
					{
						// Clamping to zero ends the countdown, so ShowDailyPlay fires once per hub
						// activation.
						m_fDailyPlayDelay = 0.0f;
						// Trigger the popup
						if (cDailyPlayManager.GetInstance())
						{
							cDailyPlayManager.GetInstance().ShowDailyPlay();
						}
					}
				}
			}

			// Advance the timer
			if (m_fStarterPackDelay > 0.0f)
			{
				m_fStarterPackDelay -= Time.deltaTime;
				if (m_fStarterPackDelay <= 0.0f)
				{
					m_fStarterPackDelay = 0.0f;
					if (cPopupManager.GetInstance() != null && cStarterPackPrompt.GetInstance() != null)
					{
						cStarterPackPrompt.GetInstance().HasEnteredMainMenu();
					}
				}
			}

			// Advance the timer
			if (m_fNewItemsNotificationDelay > 0.0f)
			{
				m_fNewItemsNotificationDelay -= Time.deltaTime;
				if (m_fNewItemsNotificationDelay <= 0.0f)
				{
					m_fNewItemsNotificationDelay = 0.0f;
					if (cNewItemNotificationManager.GetInstance())
					{
						cNewItemNotificationManager.GetInstance().RefreshNewIcons();
					}
				}
			}
		}
	}
			
	public void		OnVideoAdClicked()
	{
		// Without a network, the button is hidden and no advert is requested.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowVideoButton(false);
			return;
		}
		
		// Marking the advert active lets Update notice when it ends and restore input and audio.
		m_bAdActive	= true;
		AdFrameworkManager.GetInstance().ShowRewardedVideo("MainMenu", "exact_microfilms");

		if (m_VideoButton)
		{
			ShowVideoButton(false);
		}

		cEnableAllUIInput.EnableAllUIInput(false);

		UpdateSoundFadingOnAdvert();
	}

	public void 	BeginVideoAvailableCheck()
	{
		m_bVideoChecking = true;
		// The coroutine is started by name so that EndVideoAvailableCheck can stop it with
		// StopCoroutine using the same string.
		StartCoroutine("CheckIfVideoIsAvailable");
	}

	public void 	EndVideoAvailableCheck()
	{
		m_bVideoChecking = false;
		StopCoroutine("CheckIfVideoIsAvailable");
	}

	IEnumerator		CheckIfVideoIsAvailable()
	{
		// Loops every three seconds until a rewarded video can be shown while online. It then
		// shows the button and stops itself, but only if m_VideoButton is assigned.
		while (true)
		{
			if (AdFrameworkManager.GetInstance().CanShowRewardedVideo("MainMenu")
				&& Application.internetReachability != NetworkReachability.NotReachable)
			{
				if (m_VideoButton)
				{
					ShowVideoButton(true);
					EndVideoAvailableCheck();
				}
			}

			yield return new WaitForSeconds(3);
		}
	}
	
	public void OnPageEnter(string pageName)
	{
		if (pageName == "HUB")
		{
			OnActivateHUB();

			// Only a return to the hub through the pause menu, outside runner mode, tries the
			// PauseQuit interstitial. The social button is shown on that path whether or not an
			// advert plays.
			if (cGameManager.GetInstance().GetExitedViaPause())
			{
				cGameManager.GetInstance().SetExitedViaPause(false);
				if (cGameManager.GetInstance())
				{
					if (!cGameManager.GetInstance().IsRunnerMode() && AdFrameworkManager.GetInstance().CanShowInterstitial("PauseQuit"))
					{
						if (AdFrameworkManager.GetInstance().ShowInterstitial("PauseQuit"))
						{
							UpdateSoundFadingOnAdvert();
							m_bAdActive = true;
						}
					}
				}
				ShowSocialButton();
			}
		}
		else if (m_bVideoChecking && pageName != "Top_Bar_Hub")
		{
			EndVideoAvailableCheck();
		}
	}

	public void		OnPageExit(string closingPageName)
	{
		// Leaving the hub stops the Update timers, and no advert is considered.
		if (closingPageName == "HUB" || closingPageName == "Top_Bar_Hub")
		{
			m_bIsInHUB = false;
			return;
		}

		if (!cGameManager.GetInstance().IsRunnerMode())
		{
			// Adverts are considered only when no overlay group is on top and the root-level
			// group's current page is HUB, that is, when a page over the hub has just closed.
			if (cUIManager.GetInstance().GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY) == null &&
				cUIManager.GetInstance().GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_ROOT_LEVEL) != null &&
				cUIManager.GetInstance().GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_ROOT_LEVEL).GetCurrentPage() == "HUB")
			{
				// Closing page names map to advert placements. An unlisted page leaves this empty,
				// so the hub is reactivated but no interstitial shows. For example, closing
				// Store_White_Background_Bottom saves the game and asks for the Store placement.
				string advertType = string.Empty;
				if (string.Compare(closingPageName, "Settings", System.StringComparison.Ordinal) == 0)
				{
					advertType = "Settings";
				}
				else if (string.Compare(closingPageName, "Store_White_Background_Bottom", System.StringComparison.Ordinal) == 0)
				{
					advertType = "Store";

					cSaveDataManager.GetInstance().SaveGame();
				}
				else if (string.Compare(closingPageName, "Leaderboard_White_Background", System.StringComparison.Ordinal) == 0)
				{
					advertType = "Friends";
				}
				else if (string.Compare(closingPageName, "Mission_Objectives", System.StringComparison.Ordinal) == 0)
				{
					advertType = "Missions";
				}
				else if (string.Compare(closingPageName, "Results_Results", System.StringComparison.Ordinal) == 0)
				{
					advertType = "ResultsQuit";
					ShowSocialButton();
				}
				
				OnActivateHUB();

				if (string.Compare(advertType, string.Empty, System.StringComparison.Ordinal) != 0)
				{
					if (cGameManager.GetInstance() && !cGameManager.GetInstance().IsRunnerMode())
					{
						if (AdFrameworkManager.GetInstance().CanShowInterstitial(advertType))
						{
							// The audio fade and the active flag are applied only if
							// ShowInterstitial reports that it showed an advert.
							if (AdFrameworkManager.GetInstance().ShowInterstitial(advertType))
							{
								UpdateSoundFadingOnAdvert();
								m_bAdActive = true;
							}
						}
					}
				}
				if (ZendeNor.cFacebookManager.GetInstance())
				{
					ZendeNor.cFacebookManager.GetInstance().ProcessLoginRewards();
				}
			}
		}
	}

	/// <summary>
	/// Requires m_VideoButton to be assigned.
	/// </summary>
	public void ShowVideoButton(bool show)
	{
		m_VideoButton.SetActive(show);
	}

	/// <summary>
	/// Reads the current settings first, then fades music out over 1 s and toggles sound off.
	/// Update later reverses only the parts recorded as true.
	/// </summary>
	private void UpdateSoundFadingOnAdvert()
	{
		m_MusicWasPlaying = cGameManager.GetInstance().m_bMusicEnabled;
		m_SFXWasPlaying = cGameManager.GetInstance().m_bSoundEnabled;

		if (m_MusicWasPlaying)
		{
			cGameManager.GetInstance().m_AudioManager.FadeMusic(false, 1.0f);
		}

		if (m_SFXWasPlaying)
		{
			cGameManager.GetInstance().ToggleSound();
		}
	}
	
	public void PressFBSocialButton()
	{
		cSaveDataComponent_Player.GetInstance().GetSaveData().PressedFBSocialButton();
		m_FacebookLikeButton.SetActive(false);
		m_TwitterFollowButton.SetActive(false);
	}

	public void PressTwitterSocialButton()
	{
		cSaveDataComponent_Player.GetInstance().GetSaveData().PressedTwitterSocialButton();
		m_FacebookLikeButton.SetActive(false);
		m_TwitterFollowButton.SetActive(false);
	}

	// Only used to test that button activation works correctly. Do not put it in the release
	public void ChangeSocialButton()
	{
		// Flips which social button ShowSocialButton tries first.
		m_bShowFBButton = !m_bShowFBButton;
	}

	/// <summary>
	/// Shows at most one of the two social buttons and alternates between them through
	/// m_bShowFBButton, skipping any the player already pressed. Trace: with the flag true and
	/// neither pressed, Facebook shows and the flag becomes false, and the next call shows Twitter
	/// and sets it true. If Twitter was pressed and the flag is false, the flag flips and the
	/// recursive call shows Facebook. That call cannot recurse again, because the both-pressed case
	/// returns earlier.
	/// </summary>
	private void ShowSocialButton()
	{
		if (cSaveDataComponent_Player.GetInstance().GetSaveData().CanShowSocialButton() == false)
		{
			m_FacebookLikeButton.SetActive(false);
			m_TwitterFollowButton.SetActive(false);
			return;
		}

		bool pressedFBButton = cSaveDataComponent_Player.GetInstance().GetSaveData().HasPressedFBSocialButton();
		bool pressedTwitterButton = cSaveDataComponent_Player.GetInstance().GetSaveData().HasPressedTwitterSocialButton();

		if (pressedFBButton && pressedTwitterButton)
		{
			// User already pressed both buttons - Hide both
			m_FacebookLikeButton.SetActive(false);
			m_TwitterFollowButton.SetActive(false);
			return;
		}

		// We only want to show one social button per results window
		if (m_bShowFBButton)
		{
			// If Facebook was already pressed, the flag flips to false and execution falls through
			// to the Twitter branch below.
			if (pressedFBButton)
			{
				// User already pressed FB button - Try to show the twitter button instead
				m_bShowFBButton = !m_bShowFBButton;
			}
			else
			{
				// Enable the FB button and disable the Twitter button
				m_FacebookLikeButton.SetActive(true);
				m_TwitterFollowButton.SetActive(false);
				
				// This will cause the Twitter button to be shown next time
				m_bShowFBButton = !m_bShowFBButton;
				return;
			}
		}
		

		if (m_bShowFBButton == false)
		{
			if (pressedTwitterButton)
			{
				// User already pressed Twitter button - Try to show the FB button instead
				m_bShowFBButton = !m_bShowFBButton;

				// Recursive call to this method will now try to show the FB button
				ShowSocialButton();
				
				// All done - return
				return;
			}


			// Enable the Twitter button and disable the FB button
			m_FacebookLikeButton.SetActive(false);
			m_TwitterFollowButton.SetActive(true);
			
			// This will cause the FB button to be shown next time
			m_bShowFBButton = !m_bShowFBButton;
			return;
		}
	}
}
