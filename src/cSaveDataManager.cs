using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Loads and saves the data of every cSaveDataComponent in one XML file under
/// Application.persistentDataPath. Each component has an entry keyed by its class name, holding its
/// [Serializable] save data written by the runtime's DataContractSerializer (all fields, private
/// ones included). Entries of components that are not present are kept on save. Each save is
/// also uploaded to the database (cFFDatabaseController) with the components' sync entries; at
/// start, after loading, the database's copy is downloaded and each component merges it.
/// </summary>
public class cSaveDataManager : MonoBehaviour
{
    private const string m_FileName = "savegame.xml";
    private const string m_RootName = "SaveGame";
    private const string m_EntryName = "Component";
    private const string m_KeyName = "Key";

    private static cSaveDataManager m_Instance = null;

    private List<cSaveDataComponent> m_Components = new List<cSaveDataComponent>();

    /// <summary>
    /// The file as last read or written; null when there is none yet.
    /// </summary>
    private XmlDocument m_SaveFile = null;

    void Awake()
    {
        if (m_Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            m_Instance = this;
            ReadSaveFile();

            if (cGameInit.m_Instance)
                cGameInit.m_Instance.UpdateLoadingProgress();

            // Components enabled before the manager existed are loaded here; later ones ask for
            // their data in their own OnEnable.
            cSaveDataComponent[] components = FindObjectsOfType<cSaveDataComponent>();
            for (int i = 0; i < components.Length; i++)
            {
                LoadComponent(components[i]);
            }
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// Every component has loaded its saved copy by now (they are all in the boot scene).
    /// </summary>
    void Start()
    {
        if (cFFDatabaseController.GetInstance() == null)
            return;

        Dictionary<string, object> download = cFFDatabaseController.GetInstance().DownloadGameData();
        if (download == null)
            return;

        for (int i = 0; i < m_Components.Count; i++)
        {
            string key = GetKey(m_Components[i]);
            cSaveDataComponent.cSaveData saveData = null;
            object xml;
            if (download.TryGetValue(key, out xml) && xml is string)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml((string)xml);
                    saveData = ReadSaveData(m_Components[i], doc.DocumentElement);
                }
                catch (System.Exception e)
                {
                    Debug.LogError("cSaveDataManager: cannot read the downloaded " + key + ": " + e.Message);
                }
            }
            m_Components[i].DownloadFromDatabase(saveData, download);
        }
        Debug.Log("cSaveDataManager: merged the database's copy into " + m_Components.Count + " components");
    }

    public static cSaveDataManager GetInstance()
    {
        return m_Instance;
    }

    private string GetSaveFilePath()
    {
        return Path.Combine(Application.persistentDataPath, m_FileName);
    }

    #region Load
    private void ReadSaveFile()
    {
        m_SaveFile = null;
        string path = GetSaveFilePath();
        if (!File.Exists(path))
        {
            Debug.Log("cSaveDataManager: no save file yet at " + path);
            return;
        }

        try
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            m_SaveFile = doc;
        }
        catch (System.Exception e)
        {
            Debug.LogError("cSaveDataManager: cannot read " + path + ": " + e.Message);
        }
    }

    /// <summary>
    /// Registers a component for saving and, once per component, replaces its default data with
    /// the saved copy if the file has one.
    /// </summary>
    public void LoadComponent(cSaveDataComponent component)
    {
        if (component == null || component.GetSaveDataToWrite() == null || m_Components.Contains(component))
            return;

        m_Components.Add(component);

        string key = GetKey(component);
        XmlElement entry = FindEntry(m_SaveFile, key);
        if (entry == null)
            return;

        XmlNode dataNode = entry.SelectSingleNode("*");
        if (dataNode == null)
            return;

        try
        {
            component.LoadSaveData(ReadSaveData(component, dataNode));
            Debug.Log("cSaveDataManager: loaded " + key);
        }
        catch (System.Exception e)
        {
            // The component keeps its default data; its old entry stays in the file until it is
            // next saved.
            Debug.LogError("cSaveDataManager: cannot load " + key + ": " + e.Message);
        }
    }
    #endregion

    #region Save
    public void SaveGame()
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement(m_RootName);
        doc.AppendChild(root);

        List<string> written = new List<string>();
        Dictionary<string, object> upload = new Dictionary<string, object>();
        for (int i = m_Components.Count - 1; i >= 0; i--)
        {
            // Destroyed components drop out of the list; their last saved entry is carried over below.
            if (m_Components[i] == null)
            {
                m_Components.RemoveAt(i);
            }
        }

        for (int i = 0; i < m_Components.Count; i++)
        {
            cSaveDataComponent.cSaveData saveData = m_Components[i].GetSaveDataToWrite();
            if (saveData == null)
                continue;

            string key = GetKey(m_Components[i]);
            XmlElement entry = doc.CreateElement(m_EntryName);
            entry.SetAttribute(m_KeyName, key);
            root.AppendChild(entry);

            using (XmlWriter writer = entry.CreateNavigator().AppendChild())
            {
                CreateSerializer(saveData.GetType()).WriteObject(writer, saveData);
            }
            written.Add(key);
            upload[key] = entry.SelectSingleNode("*").OuterXml;
            m_Components[i].UploadToDatabase(upload);
        }

        if (m_SaveFile != null && m_SaveFile.DocumentElement != null)
        {
            foreach (XmlNode oldEntry in m_SaveFile.DocumentElement.SelectNodes(m_EntryName))
            {
                if (!written.Contains(((XmlElement)oldEntry).GetAttribute(m_KeyName)))
                {
                    root.AppendChild(doc.ImportNode(oldEntry, true));
                }
            }
        }

        string path = GetSaveFilePath();
        try
        {
            // Written beside the old file first, so a failed write leaves the last save whole.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string tempPath = path + ".tmp";
            doc.Save(tempPath);
            File.Move(tempPath, path, true);
            m_SaveFile = doc;
            Debug.Log("cSaveDataManager: saved " + written.Count + " components to " + path);
        }
        catch (System.Exception e)
        {
            Debug.LogError("cSaveDataManager: cannot write " + path + ": " + e.Message);
        }

        if (cFFDatabaseController.GetInstance() != null)
            cFFDatabaseController.GetInstance().UploadGameData(upload);
    }
    #endregion

    #region Helpers
    private static string GetKey(cSaveDataComponent component)
    {
        return component.GetType().Name;
    }

    private static XmlElement FindEntry(XmlDocument doc, string key)
    {
        if (doc == null || doc.DocumentElement == null)
            return null;

        foreach (XmlNode node in doc.DocumentElement.SelectNodes(m_EntryName))
        {
            XmlElement entry = (XmlElement)node;
            if (entry.GetAttribute(m_KeyName) == key)
                return entry;
        }
        return null;
    }

    private static cSaveDataComponent.cSaveData ReadSaveData(cSaveDataComponent component, XmlNode dataNode)
    {
        using (XmlNodeReader reader = new XmlNodeReader(dataNode))
        {
            return (cSaveDataComponent.cSaveData)CreateSerializer(component.GetSaveDataToWrite().GetType()).ReadObject(reader);
        }
    }

    private static DataContractSerializer CreateSerializer(System.Type saveDataType)
    {
        DataContractSerializer serializer = new DataContractSerializer(saveDataType);
        serializer.SetSerializationSurrogateProvider(new cGridSurrogate());
        return serializer;
    }

    /// <summary>
    /// The serializer writes no two-dimensional arrays (the stats table is int[period, stat]), so
    /// an int[,] is written as rows of int[] and rebuilt on reading.
    /// </summary>
    private class cGridSurrogate : ISerializationSurrogateProvider
    {
        public System.Type GetSurrogateType(System.Type type)
        {
            if (type == typeof(int[,]))
                return typeof(int[][]);
            return type;
        }

        public object GetObjectToSerialize(object obj, System.Type targetType)
        {
            int[,] grid = obj as int[,];
            if (grid == null)
                return obj;

            int[][] rows = new int[grid.GetLength(0)][];
            for (int row = 0; row < rows.Length; row++)
            {
                rows[row] = new int[grid.GetLength(1)];
                for (int col = 0; col < rows[row].Length; col++)
                    rows[row][col] = grid[row, col];
            }
            return rows;
        }

        public object GetDeserializedObject(object obj, System.Type targetType)
        {
            int[][] rows = obj as int[][];
            if (rows == null || targetType != typeof(int[,]))
                return obj;

            int columns = 0;
            for (int row = 0; row < rows.Length; row++)
                columns = Mathf.Max(columns, rows[row].Length);

            int[,] grid = new int[rows.Length, columns];
            for (int row = 0; row < rows.Length; row++)
                for (int col = 0; col < rows[row].Length; col++)
                    grid[row, col] = rows[row][col];
            return grid;
        }
    }
    #endregion
}
