/*
 * Registers its transform as the character controller's magnet collider. When a gem tagged
 * Collision_Gems enters its trigger, the gem's magnet pull is turned on.
 */
using UnityEngine;

public class cMagnetCollision : MonoBehaviour {

    private cGameManager m_GameManager;

	// Use this for initialization
	void Start () {

        if (transform.root.GetComponent<cCharacterController>()!=null)
            transform.root.GetComponent<cCharacterController>().m_MagnetCollider = gameObject.transform;

        m_GameManager = cGameManager.GetInstance();
	}


    void OnTriggerEnter(Collider other)
    {
        // Unless the game started in airdrop, the pull needs a living runner in runner mode with a
        // magnet or jetpack boost active.
        if (!m_GameManager.m_bStartInAirDrop)
        {
            if (!m_GameManager.IsRunnerAlive() || 
                !m_GameManager.IsRunnerMode() || 
                ((m_GameManager.m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_MAGNET) == null) && (m_GameManager.m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_JETPACK) == null)))
            {
                return;
            }
        }

        if (other.CompareTag("Collision_Gems"))
            other.GetComponent<cGems>().EnableMagnet();
    }
}
