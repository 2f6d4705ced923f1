/*
 * Top-bar slider that follows the manager's mission completion percentage each frame, climbing one
 * unit per frame when behind and snapping down when ahead.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ElneRex;

public class cMissionTopBar : MonoBehaviour 
{
    public Slider		        m_Slider;

	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
        if (m_Slider != null)
        {
            float percentageComplete = cMissionManager.GetInstance().GetPercentageOfActiveMissionsComplete();
            if (percentageComplete > m_Slider.value)
            {
                m_Slider.value++;
            }
            else if (percentageComplete < m_Slider.value)
            {
                m_Slider.value = percentageComplete;
            }
        }
	}

    
}
