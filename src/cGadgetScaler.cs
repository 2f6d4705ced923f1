/*
 * Holds scale and offset vectors for five gadgets, set in the inspector and defaulting to unit
 * scale and zero offset. It has no logic, so it only supplies data to whatever reads it.
 */
using UnityEngine;

public class cGadgetScaler : MonoBehaviour
{
	[Header("Jetpack")]
	public Vector3 m_JetpackScale = Vector3.one;
	public Vector3 m_JetpackOffset = Vector3.zero;

	[Header("Cloak")]
	public Vector3 m_CloakScale = Vector3.one;
	public Vector3 m_CloakOffset = Vector3.zero;

	[Header("Magnet")]
	public Vector3 m_MagnetScale = Vector3.one;
	public Vector3 m_MagnetOffset = Vector3.zero;
	
	[Header("SloMo")]
	public Vector3 m_SloMoScale = Vector3.one;
	public Vector3 m_SloMoOffset = Vector3.zero;

	[Header("Multiplier")]
	public Vector3 m_MultiplierScale = Vector3.one;
	public Vector3 m_MultiplierOffset = Vector3.zero;
}
