/*
 * Named animation events are routed to particle effects. Start sets up each configured instance
 * against the root transform and indexes it by name. When an event fires, the first variation that
 * matches the current environment plays its effect at a named bone and, under the conditions
 * below, a footstep sound. Extensions.Search finds those bones by exact name anywhere under the
 * root.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class cCharacterAnimInstanceVariation
{
	public enum eAnimationVariant
	{
		ANIM_ANY,
		ANIM_SPLASH
	};

	[Tooltip( "this is just for nice naming in the editor, doesn't actually do anything.." )]
	public string m_Name = string.Empty;
	public eAnimationVariant m_Variant;
	public cSectionsManager.eEnvironment m_Environment = cSectionsManager.eEnvironment.NOT_SET;
	public ParticleSystem m_FX;

	[Tooltip( "This should be the EXACT naming of the transform where you want the effect to occur.")]
	public string 			m_BoneName;

	/// <summary>
	/// m_Bone and m_Trans are both resolved in Setup; a variation whose bone or effect was not
	/// found never matches.
	/// </summary>
	private Transform		m_Bone; 
	private Transform		m_Trans = null; 

	public void Setup( Transform transform )
	{
		if( m_Trans == null )
		{
			if( m_FX != null )
			{
				m_Trans = m_FX.transform;
			}
		}

		// A missing bone is logged and leaves m_Bone null, which makes MatchesRequirements return
		// false.
		m_Bone = transform.Search( m_BoneName );

		if( m_Bone == null )
		{
			Debug.LogError( "Bone name " + m_BoneName + " Could not be found!" );
		}
	}

	public bool MatchesRequirements( cSectionsManager.eEnvironment env, eAnimationVariant an )
	{
		if( ( m_Trans == null ) || ( m_Bone == null ) )
		{
			return false;
		}

		// NOT_SET matches any environment, and ANIM_ANY matches any variant. For example, an
		// ANIM_SPLASH variation fails when ANIM_ANY is requested, because it is neither ANY nor
		// equal to the request.
		if( ( m_Environment == cSectionsManager.eEnvironment.NOT_SET ) || ( m_Environment == env ) )
		{
			if( ( m_Variant == eAnimationVariant.ANIM_ANY ) || ( m_Variant == an ) )
			{
				return true;
			}
		}

		return false;
	}

	public void PlayFX()
	{
		if( m_FX != null )
		{
			// In low quality the particle effect is skipped, but the footstep sound below can
			// still play.
			if( !cGameManager.GetInstance().m_bLowQuality )
			{
				m_Trans.position = m_Bone.position;
				m_FX.Play();
			}
			// No footstep plays during an air-drop start or for the DrQuantumFinger runner.
			if( !cGameManager.GetInstance().m_bStartInAirDrop )
			{
				if( cGameManager.GetInstance().GetCharacterController().m_CharacterSelected != cCharacterManager.eRunner.DrQuantumFinger )
				{
					cGameManager.GetInstance().m_AudioManager.PlayFootstepSound();
				}
			}
		}
	}
}

[System.Serializable]
public class cCharacterAnimInstance
{
	public string m_FXName = string.Empty;
	public List<cCharacterAnimInstanceVariation>	m_Variations		= new List<cCharacterAnimInstanceVariation>();
                                                  
	int m_NumVariants;

	public void Setup( Transform transform )
	{
		// The count is cached at Setup, so variations added to the list later are not scanned.
		m_NumVariants = m_Variations.Count;
		for( int i = 0; i < m_NumVariants; ++i )
		{
			m_Variations[i].Setup( transform );
		}

		if( m_NumVariants == 0 )
		{
			// With no variations, PlayEvent simply finds nothing to play.
			Debug.LogError( "Character Animation Events must have at least one variant" );
		}
	}

	public void PlayEvent( Animator anim )
	{
		if( cGameManager.GetInstance().GetSectionsManager().m_MainSection == null )
		{
			return;
		}

		// Only the first matching variation plays, so list order sets priority when several
		// entries match.
		for( int i = 0; i < m_NumVariants; ++i )
		{
			if( m_Variations[i].MatchesRequirements( cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType, cCharacterAnimInstanceVariation.eAnimationVariant.ANIM_ANY ) )
			{
				m_Variations[i].PlayFX();
				break;
			}
		}
	}
}

public class cCharacterAnimationEvents : MonoBehaviour
{
	private Animator m_Anim = null;	// animation to look at to sense animation event triggers

	public List<cCharacterAnimInstance>								m_CharAnimInst		= new List<cCharacterAnimInstance>();

	Dictionary<string, cCharacterAnimInstance>						m_Lookup			= new Dictionary<string, cCharacterAnimInstance>();

	public bool m_bEnabled = true;

	void Start()
	{
		if( m_Anim == null )
		{
			m_Anim = GetComponent<Animator>();
		}

		Transform root = gameObject.transform.root;

		foreach( cCharacterAnimInstance charAnimInst in m_CharAnimInst )
		{
			charAnimInst.Setup( root );
			// Dictionary.Add throws on a duplicate name, so each m_FXName must be unique among the
			// instances.
			m_Lookup.Add( charAnimInst.m_FXName, charAnimInst );
		}
	}

	public void PlayCharacterAnimEvent( string fxName )
	{
		if( !m_bEnabled )
		{
			return;
		}

		if( m_Anim == null )
		{
			return;
		}

		// Known names take the dictionary path. Unknown names fall back to a linear scan, which
		// plays every instance whose name compares equal.
		if( m_Lookup.ContainsKey( fxName ) )
		{
			m_Lookup[ fxName ].PlayEvent( m_Anim );
		}
		else
		{
			int num = m_CharAnimInst.Count;
			cCharacterAnimInstance charAnimInst;
			for( int i = 0; i < num; ++i )
			{
				charAnimInst = m_CharAnimInst[i];
				if( string.Compare( charAnimInst.m_FXName, fxName ) == 0 )
				{
					charAnimInst.PlayEvent( m_Anim );
				}
			}
		}
	}
}

public static class Extensions
{
	public static Transform Search(this Transform target, string name)
	{
		// A depth-first, pre-order search: the node itself is checked before its children, and the
		// first match wins.
		if( target.name == name ) return target;
		for( int i=0; i < target.childCount; i++ )
		{
			Transform found = Search( target.GetChild( i ), name );
			if( found != null ) return found;
		}
		return null;
	}
}
