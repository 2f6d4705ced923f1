/*
 * Lets store UI switch the main directional light between menu and gameplay settings. It finds the
 * light's cLightAdjustment by tag on first use and caches it.
 */
using UnityEngine;

public class cStoreLightChange : MonoBehaviour
{
    private cLightAdjustment m_LightingAdjustment;

    void FindLightAdjustmentComponent()
    {
        // The search runs only while nothing is cached, so a missing light is looked for again on
        // each call.
        if (m_LightingAdjustment == null)
        {
            GameObject lightGameobject = GameObject.FindGameObjectWithTag("Main_Directional_Light");

            if (lightGameobject != null)
            {
                m_LightingAdjustment = lightGameobject.GetComponent<cLightAdjustment>();
            }
        }
    }

    public void ChangeLightToMenu(bool goingIntoMenu)
    {
        FindLightAdjustmentComponent();

        if (m_LightingAdjustment != null)
        {
            m_LightingAdjustment.SwitchLightForMenu(goingIntoMenu);
        }
    }
}
