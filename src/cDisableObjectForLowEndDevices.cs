/*
 * Hides the object on low-quality settings; otherwise it removes only this component and leaves
 * the object running.
 */
using UnityEngine;

public class cDisableObjectForLowEndDevices : MonoBehaviour 
{
    private void Awake()
    {
        if (cGameManager.GetInstance().m_bLowQuality)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Desctroy to save code runtime
            Destroy(this);
        }
    }
}
