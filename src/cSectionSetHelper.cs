using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class cSectionSetHelperList
{
	public int m_SectionInt = 0;
	public string m_SectionName = string.Empty;
}

public class cSectionSetHelper : MonoBehaviour 
{
	public List<cSectionSetHelperList> m_SetsInSections = new List<cSectionSetHelperList>();
	public List<cSectionSetManager.eCollectionType> m_CollectionTypes = new List<cSectionSetManager.eCollectionType>();

	public int m_SetDifficulty = 1;
	public int m_SetSectionAfterTurn = -1;		//Note - this is with respect to a 'count' (starts at 1) and the override map (starts at 0) - all fixed collection sets need careful consideration of which artists are making which type of level and maps - to work with a 'tutorial' and 'intro' section, this needs to be 1 at all times
	public int m_TutorialSection = -1;
	public int m_TransitionSection = -1;

	public void AddToList(string sectionName, int sectionInt)
	{
		cSectionSetHelperList item = new cSectionSetHelperList();
		item.m_SectionInt = sectionInt;
		item.m_SectionName = sectionName;
		m_SetsInSections.Add(item);
	}

	/// <summary>
	/// Joins the enum values as integers, for example [2, 5] becomes "2,5". An empty list gives an
	/// empty string.
	/// </summary>
	public string ConvertCollectionTypesToString()
	{
		string combinedString = string.Empty;
		int itemNumber = 0;
		foreach(cSectionSetManager.eCollectionType collectionType in m_CollectionTypes)
		{
			if(itemNumber != 0)
			{
				combinedString += ",";
			}
			
			combinedString += (int)collectionType;
			itemNumber++;
		}
		
		return combinedString;
	}
}
