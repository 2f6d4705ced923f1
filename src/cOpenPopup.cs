/*
 * Passes a popup name to the popup manager singleton to open it.
 */
using UnityEngine;

public class cOpenPopup : MonoBehaviour
{
   public void OpenPopup(string popupName)
    {
        cPopupManager.GetInstance().OpenPopup(popupName);
    }
}
