using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every component whose data is saved. A subclass creates its m_SaveData in its own Awake;
/// cSaveDataManager then loads the saved copy over it (in OnEnable, which follows Awake, or when the
/// manager starts if that is later) and writes m_SaveData on SaveGame. A duplicate that destroys
/// itself in Awake has no save data and is never registered.
/// </summary>
public abstract class cSaveDataComponent : MonoBehaviour
{
    #region SAVE_DATA
    /// <summary>
    /// Base of the saved data classes. Everything a subclass holds in its fields is saved, private
    /// fields included; a loaded copy is not built by its constructor, so a field added later reads
    /// as null or zero from an older save.
    /// </summary>
    [System.Serializable]
    public class cSaveData
    {
    }
    #endregion

    /// <summary>
    /// Key of this component's entry in the database sync dictionary.
    /// </summary>
    public string m_DBSyncKey = string.Empty;

    protected cSaveData m_SaveData = null;

    /// <summary>
    /// A copy downloaded from the database, waiting for AfterDatabaseDownloadGameData to merge it.
    /// </summary>
    protected cSaveData m_DownloadedSaveData = null;
    protected bool m_HasDownloadedSaveData = false;

    protected void OnEnable()
    {
        if (m_SaveData != null && cSaveDataManager.GetInstance() != null)
        {
            cSaveDataManager.GetInstance().LoadComponent(this);
        }
    }

    /// <summary>
    /// Takes a loaded save data object; each subclass casts it to its own type.
    /// </summary>
    public abstract void ObjectToSaveData(System.Object obj);

    #region Load
    /// <summary>
    /// Called by cSaveDataManager with the copy read from the save file.
    /// </summary>
    public void LoadSaveData(cSaveData saveData)
    {
        BeforeLoad();
        ObjectToSaveData(saveData);
        AfterLoad();
    }

    /// <summary>
    /// The data cSaveDataManager writes; null until the subclass has created it.
    /// </summary>
    public cSaveData GetSaveDataToWrite()
    {
        return m_SaveData;
    }

    protected virtual void BeforeLoad()
    {
    }

    protected virtual void AfterLoad()
    {
    }
    #endregion

    #region Database sync
    /// <summary>
    /// Called by cSaveDataManager on save: adds this component's sync entries to the upload.
    /// </summary>
    public void UploadToDatabase(Dictionary<string, object> dict)
    {
        ProcessDBSyncForUpload(dict);
    }

    /// <summary>
    /// Called by cSaveDataManager at start, after loading, with the database's copy of this
    /// component's data (null when it has none) and the downloaded sync entries: merges them.
    /// </summary>
    public void DownloadFromDatabase(cSaveData downloadedSaveData, Dictionary<string, object> dict)
    {
        m_DownloadedSaveData = downloadedSaveData;
        m_HasDownloadedSaveData = downloadedSaveData != null;
        ProcessDBSyncForDownload(dict);
        AfterDatabaseDownloadGameData();
    }

    protected virtual void ProcessDBSyncForUpload(Dictionary<string, object> dict)
    {
    }

    protected virtual void ProcessDBSyncForDownload(Dictionary<string, object> dict)
    {
    }

    protected virtual void AfterDatabaseDownloadGameData()
    {
    }

    protected void ReplaceSaveDataWithDownloadedData()
    {
        if (m_DownloadedSaveData != null)
        {
            ObjectToSaveData(m_DownloadedSaveData);
        }
    }
    #endregion
}
