/*
 * Drives a character-select Animator through named triggers. AssignAnimationControler stores the
 * Animator and hashes the trigger names once, and the later calls depend on that. Until then the
 * start, exit and fidget calls do nothing and IsUnloadRunner returns false, so callers may invoke
 * them before a character model is assigned.
 */
using UnityEngine;

public class CharacterSelectAnimationController : MonoBehaviour 
{
	/// <summary>
	/// Only the base layer, index 0, is queried for state info.
	/// </summary>
	enum eAnimationLayer 
	{
		BASE_LAYER = 0,
	}

	Animator							m_CharacterAnimator;
	
	int m_ID_TriggerEnter;
	int m_ID_TriggerExit;
	int m_ID_TriggerFidget;
	int m_ID_TriggerFidget2;

	public void AssignAnimationControler(Animator animator)
	{
		m_CharacterAnimator = animator;
	
		// Hashing once here lets each SetTrigger call pass an int instead of hashing the string
		// again.
		m_ID_TriggerEnter = Animator.StringToHash("CS_Enter");
		m_ID_TriggerExit = Animator.StringToHash("CS_Exit");
		m_ID_TriggerFidget = Animator.StringToHash("CS_Fidget");
		m_ID_TriggerFidget2 = Animator.StringToHash("CS_Fidget_2");
	}
	
	public void StartCharacter()
	{
		if(m_CharacterAnimator == null)
		{
			return;
		}
		
		m_CharacterAnimator.SetTrigger(m_ID_TriggerEnter);
	}
	
	public void ExitCharacter()
	{
		if(m_CharacterAnimator == null)
		{
			return;
		}
		
		m_CharacterAnimator.SetTrigger(m_ID_TriggerExit);
	}
	
	public void Fidget(bool fidget2)
	{
		if(m_CharacterAnimator == null)
		{
			return;
		}

		if(fidget2)
		{
			m_CharacterAnimator.SetTrigger(m_ID_TriggerFidget2);
		}
		else
		{
			m_CharacterAnimator.SetTrigger(m_ID_TriggerFidget);
		}
	}

	public bool IsUnloadRunner()
	{
		if(m_CharacterAnimator == null)
		{
			return false;
		}
		
		// True only while the current base-layer state is named "Unload Runner".
		return m_CharacterAnimator.GetCurrentAnimatorStateInfo((int)eAnimationLayer.BASE_LAYER).IsName("Unload Runner");
	}

	public AnimatorStateInfo GetCurrentAnimStateInfo()
	{
		return m_CharacterAnimator.GetCurrentAnimatorStateInfo((int)eAnimationLayer.BASE_LAYER);
	}
}
