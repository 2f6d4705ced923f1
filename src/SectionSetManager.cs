/*
 * Loads sets of placed prefabs from an XML file and returns them on request through
 * GetRandomSetForSection and the tutorial and transition lookups. ReadXml walks Sets/Set elements
 * through the recursive ReadNode. ReadNode carries each Set's section, ID, collection types,
 * difficulty and turn, tutorial and transition numbers down to every Group and Item beneath it,
 * then passes each Item to the cSectionSets container held in m_SectionSets. The serializable
 * classes above the manager form a nested store: item, named set, turn slot and a seven-slot
 * array. Weighting and multiplier lookups clamp an index into arrays filled in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Weights for one collection type, indexed by difficulty and filled in the inspector.
/// </summary>
[System.Serializable]
public class cCollectionSetTypeWeighting
{
    public cSectionSetManager.eCollectionType   m_CollectionType;
    public int[]                                m_Weighting;


    /// <summary>
    /// Clamps the index into the array. With {5, 3, 1}, index -2 gives 5, 1 gives 3 and 7 gives the
    /// last value, 1. An empty array gives 1, so a type with no weights still counts once.
    /// </summary>
    public int GetWeighting(int index)
    {
        int lNumWeightings  = m_Weighting.Length;
        if (lNumWeightings > 0)
        {
            if (index < 0)
            {
                return m_Weighting[0];
            }
            else if (index < lNumWeightings)
            {
                return m_Weighting[index];
            }
            return m_Weighting[lNumWeightings - 1];
        }

        return 1;
    }
}

/// <summary>
/// One placed prefab in a set: its name, folder path, object type and local position.
/// </summary>
[System.Serializable]
public class cSetItem
{
    [SerializeField]
    public cSectionSetManager.eSetObjectType    m_SetObjectType         = cSectionSetManager.eSetObjectType.OBJECT_GEM;
    [SerializeField]
    public string                               m_PrefabName            = string.Empty;
    [SerializeField]
    public string                               m_PrefabPath            = string.Empty;
    [SerializeField]
    public Vector3                              m_Position              = new Vector3(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// Both overloads store the same four values; this one takes a ready Vector3, and the next
    /// builds it from three floats.
    /// </summary>
    public void BuildSetItem(string name, string path, cSectionSetManager.eSetObjectType setType, Vector3 pos)
    {
        m_PrefabName        = name;
        m_PrefabPath        = path;
        m_Position          = pos;
        m_SetObjectType     = setType;
    }

    public void BuildSetItem(string name, string path, cSectionSetManager.eSetObjectType setType, float posX, float posY, float posZ) 
    {
        m_PrefabName        = name;
        m_PrefabPath        = path;
        Vector3 pos         = new Vector3(posX, posY, posZ);
        m_Position          = pos;
        m_SetObjectType     = setType;
    }

    public void GetPrefabDetails(out string prefabName, out string path, out Vector3 pos)
    {
        prefabName          = m_PrefabName;
        path                = m_PrefabPath;
        pos                 = m_Position;
    }

    public string GetPrefabName()
    {
        return m_PrefabName;
    }

    public string GetPrefabPath()
    {
        return m_PrefabPath;
    }

    public Vector3 GetPrefabPos()
    {
        return m_Position;
    }

    /// <summary>
    /// Joins with a slash: path "Props/Gems" and name "collectable_gem_white" give
    /// "Props/Gems/collectable_gem_white".
    /// </summary>
    public string GetPrefabPathAndName()
    {
        return m_PrefabPath + "/" + m_PrefabName;
    }

    public cSectionSetManager.eSetObjectType GetSetObjectType()
    {
        return m_SetObjectType;
    }
}

/// <summary>
/// A named group of set items, with a difficulty and per-difficulty weightings.
/// </summary>
[System.Serializable]
public class cSectionSet
{
    [SerializeField]
    public List<cSetItem>                       m_Items                         = new List<cSetItem>();
    [SerializeField]
    public List<cSectionSetManager.eCollectionType>   m_CollectionTypes         = new List<cSectionSetManager.eCollectionType>();
    [SerializeField]
    public List< List < int > >                 m_CollectionWeightingsForDifficultyLevel = new List<List<int>>();      // The weighting for the types of collection
    [SerializeField]
    public int                                  m_SetDifficulty                 = 1;
    [SerializeField]
    public List<int>                            m_TotalWeightingForDifficultyLevel = new List<int>();//The total weighting for the number of objects in the set
    [SerializeField]
    public string                               m_SetName                       = string.Empty;

    /// <summary>
    /// Each call overwrites the set's difficulty and name with the values passed, so after several
    /// adds the last call's values stand.
    /// </summary>
    public void AddItemToSet(int setDifficulty, string setName, string prefabname, string path, cSectionSetManager.eSetObjectType setType, Vector3 pos)
    {
        cSetItem lSetItem = new cSetItem();
        lSetItem.BuildSetItem(prefabname, path, setType, pos);

        m_SetDifficulty     = setDifficulty;
        m_SetName           = setName;
        m_Items.Add(lSetItem);         
    }

    /// <summary>
    /// Empties the items and weighting lists, clearing each inner list before the outer one;
    /// m_SetDifficulty and m_SetName keep their values.
    /// </summary>
    public void ResetToDefault()
    {
        m_Items.Clear();
        m_CollectionTypes.Clear();
        for (int lLoop = 0; lLoop < m_CollectionWeightingsForDifficultyLevel.Count; ++lLoop)
        {
            m_CollectionWeightingsForDifficultyLevel[lLoop].Clear();
        }
        m_CollectionWeightingsForDifficultyLevel.Clear();
        m_TotalWeightingForDifficultyLevel.Clear();
    }
    
    public string GetSetName()
    {
        return m_SetName;
    }

    public int GetNumItemsInSet()
    {
        return m_Items.Count;
    }

    public int GetSetDifficulty()
    {
        return m_SetDifficulty; 
    }

    /// <summary>
    /// Clamps like cCollectionSetTypeWeighting.GetWeighting, except that a negative difficulty
    /// gives 1 rather than the first entry. With {10, 20}, difficulty 0 gives 10, 5 gives 20 and -1
    /// gives 1.
    /// </summary>
    public int GetTotalWeighting(int difficulty)
    {
        int lTotalWeigting  = m_TotalWeightingForDifficultyLevel.Count;
        if (lTotalWeigting == 0 || difficulty < 0)
        {
            return 1;
        }
        else if (lTotalWeigting > difficulty)
        {
            return m_TotalWeightingForDifficultyLevel[difficulty];
        }

        return m_TotalWeightingForDifficultyLevel[lTotalWeigting-1];
    }

    /// <summary>
    /// Returns the live list, so a caller that changes it changes the set.
    /// </summary>
    public List<cSetItem> GetItemsInSet()
    {
        return m_Items;
    }
}

/// <summary>
/// The sets for one turn slot, told apart by set name.
/// </summary>
[System.Serializable]
public class cSectionAfterTurn
{
    [SerializeField]
    public List<cSectionSet>                    m_SectionSets           = new List<cSectionSet>();

    /// <summary>
    /// Appends to the first set whose name string.Compare reports as equal. With no match, a new
    /// set is built from this item and added at the end of the list.
    /// </summary>
    public void AddItemToSetSection(int setDifficulty, string setName, string prefabName, string path, cSectionSetManager.eSetObjectType setType, Vector3 pos)
    {

        int lNumSets        = m_SectionSets.Count;

        bool lFoundSet      = false;

        for (int lLoop = 0; lLoop < lNumSets; ++lLoop)
        {
            if (string.Compare(m_SectionSets[lLoop].GetSetName(), setName) == 0)
            {
                // Found the set
                lFoundSet       = true;
                m_SectionSets[lLoop].AddItemToSet(setDifficulty, setName, prefabName,  path, setType, pos);
                break;
            }          
        }

        if (!lFoundSet)
        {
            cSectionSet lSet    = new cSectionSet();
            lSet.AddItemToSet(setDifficulty, setName, prefabName, path, setType, pos);
            m_SectionSets.Add(lSet);
        }
    }

    /// <summary>
    /// Matches by substring, not equality, and returns the first hit in list order: asked for
    /// "Set1", it returns a set named "Set10" if that set comes earlier. setId is only read.
    /// Returns null when nothing matches.
    /// </summary>
    public List<cSetItem> GetSetWithID(ref string setId)
    {
        int lNumSectionSets     = m_SectionSets.Count;

        for (int lLoop = 0; lLoop < lNumSectionSets; ++lLoop)
        {
            if (m_SectionSets[lLoop].GetSetName().Contains(setId))
            {
                return m_SectionSets[lLoop].GetItemsInSet();
            }
        }
        return null;
    }
}

/// <summary>
/// Seven turn-slot containers, each created the first time an item is added to it.
/// </summary>
[System.Serializable]
public class cSectionNumber
{
    [SerializeField]
    public const int            m_NumSectionsAfterTurn  = 7;

    [SerializeField]
    public cSectionAfterTurn[]  m_SectionAfterTurn      = new cSectionAfterTurn[m_NumSectionsAfterTurn];

    /// <summary>
    /// Slots start null; AddItemToSet fills them as needed, and GetSetWithID skips the null ones.
    /// </summary>
    public cSectionNumber()
    {
        for (int lLoop = 0; lLoop < m_NumSectionsAfterTurn; ++lLoop)
        {
            m_SectionAfterTurn[lLoop] = null;
        }
    }

    /// <summary>
    /// sectionAfterTurn indexes the seven-slot array directly, so it must be 0 to 6; any other
    /// value, -1 included, throws IndexOutOfRangeException.
    /// </summary>
    public void AddItemToSet(int sectionNumber, string setName, int sectionAfterTurn, int setDifficulty, string prefabName, string path, cSectionSetManager.eSetObjectType setType, Vector3 pos)
    {

        if (m_SectionAfterTurn[sectionAfterTurn] == null)
        {
            m_SectionAfterTurn[sectionAfterTurn]                = new cSectionAfterTurn();
        }

        m_SectionAfterTurn[sectionAfterTurn].AddItemToSetSection(setDifficulty, setName, prefabName, path, setType, pos);

    }

    /// <summary>
    /// Checks slots 0 to 6 in order; the first slot with a match is queried a second time to get
    /// the list it returns.
    /// </summary>
    public List<cSetItem> GetSetWithID(ref string setID)
    {
        for (int lLoop = 0; lLoop < m_NumSectionsAfterTurn; ++lLoop)
        {
            if (m_SectionAfterTurn[lLoop] != null && m_SectionAfterTurn[lLoop].GetSetWithID(ref setID) != null)
            {
                return m_SectionAfterTurn[lLoop].GetSetWithID(ref setID);
            }
        }

        return null;
    }
}

/// <summary>
/// Component that owns the loaded sets and the difficulty tables set in the inspector.
/// </summary>
public class cSectionSetManager : MonoBehaviour 
{
    /// <summary>
    /// Item Type values in the XML are these integers: "0" is OBJECT_GEM, "3" is OBJECT_JUMP_1 and
    /// "10" is OBJECT_DAILY_PLAY_LETTER. Casting any other integer gives an unnamed value, not an
    /// error.
    /// </summary>
    public enum eSetObjectType
    {
        OBJECT_NONE = -1,
        OBJECT_GEM,
        OBJECT_GADGET,
        OBJECT_SLIDE,
        OBJECT_JUMP_1,
        OBJECT_JUMP_2,
        OBJECT_JUMP_3,
        OBJECT_JUMP_AND_SLIDE,
        OBJECT_SLIDE_SIGN,
        OBJECT_DESTRUCTIBLE_CRATE,
        OBJECT_LANE_BLOCKER,
        OBJECT_DAILY_PLAY_LETTER
    };

    /// <summary>
    /// Values start at 0, so COLLECTION_COUNT equals 5, the number of types listed before it.
    /// </summary>
    public enum eCollectionType
    {
        COLLECTION_3_GEMS,                          // Bundle of 3 gems in a straight line - Common
        COLLECTION_OVER_4_GEMS,                     // A bunch of gems in low/medium/hard patterns - Less common
        COLLECTION_EMPTY_JUMPS,                     // Two or three jumps - no gems - spanning 72 units (three sections of the corridor joined together)  --- Less common
        COLLECTION_OBSTACLE_FALLING,                // Obstacle comes from above to prevent the player from jump 
        COLLECTION_BARRELS,                         // The barrel mini game:) where the player jumps on barrels to get a gem pattern.

        COLLECTION_COUNT                            // The number of collection types
    };


    /// <summary>
    /// Maps prefab name to object type. The default comparer is case-sensitive, so a key such as
    /// the capitalised lane-blocker name must match exactly.
    /// </summary>
    public Dictionary<string, eSetObjectType> m_SetObjectTypes = new Dictionary<string, eSetObjectType>()
    {
        {"collectable_gem_white",			eSetObjectType.OBJECT_GEM},
        {"gadget",                          eSetObjectType.OBJECT_GADGET},
		{"obstacle_slide", 					eSetObjectType.OBJECT_SLIDE},
		{"obstacle_jump_over_01", 			eSetObjectType.OBJECT_JUMP_1},
		{"obstacle_jump_over_02", 			eSetObjectType.OBJECT_JUMP_2},
		{"obstacle_jump_over_03", 			eSetObjectType.OBJECT_JUMP_3},
		{"obstacle_jump_and_slide_sign", 	eSetObjectType.OBJECT_JUMP_AND_SLIDE},
		{"obstacle_slide_sign", 			eSetObjectType.OBJECT_SLIDE_SIGN},
		{"obstacle_destructible_crate", 	eSetObjectType.OBJECT_DESTRUCTIBLE_CRATE},
        {"Obstacle_lane_block_jungle",      eSetObjectType.OBJECT_LANE_BLOCKER},
        {"daily_play_letter",               eSetObjectType.OBJECT_DAILY_PLAY_LETTER} 
    };

    
	/// <summary>
	/// Searched in order by GetWeightingForCollectionSetType.
	/// </summary>
	public cCollectionSetTypeWeighting[]    m_CollectionSetTypeWeightings;
	public float[]                          m_DifficultyMultipliers;

	/// <summary>
	/// Appended to Application.dataPath, so it must start with a slash.
	/// </summary>
	public string                           m_XmlFileLocation 				= "/XMLs/setlist.xml";

    [SerializeField]
    public cSectionSets                     m_SectionSets;
        
    [Tooltip("Will stop sets with a higher difficulty than the current level from being selected")]
    public bool                             m_blockHigherLevelSets          = true;

    [Tooltip("Will base the weightings on the set type rather than the game - this will favour the higher levels")]
    public bool                             m_bBaseWeightingsOnSetDifficulty = true;
    public bool                             m_WriteDebugLog;

    public bool                             WriteLog                        { get { return m_WriteDebugLog; } }

    private StreamWriter                    debugLogWriter;

    public bool                             m_LoadXMLOnStart;

    // Use this for initialization
    void Awake()
    {
        // With m_LoadXMLOnStart off, sets come from the serialized m_SectionSets or from a later
        // ReadXml or BuildAsset call.
        if (m_LoadXMLOnStart)
        {
            ReadXml();
        }
    }

    /// <summary>
    /// The first entry with a matching type wins. A type with no entry gets 0, unlike an entry with
    /// an empty array, which gives 1.
    /// </summary>
    public int GetWeightingForCollectionSetType(eCollectionType collectionType, int difficulty)
    {
        for (int lLoop = 0; lLoop < m_CollectionSetTypeWeightings.Length; ++lLoop)
        {
            if (m_CollectionSetTypeWeightings[lLoop].m_CollectionType == collectionType)
            {
                return m_CollectionSetTypeWeightings[lLoop].GetWeighting(difficulty);
            }
        }
        return 0;
    }

    /// <summary>
    /// Reports only the first entry's m_Weighting length; the other entries are not checked. With
    /// no entries it returns 1.
    /// </summary>
    public int GetNumDifficultyWeightings()
    {
        foreach (cCollectionSetTypeWeighting lCollectionSet in m_CollectionSetTypeWeightings)
        {
            return lCollectionSet.m_Weighting.Length;
        }

        return 1;
    }

    /// <summary>
    /// An empty array, or level 0 or below, gives 1.0f; a level past the end gives the last value.
    /// With {1.0, 1.5, 2.0}, level 1 gives 1.5 and level 9 gives 2.0.
    /// </summary>
    public float GetDifficultyMultiplierForLevel(int level)
	{
		int lSize = m_DifficultyMultipliers.Length;
		if (lSize == 0 || level <= 0)
		{
			return 1.0f;
		}
		else if (lSize <= level)
		{
			return m_DifficultyMultipliers[lSize-1];
		}

		return m_DifficultyMultipliers[level];
	}

    public void ReadXml()
    {
        // Resets the existing container or creates one before the file check, so a missing or
        // empty file leaves it as reset or new.
        if (m_SectionSets != null)
        {
            m_SectionSets.ResetToDefault();
        }
        else
        {
            m_SectionSets           = ScriptableObject.CreateInstance<cSectionSets>();
        }

        // A missing file is logged and ends the load.
        if (!File.Exists(Application.dataPath + m_XmlFileLocation))
        {
            Debug.LogError("XML File can not be found in location " + m_XmlFileLocation);
            return;
        }


        XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
        // A null resolver keeps the loader from fetching external DTDs or entities that the file
        // references.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(Application.dataPath + m_XmlFileLocation); // load the file.

        // The root element must be named Sets. Without it, or with no Set children, the load ends
        // without a message.
        XmlNode lSetsNode   = xmlDoc.SelectSingleNode("Sets");
        if (lSetsNode == null)
        {
            return;
        }

        XmlNodeList lSetNodeList     = lSetsNode.SelectNodes("Set");
        if (lSetNodeList == null || lSetNodeList.Count == 0)
        {
            return;
        }


        foreach (XmlNode lNode in lSetNodeList)
        {
            // Each Set starts with zero offset and default values; ReadNode replaces them with the
            // Set's own child elements.
            ReadNode(lNode, new Vector3(0.0f, 0.0f, 0.0f), string.Empty, string.Empty, string.Empty, 1, -1, -1, -1);
        }

        Debug.Log("Done Reading");
    }

    /// <summary>
    /// Runs a full load and hands back the manager's own container reference, not a copy.
    /// </summary>
    public void BuildAsset(out cSectionSets sectionSet)
    {
        ReadXml();
        sectionSet = m_SectionSets;
    }

   /// <summary>
   /// Recursive dispatch on element name. Set reads its metadata and recurses, Group sets a
   /// position offset and recurses, and Item adds one entry. Any other element is ignored, such as
   /// the ID or Difficulty text children that a Set recurses into.
   /// </summary>
   private void ReadNode(XmlNode node, Vector3 offset, string sectionName, string setName, string collectionTypes, int setDifficulty, int sectionAfterTurn, int tutorialSection, int transitionSection)
    {
        if (string.Compare(node.Name, "Set") == 0)
        {
            // A Set without both ID and Section children is skipped, along with everything under
            // it.
            if (node.SelectSingleNode("ID") != null && node.SelectSingleNode("Section") != null)
            {
                string lSectionName         = node.SelectSingleNode("Section").InnerText;
                string lSetID               =  node.SelectSingleNode("ID").InnerText;

                string lCollectionTypes     = string.Empty;
                if (node.SelectSingleNode("CollectionTypes") != null)
                {
                    lCollectionTypes        = node.SelectSingleNode("CollectionTypes").InnerText;
                }
                int lSetDifficulty          = 1;
                if (node.SelectSingleNode("Difficulty") != null)
                {
                    // int.TryParse writes 0 on failure, so non-numeric Difficulty text gives 0,
                    // not the default 1. The same holds for the three fields below, which then
                    // give 0 instead of -1.
                    int.TryParse(node.SelectSingleNode("Difficulty").InnerText, out lSetDifficulty);
                }

                int lSectionAfterTurn       = -1;

                if (node.SelectSingleNode("SectionAfterTurn") != null)
                {
                    int.TryParse(node.SelectSingleNode("SectionAfterTurn").InnerText, out lSectionAfterTurn);
                }
 
                int lTutorialSection                = -1;
                
                if (node.SelectSingleNode("TutorialSection") != null)
                {
                    int.TryParse(node.SelectSingleNode("TutorialSection").InnerText, out lTutorialSection);
                }
                int lTransitionSection              = -1;
                if (node.SelectSingleNode("TransitionSection") != null)
                {
                    int.TryParse(node.SelectSingleNode("TransitionSection").InnerText, out lTransitionSection);
                }

                foreach (XmlNode lNode in node)
                {
                    // Children see this Set's values, not the defaults passed in.
                    ReadNode(lNode, offset, lSectionName, lSetID, lCollectionTypes, lSetDifficulty, lSectionAfterTurn, lTutorialSection, lTransitionSection);
                }
            }
        }
        else if (string.Compare(node.Name, "Group") == 0)
        {
 
            // A Group needs PosX, PosY and PosZ children. Parsing follows the current culture's
            // number format, and text that fails to parse becomes 0.
            string lXPosString          = node.SelectSingleNode("PosX").InnerText;
            string lYPosString          = node.SelectSingleNode("PosY").InnerText;
            string lZPosString          = node.SelectSingleNode("PosZ").InnerText;
            float lXPos                 = 0.0f;
            float lYPos                 = 0.0f;
            float lZPos                 = 0.0f;

            float.TryParse(lXPosString, out lXPos);
            float.TryParse(lYPosString, out lYPos);
            float.TryParse(lZPosString, out lZPos);
            Vector3 lPos                = new Vector3(lXPos, lYPos, lZPos);

            foreach (XmlNode childNode in node)
            {
                // Children get the Group's position as their offset, replacing the inherited
                // offset rather than adding to it, so nested Groups do not sum.
                ReadNode(childNode, lPos, sectionName, setName, collectionTypes, setDifficulty, sectionAfterTurn, tutorialSection, transitionSection);
            }

        }
        else if (string.Compare(node.Name, "Item") == 0)
        {

            string lName                = node.SelectSingleNode("Name").InnerText;

            string lObjTypeString       = string.Empty;
            if (node.SelectSingleNode("Type") != null)
            {
                lObjTypeString          = node.SelectSingleNode("Type").InnerText;
            }
            // A missing or invalid Type gives -1, which is OBJECT_NONE.
            int lObjType                = -1;
            if (!int.TryParse(lObjTypeString, out lObjType))
            {
                lObjType                = -1;
            }
            eSetObjectType lSetObjType  = (eSetObjectType)lObjType;

            string lPathString          = node.SelectSingleNode("Path").InnerText;
            string lPath                = string.Empty;
 
            string lXPosString          = node.SelectSingleNode("PosX").InnerText;
            string lYPosString          = node.SelectSingleNode("PosY").InnerText;
            string lZPosString          = node.SelectSingleNode("PosZ").InnerText;
            float lXPos                 = 0.0f;
            float lYPos                 = 0.0f;
            float lZPos                 = 0.0f;

            float.TryParse(lXPosString, out lXPos);
            float.TryParse(lYPosString, out lYPos);
            float.TryParse(lZPosString, out lZPos);
            Vector3 lPos                = new Vector3(lXPos, lYPos, lZPos);
            // An Item's position is relative to its enclosing Group: Group PosX 10 and Item PosX 2
            // place the item at x 12. Outside any Group the offset is zero.
            lPos += offset;

            // Every Item under the same Set carries that Set's section, ID, collection types and
            // numbers into the container.
            m_SectionSets.AddItemToSetSection(this, sectionName, setName, lName, lSetObjType, collectionTypes, setDifficulty, sectionAfterTurn, tutorialSection, transitionSection, lPathString, lPath, lPos);
        }
    }

    public List<cSetItem> GetRandomSetForSection(int sectionNum, int sectionAfterTurn, ref string chosenSet)
    {
        // Delegates to m_SectionSets, which must already exist from ReadXml, BuildAsset or the
        // inspector; the two lookups below depend on it too.
        return m_SectionSets.GetRandomSetForSection(sectionNum, sectionAfterTurn, ref chosenSet);
    }

    public List<cSetItem> GetSetWithID(string setID)
    {
        return null;
    }

    public List<cSetItem> GetSectionOfTutorial(int tutorialSection)
    {
        return m_SectionSets.GetTutorialSection(tutorialSection);
    }

    public List<cSetItem> GetTransitionSection()
    {
        return m_SectionSets.GetTransitionSection();
    }
	
}
