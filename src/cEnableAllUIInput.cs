using UnityEngine;

// This class is used to enable or disable all user input to the UI, this can be useful if the UI should not be able to interact with
// the game world under certain circumstances

public class cEnableAllUIInput : MonoBehaviour
{	
	/// <summary>
	/// Static, so callers need no instance; missing managers are skipped.
	/// </summary>
	public static void EnableAllUIInput(bool enable)
	{
        if(cUIManager.GetInstance() != null)
        {
            cUIManager.GetInstance().EnableGraphicsRaycasting(enable);
        }

        if(cPopupManager.GetInstance() != null)
        {
            cPopupManager.GetInstance().EnableGraphicRaycaster(enable);
        }
	}
}
