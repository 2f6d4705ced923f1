/*
 * Tags a pickup object with the boost type it grants.
 */
using UnityEngine;

public class cGenericPickup : MonoBehaviour {
  public cBoostsManager.eBoosts m_Type;
}
