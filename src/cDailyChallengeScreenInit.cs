using UnityEngine;
using ElneRex;

/// <summary>
/// Initialises the daily challenge screen once the store is ready, even if the screen itself is not
/// enabled.
/// </summary>
public class cDailyChallengeScreenInit : MonoBehaviour {

    public cDailyChallengeScreen m_Screen;

    bool m_bInit = false;

	// Update is called once per frame
	void Update () {

        if (!m_bInit && m_Screen != null) {

            if (ElneRex.cFatStoreManager.GetInstance() && ElneRex.cFatStoreManager.GetInstance().HasSoomlaBeenInitialised() && !ElneRex.cFatStoreManager.GetInstance().IsWaitingForSoomlaSync()) {
                m_Screen.InitItems();
                if (cGameInit.m_Instance) {
                    // Adds the last 6% of loading progress, bringing the bar from 94% to 100% once
                    // this initialisation runs.
                    cGameInit.m_Instance.UpdateLoadingProgress(6.0f);	// It's 6% because if we complete the last of the items we download then our loading bar will be at 94% and then we come in here. 
                                                                        // Then it requests more CDN items. We will still be less than 100 % because the CDN items don't synchronously come in. So CDN items throw the bar off.
                                                                        // So 94% now plus 6% for this means that we will be 100% exactly as it loads and finishes. 
                }
                m_bInit = true;
            }
        }
    }
}
