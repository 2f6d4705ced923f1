using UnityEngine;
using System.Collections.Generic;

public class cShaderTimeMod : MonoBehaviour
{
	public string m_MaterialPropertyName = "_FFmodtimer";
	public float m_TimeMultiplier = 1;
	public float m_TimeMax = 1;
	
	public List<Material> m_Material = new List<Material>();
	
	public float m_CurrentTime;

    public void SetTimers(float multiplier, float maxTime)
    {
        m_TimeMultiplier = multiplier;
        m_TimeMax = maxTime;
    }
		
	// Use this for initialization
	void Awake () 
	{
		// Fetch materials
		for(int i = 0; i < GetComponent<Renderer>().sharedMaterials.Length; i++)
		{
			// We need to replicate,if the original material if shared by other models, we need to modify individually
			if(GetComponent<Renderer>().sharedMaterials[i].HasProperty(m_MaterialPropertyName))
			{
				// New, cache, assign
				m_Material.Add( GetComponent<Renderer>().materials[ i ] );
				GetComponent<Renderer>().materials[ i ] = m_Material[ m_Material.Count-1 ];
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The property name is set per instance, and Awake only picks up materials that have the
		// configured property.
		if(m_Material == null)
		{
			this.enabled = false;
			return;
		}
		
		// Update timer
			
		// Increment
		m_CurrentTime += ( Time.deltaTime * m_TimeMultiplier );
		
		// Wrap
		if(m_CurrentTime > m_TimeMax)
		{
			m_CurrentTime -= m_TimeMax;
		}
		
		// Update materials
		for(int i = 0; i < m_Material.Count; i++)
		{
            m_Material[i].SetFloat(m_MaterialPropertyName, m_CurrentTime);
		}
	}
}
