/*
 * Describes mission definitions as serializable data. MissionManagerForXML holds them as an
 * inspector-editable list, which lets the definitions be authored on a scene object.
 */
using UnityEngine;

[System.Serializable]
public class MissionItemForXML
{
    public string  m_Name = string.Empty;
    public string  m_Description = string.Empty;
    public string  m_CompletedDescription = string.Empty;
    public string  m_Currency = string.Empty;

    public int  m_iID;

    public int  m_iGroup;

    /// <summary>
    /// The event type that the mission responds to, taken from the same enum the mission manager
    /// uses for stat checks.
    /// </summary>
    public cMissionTypes.eMissionEventTypes  m_Type;

    public int  m_iReachCount;
    public bool  m_bResetCountBetweenGames;    
    public bool  m_bCountWhenInactive; 

    public bool  m_bFacebookRequired;

    public int  m_iReward;
}

public class MissionManagerForXML : MonoBehaviour
{
    /// <summary>
    /// Starts empty and is filled through serialization or the inspector.
    /// </summary>
    public System.Collections.Generic.List<MissionItemForXML>   m_Missions = new System.Collections.Generic.List<MissionItemForXML>();
}
