// Stands in for the in-house ad framework (interstitials and rewarded videos): no ad is ever ready or shown.
using UnityEngine;

public class AdFrameworkManager : MonoBehaviour
{
	private static AdFrameworkManager m_Instance = null;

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

	public static AdFrameworkManager GetInstance()
	{
		return m_Instance;
	}

	/// <summary>
	/// True while an ad covers the game; none is ever shown.
	/// </summary>
	public bool IsActive()
	{
		return false;
	}

	public bool CanShowInterstitial(string placement)
	{
		return false;
	}

	public bool CanShowRewardedVideo(string placement)
	{
		return false;
	}

	public bool ShowInterstitial(string placement)
	{
		Debug.Log("AdFramework: no interstitial ready for " + placement);
		return false;
	}

	public bool ShowRewardedVideo(string placement, string reward)
	{
		Debug.Log("AdFramework: no rewarded video ready for " + placement);
		return false;
	}

	/// <summary>
	/// A paying player is shown no ads (none is shown anyway).
	/// </summary>
	public void SetPaymentMade()
	{
		Debug.Log("AdFramework: payment made, ads off");
	}
}
