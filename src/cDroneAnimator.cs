/*
 * Drives the drone's Animator and sounds. Awake hashes the Animator parameter names once. Animate
 * turns each eType into parameter changes and audio calls, and Reset returns to the "activate"
 * state. cDrone calls Animate for single events and UpdateSlideVariation for the slide ramp, while
 * SetTurnFloat and SetLaneFloat set turn and lane values directly.
 */
using UnityEngine;

public class cDroneAnimator : MonoBehaviour 
{
	public enum eAnimationLayer 
	{ 
		BASE_LAYER = 0
	} 
	
	public enum eType 
	{ 
		ACTIVATE,
		DEACTIVATE,
		DEATH_HIT,
		DEATH_FALL,
		JUMP,
		SLIDE_START, 
		SLIDE_END,
		TURN_LEFT,
		TURN_RIGHT,
		LANE_LEFT,
		LANE_RIGHT,
		TOUCH_LEFT,
		TOUCH_RIGHT
	}

	/// <summary>
	/// Shapes lane-switch progress before it reaches the animator in SetLaneFloat.
	/// </summary>
	public AnimationCurve m_LaneSwitch;

	private int m_ID_TriggerDeactivate;
	private int m_ID_TriggerDeathHit;
	private int m_ID_TriggerDeathFall;
	private int m_ID_TriggerJump;
	private int m_ID_bSlide;
	private int m_ID_fLaneSwitch;
	private int m_ID_fTurn;
	private int m_ID_TriggerTouchWallLeft;
	private int m_ID_TriggerTouchWallRight;
	private int m_ID_fSlideVariation;

	private Animator m_Animator;

	private void Awake()
	{
		// Searches this object and its children, and Animate returns early if none is found.
		m_Animator = GetComponentInChildren<Animator>();
		// The hashed IDs must match the Animator's parameter names exactly, or the calls that use
		// them do not reach those parameters.
		m_ID_TriggerDeactivate = Animator.StringToHash("Deactivate");
		m_ID_TriggerDeathHit = Animator.StringToHash("DeathHit");
		m_ID_TriggerDeathFall = Animator.StringToHash("DeathFall");
		m_ID_TriggerJump = Animator.StringToHash("Jump");
		m_ID_bSlide = Animator.StringToHash("Slide");
		m_ID_fLaneSwitch = Animator.StringToHash("SwitchLane");
		m_ID_fTurn = Animator.StringToHash("Turn");
		m_ID_TriggerTouchWallLeft = Animator.StringToHash("Touchwall_left");
		m_ID_TriggerTouchWallRight = Animator.StringToHash("Touchwall_right");
		m_ID_fSlideVariation = Animator.StringToHash("fSlideVariation");
	}
	
	public void Reset()
	{
		// Restarts the "activate" state on layer 0 from its beginning, then clears the lane and
		// turn floats, four triggers and the slide flag.
		m_Animator.Play("activate", 0, 0.0f);
		m_Animator.SetFloat(m_ID_fLaneSwitch, 0.0f);
		m_Animator.SetFloat(m_ID_fTurn, 0.0f);
		m_Animator.ResetTrigger(m_ID_TriggerDeactivate);
		m_Animator.ResetTrigger(m_ID_TriggerDeathHit);
		m_Animator.ResetTrigger(m_ID_TriggerJump);
		m_Animator.ResetTrigger(m_ID_TriggerDeathFall);
		m_Animator.SetBool(m_ID_bSlide, false);
	}
	
	public void Animate(eType anim, bool enable = false) 
	{
		if (m_Animator == null)
		{
			return;
		}
		
		// Turn and lane cases are not handled here; those values go through SetTurnFloat and
		// SetLaneFloat.
		switch(anim)
		{
			case eType.ACTIVATE:
			{
				// Resets the animator before the activation sound and the active loop start.
				Reset();
				cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.DRONE_ACTIVATE, null, true);
				cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.DRONE_ACTIVE_LOOP, 1.0f, true);
				break;
			}
			case eType.DEACTIVATE:
			{
				// Slide is cleared before the trigger fires, so the drone does not stay in its
				// slide pose.
				m_Animator.SetBool(m_ID_bSlide, false);
				m_Animator.SetTrigger(m_ID_TriggerDeactivate);
				// Both loops stop, and the activation sound is played again for the deactivation.
				cGameManager.GetInstance().m_AudioManager.StopSound(cAudioManager.eSound.DRONE_ACTIVE_LOOP, true);
				cGameManager.GetInstance().m_AudioManager.StopSound(cAudioManager.eSound.DRONE_DEATH_LOOP, true);
				cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.DRONE_ACTIVATE, null, true);
				break;
			}
			case eType.DEATH_HIT:
			{
				m_Animator.SetBool(m_ID_bSlide, false);
				m_Animator.SetTrigger(m_ID_TriggerDeathHit);
				cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.DRONE_COLLISION, null, true);
				break;
			}
			case eType.DEATH_FALL:
			{
				m_Animator.SetBool(m_ID_bSlide, false);
				m_Animator.SetTrigger(m_ID_TriggerDeathFall);
				cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.DRONE_DEATH_LOOP, null, true);
				break;
			}
			case eType.JUMP:
			{
				m_Animator.SetBool(m_ID_bSlide, false);
				m_Animator.SetTrigger(m_ID_TriggerJump);
				cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.DRONE_JUMP_LAND, null, true);
				break;
			}
			case eType.SLIDE_START:
			{
				// The variation starts at zero on each slide; cDrone then raises it through
				// UpdateSlideVariation.
				m_Animator.SetFloat(m_ID_fSlideVariation, 0.0f);
				m_Animator.SetBool(m_ID_bSlide, true);
				cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.DRONE_SLIDE, null, true);
				break;
			}
			case eType.SLIDE_END:
			{
				m_Animator.SetBool(m_ID_bSlide, false);
				break;
			}
			case eType.TOUCH_LEFT:
			{
				m_Animator.SetTrigger(m_ID_TriggerTouchWallLeft);
				break;	
			}
			case eType.TOUCH_RIGHT:
			{
				m_Animator.SetTrigger(m_ID_TriggerTouchWallRight);
				break;	
			}
		}
	}
	
	public void SetTurnFloat(float progress)
	{ 
		m_Animator.SetFloat(m_ID_fTurn, progress);
	}
	
	public void SetLaneFloat(float progress, float fModifier)
	{
		// A curve value of 0.5 with fModifier -1 gives -0.5.
		progress = m_LaneSwitch.Evaluate(progress) * fModifier;
		m_Animator.SetFloat(m_ID_fLaneSwitch, progress);
	}

	public void UpdateSlideVariation(float progress)
	{
		m_Animator.SetFloat(m_ID_fSlideVariation, progress);
	}
}
