using UnityEngine;

/// <summary>
/// This is an Abstract class, you need to extend it to set your own rules for when the rate me
/// popup may be shown. cRateMeManager asks it.
/// </summary>
public abstract class cRateMeRules : MonoBehaviour
{
    /// <summary>
    /// This is where you setup your rules, e.g. create or load the saved values they use.
    /// </summary>
    public abstract void SetupRules();
    /// <summary>
    /// Called once when the app runs with a version newer than the one it last ran with.
    /// </summary>
    public abstract void OnVersionUpgraded();
    /// <summary>
    /// Whether the first request, since install, may be made now.
    /// </summary>
    public abstract bool PassRulesForFirstRequest();
    /// <summary>
    /// Whether the first request after a version upgrade may be made now, for a player asked in an
    /// earlier version.
    /// </summary>
    public abstract bool PassRulesForNewVersionRequest();
    /// <summary>
    /// Whether a player who put the request off may be asked again now.
    /// </summary>
    public abstract bool PassRulesForReRequest();
}
