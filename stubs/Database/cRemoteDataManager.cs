// Stands in for the game's remote data service (messages from the studio): there is no server; the message a server would send is read from the JSON file
// named by the GAME_STUDIO_MESSAGE_FILE environment variable, if set ({ "title": ..., "body": ..., "link": ... }); it is new until shown, which is remembered in PlayerPrefs.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class cRemoteDataManager : MonoBehaviour
{
	public const string m_MessageFileSetting = "GAME_STUDIO_MESSAGE_FILE";

	/// <summary>
	/// PlayerPrefs key: the last message shown (title, body and link).
	/// </summary>
	private const string m_ShownMessageKey = "ff_message_shown";

	private static cRemoteDataManager m_Instance = null;

	private string m_Title = string.Empty;
	private string m_Body = string.Empty;
	private string m_URL = string.Empty;

	void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this;
			DontDestroyOnLoad(gameObject);
			string messageFile = Environment.GetEnvironmentVariable(m_MessageFileSetting);
			if(!string.IsNullOrEmpty(messageFile))
			{
				ReadMessage(messageFile);
			}
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public static cRemoteDataManager GetInstance()
	{
		return m_Instance;
	}

	/// <summary>
	/// A message with a title is new until it has been shown once.
	/// </summary>
	public bool HasGotNewFFMessage()
	{
		return !string.IsNullOrEmpty(m_Title) && PlayerPrefs.GetString(m_ShownMessageKey) != MessageKey();
	}

	public void SetFFMessageShown()
	{
		PlayerPrefs.SetString(m_ShownMessageKey, MessageKey());
	}

	/// <summary>
	/// The message read from the file; empty strings where it has none.
	/// </summary>
	public void GetFFMessageContents(out string title, out string body, out string url)
	{
		title = m_Title;
		body = m_Body;
		url = m_URL;
	}

	private string MessageKey()
	{
		return m_Title + "\n" + m_Body + "\n" + m_URL;
	}

	private void ReadMessage(string path)
	{
		try
		{
			using(JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
			{
				m_Title = ReadString(document.RootElement, "title");
				m_Body = ReadString(document.RootElement, "body");
				m_URL = ReadString(document.RootElement, "link");
			}
			Debug.Log("RemoteData: message downloaded from " + path);
		}
		catch(Exception e)
		{
			Debug.LogError("RemoteData: can't read the message " + path + ": " + e.Message);
		}
	}

	private string ReadString(JsonElement root, string name)
	{
		JsonElement value;
		if(root.ValueKind == JsonValueKind.Object && root.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.String)
		{
			return value.GetString();
		}
		return string.Empty;
	}
}
