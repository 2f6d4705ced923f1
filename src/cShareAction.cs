/*
 * Stores what the next share is about and posts it as a story through the social player manager. A
 * SetScoreShareDetails overload or SetCharacterUnlockShareDetails is called before OnShare.
 * OnShare picks the unlock, highscore or standard story, and skips it when that story ID is empty.
 * Score setups subscribe ShareCompleted, so a successful share reports the share-a-highscore
 * mission event.
 */
using UnityEngine;

public class cShareAction : MonoBehaviour
{
	bool m_ShareHighscore;
	string m_ScoreToShare = string.Empty;
	[UnityEngine.Serialization.FormerlySerializedAs("m_StoryID")]
	public string m_HighscoreStoryID = string.Empty;
	public string m_StandardStoryID = string.Empty;
	public string m_UnlockedStoryID = string.Empty;
	
	/// <summary>
	/// When true, OnShare takes the unlock branch ahead of the highscore flag.
	/// </summary>
	bool m_ShareCharacterUnlock;
	string m_CharacterName = string.Empty;
	string m_CharacterSoomlaID = string.Empty;
	
	void OnDisable()
	{
		// SetScoreShareDetails is the only method here that subscribes, and it clears
		// m_ShareCharacterUnlock, so this check follows the last setup.
		if(m_ShareCharacterUnlock == false)
		{
			ZendeNor.cFacebookManager.OnShareStorySuccess -= ShareCompleted;
		}
	}
	
	public void SetScoreShareDetails(bool isHighscore, int score)
	{
		// Any earlier subscription is removed first so ShareCompleted fires once per share.
		ZendeNor.cFacebookManager.OnShareStorySuccess -= ShareCompleted;
		ZendeNor.cFacebookManager.OnShareStorySuccess += ShareCompleted;
		m_ShareHighscore = isHighscore;
		// The score is stored already formatted, e.g. 9876 becomes 9,876. The string overload
		// takes an already formatted value.
		m_ScoreToShare = score.ToString("#,##0");
		m_ShareCharacterUnlock = false;
	}
	
	public void SetScoreShareDetails(bool isHighscore, string score)
	{
		ZendeNor.cFacebookManager.OnShareStorySuccess -= ShareCompleted;
		ZendeNor.cFacebookManager.OnShareStorySuccess += ShareCompleted;
		m_ShareHighscore = isHighscore;
		m_ScoreToShare = score;
		m_ShareCharacterUnlock = false;
	}
	
	public void SetCharacterUnlockShareDetails(string characterName, string characterSoomlaId)
	{
		m_ShareHighscore = false;
		m_ScoreToShare = string.Empty;
		m_ShareCharacterUnlock = true;
		m_CharacterName = characterName;
		m_CharacterSoomlaID = characterSoomlaId;
	}
	
	public void OnShare()
	{
		if(m_ShareCharacterUnlock)
		{
			if(string.IsNullOrEmpty(m_UnlockedStoryID) == false)
			{
				// "Riley" uses its own unlock story id for this share only.
				string unlockedStoryID = m_UnlockedStoryID;
				if(string.Compare(m_CharacterName, "Riley") == 0)
				{
					unlockedStoryID = "character_unlock_riley";
				}

				// Each ShareStory call passes a placeholder token and its replacement value; the
				// returned flag is not acted on.
				if(ZendeNor.cSocialPlayerManager.GetInstance().ShareStory(unlockedStoryID, "[unlock]", m_CharacterName, m_CharacterSoomlaID))
				{
				}
			}
		}else if(m_ShareHighscore)
		{
			if(string.IsNullOrEmpty(m_HighscoreStoryID) == false)
			{
				if(ZendeNor.cSocialPlayerManager.GetInstance().ShareStory(m_HighscoreStoryID, "[score]", m_ScoreToShare, "share_highscore"))
				{
				}
			}
		}else{
			
			if(string.IsNullOrEmpty(m_StandardStoryID) == false)
			{
				if(ZendeNor.cSocialPlayerManager.GetInstance().ShareStory(m_StandardStoryID, "[score]", m_ScoreToShare, "share_score"))
				{
				}
			}
		}
	}
	
	public void ShareCompleted()
	{
		cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SHARE_A_HIGHSCORE);
	}
}
