using UnityEngine;

/// <summary>
/// Fades its Light from zero up to the intensity set in the editor each time the object is enabled.
/// </summary>
public class cLightSwitch : MonoBehaviour 
{
    private Light m_Light;                      // Our reference to the light
    private float m_fTargetIntesity;            // Store the intensity value set in the editor
    private float m_fTimer;                     // We use this to animate the lights switching on
   
    // Use this for initialization
	void OnEnable () 
    {
        // Get the light component
        m_Light = GetComponent<Light>();
        // If the light isn't set then return an error and delete this component
        if (!m_Light)
        {
            Debug.LogError("There is no Light component attached to ligth! GameObject: " + transform.parent.name + "/" + transform.name);
            // Removes only this component, so Update never runs against a missing light.
            DestroyImmediate(this);
        }
        // Else initialise the intensity value and turn off the light
        else
        {
            // The editor value is captured before zeroing, so re-enabling restarts the ramp
            // towards the same target.
            m_fTargetIntesity = m_Light.intensity;
            m_Light.intensity = 0.0f;
            m_fTimer = 0.0f;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // As long as the timer hasn't been completed count up until 1
        if (m_fTimer < 1.0f)
        {
            // Timer rises three units per second and is clamped at 1, e.g. at 60 fps it reaches 1
            // after about 20 frames.
            m_fTimer = Mathf.Min(1.0f, m_fTimer + ((Time.deltaTime) * 3));
            // Set the light intensity ramping up over a third of a second
            m_Light.intensity = (m_fTimer / 1.0f) * m_fTargetIntesity;
        }
	}
}
