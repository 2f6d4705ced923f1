/*
 * A popup with no dynamic content: setup always succeeds and UpdateContents changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class cPopupRateMePrompt : cPopupBase
{
    public override bool SetupPopup()
    {
        UpdateContents();

        return true;
    }

    protected override void UpdateContents()
    {
       
    }
}
