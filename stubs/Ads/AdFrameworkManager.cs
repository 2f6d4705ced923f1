// Stands in for the in-house ad framework (interstitials and rewarded videos): with a network (Application.internetReachability) every placement has an ad, until a payment is made;
// a shown ad is logged with its placement and covers the game (IsActive) for m_fAdSeconds of the player loop's unscaled time, then closes. Offline no ad is ready.
using UnityEngine;

public class AdFrameworkManager : MonoBehaviour
{
	private static AdFrameworkManager m_Instance = null;

	/// <summary>
	/// How long a shown ad covers the game, in seconds.
	/// </summary>
	private const float m_fAdSeconds = 5.0f;

	private bool m_bPaymentMade = false;
	/// <summary>
	/// The placement of the ad on screen; null while none is.
	/// </summary>
	private string m_ShowingPlacement = null;
	private float m_fClosesAt = 0.0f;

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
	/// The ad on screen closes once its time is up (the viewer watched it to the end).
	/// </summary>
	void Update()
	{
		if(m_ShowingPlacement != null && Time.unscaledTime >= m_fClosesAt)
		{
			Debug.Log("AdFramework: ad for " + m_ShowingPlacement + " closed");
			m_ShowingPlacement = null;
		}
	}

	/// <summary>
	/// True while an ad covers the game.
	/// </summary>
	public bool IsActive()
	{
		return m_ShowingPlacement != null;
	}

	public bool CanShowInterstitial(string placement)
	{
		return HasAd();
	}

	public bool CanShowRewardedVideo(string placement)
	{
		return HasAd();
	}

	public bool ShowInterstitial(string placement)
	{
		if(!HasAd())
		{
			Debug.Log("AdFramework: no interstitial ready for " + placement);
			return false;
		}
		Show(placement, "interstitial for " + placement);
		return true;
	}

	public bool ShowRewardedVideo(string placement, string reward)
	{
		if(!HasAd())
		{
			Debug.Log("AdFramework: no rewarded video ready for " + placement);
			return false;
		}
		Show(placement, "rewarded video for " + placement + " (reward " + reward + ")");
		return true;
	}

	/// <summary>
	/// A paying player is shown no more ads.
	/// </summary>
	public void SetPaymentMade()
	{
		m_bPaymentMade = true;
		Debug.Log("AdFramework: payment made, ads off");
	}

	/// <summary>
	/// An ad is ready when online and the player has not paid.
	/// </summary>
	private bool HasAd()
	{
		return Application.internetReachability != NetworkReachability.NotReachable && !m_bPaymentMade;
	}

	private void Show(string placement, string what)
	{
		m_ShowingPlacement = placement;
		m_fClosesAt = Time.unscaledTime + m_fAdSeconds;
		Debug.Log("AdFramework: showing " + what);
	}
}
