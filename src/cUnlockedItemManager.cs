/*
 * Persistent singleton that queues unlock rewards for the unlocked-message popup. SetRewardToShow,
 * or the two-argument ShowRewardPopup, adds entries. GetRewardtoShow returns them oldest first and
 * removes each one as it is read.
 */
using UnityEngine;
using System.Collections.Generic;

public class cUnlockedItemManager : MonoBehaviour
{
	public enum eUnlockRewardType
	{
		GADGET,
		CHARACTER,
		HIGHSCORE
	}

	public struct sUnlockInfo
	{
		public eUnlockRewardType m_UnlockRewardType;

		public string m_RewardToShow;
	}

	/// <summary>
	/// Entries are first in, first out; duplicate rewards stay as separate entries.
	/// </summary>
	public List<sUnlockInfo> m_UnlockInfos = new List<sUnlockInfo>();

	private static cUnlockedItemManager m_Instance = null;

	void Awake()
	{
		if(m_Instance == null) 
		{
			m_Instance = this;    
			DontDestroyOnLoad(gameObject); 
		}else {
			DestroyImmediate(gameObject);
		}
	}

	public static cUnlockedItemManager GetInstance()
	{
		return m_Instance;
	}

	public void ShowRewardPopup()
	{
		cPopupManager.GetInstance().OpenPopup("popup_unlocked_message");
	}

	public void ShowRewardPopup(eUnlockRewardType rewardType, string reward)
	{
		SetRewardToShow(rewardType, reward);
		ShowRewardPopup();
	}

	public void SetRewardToShow(eUnlockRewardType rewardType, string reward)
	{
		sUnlockInfo unlockInfo;
		unlockInfo.m_UnlockRewardType = rewardType;
		unlockInfo.m_RewardToShow = reward;
		
		m_UnlockInfos.Add(unlockInfo);
	}

	public void GetRewardtoShow(out eUnlockRewardType rewardType, out string reward)
	{
		if(m_UnlockInfos.Count >0)
		{
			rewardType = m_UnlockInfos[0].m_UnlockRewardType;
			reward = m_UnlockInfos[0].m_RewardToShow;
			m_UnlockInfos.RemoveAt(0);			
		}else{
			// An empty queue yields a HIGHSCORE entry with fixed text, so the caller always gets a
			// value.
			rewardType = eUnlockRewardType.HIGHSCORE;
			reward = "highscore!";
		}


	}



}
