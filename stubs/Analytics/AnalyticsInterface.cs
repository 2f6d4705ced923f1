// Stands in for the analytics SDKs (Flurry, Countly) behind cAnalyticsManager: every event is written to the log.
using UnityEngine;

/// <summary>
/// Each method only writes one Debug.Log line, with the arguments joined as key-value pairs by
/// Describe; unlike the real SDKs, it sends nothing.
/// </summary>
public class AnalyticsInterface : MonoBehaviour
{
	public void LogEvent(string eventName, string[] args)
	{
		Debug.Log("Analytics: " + eventName + Describe(args));
	}

	public void LogEventBegin(string eventName, string[] args)
	{
		Debug.Log("Analytics begin: " + eventName + Describe(args));
	}

	public void LogEventEnd(string eventName, string[] args)
	{
		Debug.Log("Analytics end: " + eventName + Describe(args));
	}

	public void LogEventFlurry(string eventName, string[] args)
	{
		Debug.Log("Analytics (Flurry): " + eventName + Describe(args));
	}

	public void LogEventFlurryBegin(string eventName, string[] args)
	{
		Debug.Log("Analytics (Flurry) begin: " + eventName + Describe(args));
	}

	public void LogEventFlurryEnd(string eventName, string[] args)
	{
		Debug.Log("Analytics (Flurry) end: " + eventName + Describe(args));
	}

	public void LogEventCountly(string eventName, int count, double sum, string[] args)
	{
		Debug.Log("Analytics (Countly): " + eventName + " count=" + count + " sum=" + sum + Describe(args));
	}

	/// <summary>
	/// The arguments come in key, value pairs, e.g. " [Share: Time]".
	/// </summary>
	private string Describe(string[] args)
	{
		if(args == null || args.Length == 0)
		{
			return string.Empty;
		}
		System.Text.StringBuilder text = new System.Text.StringBuilder(" [");
		for(int i = 0; i < args.Length; ++i)
		{
			if(i > 0)
			{
				text.Append(i % 2 == 1 ? ": " : ", ");
			}
			text.Append(args[i]);
		}
		text.Append("]");
		return text.ToString();
	}
}
