/*
 * Destroys its own GameObject as soon as it wakes.
 */
using UnityEngine;

public class cDebugSetsDisplay : MonoBehaviour
{	
    private void Awake ()
	{     
        DestroyImmediate(gameObject);
    }
}
