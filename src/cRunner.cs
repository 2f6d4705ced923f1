/*
 * Holds the runner character's rig references (gadget attach points, hand guns, colliders and
 * triggers) and answers the animation events the character raises. An event arrives as a string
 * and is mapped through m_EventsList to an internal event. That event either shows or hides the
 * guns, or plays landing and footstep sounds through the game manager's audio manager. Death
 * animation lengths come from an Inspector array, with fixed fallback values.
 */
using UnityEngine;
using System.Collections.Generic;

public class cRunner : MonoBehaviour 
{
	public enum eAnimationTime
	{
		DEATH_HIT,
		DEATH_HIT_2,
		DEATH_FALL,
		DEATH_SLIDE,
		DEATH_STUMBLE,
		DEATH_STUMBLE_2,
		DEATH_WATER,
		DEATH_LASER,
		COUNT
	};

	/// <summary>
	/// Indexed by eAnimationTime and sized here to COUNT, which is 8. A serialized array can be
	/// resized in the Inspector, so GetDeathAnimationTime checks its length before reading it.
	/// </summary>
	public float[] m_fAnimationTime = new float[(int)eAnimationTime.COUNT];

	public Material[] m_CharacterMaterials;

	public Shader[] m_DefaultShaders;

    /// <summary>
    /// Records which hand fires next. PlayGunAnimation flips it only when a gun actually plays, so
    /// shots go left, right, left.
    /// </summary>
    private bool m_bShootLeftGun = true;

    public enum eGadgetAttachPoint
	{
		BACK,
		HEAD,
		LEFT_FOREARM,
		RIGHT_HAND,
		RIGHT_FOREARM_1,
		RIGHT_FOREARM_2,
		HIP_POINT,
		COUNT
	};

	public GameObject[] m_GadgetAttachPoint = new GameObject[(int)eGadgetAttachPoint.COUNT];

    public cWeapon m_LeftHandGun;
	public cWeapon m_RightHandGun;

	public GameObject m_RunnerMesh;

	public Vector3[] m_GadgetScale = new Vector3[4];

	public Vector3[] m_GadgetOffset = new Vector3[4];

	public GameObject m_PlayerCollider;

	public cCharacterAnimationEvents m_FootstepEffects;

	public SphereCollider m_GemMagnetTrigger;

	public BoxCollider m_GemJetpackTrigger;

	private enum eEvent
	{
		SOUND_CHARACTER_LAND,
		SOUND_CHARACTER_FOOTSTEP,
		ACTION_CHARACTER_DRAW_GUN,
		ACTION_CHARACTER_HIDE_GUN,
		NONE
	};

	/// <summary>
	/// The keys must exactly match the strings that animation clips pass to ExecuteAnimationEvent
	/// and PlaySound, because the dictionary's default string comparison is case-sensitive.
	/// </summary>
	private Dictionary< string, eEvent > m_EventsList = new Dictionary< string, eEvent >
	{
		{ "Character_Land", eEvent.SOUND_CHARACTER_LAND },
		{ "Character_Footstep", eEvent.SOUND_CHARACTER_FOOTSTEP },
		{ "Character_Draw_Gun", eEvent.ACTION_CHARACTER_DRAW_GUN},
		{ "Character_Hide_Gun", eEvent.ACTION_CHARACTER_HIDE_GUN}
	};

    // Use this for initialization
    void Awake()
    {
    }

	// Use this for initialization
	void Start () 
	{
		// Replaces any Inspector value with the component found on this GameObject.
		// SetFootstepEffects dereferences it, so that component must be present.
		m_FootstepEffects = gameObject.GetComponent<cCharacterAnimationEvents>();
	}

	public void SetFootstepEffects(bool bEnabled)
	{
		m_FootstepEffects.m_bEnabled = bEnabled;
	}

	public void SetGunActive( bool active )
	{
		if(m_LeftHandGun)
		{
			if(!active) //The gun should be inactive
			{
				// Hiding deactivates a gun only if it is currently active, while showing always
				// calls SetActive(true). A gun that is not assigned is skipped.
				if( m_LeftHandGun.gameObject.activeSelf )
				{
					m_LeftHandGun.gameObject.SetActive(false);	
				}
			}
			else //The gun should be active
			{
				m_LeftHandGun.gameObject.SetActive(true);
			}
		}
		
		
		
		if( m_RightHandGun )
		{
			if( !active ) //The gun should be inactive
			{
				if( m_RightHandGun.gameObject.activeSelf )
				{
					m_RightHandGun.gameObject.SetActive(false);
				}
			}
			else //The gun should be active
				m_RightHandGun.gameObject.SetActive( true );
		}
		
	}

    public void PlayGunAnimation()
    {


        if (m_bShootLeftGun && m_LeftHandGun)
        {
            m_LeftHandGun.PlayAnimation();
            m_bShootLeftGun = !m_bShootLeftGun;
        }
        else if (!m_bShootLeftGun && m_RightHandGun)
        {
            m_RightHandGun.PlayAnimation();
            m_bShootLeftGun = !m_bShootLeftGun;
        }
    }

	public float GetDeathAnimationTime(eAnimationTime type)
	{
		// Laser deaths always take 2 seconds, whatever the array holds. Other types are read from
		// the array when the index is in range. For example, DEATH_SLIDE is index 3, so with an
		// array of length 3 it falls through and returns the 3-second default.
		if ( type == eAnimationTime.DEATH_LASER )
			return 2.0f;	//Magic value

		if ( (int)type >= 0 && (int)type < (int)eAnimationTime.COUNT &&
			m_fAnimationTime != null && m_fAnimationTime.Length > (int)type )
			return m_fAnimationTime[(int)type];

		return 3.0f;
	}

	// Used by runner animation events
	public void ExecuteAnimationEvent( string eventName )
	{
		eEvent eventType = eEvent.NONE;
		// Sound events and names missing from the table match no case below, so nothing happens
		// for them.
		m_EventsList.TryGetValue( eventName, out eventType );

		switch( eventType )
		{
			case eEvent.ACTION_CHARACTER_DRAW_GUN:
			{
				// Acts on the runner script held by the game manager's character controller, which
				// need not be this instance.
				cGameManager.GetInstance().GetCharacterController().m_cRunnerScript.SetGunActive(true);
			}
			break;

			case eEvent.ACTION_CHARACTER_HIDE_GUN:
			{
				cGameManager.GetInstance().GetCharacterController().m_cRunnerScript.SetGunActive(false);
			}
			break;
		}
	}

	// Used by runner animation events
	public void PlaySound( string soundName )
	{
		eEvent eventType = eEvent.NONE; 
		m_EventsList.TryGetValue( soundName, out eventType );

		switch( eventType )
		{
			case eEvent.SOUND_CHARACTER_LAND:
			{
				// Play land sound
				cSectionsManager.eEnvironment environment = cGameManager.GetInstance().m_SectionsManager.m_MainSection.m_EnvironmentType;
				// Jungle and snow share the default land sound. After the environment-specific
				// sound, the character land sound is played whatever the environment.
				switch( environment )
				{
				case cSectionsManager.eEnvironment.JUNGLE:
				case cSectionsManager.eEnvironment.SNOW:
						cGameManager.GetInstance().m_AudioManager.TryPlaySound( cAudioManager.eSound.DEFUALT_LAND, null, true );
						break;
				case cSectionsManager.eEnvironment.TOWN:
						cGameManager.GetInstance().m_AudioManager.TryPlaySound( cAudioManager.eSound.TOWN_LAND, null, true );
						break;
				case cSectionsManager.eEnvironment.BASE:
						cGameManager.GetInstance().m_AudioManager.TryPlaySound( cAudioManager.eSound.BASE_LAND, null, true );
						break;
				}	

				cGameManager.GetInstance().m_AudioManager.PlayCharacterLandSound();
			}
			break;
				
			case eEvent.SOUND_CHARACTER_FOOTSTEP:
			{
				// Play footstep sound
				cGameManager.GetInstance().m_AudioManager.PlayFootstepSound();
			}
			break;
		}
	}
}
