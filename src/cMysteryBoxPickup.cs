/*
 * Owns one mystery briefcase and one collect effect for a pickup. Awake loads both from Resources
 * and hides the box, and Start parents the effect here and resets its local transform.
 * TryPositionMysteryBox moves the box under a caller's parent and marks it placed. Collect moves
 * the effect to the runner's first gadget attach point, plays the pickup sound and returns the
 * box. Deactivate with its default argument also brings the effect back and clears the placed
 * flag.
 */
using UnityEngine;

public class cMysteryBoxPickup : MonoBehaviour 
{
	bool m_bPlaced;
	
	// Create the pickup box and its collect effect
    private void Awake()
    {
		// Instantiate pickup object
		m_Box = Instantiate( Resources.Load("Pickups/pickup_mystery_briefcase") ) as GameObject;
		m_Box.transform.parent = this.gameObject.transform;

        
        Object effectObject = Resources.Load("Effects/PFX_pickup_collect");
        
        if(effectObject)
        {
            // The effect load may fail, and every later use checks m_PickupEffect first.
            m_PickupEffect = Instantiate(effectObject, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
        }
				
		m_Box.SetActive(false);
	}
	
	private void Start()
	{
        if(m_PickupEffect)
        {
		    m_PickupEffect.transform.parent = this.gameObject.transform;	
			
		    m_PickupEffect.transform.localEulerAngles = Vector3.zero;
		    m_PickupEffect.transform.localPosition = Vector3.zero;
		    m_PickupEffect.transform.localScale = Vector3.one;	

		    m_PickupEffect.SetActive(false);
        }
	}

    public void Collect()
    {        
        if(m_PickupEffect)
        {
		    m_PickupEffect.SetActive(true);
		    m_PickupEffect.transform.parent = cGameManager.GetInstance().GetCharacterController().m_cRunnerScript.m_GadgetAttachPoint[0].transform;
		    m_PickupEffect.transform.localPosition = Vector3.zero;
        }
		
		// Shared hook for playing sound
		cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.PICK_UP_COLLECTED, null, true);
		
		// A partial deactivation leaves the effect on the runner and IsPlaced true until
		// Deactivate(true) is called.
		Deactivate(false);
    }
    
    public void Deactivate(bool bFullDeactivation = true)
    {
        // This field is non-null only between a placement and the next Deactivate, so a second
        // call skips this block.
        if(m_PlacedBoxObject != null)
        {
            m_PlacedBoxObject.transform.parent = this.gameObject.transform;
            m_PlacedBoxObject.SetActive(false);
            m_PlacedBoxObject = null;
        }
		
		if(bFullDeactivation)
		{
            if(m_PickupEffect)
            {
			    m_PickupEffect.transform.parent = this.gameObject.transform;
			    m_PickupEffect.SetActive(false);
            }
			
			m_bPlaced = false;
		}
    }
	
	public bool TryPositionMysteryBox(Vector3 localPosition, Transform parent)
	{
		if(m_Box)
		{
			m_Box.SetActive(true);
			m_Box.transform.parent = parent;
			m_Box.transform.localPosition = localPosition;
			m_Box.transform.localEulerAngles = Vector3.zero;
			
			m_PlacedBoxObject = m_Box;
			
			m_bPlaced = true;
			return true;
		}
		
		return false;
	}
	
	public bool IsPlaced()
	{
		return m_bPlaced;
	}
	
	public GameObject m_Box;
    public GameObject m_PlacedBoxObject;
    public GameObject m_PickupEffect;
}
