/*
 * Shows the daily-challenge word as a row of letter slots, each with a locked and an unlocked text
 * copy. It listens to OnWordChanged from Start until OnDestroy and rewrites the letters when the
 * word changes. Refresh then hides slots past m_iNumOfLetters and shows the unlocked copy for each
 * letter the save data marks as collected.
 */
using UnityEngine;
using TMPro;

public class cDailyChallengeLettersDisplay: MonoBehaviour
{
	public GameObject[]		m_Letters;
	
	public TextMeshProUGUI[] m_LockedLetters;
	public TextMeshProUGUI[] m_UnlockedLetters;

	void Start()
	{
		cDailyChallengeManager.OnWordChanged += UpdateWord;
		UpdateWord();
	}

	void OnDestroy()
	{
		cDailyChallengeManager.OnWordChanged -= UpdateWord;
	}

	void UpdateWord()
	{
		string word = cDailyChallengeManager.GetInstance().m_CurrentWord;
		
		for(int i = 0; i < word.Length; ++i)
		{
			// Letters beyond the slot count are dropped; m_LockedLetters and m_UnlockedLetters
			// must be at least as long as m_Letters.
			if(i < m_Letters.Length)
			{
				m_LockedLetters[i].SetText(word[i].ToString());
				m_UnlockedLetters[i].SetText(word[i].ToString());
				
			}
		}
		
		Refresh();
	}

	public void Refresh()
	{
		for(int i = 0; i < m_Letters.Length; ++i)
		{
			if(i >= cDailyChallengeManager.GetInstance().m_iNumOfLetters)
			{
				m_Letters[i].SetActive(false);
			}
			else
			{
				m_Letters[i].SetActive(true);

				if(cSaveDataComponent_Player.GetInstance().GetSaveData().IsDailyChallengeLetterCollected(i))
				{
					m_LockedLetters[i].gameObject.SetActive(false);
					m_UnlockedLetters[i].gameObject.SetActive(true);
				}
				else
				{
					m_LockedLetters[i].gameObject.SetActive(true);
					m_UnlockedLetters[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
