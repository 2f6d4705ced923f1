using UnityEngine;

/// <summary>
/// This is an Abstract class, you need to extend it to set your own rules. 
/// </summary>
public abstract class cLocalNotificationManagerRules : MonoBehaviour
{
    /// <summary>
    /// This is where you setup your rules for each kind of your local notification system, you need to implement this.
    /// Eg: you might to not to use the first request after the user installs the game, so you can setup a DateTime object
    /// indicating X time from now(when it start) so all first requisitions made before this time will NOT pass.
    /// </summary>
    public abstract void SetupRules();
    /// <summary>
    /// Indicates whether the notification system will do the first request for the notifications.
    /// </summary>
    /// <returns>Returns true whether all rules PASS, Returns false whether ALL OR ONE rule does NOT PASS.</returns>
    public abstract bool PassRulesForFirstRequest();
    /// <summary>
    ///  Indicates whether the notification system will do a NEW request for the scheduled notifications.
    /// </summary>
    /// <returns>Returns true whether all rules PASS, Returns false whether ALL OR ONE rule does NOT PASS.</returns>
    public abstract bool PassRulesForReRequest();
}
