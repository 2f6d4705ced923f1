using UnityEngine;
using System;

/// <summary>
/// A tab button of a page group: pressing it shows its page and tells the listeners (tab sound,
/// new-item icons). TabPressed is wired to the button's onClick.
/// </summary>
public class cUITab : MonoBehaviour
{
    /// <summary>
    /// Raised on every tab press. The empty delegate lets it be invoked with no subscribers.
    /// </summary>
    public static Action OnTabPressed = delegate { };

    // The page this tab shows; empty shows nothing.
    public string m_PageName = string.Empty;

    public void TabPressed()
    {
        if (!string.IsNullOrEmpty(m_PageName) && cUIManager.GetInstance() != null)
        {
            cUIManager.GetInstance().ShowPage(m_PageName);
        }

        OnTabPressed();
    }
}
