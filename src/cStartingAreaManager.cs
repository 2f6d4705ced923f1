/*
 * Persistent singleton that maps each starting-area store ID to the score multiplier that unlocks
 * it. The first instance survives scene loads, and later ones destroy themselves.
 */
using UnityEngine;

public class cStartingAreaManager : MonoBehaviour
{
	private static cStartingAreaManager m_Instance = null;

	[System.Serializable]
	public class cStartingAreaUnlock
	{
		public string m_SoomlaId;
		public int m_UnlockAtMultiplier;
	}

	public cStartingAreaUnlock[] m_StartingAreaUnlock;

	void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this;    
			DontDestroyOnLoad(gameObject); 
		}else{
			DestroyImmediate(gameObject);
		}
	}

	public static cStartingAreaManager GetInstance()
	{
		return m_Instance;
	}

	public int GetUnlockAtMultiplierValue(string soomlaId)
	{
		int startingAreaCount = m_StartingAreaUnlock.Length;
		for(int i=0; i<startingAreaCount; ++i)
		{
			if(string.Compare(soomlaId, m_StartingAreaUnlock[i].m_SoomlaId) == 0)
			{
				return m_StartingAreaUnlock[i].m_UnlockAtMultiplier;
			}
		}
		
		// An ID not in the table returns 0, so cStartingAreaItem treats it as unlocked at any
		// multiplier of 0 or more.
		return 0;
	}
}
