using UnityEngine;

// This script is attached mainly to the required static meshes at editor that we want to be included in the build.
// This is a way of forcing unity to include meshes that we want to be dynamically instantiated when game is running
// and that unity builder would' ve removed because they aren't attached to any prefab like for example the last chunks
// of the tracks .
public class cMeshesLoadingIndicator : MonoBehaviour {
	
}
