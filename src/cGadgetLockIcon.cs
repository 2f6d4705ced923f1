/*
 * A component whose Start and Update run no code.
 */
using UnityEngine;

public class cGadgetLockIcon : MonoBehaviour
{
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
}
