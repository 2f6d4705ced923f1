// Stands in for the Blur camera image effect: it keeps its blur size and enabled state; nothing is drawn.
using UnityEngine;

public class Blur : MonoBehaviour
{
    public float blurSize = 3.0f;
}
