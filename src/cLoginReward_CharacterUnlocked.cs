/*
 * Defers a character-unlocked reward popup. ShowCharacterUnlockedScreen only stores the id and
 * sets a flag. Update then checks every frame until the popup, unlock and store managers exist,
 * the store reports it is initialised and the loading screen is idle, and shows the popup once
 * before clearing the flag.
 */
using UnityEngine;

public class cLoginReward_CharacterUnlocked : MonoBehaviour
{
	//-------------------------------------------------------------------
	private bool	m_WaitingToShow = false;
	private string	m_SoomlaId = string.Empty;

	//-------------------------------------------------------------------
	public void ShowCharacterUnlockedScreen(string soomlaId)
	{
		m_WaitingToShow = true;
		m_SoomlaId = soomlaId;
	}
	
	//-------------------------------------------------------------------
	void Update () 
	{
        if (m_WaitingToShow)
        {
            // The && chain short-circuits, so the store manager is null-checked before its
            // initialisation is queried.
            if ((cPopupManager.GetInstance() != null) &&
                (cUnlockedItemManager.GetInstance() != null) &&
                (!string.IsNullOrEmpty(m_SoomlaId)) &&
                (ElneRex.cFatStoreManager.GetInstance() != null) &&
                (ElneRex.cFatStoreManager.GetInstance().HasSoomlaBeenInitialised()) &&
                (cGameManager.GetInstance().GetLoadingScreen().IsIdle())
            )
            {
                cUnlockedItemManager.GetInstance().ShowRewardPopup(cUnlockedItemManager.eUnlockRewardType.CHARACTER, m_SoomlaId);
                m_WaitingToShow = false;
            }
        }
	}
}
