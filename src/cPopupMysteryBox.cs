/*
 * Shows a briefcase popup that reveals the prize currently held by cMysteryBoxManager.
 * UpdateContents loads the background texture, spawns the prefab that matches the prize type under
 * m_PrizeParent while keeping it hidden, fills the prize text and resets to the locked state. Taps
 * drive a three-state machine. The first tap asks the briefcase to open and enters the opening
 * state, where input is ignored until RevealPrize switches to open. A tap in the open state closes
 * the popup. Cleanup unloads the texture, destroys the spawned prize and tells the manager the
 * popup was hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class cPopupMysteryBox : cPopupBase
{
    // components of the mystery box which need to be set from the 3DMysteryBox in the Inspector
    public TextMeshProUGUI m_MessageText;
    public TextMeshProUGUI m_TapToContinueText;
    public Renderer m_BackgroundQuad;
    /// <summary>
    /// Receives this popup through SetPopup in UpdateContents. ProcessInput calls OpenBriefcase on
    /// it without a null check, so a tap in the locked state needs it assigned.
    /// </summary>
    public cMysteryBox3DObject m_3DBriefcase;
    public GameObject m_PrefabGem;
    public GameObject m_PrefabMicrofilm;
    public GameObject m_PrefabAirdrop;
    public GameObject m_PrefabWallPaper;
    public GameObject m_PrefabAgentDashBlock;
    public GameObject m_PrefabRileyBlock;
    public GameObject m_PrefabDashBucketCurrency;
    public GameObject m_PrefabGoodtugBucketCurrency;
    public GameObject m_Prefab5XMultiplier;
    public GameObject m_PrefabStandardDrone;
    /// <summary>
    /// Path for Resources.Load, loaded in UpdateContents and unloaded in Cleanup. An empty or null
    /// value skips both.
    /// </summary>
    public string m_BackgroundTexture = "2D/Loading Screen/loading_screen";

    // spawn points for the unlocked prize. By default these have inspector assigned game objects but will be overriden at runtime for specific prizes
    GameObject m_PrizeObject = null;
    /// <summary>
    /// Spawn point for the prize. If it is null, the instantiated prize is neither parented nor
    /// hidden.
    /// </summary>
    public GameObject m_PrizeParent;

    /// <summary>
    /// Optional. When assigned, RevealPrize plays the intro clip and queues the loop clip after it.
    /// </summary>
    public Animation m_PrizeAnimation;

    public enum eMysteryState
    {
        STATE_LOCKED = 0,
        STATE_OPENING = 1,
        STATE_OPEN = 2
    }

    /// <summary>
    /// Reset to locked at the end of every UpdateContents call.
    /// </summary>
    private eMysteryState m_State = eMysteryState.STATE_LOCKED;

    /// <summary>
    /// Always reports success after refreshing the contents.
    /// </summary>
    public override bool SetupPopup()
    {
        UpdateContents();

        return true;
    }

    protected override void UpdateContents()
    {
        // Calls FadeMusic with false and 0.5 seconds. ProcessInput later calls it with true and 2
        // seconds, once the box count drops below one.
        cGameManager.GetInstance().m_AudioManager.FadeMusic(false, 0.5f);
        // update the background texture, if requested
        if (m_BackgroundQuad != null && !string.IsNullOrEmpty(m_BackgroundTexture))
        {
            m_BackgroundQuad.material.mainTexture = Resources.Load<Texture2D>(m_BackgroundTexture);
        }

        if (m_3DBriefcase != null)
        {
            m_3DBriefcase.SetPopup(this);
        }
        

        // The prize is spawned only while no instance exists. Repeated UpdateContents calls keep
        // the same object until Cleanup destroys it and nulls the field.
        if (m_PrizeObject == null)
        {
            // Applied as local values after parenting, so the prize ends up at 150 times the size
            // of its parent space with no rotation.
            Vector3 rotation = new Vector3(0.0f, 0.0f, 0.0f);
            Vector3 scale = new Vector3(150.0f, 150.0f, 150.0f);

            // Several tiers and sizes share one prefab, so the amount is shown only in the text. A
            // prize value not listed here leaves m_PrizeObject null.
            switch (cMysteryBoxManager.GetInstance().m_CurrentMysteryPrize)
            {
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER1_GEMS_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER2_GEMS_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER3_GEMS_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER4_GEMS_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER5_GEMS_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER6_GEMS_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_TIER7_GEMS_CURRENCY:
                    m_PrizeObject = (GameObject)GameObject.Instantiate(m_PrefabGem);
                    break;

                case cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_MICROFILMS_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_MEDIUM_MICROFILMS_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_LARGE_MICROFILMS_CURRENCY:
                    m_PrizeObject = (GameObject)GameObject.Instantiate(m_PrefabMicrofilm);
                    break;
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_BLOCKYDASH_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_MEDIUM_BLOCKYDASH_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_LARGE_BLOCKYDASH_CURRENCY:
                    m_PrizeObject = (GameObject)GameObject.Instantiate(m_PrefabAgentDashBlock);
                    break;
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_BLOCKYRILEY_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_MEDIUM_BLOCKYRILEY_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_LARGE_BLOCKYRILEY_CURRENCY:
                    m_PrizeObject = (GameObject)GameObject.Instantiate(m_PrefabRileyBlock);
                    break;
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_SWIMSUIT_DASH_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_MEDIUM_SWIMSUIT_DASH_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_LARGE_SWIMSUIT_DASH_CURRENCY:
                    m_PrizeObject = (GameObject)GameObject.Instantiate(m_PrefabDashBucketCurrency);
                    break;
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_SMALL_SWIMSUIT_GOODTUG_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_MEDIUM_SWIMSUIT_GOODTUG_CURRENCY:
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_LARGE_SWIMSUIT_GOODTUG_CURRENCY:
                    m_PrizeObject = (GameObject)GameObject.Instantiate(m_PrefabGoodtugBucketCurrency);
                    break;
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_5X_MULTIPLIERS:
                    m_PrizeObject = (GameObject)GameObject.Instantiate(m_Prefab5XMultiplier);
                    break;
                case cMysteryBoxManager.eMysteryPrizes.PRIZE_AIRDROPS:
                    m_PrizeObject = (GameObject)GameObject.Instantiate(m_PrefabAirdrop);
                    break;

                case cMysteryBoxManager.eMysteryPrizes.PRIZE_STANDARD_DRONE:
                    m_PrizeObject = (GameObject)GameObject.Instantiate(m_PrefabStandardDrone);
                    break;

            }

            // parent the prize object (which is placed in world space) to the local spawn point
            if (m_PrizeObject != null && m_PrizeParent != null)
            {
                // SetParent keeps the world position by default, so the next three lines reset the
                // local position, rotation and scale to place the prize exactly on the spawn
                // point.
                m_PrizeObject.transform.SetParent(m_PrizeParent.transform);
                m_PrizeObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                m_PrizeObject.transform.localEulerAngles = rotation;
                m_PrizeObject.transform.localScale = scale;

                // change the layer of the spawned object to match the layer of the mystery box
                SetLayerRecursively(m_PrizeObject, gameObject.layer);

                // hide the prize until the popup is opened
                m_PrizeObject.SetActive(false);
            }
        }

        // The text is built only if both the manager instance and the text component exist. It is
        // then hidden until RevealPrize shows it.
        if (cMysteryBoxManager.GetInstance() != null && m_MessageText != null)
        {
            PrizeTextSetup();

            // hide the text until the prize is opened
            m_MessageText.gameObject.SetActive(false);
        }
        // Locked state shows "Tap to open!", ready for the first tap.
        SetState(eMysteryState.STATE_LOCKED);
    }

    /// <summary>
    /// Builds "amount name" from the manager's prize amount and the Soomla item name. For example,
    /// amount 1 with "Gems" gives "1 Gem", amount 0 also drops the s, and amount 5 gives "5 Gems".
    /// </summary>
    private void PrizeTextSetup()
    {
        int prize_amount = cMysteryBoxManager.GetInstance().m_CurrentPrizeAmount;
        string prize_soomlaID = cMysteryBoxManager.GetInstance().m_CurrentPrizeSoomlaID;
        string prize_name = Soomla.Store.StoreInfo.GetItemByItemId(prize_soomlaID).Name;

        // The check is case-sensitive and removes only one trailing lowercase s.
        if (prize_amount <= 1 && prize_name.EndsWith("s"))
        {
            prize_name = prize_name.Remove(prize_name.Length - 1);
        }

        m_MessageText.text = prize_amount.ToString() + " " + prize_name;
        
    }

    /// <summary>
    /// Undoes what UpdateContents created, so the next UpdateContents spawns a fresh prize and
    /// reloads the texture.
    /// </summary>
    public override void Cleanup()
    {
        // unload any unneeded background textures from memory
        // some popups will use a different texture to save on memory
        // that won't happen if you use the cUIManager ShowPage function to close a page
        if (m_BackgroundQuad != null && !string.IsNullOrEmpty(m_BackgroundTexture))
        {
            // The texture asset is released first, then the material reference is cleared so it no
            // longer points at it, and UnloadUnusedAssets frees anything left unreferenced.
            Resources.UnloadAsset(m_BackgroundQuad.material.mainTexture);
            m_BackgroundQuad.material.mainTexture = null;
            Resources.UnloadUnusedAssets();
        }

        // destroy all the generated prize objects
        if (m_PrizeObject != null)
        {
            GameObject.Destroy(m_PrizeObject);
            m_PrizeObject = null;
        }
        // Called unconditionally, even when no prize was spawned.
        cMysteryBoxManager.GetInstance().PopupHidden();
    }

    #region Inputs

    protected override void UpdatePopup()
    {
        // Only touch input is polled each update.
        ProcessTouchInput();
    }
    /// <summary>
    /// The state is set to open first, so the next tap closes the popup. Both the message text and
    /// the prize object are used without null checks.
    /// </summary>
    public void RevealPrize()
    {
        // make the prize appear
        SetState(eMysteryState.STATE_OPEN);
        cMysteryBoxManager.GetInstance().PopupFinished();
        m_MessageText.gameObject.SetActive(true);
        m_PrizeObject.SetActive(true);

        if (m_PrizeAnimation)
        {

            m_PrizeAnimation.Play("MysteryBriefcaseIntroAnim");
            m_PrizeAnimation.PlayQueued("MysteryBriefcaseLoopAnimation");
        }
    }

    /// <summary>
    /// Stores the state and updates the tap prompt. Opening hides the prompt and plays a sound, and
    /// open shows "Tap to continue!".
    /// </summary>
    public void SetState(eMysteryState newState)
    {
        m_State = newState;

        switch (m_State)
        {
            case eMysteryState.STATE_LOCKED:
                m_TapToContinueText.text = "Tap to open!";
                m_TapToContinueText.gameObject.SetActive(true);
                break;

            case eMysteryState.STATE_OPENING:
                // hides the text until the popup appears
                m_TapToContinueText.gameObject.SetActive(false);
                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_WEEKLY_TOURNAMENT_WIN);
                break;

            case eMysteryState.STATE_OPEN:
                m_TapToContinueText.gameObject.SetActive(true);
                m_TapToContinueText.text = "Tap to continue!";
                break;
        }
    }

    private void ProcessMouseInput()
    {

        // checks for mouse input
        if (Input.GetMouseButtonDown(0))
        {
            ProcessInput(Input.mousePosition);
        }
    }

    private void ProcessTouchInput()
    {

        // checks for touch input
        if (Input.touchCount > 0)
        {
            // Only the first touch's Began phase counts, so a held finger does not fire
            // repeatedly.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ProcessInput(Input.GetTouch(0).position);
            }
        }
    }

    /// <summary>
    /// The position is not read, so a tap anywhere has the same effect.
    /// </summary>
    private void ProcessInput(Vector2 inputPos)
    {
        switch (m_State)
        {
            case eMysteryState.STATE_LOCKED:
                // begin the tap intro, which will fade out the text and open the box
                m_3DBriefcase.OpenBriefcase();
                SetState(eMysteryState.STATE_OPENING);
                
                // don't close until we get the unlock message
                break;

            case eMysteryState.STATE_OPENING:
                // don't check for input
                break;

            case eMysteryState.STATE_OPEN:
                CloseUnlockedMessagePopup();
                // Music is faded back in only when the manager reports no boxes left.
                if (cMysteryBoxManager.GetInstance().GetCurrentBoxCount() < 1)
                {
                    cGameManager.GetInstance().m_AudioManager.FadeMusic(true, 2.0f);
                }
                break;

            default:
                // Reached only for a value outside the three enum members.
                throw new ArgumentOutOfRangeException();
        }
    }

    public override void BackButtonPressed()
    {
        // The back button acts like a tap: it opens the box when locked, is ignored while opening
        // and closes the popup when open.
        ProcessInput(new Vector2(0.0f, 0.0f));
    }

    private void CloseUnlockedMessagePopup()
    {
        ClosePopup(false);
    }

    #endregion

    #region Utility

    /// <summary>
    /// Sets the layer of the given game object, and every child object recursively, to the newLayer value.
    /// </summary>
    private void SetLayerRecursively(GameObject obj, int newLayer)
    {
        // Null objects and null children are skipped, and each child's subtree is handled by the
        // recursive call.
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    #endregion
}
