/*
 * Runs a 3-2-1-GO countdown by calling CountDown repeatedly every 0.4 s, and each call advances
 * one enum step. THREE to GO show images 0 to 3 with a tick sound. IDLE unpauses the game if the
 * countdown began from pause. OFF hides the page and stops the repeating call. PauseCounter
 * freezes the sequence by parking the current step, and CancelCounter tears it all down.
 */
using UnityEngine;
using UnityEngine.UI;

public class cStartCounter : MonoBehaviour {

	/// <summary>
	/// CountDown advances this state with ++, so the declaration order is the playback order.
	/// DELAYED_START has no branch and only uses up one tick before THREE.
	/// </summary>
	private enum e321GO {
		DELAYED_START,
		THREE,
		TWO,
		ONE,
		GO,
		
		IDLE,
		OFF
	}
	
	private float m_fStartCounterTimer = 0.0f;
	private bool m_bGamePaused = false;
	
	private e321GO m_CounterPausedState = e321GO.OFF;
	private e321GO m_StartCounterState = e321GO.OFF;
	
	/// <summary>
	/// Indices 0 to 3 match THREE, TWO, ONE and GO.
	/// </summary>
	public cStartCounterImageScale[] m_pImage = new cStartCounterImageScale[4];
	
	
	void Start () {
		cGameManager.GetInstance().m_StartCounter = this;
	}

	public void StartCounter(bool bGamePaused, bool gameStart) {
		if (cGameManager.GetInstance().m_TutorialManager.m_bTutorialEnabled && cGameManager.GetInstance().m_bGamePausedByTutorial) {
			return;
		}
		m_CounterPausedState = e321GO.OFF;

		m_bGamePaused = bGamePaused;
		// From pause, THREE shows at 0.5 s, GO at 1.7 s, the unpause happens at 2.1 s and the stop
		// at 2.5 s. At game start, the delayed step takes 0.8 s and THREE follows at 1.2 s. With
		// neither flag set, the state and timer keep their current values.
		if (bGamePaused) {											// if on pause start counter immediately 
			m_StartCounterState = e321GO.THREE;
			m_fStartCounterTimer = 0.5f;
		}else if (gameStart){											// if not delay a little
			m_StartCounterState = e321GO.DELAYED_START;
			m_fStartCounterTimer = 0.8f;
		}
		
		// Clearing first keeps repeated calls from stacking two schedules.
		CancelInvoke();													// update counter every x seconds
		InvokeRepeating("CountDown", m_fStartCounterTimer, 0.4f);
	}
	
	public void CancelCounter() {										// if needed, cancel counter
		
		if (cUIManager.GetInstance().IsPageVisibleOrBecomingVisible("ingame_321GO_Page")) {
			cUIManager.GetInstance().HidePage("ingame_321GO_Page", false);
		}
		m_StartCounterState = e321GO.OFF;
		m_fStartCounterTimer = 0.0f;
		
		// The game is unpaused only if this countdown was started from pause.
		if(m_bGamePaused) {
			cGameManager.GetInstance().SetPause(false);
		}
		m_bGamePaused = false;
		
		for (int i = 0; i < m_pImage.Length; ++i) {						// disable the images if needed
			if (m_pImage[i].gameObject.activeSelf) {
				m_pImage[i].Disable();
			}
		}

		CancelInvoke();													// cancel invoke
	}
	
	public bool IsPaused() {
		return !(m_CounterPausedState == e321GO.OFF);
	}
	
	public bool IsShowing() {											// is the counter showing
		return !(m_StartCounterState == e321GO.OFF);
	}
	
	public void PauseCounter(bool bPaused) {							// to pause the counter
		if (bPaused) {													// set paused state and hide
			// While the saved state is not OFF, CountDown returns early, so the sequence holds at
			// the parked step.
			m_CounterPausedState = m_StartCounterState;	
			m_StartCounterState = e321GO.IDLE;
		}else{															// unhide and resume
			m_StartCounterState = m_CounterPausedState;
			m_CounterPausedState = e321GO.OFF;
		}
	}

	private void CountDown() {											// update the countdown and fade the visible image
		// A skipped tick does not advance the state, so each one lengthens the countdown by 0.4 s.
		if (m_CounterPausedState != e321GO.OFF || cGameManager.GetInstance().IsAdShowing()) {				// do nothing if counter is paused or an ad is showing
			return;
		}
		if( m_StartCounterState == e321GO.THREE) {
			cUIManager.GetInstance().TryShowPage("ingame_321GO_Page", false);
			
			m_pImage[0].gameObject.SetActive(true);
			m_pImage[0].FadeIn();
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.COUNTER_TICK);
		}
		else if ( m_StartCounterState == e321GO.TWO) {
			m_pImage[1].gameObject.SetActive(true);
			m_pImage[1].FadeIn();
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.COUNTER_TICK);
		}
		else if ( m_StartCounterState == e321GO.ONE) {
			m_pImage[2].gameObject.SetActive(true);
			m_pImage[2].FadeIn();
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.COUNTER_TICK);
		}
		else if (m_StartCounterState == e321GO.GO) {
			m_pImage[3].gameObject.SetActive(true);
			m_pImage[3].FadeIn();
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.COUNTER_GO);
		}
		else if (m_StartCounterState == e321GO.IDLE) {
			if (m_bGamePaused) {						// if started from pause unpause game
				cGameManager.GetInstance().SetPause(false);
			}
			m_bGamePaused = false;
		}
		else if (m_StartCounterState == e321GO.OFF) {
			cUIManager.GetInstance().HidePage("ingame_321GO_Page", false);
			CancelInvoke();
		}

		// OFF is the last step and is never incremented, so the state stays within the enum.
		if (m_StartCounterState != e321GO.OFF) {
			m_StartCounterState++;
		}
	}
}
