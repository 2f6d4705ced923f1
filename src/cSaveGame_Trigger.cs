/*
 * Saves the game through the save data manager if one exists, so it can be wired to UI events.
 */
using UnityEngine;

public class cSaveGame_Trigger : MonoBehaviour
{
	public void SaveGame()
    {
        if (cSaveDataManager.GetInstance() != null)
            cSaveDataManager.GetInstance().SaveGame();
    }
}
