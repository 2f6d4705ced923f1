using UnityEngine;
using System.Text;

/// <summary>
/// Loads every environment lightmap once at startup and hands out slot indices into
/// LightmapSettings.lightmaps.
/// </summary>
public class cLightmapManager : MonoBehaviour 
{
    private LightmapData[] m_LightmapData;
	/// <summary>
	/// Order matters: index 0 is the first jungle section and index n+1 must match eEnvironment
	/// value n.
	/// </summary>
	private string[] m_LightmapPath = { "env_jungle_section00_lightmap"		// No lightmaps in first jungle section
                                        , "env_jungle_lightmap"             // Jungle section 01
                                        , "env_town_lightmap"               // Town
                                        , "env_snow_lightmap"               // Snow
                                        , "env_base_lightmap" };			// Base 

    void Awake () 
    {
        // One LightmapData per path, so slot indices line up with m_LightmapPath.
        m_LightmapData = new LightmapData[m_LightmapPath.Length];
        for (int i = 0; i < m_LightmapPath.Length; i++)
        {
            m_LightmapData[i] = new LightmapData();
        }
        InitialiseLightmaps();
	}


    private void InitialiseLightmaps()
    {
        Texture2D lightmap = null;
        StringBuilder sbPath = new StringBuilder();

        for (int i = 0; i < m_LightmapPath.Length; i++)
        {
            // Clears the builder so each path is built from scratch.
            sbPath.Remove(0, sbPath.Length);
            sbPath.AppendFormat("Lightmaps/").Append(m_LightmapPath[i]);
            // A missing texture leaves lightmapFar null for that slot instead of failing.
            lightmap = (Texture2D)Resources.Load(sbPath.ToString(), typeof(Texture2D));
            m_LightmapData[i].lightmapFar = lightmap;
        }

        // Active all the lightmaps now in the lightmap settings
        LightmapSettings.lightmaps = m_LightmapData;
    }


    public int RequestLightmapSlot(cSectionsManager.eEnvironment environment, int sectionNumber)
    {
        int slotIndex = 0;

        // Calculate the index taking into account first section
        // Lets ignore first section in jungle since we have no lightmaps for it
        if (sectionNumber != 0)
        {
            // Shifted by one past slot 0, e.g. environment 2 in section 3 gives slot 3.
            slotIndex = (int)environment + 1;
        }

        return slotIndex;
    }
}
