using UnityEngine;


/*
 * This class is used for the collisions in the parts of the runner body
 */
public class cRunnerBodyPartCollision : MonoBehaviour {
	
	//If the part of the body has a temporal friction...this enum propertie is set in its correct prefab...
	public enum eSpecificCollision
	{
		NONE,
		FALL
	}

	public eSpecificCollision m_SpecificCollision = eSpecificCollision.NONE;

	public bool DisableHitCollision = false;// Used if we are super sliding, we disable the hit as we go through some obstacles
	public bool DisableStumbleCollision = false;
	public bool DisableFallCollision = false;

	public cAnimationController m_AnimatotionController;

	void OnTriggerEnter( Collider other )
	{
		// No deaths while the runner is dead, outside runner mode or in continue mode.
		if(!cGameManager.GetInstance().IsRunnerAlive() 
		   || !cGameManager.GetInstance().IsRunnerMode() 
		   || cGameManager.GetInstance().m_bContinueMode) // We dont want to crash when the player is dying


		{
			return;
		}

		// Have to get this every time, as it could change every frame!
		bool boostActivate = cGameManager.GetInstance().m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_JETPACK) != null;

		// The disable flags are recomputed on every contact, so values set on them from outside
		// last only until the next trigger.
		if(cTweakables.m_bRunnerCollisionsDisabled || boostActivate || cGameManager.GetInstance().m_bStartInAirDrop)
		{
			DisableHitCollision = true;
			DisableStumbleCollision = true;
			DisableFallCollision = true;
		}
		else
		{
			DisableHitCollision = false;
			DisableStumbleCollision = false;
			DisableFallCollision = false;
		}
			
		bool isInvincible = cGameManager.GetInstance().GetCharacterController().IsInvincible();
		
		// Determine collision type
		if( !isInvincible &&!DisableHitCollision && other.CompareTag("Collision_Hit_Ignore_Slide") )
		{
			// Play reqired anim
			GetAnimationController().TriggerAnimation(cAnimationController.eType.TYPE_DEATH_HIT_IGNORE_SLIDE);
		}

		else if( !isInvincible && !DisableHitCollision && other.CompareTag("Collision_Hit_Crate") )
		{
			GetAnimationController().TriggerAnimation(cAnimationController.eType.TYPE_DEATH_HIT_CRATE);
		}
		
		else if( !DisableHitCollision && !isInvincible && other.CompareTag("Collision_Hit_Obstacle") )
		{
			// if obstacle hit tag was "Collision_Hit_Obstacle" or "Collision_Hit" then play required hit animation
			GetAnimationController().TriggerAnimation(cAnimationController.eType.DEATH_HIT);
		}
		else if( !DisableHitCollision && !isInvincible && other.CompareTag("Collision_Stumble_Obstacle") )
		{
			GetAnimationController().TriggerAnimation(cAnimationController.eType.DEATH_STUMBLE);
		}
		else if( !DisableHitCollision && other.CompareTag("Collision_Hit") )
		{
			GetAnimationController().TriggerAnimation(cAnimationController.eType.DEATH_HIT);
		}
		else if( !DisableStumbleCollision && other.CompareTag("Collision_Stumble") )
		{
			GetAnimationController().TriggerAnimation(cAnimationController.eType.DEATH_STUMBLE);
		}
		else if( m_SpecificCollision == eSpecificCollision.FALL && !DisableFallCollision && other.CompareTag("Collision_Fall") )
		{
			GetAnimationController().TriggerAnimation(cAnimationController.eType.TYPE_DEATH_FALL);
		}
	}
	
	private cAnimationController GetAnimationController()
	{
		// Cached on first use; the Unity null check also catches a controller that has been
		// destroyed.
		if( !m_AnimatotionController)
		{
			m_AnimatotionController = cGameManager.GetInstance().GetAnimationController();
		}
		return m_AnimatotionController;
	}
}
