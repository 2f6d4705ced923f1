/*
 * Gives an Image its own material copy and advances a float property on that copy every frame,
 * wrapping at m_TimeMax.
 */
using UnityEngine;
using UnityEngine.UI;

public class cMaterialTimeProperty : MonoBehaviour
{
	public Image m_Image;

	public string m_MaterialPropertyName = "_MaterialTime";
	Material m_MaterialInstance;
	public float m_TimeMultiplier = 1;
	public float m_TimeMax = 1;
	public float m_CurrentTime = 0;

	void Start()
	{
		if(!m_Image)
		{
			return;
		}

		if(m_MaterialInstance == null)
		{
			// The copy keeps the per-frame changes off the material that other images share.
			m_MaterialInstance = Instantiate(m_Image.material);
		}
		
		m_Image.material = m_MaterialInstance;
	}

	void Update()
	{
		if(m_MaterialInstance == null)
		{
			return;
		}

		m_CurrentTime += Time.deltaTime * m_TimeMultiplier;
		if(m_CurrentTime > m_TimeMax)
		{
			// Subtracting keeps the overshoot, so with a max of 1 a value of 1.2 wraps to 0.2.
			m_CurrentTime -= m_TimeMax;
		}

		m_MaterialInstance.SetFloat(m_MaterialPropertyName, m_CurrentTime);
	}
}
