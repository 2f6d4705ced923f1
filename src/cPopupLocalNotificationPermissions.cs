/*
 * Popup with no contents to refresh; setup always reports success.
 */
using UnityEngine;

public class cPopupLocalNotificationPermissions : cPopupBase
{
    public override bool SetupPopup()
    {
        UpdateContents();
        return (true);
    }

    protected override void UpdateContents()
    {
    }
}
