/*
 * Passes the player's allow or deny choice to the notification manager singleton, doing nothing
 * when no instance exists.
 */
using UnityEngine;

/// <summary>
/// Public, void and parameterless methods like these can be bound to a Unity UI button's click
/// event.
/// </summary>
public class cLocalNotificationButtonResponder : MonoBehaviour {

    public void DoAcceptNotifications()
    {
        
            if(cLocalNotificationManager.GetInstance() !=null)
            {
                cLocalNotificationManager.GetInstance().PlayerResponse_AllowNotifications();
            }
        
    }

    public void DontAcceptNotifications()
    {
            if (cLocalNotificationManager.GetInstance() != null)
            {
                cLocalNotificationManager.GetInstance().PlayerResponse_DenyNotifications();
            }
    }
}
