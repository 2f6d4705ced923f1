using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class cShootingManager : MonoBehaviour {

	bool m_bShootingActive = false;
	public bool m_bFirstTankMarked = false;

	public bool m_bShootingAllowed = false;

	public bool m_bAnimateTapToShoot = false;
	public float m_fAnimateTapToShootTimer = 0.0f;

	public bool m_bAnimateBaseDestroyed = false;
	public float m_fAnimateBaseDestroyedTimer = 0.0f;
	public bool m_bBaseDestroyedShown = false;

	public int m_NumberOfShots = 0;
	public int m_BaseNumber = 0;
	public int m_ShotsRequired = 0; // required shots to destroy remaining buildings

	/// <summary>
	/// Parallel to the shot count list: every add and remove must touch both at the same index.
	/// </summary>
	public List<cShootingDestructible> m_DestructibleList = new List<cShootingDestructible>();
	public List<int> m_DestructibleShotCount = new List<int>();		// counts the shots that were made till the building is destroyed

	private bool m_bBaseDestroyed = false;

	cAudioManager.eSound[] m_AdultShot = new cAudioManager.eSound[] { cAudioManager.eSound.ADULT_SHOT_1, cAudioManager.eSound.ADULT_SHOT_2, cAudioManager.eSound.ADULT_SHOT_3 };
	cAudioManager.eSound[] m_KidShot   = new cAudioManager.eSound[] { cAudioManager.eSound.KID_SHOT_1, cAudioManager.eSound.KID_SHOT_2, cAudioManager.eSound.KID_SHOT_3 };
	
	void Start () {
		if (m_DestructibleList.Count > 0) {
			m_DestructibleList.Clear();
		}
	}
	
	/// <summary>
	/// Duplicates are detected by instance id, so a second trigger enter for the same object adds
	/// nothing.
	/// </summary>
	public void AddDestructibleObject(cShootingDestructible destructible) {
		for (int i = 0; i < m_DestructibleList.Count; ++i) {
			if (destructible.gameObject.GetInstanceID() == m_DestructibleList[i].gameObject.GetInstanceID()) {
				return;
			}
		}
		m_DestructibleList.Add(destructible);
		m_DestructibleShotCount.Add(0);

		// The first target after a base starts begins with 4 shots, so one shot destroys it. Index
		// 0 is whatever is first in the list, which is not necessarily the object just added.
		if (m_bFirstTankMarked == false) {
			m_DestructibleShotCount[0] = 4;
			m_bFirstTankMarked = true;
		}
	}
	
	public void RemoveDestructibleObject(cShootingDestructible destructible) {
		for (int i = 0; i < m_DestructibleList.Count; ++i) {
			if (destructible.gameObject.GetInstanceID() == m_DestructibleList[i].gameObject.GetInstanceID()) {
				m_DestructibleList.RemoveAt(i);
				m_DestructibleShotCount.RemoveAt(i);
				break;
			}
		}
	}
	
	/// <summary>
	/// Only the closest registered target to the character takes the hit; -1 marks "no distance
	/// yet" since squared distances are never negative.
	/// </summary>
	public void TryDestroyShootingTargets() {
		if (m_DestructibleList.Count > 0) {
			int i = -1;
			float fSqrDistance = -1;
			float fSqrDistance2 = -1;
			for (int a = 0; a < m_DestructibleList.Count; ++a) {
				Vector3 distanceVec = (m_DestructibleList[a].transform.position - cGameManager.GetInstance().GetCharacterController().transform.position);			// distance between fps and building
				fSqrDistance2 = distanceVec.sqrMagnitude;
				
				if (fSqrDistance2 < fSqrDistance || fSqrDistance == -1) {													// save the closest building
					fSqrDistance = fSqrDistance2;
					i = a;
				}
			}
			if (i != -1) {																									// a closest building was found
				m_DestructibleShotCount[i]++;																				// the closest building has been shot so increment counter
				
				// Five hits destroy a target; it is then dropped from both lists, so its later
				// trigger exit finds nothing to remove.
				if (m_DestructibleShotCount[i] >= 5) {																		// it needs five shots to destroy
					m_DestructibleList[i].DestroyObject();																	// destroy building
					m_DestructibleList.RemoveAt(i);
					m_DestructibleShotCount.RemoveAt(i);
				}
			}
		}
	}
	
	/// <summary>
	/// Every shot scores and counts toward the base, even when no target is in range.
	/// </summary>
	public void TryMakeShot() {
		TryDestroyShootingTargets();
		
		float fScoreEarned = cTweakables.m_ScorePerShotPistolDefault;					// calculate and add to score whenever a shot was made
		m_NumberOfShots++;																// increment shot counter
		
		cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SHOTS_FIRED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
		
		cGameManager.GetInstance().AddScore(fScoreEarned);
		
		cGameManager.GetInstance().GetCharacterController().m_cRunnerScript.PlayGunAnimation();
		
		// The flag makes the base bonus pay once per base even though shots keep counting past the
		// requirement.
		if (m_bBaseDestroyed == false && m_NumberOfShots >= m_ShotsRequired) {			// if the required shots are reached the base is destroyed
			OnBaseDestroyed();		
			m_bBaseDestroyed = true;
		}
		int iShot = UnityEngine.Random.Range(0,3);										// play a random shot sound
		
		if (cGameManager.GetInstance().GetCharacterController().m_bIsRunnerKid) {
			// Index range 0..2 matches the three-entry shot sound arrays.
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(m_KidShot[iShot]);		// play a kid shot sound
																							// also play a kid shot by tower sound, to make the sound more intense
			if (UnityEngine.Random.Range(0,2) == 0) cGameManager.GetInstance().m_AudioManager.TryPlaySound((cAudioManager.eSound.KID_SHOT_BY_1 + UnityEngine.Random.Range(0,4)), 0.1f);
		}
		else {
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(m_AdultShot[iShot]);	// play an adult shot sound
			if (UnityEngine.Random.Range(0,2) == 0) cGameManager.GetInstance().m_AudioManager.TryPlaySound((cAudioManager.eSound.ADULT_SHOT_BY_1 + UnityEngine.Random.Range(0,4)), 0.1f);	// with the same probability an adult shot by tower or kid shot by tower sound
			else cGameManager.GetInstance().m_AudioManager.TryPlaySound((cAudioManager.eSound.KID_SHOT_BY_1 + UnityEngine.Random.Range(0,4)), 0.1f);	
		} 
	}
	
	public void OnBaseDestroyed() {										// on base destroyed
		cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.EXPLOSION_LARGE);					// play the destroyed sound
		cUIManager.GetInstance().TryShowPage("ingame_BaseDestroyedPage", false);	// show destroyed page
		
		m_bAnimateBaseDestroyed = true;													// animate the destroyed page
		m_fAnimateBaseDestroyedTimer = 1.0f;
		
		cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_BASES_DESTROYED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
		cGameManager.GetInstance().AddScore(2000f);
	}
	
	/// <summary>
	/// Resets per-base state; with true it also sets up the next base's shot requirement and shows
	/// the prompt.
	/// </summary>
	public void SetShootingActive(bool bActive) {										// on new base start retrieve bases values and activate tap to play
		if (bActive) {
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.BASE_KLAXON_ALARM);
		}
		m_bFirstTankMarked = false;
		m_bShootingActive = bActive;
		if (bActive == false) m_bShootingAllowed = false;								// if not active, shooting can not be permitted
		
		m_NumberOfShots = 0;															// reset shot number
		m_bBaseDestroyedShown = false;													// reset destroyed page if shown
		
		if (bActive) {
			m_ShotsRequired = cTweakables.m_NumberOfShots;								// the number of required shots is like in the tweakables and depend on the base number
			// Each earlier base raises the requirement by 20 percent, truncated per step: with 10
			// base shots, base 0 needs 10, base 1 needs 12, base 2 needs 14.
			for (int i = 0; i < m_BaseNumber; ++i) {
				m_ShotsRequired += (int)(0.2f*m_ShotsRequired);
			}
			// Incremented after the loop, so the first base uses the unscaled tweakable value.
			m_BaseNumber++;																// increment basenumber
		
			m_bAnimateTapToShoot = true;												// ani tap to shoot page
			m_fAnimateTapToShootTimer = 1.5f;
			
			cUIManager.GetInstance().ShowPage("ingame_TapToShootPage");
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.COUNTER_TICK);
			cGameManager.GetInstance().m_CameraManager.ToggleCameraShake(true);
			
			m_bBaseDestroyed = false;
		}
		
		if (bActive == false) {
			cEasyMenu.GetInstance().HideBar(cIngameProgressBar.eProgressBar.SHOOTING);
		}
	}
	
	/// <summary>
	/// Bases counted from zero again, so the next run's requirements start unscaled.
	/// </summary>
	public void ResetGame() {																// reset the shooting values
		m_BaseNumber = 0;																	
		m_bShootingActive = false;
		m_bAnimateTapToShoot = false;
		m_fAnimateTapToShootTimer = 0.0f;
		
		m_NumberOfShots = 0;
		m_bAnimateBaseDestroyed = false;
		m_fAnimateBaseDestroyedTimer = 0.0f;
		m_bBaseDestroyedShown = false;
		m_bBaseDestroyed = false;
	}
	
	void Update () {															// in Update fade the pages and update the shooting progress bar and when the
		if (cGameManager.GetInstance().IsGamePaused()) return;							// looking animation was played shooting is permitted
		if (m_bAnimateTapToShoot) {													// update the animation
			m_fAnimateTapToShootTimer = Mathf.Max(0.0f, m_fAnimateTapToShootTimer - Time.deltaTime);
			if (m_fAnimateTapToShootTimer == 0.0f) {
				cUIManager.GetInstance().HidePage("ingame_TapToShootPage", true);
				m_bAnimateTapToShoot = false;
			}
		}
		if (m_bAnimateBaseDestroyed) {												
			m_fAnimateBaseDestroyedTimer = Mathf.Max(0.0f, m_fAnimateBaseDestroyedTimer - Time.deltaTime);
			if (m_fAnimateBaseDestroyedTimer == 0.0f) {
				cUIManager.GetInstance().HidePage("ingame_BaseDestroyedPage", true);
				m_bAnimateBaseDestroyed = false;
			}
		}
		if (m_bShootingActive) {
			bool bLastShootingAllowed = m_bShootingAllowed;
			// Shooting is allowed only while the animator's base layer is in the gun-running
			// state; the bar is shown once on the transition into it.
			m_bShootingAllowed = (cGameManager.GetInstance().GetAnimationController().m_CharacterAnimator.GetCurrentAnimatorStateInfo(0).IsName("_run_with_gun"));
			if (m_bShootingAllowed && m_bShootingAllowed != bLastShootingAllowed) {
				cEasyMenu.GetInstance().ShowBar(cIngameProgressBar.eProgressBar.SHOOTING);
			}
			
			if (m_bShootingAllowed) {
				// Progress can exceed 1 once shots pass the requirement.
				cEasyMenu.GetInstance().UpdateBar(cIngameProgressBar.eProgressBar.SHOOTING, (float)m_NumberOfShots / (float)m_ShotsRequired);
			}
		}
	}
	
	public bool IsShootingAllowed() {				// returns wether the shooting is permitted
		return m_bShootingAllowed;
	}
	public bool IsShootingActive() {				// returns wether the shooting is pending
		return m_bShootingActive;
	}
}
