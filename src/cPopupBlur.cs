/*
 * Turns blur on or off instantly on both the game camera manager and the UI manager. The UI call
 * is only made when the game manager and its camera manager exist.
 */
using UnityEngine;
using System.Collections;

public class cPopupBlur : MonoBehaviour
{
    public void StartBlur()
    {
        if (cGameManager.GetInstance() != null && cGameManager.GetInstance().m_CameraManager != null)
        {
            cGameManager.GetInstance().m_CameraManager.StartBlur(true);

            if (cUIManager.GetInstance() != null)
            {
                cUIManager.GetInstance().StartBlur(true);
            }
        }
    }

    public void EndBlur()
    {
        if (cGameManager.GetInstance() != null && cGameManager.GetInstance().m_CameraManager != null)
        {
            cGameManager.GetInstance().m_CameraManager.EndBlur(true);

            if (cUIManager.GetInstance() != null)
            {
                cUIManager.GetInstance().EndBlur(true);
            }
        }
	}
	
	/// <summary>
	/// When run as a coroutine, this waits 0.25 seconds and then applies the same instant blur as
	/// StartBlur.
	/// </summary>
	private IEnumerator TestDelay () {
		yield return new WaitForSeconds (0.25f);
		
		if (cGameManager.GetInstance() != null && cGameManager.GetInstance().m_CameraManager != null)
        {
            cGameManager.GetInstance().m_CameraManager.StartBlur(true);

            if (cUIManager.GetInstance() != null)
            {
                cUIManager.GetInstance().StartBlur(true);
            }
        }
	}
}
