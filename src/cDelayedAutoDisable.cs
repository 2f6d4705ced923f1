using UnityEngine;

public class cDelayedAutoDisable : MonoBehaviour 
{
	// Private 
	private float m_fTimer = 0f;
	
	// Public variables
	public float m_fLifeTime = 0.5f;
	
	private void OnEnable()
	{
		// The countdown restarts on every enable, so pooled objects get a full lifetime each time.
		m_fTimer = m_fLifeTime;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		m_fTimer -= Time.deltaTime;
		
		if(m_fTimer < 0f)
		{
            gameObject.SetActive(false);
		}
	}	
}
