/*
 * Component on the briefcase prefab whose hooks play the particle effect and pass a prize reveal
 * back to the cMysteryBox3DObject that created it; each call does nothing if its target is not
 * set.
 */
using UnityEngine;

public class cMysteryBoxEvents : MonoBehaviour 
{
	//-------------------------------------------------------------------
	public ParticleSystem				m_FX = null;
	private cMysteryBox3DObject			m_MysteryBox3DObject = null;

	//-------------------------------------------------------------------
	public void StartParticles()
	{
		if (m_FX)
		{
			m_FX.Play ();
		}
	}

	//-------------------------------------------------------------------
	public void SetMysteryBox3DObject(cMysteryBox3DObject obj)
	{
		m_MysteryBox3DObject = obj;
	}

	//-------------------------------------------------------------------
	public void SpawnPrizeObject()
	{
		if (m_MysteryBox3DObject != null) 
		{
			m_MysteryBox3DObject.SpawnPrize();
		}
	}
}
