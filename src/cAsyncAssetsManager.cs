/*
 * Caches meshes per environment by unique ID and assigns them to the mesh filters of
 * cNewMeshLoader objects, either at once with a synchronous load or later through a repeating
 * tick. RequestAsset serves a cached mesh, loads one synchronously, or queues the loader, and
 * UpdateLoading then does one unload, one request start or one request completion per tick.
 * Freeing sets the cache entry to null and queues the mesh for unloading. Awake must run first
 * because it creates the per-environment collections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static cSection;

public class cAsyncAssetsManager : MonoBehaviour {
	private ResourceRequest m_AssetRequest;

	public List<cNewMeshLoader> m_RequestedMeshesList = new List<cNewMeshLoader>();
	/// <summary>
	/// Both arrays are indexed by environment and have one slot per environment below TOTAL, and
	/// Awake fills every slot.
	/// </summary>
	public List<cNewMeshLoader>[] m_LoadedMeshesList = new List<cNewMeshLoader>[(int)(eENVIRONMENT.TOTAL)];
	public Dictionary<int, Mesh>[] m_MeshLoaded = new Dictionary<int, Mesh>[(int)(eENVIRONMENT.TOTAL)];
	public Queue<cNewMeshLoader> m_AssetsToFree = new Queue<cNewMeshLoader>();
	public Queue<Mesh> m_MeshToUnload = new Queue<Mesh>();

	void Awake() {
		for(int env = 0; env < (int)(eENVIRONMENT.TOTAL); ++env) {
			m_MeshLoaded[env] = new Dictionary<int, Mesh>();
			m_LoadedMeshesList[env] = new List<cNewMeshLoader>();
		}

		// The tick interval is clamped between 1/60 and 1/30 s. At a target of 120 fps it is
		// raised to 1/60, at 20 fps it is lowered to 1/30, and a negative target also yields 1/60.
		InvokeRepeating("UpdateLoading", 0.0f, Mathf.Clamp(1.0f / Application.targetFrameRate, (float)1 / 60, (float)1 / 30));		
	}	

	public void RequestAsset(cNewMeshLoader objectData, bool bInstant = false) {
		int env = (int)objectData.m_Environment;
		
		// Requests from CITIES are ignored, so no mesh is assigned and nothing is queued.
		if(env == (int)eENVIRONMENT.CITIES) {
			return;
		}
		int uniqueID = objectData.m_UniqueID;

		if(bInstant) {
			if(m_MeshLoaded[env].ContainsKey(uniqueID)) {
				// A freed entry keeps its key with a null value, so the mesh is reloaded into the
				// same slot.
				if(m_MeshLoaded[env][uniqueID] == null) {
					m_MeshLoaded[env][uniqueID] = Resources.Load(objectData.m_MeshResourceName) as Mesh;
				}
				else {
					objectData.m_MeshFilterReference.mesh = m_MeshLoaded[env][uniqueID];
					return;
				}
			}
			else {
				m_MeshLoaded[env].Add(uniqueID, Resources.Load(objectData.m_MeshResourceName) as Mesh);
			}

			objectData.m_MeshFilterReference.mesh = m_MeshLoaded[env][uniqueID];
			m_LoadedMeshesList[env].Add(objectData);
			
		}
		else {
			if(m_MeshLoaded[env].ContainsKey(uniqueID) && m_MeshLoaded[env][uniqueID] != null) {
				objectData.m_MeshFilterReference.mesh = m_MeshLoaded[env][uniqueID];
	
			}
			else {
				m_RequestedMeshesList.Add(objectData);
			}
		}		

	}

	void ClearAssetIds(cNewMeshLoader meshLoader) {
		int uniqueId = meshLoader.m_UniqueID;
		int env = (int)meshLoader.m_Environment;
		m_MeshToUnload.Enqueue(m_MeshLoaded[env][uniqueId]);
		m_MeshLoaded [env][uniqueId] = null;
		meshLoader.m_MeshFilterReference.mesh = null;
	}

	public void ClearLoadingQueue() {
		if(m_AssetRequest != null) {
			m_AssetRequest = null;
		}

		m_RequestedMeshesList.Clear();
		m_MeshToUnload.Clear();
		m_AssetsToFree.Clear();
	}

	void UpdateLoading() {
		if(m_AssetsToFree.Count > 0) {
			cNewMeshLoader assetToFree = m_AssetsToFree.Peek();
			// If the key is missing, the loader stays at the head of the queue and blocks every
			// free queued behind it.
			if(m_MeshLoaded[(int)(assetToFree.m_Environment)].ContainsKey(assetToFree.m_UniqueID)) {
				ClearAssetIds(assetToFree);
				m_AssetsToFree.Dequeue();

			}
		}

		// Queued unloads come first, so no load starts or finishes while any unload is pending.
		if(m_MeshToUnload.Count > 0) {
			UnityEngine.Resources.UnloadAsset(m_MeshToUnload.Dequeue());
		}
		else if(m_AssetRequest == null && m_RequestedMeshesList.Count  > 0) {
			// Requests are served from the end of the list, newest first.
			m_AssetRequest = Resources.LoadAsync(m_RequestedMeshesList [m_RequestedMeshesList.Count- 1].m_MeshResourceName);
		}
		else if(m_AssetRequest != null && m_AssetRequest.isDone) {
			int requestCount = m_RequestedMeshesList.Count - 1;
			int env = (int)(m_RequestedMeshesList [requestCount].m_Environment);
			int uniqueId = m_RequestedMeshesList [requestCount].m_UniqueID;
			if(m_MeshLoaded[env].ContainsKey(uniqueId)) {
				if(m_MeshLoaded[env][uniqueId] == null) {
					// The finished request's asset is not read, and the mesh is fetched by name
					// with Resources.Load.
					m_MeshLoaded[env][uniqueId] = Resources.Load(m_RequestedMeshesList [requestCount].m_MeshResourceName) as Mesh;
				}
			}
			else {
				m_MeshLoaded[env].Add(uniqueId, Resources.Load(m_RequestedMeshesList [requestCount].m_MeshResourceName) as Mesh);
			}
			m_LoadedMeshesList[env].Add(m_RequestedMeshesList [requestCount]);
			m_RequestedMeshesList [requestCount].m_MeshFilterReference.mesh = m_MeshLoaded[env][uniqueId];
			m_RequestedMeshesList.RemoveAt (requestCount);
			m_AssetRequest = null;
		}

	}

	public bool IsLoading() {
		return  (m_RequestedMeshesList.Count > 0);
	}

	public bool FreeAsset(cNewMeshLoader meshLoader, bool bInstant = false) {	
		if(bInstant) {
			int uniqueId = meshLoader.m_UniqueID;
			int env = (int)meshLoader.m_Environment;
			// The Mesh is tested through UnityEngine.Object's bool conversion, so a null or
			// destroyed mesh is skipped.
			if(m_MeshLoaded [env].ContainsKey(uniqueId) && m_MeshLoaded [env][uniqueId]) {			
				ClearAssetIds(meshLoader);
				UnityEngine.Resources.UnloadAsset(m_MeshToUnload.Dequeue());
			}
		}
		else {
			m_AssetsToFree.Enqueue(meshLoader);
		}

		// The method returns false in every case.
		return false;
	
	}

	public void FreeEnvironmentAssets(int env, bool bInstant) {
		int cnt = m_LoadedMeshesList[env].Count;
		
		for(int meshListCounter = 0; meshListCounter < cnt; ++meshListCounter) {
			FreeAsset(m_LoadedMeshesList[env][meshListCounter], bInstant);
		}
		
		m_LoadedMeshesList[env].Clear();
	}

}
