/*
 * Holds level sets in three fixed-size slot arrays: numbered sections, tutorial sections and
 * transition sections. AddItemToSetSection files each item into the slots it belongs to, creating
 * a slot's container on first use. The getters read them back: a set picked at random by section
 * and turn and weighted for the current game difficulty, a set found by ID, a tutorial section by
 * index, or a random filled transition slot. Init empties every slot, while ResetToDefault keeps
 * the tutorial slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
public class cSectionSets : ScriptableObject
{
	public const int m_NumSections = 20;
	[SerializeField]
    public cSectionNumber[] m_SectionNumbers = new cSectionNumber[m_NumSections];

	public const int m_NumTutorialSections = 40;
	[SerializeField]
	public cSectionSet[] m_SectionOfTutorial = new cSectionSet[m_NumTutorialSections];

	public const int m_NumTransitionSections = 5;
	[SerializeField]
	public cSectionSet[] m_TransitionSection = new cSectionSet[m_NumTransitionSections];

	public void Init()
	{
		for (int i = 0; i < m_NumSections; i++)
		{
			m_SectionNumbers[i] = null;
		}
		for (int i = 0; i < m_NumTutorialSections; i++)
        {
            m_SectionOfTutorial[i] = null;
        }
		for (int i = 0; i < m_NumTransitionSections; i++)
		{
			m_TransitionSection[i] = null;
		}
	}

	public void AddItemToSetSection(cSectionSetManager sectionSetManager, string section, string setName, string prefabName, cSectionSetManager.eSetObjectType setType, string collectionTypes, int setDifficulty, int sectionAfterTurn, int tutorialSection, int transitionSection, string path, string tag, Vector3 pos)
	{
		// The section number is the last two characters of the section name, so "Section07" gives
		// 7. A name shorter than two characters makes Substring throw.
		string sectionString = section.Substring(section.Length - 2, 2);
		int sectionNum = -1;
		int.TryParse(sectionString, out sectionNum);

		// The turn is accepted only from 1 to 9 and is stored zero-based, so turn 3 goes to index
		// 2. An item outside these ranges skips the numbered sections but can still be filed as a
		// tutorial or transition item below.
		if (sectionNum >= 0 && sectionNum < m_NumSections
			&& sectionAfterTurn > 0 && sectionAfterTurn < 10)
		{
			if (m_SectionNumbers[sectionNum] == null)
			{
				m_SectionNumbers[sectionNum] = new cSectionNumber();
			}
			m_SectionNumbers[sectionNum].AddItemToSet(sectionNum, setName, sectionAfterTurn - 1, setDifficulty, prefabName, path, setType, pos);
		}
		// A value of -1 means the item is not a tutorial item. Any other value is used directly as
		// an array index.
		if(tutorialSection != -1)
		{
			if (m_SectionOfTutorial[tutorialSection] == null)
			{
				m_SectionOfTutorial[tutorialSection] = new cSectionSet();
			}
			m_SectionOfTutorial[tutorialSection].AddItemToSet(1, setName, prefabName, path, setType, pos);
		}
		if (transitionSection != -1)
		{
			if (m_TransitionSection[transitionSection] == null)
            {
				m_TransitionSection[transitionSection] = new cSectionSet();
            }
			m_TransitionSection[transitionSection].AddItemToSet(1, setName, prefabName, path, setType, pos);			
		}
	}
	
	/// <summary>
	/// Clears the numbered sections and the transition slots, letting each transition set reset
	/// itself before its slot is emptied. Tutorial slots are left untouched.
	/// </summary>
	public void ResetToDefault()
	{
		System.Array.Clear(m_SectionNumbers, 0, m_SectionNumbers.Length);

		for (int i = 0; i < m_NumTransitionSections; i++)
		{			
			if (m_TransitionSection[i] != null)
			{
				m_TransitionSection[i].ResetToDefault();
			}
			m_TransitionSection[i] = null;
		}
	}

	public List<cSetItem> GetRandomSetForSection(int sectionNum, int sectionAfterTurn, ref string chosenSetName)
	{
		// The difficulty is folded so that 2 counts as 1, 4 as 3, and anything above 5 as 5. Only
		// sets whose difficulty equals the folded level are considered.
		int difficultyLevel = cGameManager.GetInstance().m_DifficultyLevel;
        if (difficultyLevel == 2)
        {
            difficultyLevel = 1;
        }
        else if (difficultyLevel == 4)
        {
            difficultyLevel = 3;
        }
        else if (difficultyLevel > 5)
        {
            difficultyLevel = 5;
        }
        // The null checks come after the array-length checks, so an unfilled section number or
        // turn returns null.
        if (sectionNum >= 0 && sectionNum < m_SectionNumbers.Length 
			&& m_SectionNumbers[sectionNum] != null
			&& m_SectionNumbers[sectionNum].m_SectionAfterTurn.Length > sectionAfterTurn && sectionAfterTurn >= 0
			&& m_SectionNumbers[sectionNum].m_SectionAfterTurn[sectionAfterTurn] != null)
		{			
			// Maps each matching set's index to the running total of weights. For example, weights
			// 3 and 5 give {a:3, b:8}. Random.Range(0, 8) then yields 0 to 7, where 0 to 2 picks a
			// and 3 to 7 picks b.
			Dictionary<int, int> possibleSetIndices = new Dictionary<int, int>();
			int totalWeighting = 0;
			int numSetsToChoose = m_SectionNumbers[sectionNum].m_SectionAfterTurn[sectionAfterTurn].m_SectionSets.Count;
			for (int i = 0; i < numSetsToChoose; i++)
			{
				int setDifficulty = m_SectionNumbers[sectionNum].m_SectionAfterTurn[sectionAfterTurn].m_SectionSets[i].GetSetDifficulty();
				if (difficultyLevel != setDifficulty)
				{
					continue;
				}
				// The weighting for the folded level is read at index level - 1 and truncated to
				// an int.
				float setWeighting = m_SectionNumbers[sectionNum].m_SectionAfterTurn[sectionAfterTurn].m_SectionSets[i].GetTotalWeighting(difficultyLevel -1);
				totalWeighting += (int)setWeighting;
				possibleSetIndices.Add(i, totalWeighting);
			}

			int weightingValue = UnityEngine.Random.Range(0, totalWeighting);
			// When no set matches the difficulty, the method returns null. If the sets match but
			// all their weights are zero, none satisfies the comparison, and the method also
			// returns null.
			if(possibleSetIndices.Count == 0)
			{
				return null;
			}
			foreach (var index in possibleSetIndices)
			{
				if (weightingValue < index.Value)
				{
					chosenSetName = m_SectionNumbers[sectionNum].m_SectionAfterTurn[sectionAfterTurn].m_SectionSets[index.Key].GetSetName();
					return m_SectionNumbers[sectionNum].m_SectionAfterTurn[sectionAfterTurn].m_SectionSets[index.Key].GetItemsInSet();
				}
			}

			return null;
		}

		return null;
	}

	/// <summary>
	/// Scans the sections in order and returns the first set that matches the ID.
	/// </summary>
	public List<cSetItem> GetSetWithID(string setID)
	{
		for (int i = 0; i < m_NumSections; i++)
		{
			if (m_SectionNumbers[i] == null)
			{
				continue;
			}
			if (m_SectionNumbers[i].GetSetWithID(ref setID) != null)
			{
				return m_SectionNumbers[i].GetSetWithID(ref setID);
			}
		}

		return null;
	}

	public List<cSetItem> GetTutorialSection(int tutorialSection)
	{
		if (tutorialSection >= 0 && tutorialSection < m_NumTutorialSections 
			&& m_SectionOfTutorial[tutorialSection] != null)
		{
			return m_SectionOfTutorial[tutorialSection].GetItemsInSet();
		}
		return null;
	}

	/// <summary>
	/// Picks uniformly among the transition slots that have items. The scan stops at the first
	/// empty slot, so a filled slot after a gap is never offered.
	/// </summary>
	public List<cSetItem> GetTransitionSection()
	{
		List<int> availSections = new List<int>();

		for (int i = 0; i < m_NumTransitionSections; i++)
		{
			if (m_TransitionSection[i] != null)
            {
				if (m_TransitionSection[i].GetItemsInSet().Count > 0)
				{
					availSections.Add(i);
				}
			}
            else
            {
                break;
            }
		}

		if (availSections.Count == 0)
			return null;

		int chosenIndex = UnityEngine.Random.Range(0, availSections.Count);

		return m_TransitionSection[availSections[chosenIndex]].GetItemsInSet();
	}

	/// <summary>
	/// Logs the item count of every set, and logs an error for any set that has none. Every section
	/// and turn slot must be filled, because none of them is null-checked here.
	/// </summary>
	public void ConfirmAllSetsHaveItems()
	{
		for (int i = 0; i < m_NumSections; i++)
		{
			int numAfters = m_SectionNumbers[i].m_SectionAfterTurn.Length;
			for (int t = 0; t < numAfters; t++)
			{
				int numSetsToChoose = m_SectionNumbers[i].m_SectionAfterTurn[t].m_SectionSets.Count;
				for (int j = 0; j < numSetsToChoose; j++)
				{
					int numItems = m_SectionNumbers[i].m_SectionAfterTurn[t].m_SectionSets[j].GetNumItemsInSet();
					if (numItems == 0)
					{
						Debug.LogError("Zero items in set " + m_SectionNumbers[i].m_SectionAfterTurn[t].m_SectionSets[j].GetSetName());
					}
					else
					{
						Debug.Log(numItems + " items in set " + m_SectionNumbers[i].m_SectionAfterTurn[t].m_SectionSets[j].GetSetName());
					}

				}
			}
		}
	}
}
