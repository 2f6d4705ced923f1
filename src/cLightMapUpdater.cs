/*
 * Records the lightmap scale and offset of each child renderer's GameObject, next to an
 * inspector-set lightmap index and near and far textures. BuildOffsets must run before the
 * lookups.
 */
using UnityEngine;
using System.Diagnostics;
using System.Collections.Generic;

using Stopwatch = System.Diagnostics.Stopwatch;

public class cLightMapUpdater : MonoBehaviour
{
	public int LightmapIndex { get { return m_LightmapIndex; } }
	public Texture2D LightmapNearTexture { get { return m_LightmapNearTexture; } }
	public Texture2D LightmapFarTexture { get { return m_LightmapFarTexture; } }

	public int m_LightmapIndex = 0;
	public Texture2D m_LightmapFarTexture = null;
	public Texture2D m_LightmapNearTexture = null;

	public Dictionary<GameObject, Vector4> m_Offsets = new Dictionary<GameObject,Vector4>();
	
	public void BuildOffsets()
	{
		m_Offsets.Clear();

		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in renderers)
		{
			// Each GameObject may carry only one Renderer here, because a second one on the same
			// object makes Add throw.
			m_Offsets.Add(renderer.gameObject, renderer.lightmapScaleOffset);
		}
	}

	public bool HasOffsetData(GameObject obj)
	{
		if(m_Offsets.ContainsKey(obj))
		{
			return true;
		}
		
		return false;
	}
	
	public Vector4 GetOffset(GameObject obj)
	{
		// Throws KeyNotFoundException for an object that was not recorded, so check HasOffsetData
		// first.
		return m_Offsets[obj];
	}

	public int GetNumberOfOffsets()
	{
		return m_Offsets.Count;
	}
}
