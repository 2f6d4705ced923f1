// Stands in for the in-house social library's (ZendeNor, also called FFSocial) Facebook manager: nobody signs in, so no login, share or reward ever happens.
using System;
using UnityEngine;

namespace ZendeNor
{
	public class cFacebookManager : MonoBehaviour
	{
		public static event Action OnFBFirstEverLoginSuccess;
		public static event Action OnManualFBLoginCall;
		public static event Action OnShareStorySuccess;

		private static cFacebookManager m_Instance = null;

		void Awake()
		{
			if(m_Instance == null)
			{
				m_Instance = this;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				DestroyImmediate(gameObject);
			}
		}

		public static cFacebookManager GetInstance()
		{
			return m_Instance;
		}

		/// <summary>
		/// Login rewards are given for a Facebook login; nobody is logged in.
		/// </summary>
		public void ProcessLoginRewards()
		{
		}
	}
}
