// Stands in for the game's cloud database client: there is no server; the legacy save a server would send is read from the JSON file named by the GAME_LEGACY_DATA_FILE environment variable, if set; uploaded game data is kept in the JSON file named by GAME_CLOUD_SAVE_FILE, if set, and downloaded from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class cFFDatabaseController : MonoBehaviour
{
	public const string m_LegacyDataFileSetting = "GAME_LEGACY_DATA_FILE";
	public const string m_CloudSaveFileSetting = "GAME_CLOUD_SAVE_FILE";

	public static event Action<Dictionary<string, object>> OnDatabaseDownloadLegacyData;

	private static cFFDatabaseController m_Instance = null;

	private string m_LegacyDataFile = null;
	private bool m_bLegacyDataSent = false;
	private string m_CloudSaveFile = null;

	#region Init

	void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this;
			DontDestroyOnLoad(gameObject);
			m_LegacyDataFile = Environment.GetEnvironmentVariable(m_LegacyDataFileSetting);
			m_CloudSaveFile = Environment.GetEnvironmentVariable(m_CloudSaveFileSetting);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	/// <summary>
	/// The listeners belong to this connection: they go with it.
	/// </summary>
	void OnDestroy()
	{
		if(m_Instance == this)
		{
			OnDatabaseDownloadLegacyData = null;
		}
	}

	public static cFFDatabaseController GetInstance()
	{
		return m_Instance;
	}

	/// <summary>
	/// The legacy data "arrives" once, on the first frame that someone listens for it.
	/// </summary>
	void Update()
	{
		if(m_bLegacyDataSent || string.IsNullOrEmpty(m_LegacyDataFile) || OnDatabaseDownloadLegacyData == null)
		{
			return;
		}
		m_bLegacyDataSent = true;

		Dictionary<string, object> data = ReadJsonFile(m_LegacyDataFile);
		if(data != null)
		{
			Debug.Log("FFDatabase: legacy data downloaded from " + m_LegacyDataFile);
			OnDatabaseDownloadLegacyData(data);
		}
	}

	#endregion

	#region Server

	/// <summary>
	/// Seconds until the weekly tournament ends, at Monday 00:00 UTC.
	/// </summary>
	public int GetTimeLeftThisWeek()
	{
		DateTime now = DateTime.UtcNow;
		int daysToMonday = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
		if(daysToMonday == 0)
		{
			daysToMonday = 7;
		}
		DateTime weekEnd = now.Date.AddDays(daysToMonday);
		return (int)(weekEnd - now).TotalSeconds;
	}

	public void RequestDataUpload()
	{
		Debug.Log("FFDatabase: no server, data not uploaded");
	}

	/// <summary>
	/// Keeps the game data in the cloud file: each entry replaces the kept one of its key, the
	/// others stay. Without a cloud file nothing is kept.
	/// </summary>
	public void UploadGameData(Dictionary<string, object> data)
	{
		if(string.IsNullOrEmpty(m_CloudSaveFile))
		{
			return;
		}
		Dictionary<string, object> cloud = DownloadGameData();
		if(cloud == null)
		{
			cloud = new Dictionary<string, object>();
		}
		foreach(KeyValuePair<string, object> entry in data)
		{
			cloud[entry.Key] = entry.Value;
		}
		try
		{
			File.WriteAllText(m_CloudSaveFile, JsonSerializer.Serialize(cloud));
			Debug.Log("FFDatabase: uploaded " + data.Count + " entries to " + m_CloudSaveFile);
		}
		catch(Exception e)
		{
			Debug.LogError("FFDatabase: can't write " + m_CloudSaveFile + ": " + e.Message);
		}
	}

	/// <summary>
	/// The game data kept in the cloud file (as the legacy data is read); null when nothing was
	/// uploaded yet.
	/// </summary>
	public Dictionary<string, object> DownloadGameData()
	{
		if(string.IsNullOrEmpty(m_CloudSaveFile) || !File.Exists(m_CloudSaveFile))
		{
			return null;
		}
		return ReadJsonFile(m_CloudSaveFile);
	}

	#endregion

	#region JSON files

	/// <summary>
	/// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long.
	/// </summary>
	private Dictionary<string, object> ReadJsonFile(string path)
	{
		try
		{
			using(JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
			{
				if(document.RootElement.ValueKind != JsonValueKind.Object)
				{
					Debug.LogError("FFDatabase: " + path + " is not a JSON object");
					return null;
				}
				return (Dictionary<string, object>)ToObject(document.RootElement);
			}
		}
		catch(Exception e)
		{
			Debug.LogError("FFDatabase: can't read " + path + ": " + e.Message);
			return null;
		}
	}

	private object ToObject(JsonElement element)
	{
		switch(element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach(JsonProperty property in element.EnumerateObject())
				{
					dict[property.Name] = ToObject(property.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach(JsonElement item in element.EnumerateArray())
				{
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long whole;
				if(element.TryGetInt64(out whole))
				{
					return whole;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	#endregion
}
