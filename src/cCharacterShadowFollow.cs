/*
 * Keeps this object at the pelvis's horizontal position each frame, with its height set by game
 * mode and runner state; it is switched off entirely in low-quality mode.
 */
using UnityEngine;

public class cCharacterShadowFollow : MonoBehaviour {

	private Transform selfTransform;
	public Transform m_Pelvis;
	private cGameManager m_GameManager;

	private Vector3 m_DefaultPosition = new Vector3(0.0f, 2.0f, 0.0f);
	private Vector3 m_NewPosition = Vector3.zero;
	
	void Awake () 
	{
		m_GameManager = cGameManager.GetInstance();

		if (m_GameManager.m_bLowQuality)
		{
			gameObject.SetActive(false);
		}
		selfTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_NewPosition = m_Pelvis.position;
		if(m_GameManager.IsRunnerMode())
		{
			if(m_GameManager.IsRunnerAlive())
			{
				m_NewPosition.y = m_DefaultPosition.y;
			}
			else
			{
				m_NewPosition.y = 1.35f;
			}
		}
		else
		{
			// Outside runner mode, height follows the pelvis plus 1 but never drops below 2:
			// pelvis y 1.5 gives 2.5, and y 0.5 gives 2.
			m_NewPosition.y = Mathf.Max(m_DefaultPosition.y, m_NewPosition.y + 1.0f);
			selfTransform.position = m_NewPosition;
		}

		selfTransform.position = m_NewPosition;
	}
}
