/*
 * A persistent singleton for the daily play feature that reports loading progress and reads the
 * current day from the player save data. As written, IsDisabled always returns true and
 * CalculateDaysCompleted always returns false, so ShowDailyPlay never opens the popup.
 */
using UnityEngine;
using Soomla.Store;

public class cDailyPlayManager : MonoBehaviour 
{
	void Awake()
	{
		if (m_sInstance == null) 
		{
			DontDestroyOnLoad (gameObject);
			m_sInstance = this;

			if(cGameInit.m_Instance != null)
			{
				cGameInit.m_Instance.UpdateLoadingProgress(2.0f);
			}
		} 
		else 
		{
			DestroyImmediate (gameObject);
		}
	}

	void Start()
	{
		if(cGameInit.m_Instance != null)
		{
			cGameInit.m_Instance.UpdateLoadingProgress(4.0f);
		}
	}

	private static cDailyPlayManager m_sInstance = null;
	public static cDailyPlayManager GetInstance()
	{
		return m_sInstance;
	}

	public static bool IsDisabled()
	{
		return true;
	}

	public int GetDaysCompleted()
	{
		return cSaveDataComponent_Player.GetInstance().GetSaveData().GetCurrentDailyPlayDay ();
	}

	private bool CalculateDaysCompleted()
	{
		return false;
	}
		
	public void ShowDailyPlay()
	{

		bool show = CalculateDaysCompleted ();

		if (show) {
			cPopupManager.GetInstance ().OpenPopup ("popup_Daily_Play");
		}
	}
}
