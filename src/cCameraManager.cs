/*
 * The camera's Animator is driven from game events. Camera enum values are mapped to Animator
 * triggers and bools, and two blend floats wander randomly while the shooting shake or the jetpack
 * is active. Awake caches parameter hashes and adds a shake component. Start keeps the camera off
 * and audio muted until GameStarted. SetCamera always lets the base-transition and jetpack-off
 * cues through, but drops every other cue while the main section is transitioning to base.
 * ResetGame and ContinueGame put the layers back to known states and clear pending triggers, so
 * cues from the previous run do not fire after a restart.
 */
using UnityEngine;

public class cCameraManager : MonoBehaviour
{
	public enum eCamera
	{
		CAMERA_HQ_IDLE = 0,
		CAMERA_HQ_START_RUN,
		CAMERA_RUN,
		CAMERA_CHANGE_LANE_LEFT,
		CAMERA_CHANGE_LANE_RIGHT,
		CAMERA_JUMP,
		CAMERA_SLIDE_START,
		CAMERA_DEATH_HIT,
		CAMERA_DEATH_SLIDE,
		CAMERA_DEATH_FALL,
		CAMERA_DEATH_STUMBLE,
		CAMERA_JETPACK_ON,
		CAMERA_JETPACK_OFF,
		CAMERA_TURN_LEFT_IN,
		CAMERA_TURN_LEFT_OUT,
		CAMERA_TURN_RIGHT_IN,
		CAMERA_TURN_RIGHT_OUT,
		CAMERA_TRANSITION_TO_BASE,
		CAMERA_SHAKE_SHOOTING,
		CAMERA_JETPACK_BLEND
	};

	public enum eCameraShake
	{
		FALLING_ROCKS
	};
	
	public Animator						m_Animator;
	/// <summary>
	/// Hashed parameter IDs, filled once in Awake, so per-event calls avoid hashing strings again.
	/// </summary>
	private int m_TriggerStartRunID;
	private int m_TriggerJumpID;
	private int m_TriggerDeathStumbleID;
	private int m_TriggerDeathSlideID;
	private int m_TriggerDeathFallID;
	private int m_TriggerDeathHitID;
	private int m_TriggerTransitionToBaseID;
	private int m_bTurnLeftID;
	private	int m_bTurnRightID;
	private int m_TriggerSwitchLaneLeftID;
	private int m_TriggerSwitchLaneRightID;
	private int m_TriggerJetpackOnID;
	private int m_TriggerJetpackOffID;
	private int m_TriggerSlideStartID;
	private int m_TriggerSlideStopID;
	private int m_bCameraShakeShootingID;
	private int m_fShootingBlendID;
	private int m_fJeptackBlendID;
	private int m_ID_TriggerDeathSlide_2;	// hmmpf! As with the characters, have to defer the slide death anim changes until the animation model is switched on


	private cCameraBlurControl			m_CameraBlur;
	private Camera						m_Camera;

	private cCameraShake				m_CameraShake;

	/// <summary>
	/// The shooting blend moves from Start to Target as the timer goes 0 to 1, then picks a new
	/// target in 0.3..0.7.
	/// </summary>
	private float						m_fShootingBlendValue			= 0.3f;
	private float						m_fShootingBlendTimer;
	private float						m_fShootingBlendStart			= 0.3f;
	private float						m_fShootingBlendTarget			= 0.3f;

	private bool						m_bShooting;

	private bool						m_bJetpack;
	/// <summary>
	/// The jetpack blend uses the same source-to-target scheme over the full 0..1 range.
	/// </summary>
	private float						m_fJetpackBlendTimer;
	private float						m_fJeptackBlendSource;
	private float						m_fJeptackBlendTarget;

	// Use this for initialization
	void Awake()
	{
		m_Animator = gameObject.GetComponent<Animator>();
		m_TriggerStartRunID = Animator.StringToHash( "TriggerStartRun" );
		m_TriggerJumpID = Animator.StringToHash( "TriggerJump" );
		m_TriggerDeathStumbleID = Animator.StringToHash( "TriggerDeathStumble" );
		m_TriggerDeathSlideID = Animator.StringToHash( "TriggerDeathSlide" );
		m_TriggerDeathFallID = Animator.StringToHash( "TriggerDeathFall" );
		m_TriggerDeathHitID = Animator.StringToHash( "TriggerDeathHit" );
		m_TriggerTransitionToBaseID = Animator.StringToHash( "TriggerTransitionToBase" );
		m_bTurnLeftID = Animator.StringToHash( "bTurnLeft" );
		m_bTurnRightID = Animator.StringToHash( "bTurnRight" );
		m_TriggerSwitchLaneLeftID = Animator.StringToHash( "TriggerSwitchLaneLeft" );
		m_TriggerSwitchLaneRightID = Animator.StringToHash( "TriggerSwitchLaneRight" );
		m_TriggerJetpackOnID = Animator.StringToHash( "TriggerJetpackOn" );
		m_TriggerJetpackOffID = Animator.StringToHash( "TriggerJetpackOff" );
		m_TriggerSlideStartID = Animator.StringToHash( "TriggerSlideStart" );
		m_TriggerSlideStopID = Animator.StringToHash( "TriggerSlideStop" );
		m_bCameraShakeShootingID = Animator.StringToHash( "bShootingShake" );
		m_fShootingBlendID = Animator.StringToHash( "fShootingBlend" );
		m_fJeptackBlendID = Animator.StringToHash( "fJetpackBlend" );
		// Layer 0 begins on the HQ idle pose from its first frame.
		m_Animator.Play( "Camera_HQ_idle", 0, 0.0f );

		// hmmpf! As with the characters, have to defer the slide death anim changes until the animation model is switched on
		m_ID_TriggerDeathSlide_2 = Animator.StringToHash( "TriggerDeathSlide_2" );

		m_CameraBlur = GetComponent<cCameraBlurControl>();
		m_Camera = GetComponent<Camera>();

		// The shake component is added at runtime, so ShakeCamera always has one on this object.
		m_CameraShake = gameObject.AddComponent<cCameraShake>();
	}

	void Start()
	{
		// The camera stays disabled and audio stays muted until GameStarted turns both on.
		m_Camera.enabled = false;
		AudioListener.volume = 0.0f;

		m_Camera.farClipPlane = 255.0f;
	// The iPhone 4 gets a far clip of 55 instead of 255, cutting draw distance on that device
	// only.
	if( Application.platform == RuntimePlatform.IPhonePlayer &&
		UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPhone4 )
		{
			m_Camera.farClipPlane = 55.0f;
		}
	}

	public void GameStarted()
	{
		m_Camera.enabled = true;
		AudioListener.volume = 1.0f;
	}

	void Update()
	{
		if( m_bShooting )
		{
			// Scaling by 0.5 makes each blend leg take 2 seconds. The exact 1.0 test works because
			// Mathf.Min returns the cap itself.
			m_fShootingBlendTimer = Mathf.Min( 1.0f, m_fShootingBlendTimer + Time.deltaTime * 0.5f );
			if( m_fShootingBlendTimer == 1.0f )
			{
				// The old target becomes the new start, and the lerp below runs with t 0, so the
				// value passes continuously from one leg to the next.
				m_fShootingBlendStart = m_fShootingBlendTarget;
				m_fShootingBlendTarget = Random.Range( 0.3f, 0.7f );
				m_fShootingBlendTimer = 0.0f;
			}
			m_fShootingBlendValue = Mathf.Lerp( m_fShootingBlendStart, m_fShootingBlendTarget, m_fShootingBlendTimer );
			m_Animator.SetFloat( m_fShootingBlendID, m_fShootingBlendValue );
		}

		if( m_bJetpack )
		{
			m_fJetpackBlendTimer = Mathf.Min( 1.0f, m_fJetpackBlendTimer + Time.deltaTime * 0.5f );
			m_Animator.SetFloat( m_fJeptackBlendID, Mathf.Lerp( m_fJeptackBlendSource, m_fJeptackBlendTarget, m_fJetpackBlendTimer ) );
			// Here the float is written before a new target is chosen. At t 1 it equals the old
			// target, which is also the next leg's source, so there is no jump.
			if( m_fJetpackBlendTimer == 1.0f )
			{
				m_fJeptackBlendSource = m_fJeptackBlendTarget;
				m_fJeptackBlendTarget = Random.Range( 0.0f, 1.0f );
				m_fJetpackBlendTimer = 0.0f;
			}
		}
	}

	public void ToggleCameraShake( bool bActive )
	{
		// turn on/off camera shake
		if( bActive )
		{
			// Turning the shake on starts the rumble loop. Turning it off also stops the klaxon
			// alarm.
			cGameManager.GetInstance().m_AudioManager.TryPlaySound( cAudioManager.eSound.RUMBLE_LOOP, null, true );
		}
		else
		{
			cGameManager.GetInstance().m_AudioManager.StopSound( cAudioManager.eSound.RUMBLE_LOOP );
			cGameManager.GetInstance().m_AudioManager.StopSound( cAudioManager.eSound.BASE_KLAXON_ALARM, true );
		}
		m_Animator.SetBool( m_bCameraShakeShootingID, bActive );
		m_bShooting = bActive;
		// Each toggle restarts the shooting wander from 0.3 toward a fresh random target.
		m_fShootingBlendStart = 0.3f;
		m_fShootingBlendTarget = Random.Range( 0.3f, 0.7f );
		m_fShootingBlendTimer = 0.0f;
	}

	public void SetCamera( eCamera newCamera )
	{
		// The base-transition trigger and jetpack-off are handled before the transition guard, so
		// they still take effect once that guard is active.
		if( newCamera == eCamera.CAMERA_TRANSITION_TO_BASE )
		{
			m_Animator.SetTrigger( m_TriggerTransitionToBaseID );
		}

		switch( newCamera )
		{
			case eCamera.CAMERA_JETPACK_OFF:
				m_Animator.SetTrigger( m_TriggerJetpackOffID );
				m_bJetpack = false;
			break;
		}
		// prevents the camera from setting any new camera (also important for the fade out)
		if( cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_bTransitionToBase )
		{
			return;
		}
		// Cue values with no case here, such as CAMERA_RUN, leave the Animator untouched.
		switch( newCamera )
		{
			case eCamera.CAMERA_HQ_START_RUN:
				m_Animator.SetTrigger( m_TriggerStartRunID );
			break;
			case eCamera.CAMERA_CHANGE_LANE_LEFT:
				m_Animator.SetTrigger( m_TriggerSwitchLaneLeftID );
			break;
			case eCamera.CAMERA_CHANGE_LANE_RIGHT:
				m_Animator.SetTrigger( m_TriggerSwitchLaneRightID );
			break;
			case eCamera.CAMERA_JUMP:
				m_Animator.SetTrigger( m_TriggerJumpID );
			break;
			case eCamera.CAMERA_SLIDE_START:
				m_Animator.SetTrigger( m_TriggerSlideStartID );
			break;
			case eCamera.CAMERA_DEATH_STUMBLE:
				m_Animator.SetTrigger( m_TriggerDeathStumbleID );
			break;
			case eCamera.CAMERA_DEATH_HIT:
				m_Animator.SetTrigger( m_TriggerDeathHitID );
			break;
			case eCamera.CAMERA_DEATH_FALL:
				m_Animator.SetTrigger( m_TriggerDeathFallID );
				break;
			case eCamera.CAMERA_DEATH_SLIDE:
			{
				// The death-slide camera depends on the selected runner. The AgentDash outfits use
				// the first trigger, and every other runner uses the second one.
				cCharacterManager.eRunner runner = cGameManager.GetInstance().GetCharacterController().m_CharacterSelected;
				switch( runner )
				{
					case cCharacterManager.eRunner.AgentDash:
					case cCharacterManager.eRunner.AgentDash_Groovy:
					case cCharacterManager.eRunner.AgentDash_Tacticalturtleneck:
					case cCharacterManager.eRunner.AgentDash_Tuxedo:
					case cCharacterManager.eRunner.AgentDash_Gold:
					case cCharacterManager.eRunner.AgentDash_Swimsuit:
						m_Animator.SetTrigger( m_TriggerDeathSlideID );
						break;
					default:
						m_Animator.SetTrigger( m_ID_TriggerDeathSlide_2 );
						break;
				}
			}
		   
			break;
			case eCamera.CAMERA_JETPACK_ON:
				m_Animator.SetTrigger( m_TriggerJetpackOnID );
				m_bJetpack = true;
				// The jetpack blend starts from a random source toward a random target. Setting
				// the float now avoids one frame at a stale value.
				m_fJeptackBlendSource = Random.Range( 0.0f, 1.0f );
				m_fJeptackBlendTarget = Random.Range( 0.0f, 1.0f );
				m_fJetpackBlendTimer = 0.0f;
				m_Animator.SetFloat( m_fJeptackBlendID, m_fJeptackBlendSource );
			break;
			case eCamera.CAMERA_TURN_LEFT_IN:
				m_Animator.SetBool( m_bTurnLeftID, true );
			break;
			case eCamera.CAMERA_TURN_LEFT_OUT:
				m_Animator.SetBool( m_bTurnLeftID, false );
			break;
			case eCamera.CAMERA_TURN_RIGHT_IN:
				m_Animator.SetBool( m_bTurnRightID, true );
			break;
			case eCamera.CAMERA_TURN_RIGHT_OUT:
				m_Animator.SetBool( m_bTurnRightID, false );
			break;
		}
	}

	public void ResetGame()
	{
		if( cGameManager.GetInstance().m_TutorialManager.m_bTutorialEnabled )
		{
			// With the tutorial enabled, the run restarts straight in the running camera instead
			// of the HQ idle.
			m_Animator.Play( "Camera_Run", 0, 0.0f );
		}
		else
		{
			m_Animator.Play( "Camera_HQ_idle", 0, 0.0f );
		}
		m_Animator.SetBool( m_bTurnLeftID, false );
		m_Animator.SetBool( m_bTurnRightID, false );
		// Layer 2 is forced to the jetpack-off state and layer 1 to idle, so no jetpack or overlay
		// pose carries into the new run.
		m_Animator.Play( "Camera_Jetpack_OFF", 2 );
		m_Animator.Play( "idle", 1 );
		ResetAnimationTriggers();
	}

	public void ContinueGame() 
	{
		// Same reset as ResetGame, except that layer 0 always resumes in the running camera.
		m_Animator.Play( "Camera_Run", 0, 0.0f );
		m_Animator.SetBool( m_bTurnLeftID, false );
		m_Animator.SetBool( m_bTurnRightID, false );
		m_Animator.Play( "Camera_Jetpack_OFF", 2 );
		m_Animator.Play( "idle", 1 );
		ResetAnimationTriggers();
	}

	public void StartAirDrop()
	{
		// Sets up the same layer states as ContinueGame, but leaves the triggers, the blend flags
		// and the rumble sound as they are.
		m_Animator.Play( "Camera_Run", 0, 0.0f );
		m_Animator.SetBool( m_bTurnLeftID, false );
		m_Animator.SetBool( m_bTurnRightID, false );
		m_Animator.Play( "Camera_Jetpack_OFF", 2 );
		m_Animator.Play( "idle", 1 );
	}

	void ResetAnimationTriggers()
	{
		// turn off any sounds that could be playing at the moment (when jetpacking for example)
		cGameManager.GetInstance().m_AudioManager.StopSound( cAudioManager.eSound.RUMBLE_LOOP );

		m_Animator.SetBool( m_bTurnLeftID, false );
		m_Animator.SetBool( m_bTurnRightID, false );
		// Clearing the shake bool, the shooting and jetpack flags and the animator speed returns
		// the camera to plain running behaviour.
		m_Animator.SetBool( m_bCameraShakeShootingID, false );
		m_Animator.ResetTrigger( m_TriggerStartRunID );
		m_Animator.ResetTrigger( m_TriggerJumpID );
		m_Animator.ResetTrigger( m_TriggerDeathStumbleID );
		m_Animator.ResetTrigger( m_TriggerDeathSlideID );
		m_Animator.ResetTrigger( m_TriggerDeathFallID );
		m_Animator.ResetTrigger( m_TriggerDeathHitID );
		m_Animator.ResetTrigger( m_TriggerTransitionToBaseID );
		m_Animator.ResetTrigger( m_TriggerSwitchLaneLeftID );
		m_Animator.ResetTrigger( m_TriggerSwitchLaneRightID );
		m_Animator.ResetTrigger( m_TriggerJetpackOffID );
		m_Animator.ResetTrigger( m_TriggerSlideStartID );
		m_Animator.ResetTrigger( m_TriggerSlideStopID );
		m_bShooting = false;
		m_bJetpack = false;
		m_fJeptackBlendTarget = 0.0f;
		m_fJetpackBlendTimer = 0.0f;
		m_Animator.speed = 1.0f;
	}
	
	public void StartBlur( bool instant = false )
	{
		// Blur requests are dropped when the object has no blur component.
		if( m_CameraBlur != null )
		{
			m_CameraBlur.StartBlur( instant );
		}
	}
	
	public void EndBlur( bool instant = false )
	{
		if( m_CameraBlur != null )
		{
			m_CameraBlur.EndBlur( instant );
		}
	}

	public void ShakeCamera( eCameraShake shakeType )
	{
		// These defaults of 1 and 0 apply to any shake type without a case. FALLING_ROCKS uses 0.1
		// and 0.005.
		float minTime = 1;
		float shakeAmount = 0;

		switch( shakeType )
		{
			case eCameraShake.FALLING_ROCKS:
				shakeAmount = 0.1f;
				minTime = 0.005f;
				break;
		}

		m_CameraShake.Shake( shakeAmount, minTime );
	}
}
