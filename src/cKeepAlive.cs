/*
 * Keeps this object alive across scene loads.
 */
using UnityEngine;

public class cKeepAlive : MonoBehaviour
{
  void Awake()
  {
    DontDestroyOnLoad(gameObject);
  }
}
