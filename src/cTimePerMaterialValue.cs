/*
 * Maps material names to a shader time multiplier and a wrap-around maximum time. Names not in the
 * table get 1 and 20. The table is built in the constructor and afterwards only read, through
 * GetTimers.
 */
using UnityEngine;
using System.Collections.Generic;

public class cTimePerMaterialValue : MonoBehaviour
{
    private Dictionary<string, Vector2> m_Values;
    private Vector2 m_TempValue;

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each name may appear only once.
    /// </summary>
    public cTimePerMaterialValue()
    {
        // map is based on the material name and holds Vector2 of ( active mod, max time before reset )
        Dictionary<string, Vector2> d = new Dictionary<string, Vector2>();
        d.Add("jungle_water_surface", new Vector2(1.0f, 20.0f));
        d.Add("jungle_water_foam", new Vector2(1.0f, 20.0f));
        d.Add("jungle_water_sparkles", new Vector2(1.0f, 20.0f));
        d.Add("jungle\u00AD_waterfall_solid", new Vector2(1.0f, 20.0f));
        d.Add("jungle_waterfall_alpha", new Vector2(1.0f, 20.0f));
        d.Add("base_water", new Vector2(1.0f, 20.0f));
        d.Add("base_pipes", new Vector2(1.0f, 5.0f));
        d.Add("base_lights", new Vector2(1.0f, 20.0f));
        d.Add("base_lavaflow_door", new Vector2(1.0f, 20.0f));
        d.Add("base_lavaflow", new Vector2(1.0f, 20.0f));
        d.Add("base_lavafloor_d", new Vector2(1.0f, 20.0f));
        d.Add("base_lava_edge", new Vector2(1.0f, 20.0f));
        d.Add("base_lava", new Vector2(1.0f, 20.0f));
        d.Add("base_acid", new Vector2(1.0f, 20.0f));
        d.Add("base_33_add", new Vector2(1.0f, 20.0f));
        d.Add("snow_bridge_lighteffect", new Vector2(1.0f, 20.0f));

        m_Values = d;
        m_TempValue = Vector2.zero;
    }

    public void GetTimers(string name, out float multiplier, out float maxTime)
    {
        // m_TempValue is scratch storage for the lookup, and names must match exactly, including
        // case; for example, "base_pipes" yields multiplier 1 and maxTime 5.
        if (m_Values.TryGetValue(name, out m_TempValue))
        {
            multiplier = m_TempValue.x;
            maxTime = m_TempValue.y;
        }
        else
        {
            multiplier = 1.0f;
            maxTime = 20.0f;
        }
    }
}
