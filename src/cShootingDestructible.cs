/*
 * Swaps a building between its intact and destroyed child objects, and adds or removes itself in
 * the shooting manager's target list while a "Player_Helper_Collider" trigger overlaps it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class cShootingDestructible : MonoBehaviour {
	public GameObject m_pDefaultObject;
	public GameObject m_pDestroyedObject;

	public AudioSource m_ExplosionSmall;
	public AudioSource m_ExplosionMedium;

	void OnEnable() {
		m_pDestroyedObject.SetActive (false);
		m_pDefaultObject.SetActive (true);
	}


	void Start() {

		// When local yaw is under 90 degrees, the collider centre moves one full box depth along
		// local z. For example, centre.z 0.5 with size.z 2 becomes 2.5.
		if (transform.localEulerAngles.y < 90) {
			Vector3 boxColliderCenter = gameObject.GetComponent<BoxCollider>().center;
			boxColliderCenter.z += gameObject.GetComponent<BoxCollider>().size.z;
			GetComponent<Collider>().GetComponent<BoxCollider>().center = boxColliderCenter;
		}
	}
	
	public void DestroyObject() {
		m_pDefaultObject.SetActive (false);
		m_pDestroyedObject.SetActive (true);
		
		if (cGameManager.GetInstance().m_bSoundEnabled) {
			// The integer Random.Range(0,2) gives 0 or 1, so the small explosion has an even
			// chance. If it is unassigned, the medium one plays.
			if (UnityEngine.Random.Range(0,2) == 0 && m_ExplosionSmall) {
				m_ExplosionSmall.Play();
			}
			else if (m_ExplosionMedium != null) {
				m_ExplosionMedium.Play();
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player_Helper_Collider")) {
			cGameManager.GetInstance().m_pShootingManager.AddDestructibleObject(this);
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.CompareTag("Player_Helper_Collider")) {
			cGameManager.GetInstance().m_pShootingManager.RemoveDestructibleObject(this);
		}
	}
}
