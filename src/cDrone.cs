/*
 * Runs a timed drone that follows the runner. TryActivate spends one of the run's drone uses,
 * while ActivateTutorialDrone does not, shows the drone and starts a 30 second countdown that
 * Update drains and mirrors on the progress bar. MakeMove, Slide, Jump and the wall touches pass
 * the runner's actions on to cDroneAnimator and audio. Deactivate picks an animation and a delay
 * for each cause, then Update waits out that delay and calls ResetState, which hides the drone and
 * may show the use button again. IsActive also stays true for a short cooldown after deactivation.
 */
using UnityEngine;

public class cDrone : MonoBehaviour 
{
	public enum eDeactivationType
	{
		TIME_OUT,
		COLLISION,
		PLAYER_DEATH_HIT,
		PLAYER_DEATH_FALL,
		GAME_RESET
	}
	public enum eMoveType
	{
		TOUCH_WALL_LEFT,
		TOUCH_WALL_RIGHT
	}

	public bool							m_bActive = false;

	private Transform					selfTransform;
	private cGameManager					m_GameManager;
	/// <summary>
	/// Total active time in seconds; the bar shows time left divided by this, so 15 left of 30
	/// gives 0.5.
	/// </summary>
	private float						m_fDuration = 30.0f;

	public bool							m_bFollow;
	public Vector3						m_StartPosition= Vector3.zero;
	public Vector3						m_EndPosition = Vector3.zero;
	private float						m_fActivationTimeLeft;
	private float						m_fTimer;
	private float						m_fDelayedDeactivation;
	public cDroneAnimator				m_Animations;
	private float						m_fSlideVariation;

	public GameObject					m_DestroyObstacleEffect;
	public GameObject					m_DroneLensBeam;
	public GameObject					m_DroneObject;
	private bool						m_bReactToCollision;
	private float						m_fReactToCollisionDelay;

	private float						m_fDroneActivationCooldown;

	public Shader 						m_DroneShader;
	public Shader 						m_DroneLowEndShader;
	public Renderer 					m_DroneRenderer;
	
	private void Awake()
	{
		m_GameManager = cGameManager.GetInstance();
		selfTransform = transform;
		m_Animations = GetComponent<cDroneAnimator>();

		// These lines change the shared material, so every renderer using it gets the chosen
		// shader.
		if (m_DroneShader != null)
		{
			if (m_GameManager.m_bLowQuality)
			{
				m_DroneRenderer.sharedMaterial.shader = m_DroneLowEndShader;

				m_DroneRenderer.sharedMaterial.color = Color.white;
			}
			else
			{
				m_DroneRenderer.sharedMaterial.shader = m_DroneShader;
			}
		}

		// Leaves the drone hidden and inactive until TryActivate or ActivateTutorialDrone.
		ResetState();
	}

	private void Update()
	{
		// While the game is paused no timer counts down.
		if (m_GameManager.IsGamePaused())
		{
			return;
		}

		if (m_bActive == true)
		{
			m_fActivationTimeLeft -= Time.deltaTime;

			cEasyMenu.GetInstance().UpdateBar(cIngameProgressBar.eProgressBar.DRONE, m_fActivationTimeLeft / m_fDuration);

			if (m_fActivationTimeLeft < 0.0f)
			{
				Deactivate(eDeactivationType.TIME_OUT);
			}

			if (m_bFollow == true)
			{
				Vector3 newPosition = selfTransform.localPosition;
				// The timer advances 3 per second, so a move takes about a third of a second, and
				// clamping to exactly 1.0 lets the equality test below end it.
				m_fTimer = Mathf.Min(m_fTimer + Time.deltaTime * 3.0f, 1.0f);
				newPosition.x = Mathf.Lerp(m_StartPosition.x, m_EndPosition.x, m_fTimer);
				// Only x and z are interpolated; the current y is kept.
				newPosition.z = Mathf.Lerp(m_StartPosition.z, m_EndPosition.z, m_fTimer);

				if (m_fTimer == 1.0f)
				{
					m_bFollow = false;
				}

				selfTransform.localPosition = newPosition;
			}
		}

		if (m_fDelayedDeactivation > 0.0f)
		{
			m_fDelayedDeactivation -= Time.deltaTime;

			// The delay comes from Deactivate: 3 s after a time-out, 2 s after a collision and 10
			// s after a player death.
			if (m_fDelayedDeactivation < 0.0f)
			{
				ResetState();

				// The use button comes back only while uses remain and the tutorial manager is not
				// active and enabled.
				if (m_GameManager.m_DroneUsesLeftForRun > 0 && !m_GameManager.m_TutorialManager.isActiveAndEnabled)
				{
					cEasyMenu.GetInstance().ShowButton(cButton.eButton.INGAME_USE_DRONE, m_GameManager.m_DroneUsesLeftForRun);
				}
			}
		}

		if (m_fSlideVariation > 0.0f)
		{
			// Counts down from 1 at 5 per second, so the value sent to the animator ramps from 0
			// toward 1 over about 0.2 s.
			m_fSlideVariation -= Time.deltaTime * 5.0f;
			m_Animations.UpdateSlideVariation(Mathf.Max(0.0f, (1.0f - m_fSlideVariation)));
		}

		if (m_bReactToCollision == true)
		{
			m_fReactToCollisionDelay -= Time.deltaTime;

			// The collision response runs 0.2 s after ReactToCollision: the lens beam shows, then
			// the drone deactivates.
			if (m_fReactToCollisionDelay < 0.0f)
			{
				if (m_DroneLensBeam != null)
				{
					m_DroneLensBeam.SetActive(true);
				}

				Deactivate(eDeactivationType.COLLISION);
				m_bReactToCollision = false;
			}
		}

		if (m_fDroneActivationCooldown > 0.0f)
		{
			m_fDroneActivationCooldown -= Time.deltaTime;
		}
	}
	
	private void ResetState()
	{
		if (m_DestroyObstacleEffect != null)
		{
			m_DestroyObstacleEffect.SetActive(false);
		}

		if (m_DroneLensBeam != null)
		{
			m_DroneLensBeam.SetActive(false);
		}

		m_DroneObject.SetActive(false);
		m_bActive			= false;
		m_bFollow			= false;
		m_fDelayedDeactivation	= 0.0f;
		m_bReactToCollision = false;
		// Clearing the cooldown here can end it early: after a time-out, this reset runs 3 s in,
		// before the 5 s cooldown is over.
		m_fDroneActivationCooldown = 0.0f;

		if (m_GameManager.m_AudioManager != null)
		{
			m_GameManager.m_AudioManager.StopSound(cAudioManager.eSound.DRONE_ACTIVE_LOOP, false);
			m_GameManager.m_AudioManager.StopSound(cAudioManager.eSound.DRONE_DEATH_LOOP, false);
		}
	}
	
	public void MakeMove(Vector3 targetPosition)
	{
		// Starts the lerp that Update runs from the current local position to targetPosition.
		m_fTimer = 0.0f;
		m_StartPosition = transform.localPosition;
		m_EndPosition = targetPosition;
		m_bFollow = true;

		if (m_bActive)
		{
			m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.DRONE_SHIFT_LANE, null, true);
		}
	}
	
	public void Slide(bool bSlide)
	{
		if (bSlide == true)
		{
			// A slide starts only while the drone is active, but SLIDE_END is always sent so the
			// animator's slide flag is cleared.
			if (m_bActive == true)
			{
				m_Animations.Animate(cDroneAnimator.eType.SLIDE_START);
			}
		}
		else
		{
			m_Animations.Animate(cDroneAnimator.eType.SLIDE_END);
		}
	}
	
	public void Jump()
	{
		if (m_bActive == true)
		{
			m_Animations.Animate(cDroneAnimator.eType.JUMP);
		}
	}
	
	public bool TryActivate()
	{
		if (m_GameManager.m_TutorialManager.m_bTutorialEnabled == true)
		{
			return false;
		}

		int usesLeft = m_GameManager.m_DroneUsesLeftForRun;

		// With 2 uses left, this run drops to 1 and the button is hidden with a count of 1.
		if (usesLeft == 0)
		{
			return false;
		}

		m_GameManager.m_DroneUsesLeftForRun--;
		// Also removes one Standard_Drone item from the store inventory.
		ElneRex.cFatStoreManager.GetInstance().TakeItem(ElneRex.cFatStoreManager.kItemNames.Standard_Drone.ToString(), 1, "In Game Use");
		cEasyMenu.GetInstance().HideButton(cButton.eButton.INGAME_USE_DRONE, usesLeft - 1);
		cEasyMenu.GetInstance().ShowBar(cIngameProgressBar.eProgressBar.DRONE);
		
		m_fActivationTimeLeft = m_fDuration;
		m_fDelayedDeactivation = 0.0f;
		m_DroneObject.SetActive(true);
		m_Animations.Animate(cDroneAnimator.eType.ACTIVATE);
		m_bActive = true;
		m_bFollow = false;
		// Snaps to the runner holder's local position so the drone starts beside the runner.
		selfTransform.localPosition = m_GameManager.GetCharacterController().m_RunnerHolder.transform.localPosition;
		return true;
	}

	/// <summary>
	/// Activates like TryActivate but skips the tutorial check, spends no use and takes no store
	/// item.
	/// </summary>
	public void ActivateTutorialDrone()
	{
		cEasyMenu.GetInstance().ShowBar(cIngameProgressBar.eProgressBar.DRONE);
		
		m_fActivationTimeLeft = m_fDuration;
		m_fDelayedDeactivation = 0.0f;
		m_DroneObject.SetActive(true);
		m_Animations.Animate(cDroneAnimator.eType.ACTIVATE);
		m_bActive = true;
		m_bFollow = false;
		selfTransform.localPosition = m_GameManager.GetCharacterController().m_RunnerHolder.transform.localPosition;
	}
	
	public void MakeMove(eMoveType type)
	{
		switch (type)
		{
			case eMoveType.TOUCH_WALL_LEFT:
			{
				m_Animations.Animate(cDroneAnimator.eType.TOUCH_LEFT);
				break;
			}
			case eMoveType.TOUCH_WALL_RIGHT:
			{
				m_Animations.Animate(cDroneAnimator.eType.TOUCH_RIGHT);
				break;
			}
		}
	}

	public void Deactivate(eDeactivationType type)
	{
		if (cEasyMenu.GetInstance() != null)
		{
			cEasyMenu.GetInstance().HideBar(cIngameProgressBar.eProgressBar.DRONE);
		}

		m_bActive = false;
		m_bFollow = false;
		// The cooldown keeps IsActive true for up to 5 s, though ResetState can clear it sooner.
		m_fDroneActivationCooldown = 5.0f;
		
		switch (type)
		{
			case eDeactivationType.TIME_OUT:
			{
				m_Animations.Animate(cDroneAnimator.eType.DEACTIVATE);
				m_GameManager.m_BoostsManager.ActivateInvincibilityCooldown();
				m_fDelayedDeactivation = 3.0f;
				break;
			}
			case eDeactivationType.COLLISION:
			{
				m_Animations.Animate(cDroneAnimator.eType.DEATH_HIT);
				m_GameManager.m_BoostsManager.ActivateInvincibilityCooldown();
				m_fDelayedDeactivation = 2.0f;
				break;
			}
			case eDeactivationType.PLAYER_DEATH_HIT:
			case eDeactivationType.PLAYER_DEATH_FALL:
			{
				m_fDelayedDeactivation = 10.0f;
				m_Animations.Animate(cDroneAnimator.eType.DEATH_FALL);
				// Cancels a pending ReactToCollision so that no collision deactivation follows the
				// death.
				m_bReactToCollision = false;
				break;
			}
			case eDeactivationType.GAME_RESET:
			{
				// A game reset clears everything at once, with no delayed stage.
				ResetState();
				break;
			}
		}
	}

	public  bool IsActive()
	{
		return m_bActive || (m_fDroneActivationCooldown > 0.0f);
	}

	public void ReactToCollision()
	{
		// Update acts on this flag once the 0.2 s delay set below has run out.
		m_bReactToCollision = true;


		if (m_DestroyObstacleEffect != null)
		{
			m_DestroyObstacleEffect.SetActive(true);
		}

		m_fReactToCollisionDelay = 0.2f;
	}

	public float GetDuration()
	{
		return m_fDuration;
	}

	public void PlayTurnSound()
	{
		if (m_bActive)
		{
			m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.DRONE_TURN, null, true);
		}
	}
	
	public void TriggerSlideVariation()
	{
		// Restarts the slide variation ramp that Update sends to the animator.
		m_fSlideVariation = 1.0f;
	}
}
