/*
 * Celebrates a gadget unlock, a character unlock or a new highscore, read from the unlocked item
 * manager. UpdateContents mutes music, plays the win sound and loads the background texture. It
 * then disables the 3D gadget, 3D character and highscore label, and re-enables only what the
 * reward type needs. A touch closes the popup unless it hits the share button, and closing
 * restores music when the player has it enabled. Cleanup releases the background texture loaded
 * during setup.
 */
using UnityEngine;
using TMPro;

using Soomla.Store;

public class cPopupUnlockedMessage : cPopupBase {

    public TextMeshProUGUI m_UnlockedText;
		public TextMeshProUGUI m_MessageText;

    /// <summary>
    /// Both fields are filled by GetRewardtoShow. m_UnlockedItem holds a store item ID for gadgets
    /// and characters, but the score text for highscores.
    /// </summary>
    private cUnlockedItemManager.eUnlockRewardType m_ItemType;

    private string m_UnlockedItem = string.Empty;

    public Renderer m_BackgroundQuad;

    public cUpgrade3DObject m_Upgrade3DGadgetComponent;

    public c3DMenuCharacter m_3DMenuCharacter;

    /// <summary>
    /// Message text used for gadget and character unlocks; the next field is used for highscores.
    /// </summary>
    public string m_UnlockedMessageDisplayText = "You unlocked";
    public string m_NewHighscoreMessageText = "You got a";
    public TextMeshProUGUI m_HighscoreText;


    /// <summary>
    /// Resources path loaded into the background quad; an empty path skips both the load and the
    /// unload in Cleanup.
    /// </summary>
    public string m_BackgroundTexture = "2D/Loading Screen/loading_screen";

    public cShareAction m_ShareAction;
    /// <summary>
    /// Looked up together with the popup camera and used only to test whether a touch hit the share
    /// button.
    /// </summary>
    private RectTransform m_ShareButtonRect;
    private Camera m_PopupCamera;

    public override bool SetupPopup()
    {
        UpdateContents();

        return true;
    }

    protected override void UpdateContents()
    {
        cGameManager.GetInstance().m_AudioManager.ToggleMusic(false);
        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_WEEKLY_TOURNAMENT_WIN);

        if (m_BackgroundQuad != null && string.IsNullOrEmpty(m_BackgroundTexture) == false)
        {
            m_BackgroundQuad.material.mainTexture = Resources.Load<Texture2D>(m_BackgroundTexture);
        }

        if(m_Upgrade3DGadgetComponent == null)
        {
            // The gadget component must exist, either assigned or as a child, because the next
            // line uses it without a check.
            m_Upgrade3DGadgetComponent = GetComponentInChildren<cUpgrade3DObject>();
        }
        m_Upgrade3DGadgetComponent.enabled = false;

        if (m_3DMenuCharacter == null)
        {
            // The 3D character has the same requirement: it is disabled below without a null
            // check.
            m_3DMenuCharacter = GetComponentInChildren<c3DMenuCharacter>();
        }
        m_3DMenuCharacter.enabled = false;

        // This label is disabled here without a null check, so it must be assigned even though the
        // highscore case checks it.
        m_HighscoreText.enabled = false;

        // Cached once; with no share action both the rect and the camera stay null, and the
        // share-button test in ProcessInput is skipped.
        if(m_ShareButtonRect == null && m_ShareAction != null)
        {
            m_ShareButtonRect = m_ShareAction.GetComponent<RectTransform>();
            m_PopupCamera = cUICameraManager.GetInstance().GetPopupCamera();
        }

        if (cUnlockedItemManager.GetInstance() != null)
        {
            cUnlockedItemManager.GetInstance().GetRewardtoShow(out m_ItemType, out m_UnlockedItem);

            // Everything was disabled above, so each case turns on only its own parts; a type with
            // no case shows no 3D object and leaves the labels unchanged.
            switch(m_ItemType)
            {
                // Gadget unlock
                case cUnlockedItemManager.eUnlockRewardType.GADGET:
                {
                    if (m_UnlockedText != null)
                    {
                        // The display name comes from the store item with that ID.
                        m_UnlockedText.text = StoreInfo.GetItemByItemId(m_UnlockedItem).Name; 
                    }
										if(m_MessageText != null)
										{
											m_MessageText.text = m_UnlockedMessageDisplayText;
										}

                    m_Upgrade3DGadgetComponent.enabled = true;
                    m_Upgrade3DGadgetComponent.Setup3DObjectForUnlockScreen(m_UnlockedItem, true);
                    break;
                }
                // Character unlock
                case cUnlockedItemManager.eUnlockRewardType.CHARACTER:
                {
                    string characterName = StoreInfo.GetItemByItemId(m_UnlockedItem).Name;
                    if (m_UnlockedText != null)
                    {
                        m_UnlockedText.text = characterName;
                    }
                    if (m_MessageText != null)
                    {
                        m_MessageText.text = m_UnlockedMessageDisplayText;
                    }

                    m_3DMenuCharacter.enabled = true;
                    // The store item ID is mapped to a runner index for the 3D character.
                    int charindx = (int)cCharacterManager.GetInstance().GetCharacterFromSoomlaID(m_UnlockedItem);
                    m_3DMenuCharacter.ChangeCharacter(charindx, true);

                    if (m_ShareAction != null)
                    {
                        m_ShareAction.SetCharacterUnlockShareDetails(characterName, m_UnlockedItem);
                    }
                    break;
                }
                case cUnlockedItemManager.eUnlockRewardType.HIGHSCORE:
                {
                    if (m_MessageText != null)
                    {
                        m_MessageText.text = m_NewHighscoreMessageText;
                    }
                    if (m_HighscoreText != null)
                    {
                        m_HighscoreText.enabled = true;
                        m_HighscoreText.text = m_UnlockedItem;
                    }
                    if (m_UnlockedText != null)
                    {
                        m_UnlockedText.text = "New Highscore!";
                    }

                    if (m_ShareAction != null)
                    {
                        m_ShareAction.SetScoreShareDetails(true, m_UnlockedItem);
                    }

                    // Add 3D character with special animation
                    m_3DMenuCharacter.enabled = true;
                    // A highscore has no unlocked character, so the currently equipped character
                    // is shown instead.
                    int charindx = cSaveDataComponent_Player.GetInstance().GetSaveData().GetEquippedCharacter();
                    m_3DMenuCharacter.ChangeCharacter(charindx, true);

                    break;
                }
            }
        }
    }

    public override void Cleanup()
    {
        if (m_BackgroundQuad != null && string.IsNullOrEmpty(m_BackgroundTexture) == false)
        {
            // Destroy instances of materials
            Resources.UnloadAsset(m_BackgroundQuad.material.mainTexture);
            // The texture is cleared after unloading, so the quad no longer refers to it when
            // unused assets are released.
            m_BackgroundQuad.material.mainTexture = null;
            Resources.UnloadUnusedAssets();
        }
    }

    protected override void UpdatePopup()
    {
        ProcessTouchInput();
    }

    private void ProcessTouchInput()
    {
        // Only the first touch, and only in its Began phase, is handled here.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ProcessInput(Input.GetTouch(0).position);
            }
        }
    }

    private void ProcessInput(Vector2 inputPos)
    {
        if(m_ShareButtonRect != null && m_PopupCamera != null)
        {
            // A touch that lands on the share button leaves the popup open so the button can
            // handle it.
            bool touchedInsideRect = RectTransformUtility.RectangleContainsScreenPoint(m_ShareButtonRect, Input.mousePosition, m_PopupCamera);
            if (touchedInsideRect == true)
            {
                return;
            }
        }

        CloseUnlockedMessagePopup();
    }

    public override void BackButtonPressed()
    {
        CloseUnlockedMessagePopup();
    }

    private void CloseUnlockedMessagePopup()
    {
        // Music was turned off when the popup opened; it comes back with a 2-second fade only if
        // the player has music enabled.
        if (cGameManager.GetInstance().m_bMusicEnabled)
        {
            cGameManager.GetInstance().m_AudioManager.ToggleMusic(true);
            cGameManager.GetInstance().m_AudioManager.FadeMusic(true, 2f);
        }

        ClosePopup();
    }
}
