/*
 * Marks an object's effect kind; cSectionAnimation gathers TYPE_MANUAL ones.
 */
using UnityEngine;

public class cSectionEffect : MonoBehaviour
{
	public enum eEffectType
	{
		TYPE_DYNAMIC,
		TYPE_STATIC,
		TYPE_MANUAL,
		TYPE_PICKUP
	};

	public eEffectType				m_EffectType = eEffectType.TYPE_STATIC;
}
