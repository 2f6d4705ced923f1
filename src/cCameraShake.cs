/*
 * Jitters this object's position and rotation in LateUpdate while a shake is active. Shake sets
 * the starting strength and the amount removed each frame, and the jitter runs until the strength
 * drops to zero or below.
 */
using UnityEngine;

public class cCameraShake : MonoBehaviour
{
	// Private Class Variables --------------------------------------------------------------------
	private Vector3 m_OriginalPosition;
	private Quaternion m_OriginalRotation;
	private float m_ShakeDecay;
	private float m_ShakeIntensity;


	// Supporting Method(s) -----------------------------------------------------------------------
	private void LateUpdate()
	{
		if (m_ShakeIntensity > 0)
		{
			m_OriginalPosition = transform.position;
			m_OriginalRotation = transform.rotation;

			// The position offset lies inside a sphere whose radius equals the current intensity.
			transform.position = m_OriginalPosition + Random.insideUnitSphere * m_ShakeIntensity;
			transform.rotation = new Quaternion(
				m_OriginalRotation.x + Random.Range(-m_ShakeIntensity, m_ShakeIntensity) * 0.1f,
				m_OriginalRotation.y + Random.Range(-m_ShakeIntensity, m_ShakeIntensity) * 0.1f,
				m_OriginalRotation.z + Random.Range(-m_ShakeIntensity, m_ShakeIntensity) * 0.1f,
				m_OriginalRotation.w + Random.Range(-m_ShakeIntensity, m_ShakeIntensity) * 0.1f);

			// Decay is taken off once per frame, not per second. Shake(0.5f, 0.05f) runs for about
			// ten frames, and a decay of zero keeps shaking until Shake is called again.
			m_ShakeIntensity -= m_ShakeDecay;
		}
	}


	// Public Method(s) ---------------------------------------------------------------------------
	public void Shake(float intensity, float decay)
	{
		m_ShakeIntensity = intensity;
		m_ShakeDecay = decay;
	}
}
