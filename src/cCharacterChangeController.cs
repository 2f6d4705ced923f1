/*
 * Runs a character-select menu, keeping a snapping scroll box, a store item manager and a 3D
 * preview character on the same runner and recolouring the outfit buttons to match. Start runs
 * OnEnter, and OnEnable schedules it again after a short countdown in Update, but only once the
 * fat-store manager exists and reports itself initialised. Arrow moves, scroll changes and outfit
 * clicks all go through ChangeCharacter. ChangeCharacter updates the preview and the store item,
 * then calls UpdateOutfitButtons, which starts a 0.1 second timer after which Update places the
 * highlight on the current outfit's button.
 */
using UnityEngine;
using ElneRex;
using UnityEngine.UI;

public class cCharacterChangeController : MonoBehaviour 
{
	#region MEMBER_VARIABLES
	public Camera UICamera = null;
	public cScrollBoxSnap m_ScrollSnap = null;
	public cCharacterStoreItemManager m_StoreItemManager = null;
	public c3DMenuCharacter m_3DMenuCharacter = null;
	public cScrollContentsCreator m_ScrollcontentsCreator = null;
	public GameObject[] OutfitButtonObjects = null;
	public Button[] m_OutfitButtons = null;
	public Image[] m_OutfitButtonForegrounds = null;
	public GameObject m_OutfitHighlight = null;
	/// <summary>
	/// Countdown in seconds, despite the bool-style prefix. UpdateOutfitButtons sets it to 0.1, and
	/// when Update takes it to zero or below the highlight is moved.
	/// </summary>
	private float m_bOutfitHighlightPositioning = 0f;
	/// <summary>
	/// Countdown until OnEnter runs. OnEnable sets it to 0.01, so OnEnter runs from Update on a
	/// later frame.
	/// </summary>
	private float m_OnEnterDelay = 0f;
	/// <summary>
	/// Lets WorkOutStartingCharacter run only on the first OnEnter that gets past the game-manager
	/// check.
	/// </summary>
	private bool m_bFirstTimeOnly = true;
	#endregion

	#region ENUMS
	enum eDirection
	{
		DIRECTION_LEFT,
		DIRECTION_RIGHT
	}
	#endregion

	#region MONOBEHAVIOUR_METHODS
	void Start ()
	{
        OnEnter();
    }

	void OnEnable()
	{
		// if the fatstore hasn't been initialsed, the initial character selected won't work!
		if( cFatStoreManager.GetInstance() == null )
		{
			// Returning here skips the camera layer and the scroll box as well, so the menu stays
			// hidden until a later enable finds the store ready.
			return;
		}
		if( cFatStoreManager.GetInstance().HasSoomlaBeenInitialised() == false )
		{
			return;
		}

		EnableCamera();
		m_ScrollSnap.gameObject.SetActive(true);
		m_OnEnterDelay = 0.01f;
	}

	public void OnDisable()
	{
		m_ScrollSnap.gameObject.SetActive(false);
		DisableCamera();
	}

	void Update()
	{
		if( m_OnEnterDelay > 0f )
		{
			m_OnEnterDelay -= Time.deltaTime;
			if( m_OnEnterDelay <= 0f )
			{
				// Clamping to zero stops the outer check from firing again, so OnEnter runs once
				// per countdown.
				m_OnEnterDelay = 0f;
				OnEnter();
			}
		}

		if( m_bOutfitHighlightPositioning > 0f )
		{
			m_bOutfitHighlightPositioning -= Time.deltaTime;
			if( m_bOutfitHighlightPositioning <= 0f )
			{
				int outfitindex = cCharacterManager.GetInstance().GetOutfitIndex((cCharacterManager.eRunner)m_StoreItemManager.GetCurrentItemIndex());
				// A negative outfit index hides the highlight instead of indexing the button
				// array.
				if( outfitindex >= 0 )
				{
					m_OutfitHighlight.transform.position = m_OutfitButtons[outfitindex].transform.position;
					m_OutfitHighlight.SetActive(true);
				}
				else
				{
					m_OutfitHighlight.SetActive(false);
				}
				m_bOutfitHighlightPositioning = 0f;
			}
		}
	}
	#endregion

	#region COMPONENT_METHODS
	void TryMove(eDirection direction)
	{
		int selectedcharacter = cCharacterManager.GetInstance().GetScrollIndex((cCharacterManager.eRunner)m_StoreItemManager.GetCurrentItemIndex());
		
		switch( direction )
		{
		case eDirection.DIRECTION_LEFT:
		{
			// Left steps forward through the scroll order and wraps. With 4 scroll characters,
			// index 3 becomes 0, and Right turns 0 into 3.
			if( selectedcharacter < (cCharacterManager.GetInstance().GetScrollCharactersCount()-1) ) selectedcharacter ++;
			else selectedcharacter = 0;
		}
			break;
		case eDirection.DIRECTION_RIGHT:
		{
			if( selectedcharacter > 0 ) selectedcharacter --;
			else selectedcharacter = (cCharacterManager.GetInstance().GetScrollCharactersCount()-1);
		}
			break;
		}

		// Turns the scroll index back into a character value through that entry's m_Type before
		// changing character.
		ChangeCharacter((int)cCharacterManager.GetInstance().Characters[(int)selectedcharacter].m_Type);
		
		if( m_ScrollSnap != null )
		{
			m_ScrollSnap.MoveToScreen( selectedcharacter, false );
		}
	}
	
	public void ChangeCharacter(int character)
	{
		// An unchanged selection returns here, so the outfit buttons are not rebuilt.
		if( character == m_StoreItemManager.GetCurrentItemIndex() )
		{
			return;
		}

		m_3DMenuCharacter.ChangeCharacter(character);
		m_StoreItemManager.SetCurrentItem(character);

		UpdateOutfitButtons();
	}

	public void UpdateOutfitButtons()
	{
		int currentcharacter = m_StoreItemManager.GetCurrentItemIndex(); 
		int scrollindex = cCharacterManager.GetInstance().GetScrollIndex((cCharacterManager.eRunner)currentcharacter);
		int numoutfits = cCharacterManager.GetInstance().GetOutfitCount((cCharacterManager.eRunner)currentcharacter);

		// With zero or one outfit, every outfit button and the highlight are hidden.
		if( numoutfits > 1 )
		{

			for( int i=0; i<OutfitButtonObjects.Length; i++ )
			{
				if( numoutfits > i )
				{
					// Characters is indexed by scroll index here, not by the character value.
					Color primarycolour = cCharacterManager.GetInstance().Characters[scrollindex].m_Outfits[i].m_PrimaryColour;
					Color secondarycolour = cCharacterManager.GetInstance().Characters[scrollindex].m_Outfits[i].m_SecondaryColour;
					ColorBlock colorblocktmp = m_OutfitButtons[i].colors;
					colorblocktmp.highlightedColor = primarycolour;
					colorblocktmp.normalColor = primarycolour;
					// The pressed colour halves each channel, so primary (0.8, 0.4, 0.2) presses
					// as (0.4, 0.2, 0.1) with alpha 1.
					colorblocktmp.pressedColor = new Color( primarycolour.r/2f, primarycolour.g/2f, primarycolour.b/2f );
					colorblocktmp.colorMultiplier = 1f;
					m_OutfitButtons[i].colors = colorblocktmp;
					m_OutfitButtonForegrounds[i].color = secondarycolour;
				}
				// Buttons beyond the outfit count are hidden and keep their old colours.
				OutfitButtonObjects[i].SetActive(numoutfits > i);
			}
			m_OutfitHighlight.SetActive(false);
			m_bOutfitHighlightPositioning = 0.1f;
		}
		else
		{
			for( int i=0; i<OutfitButtonObjects.Length; i++ )
			{
				OutfitButtonObjects[i].SetActive(false);
			}
			m_OutfitHighlight.SetActive(false);
		}
	}
	#endregion

	#region CUSTOM_METHODS
	public void DisableCamera()
	{
		if(cUIManager.GetInstance())
		{
			cUIManager.GetInstance().UICameraHideLayer("MenuScrollCharacter");
		}
	}

	public void EnableCamera()
	{
		if(cUIManager.GetInstance())
		{
			cUIManager.GetInstance().UICameraShowLayer("MenuScrollCharacter");
		}
	}

	void OnEnter()
	{

		if( cGameManager.GetInstance() == null )
		{
			return;
		}

		if( m_bFirstTimeOnly )
		{
			m_StoreItemManager.WorkOutStartingCharacter();
			m_bFirstTimeOnly = false;
		}

		
		m_StoreItemManager.RefreshPurchaseButton(false);
		m_3DMenuCharacter.ChangeCharacter((int)m_StoreItemManager.GetCurrentItemIndex());

		// The scroll box is only moved once it has screens.
		if( m_ScrollSnap.m_NumScreens > 0  )
		{
			m_ScrollSnap.MoveToScreen( cCharacterManager.GetInstance().GetScrollIndex((cCharacterManager.eRunner)m_StoreItemManager.GetCurrentItemIndex()), false );
		}

		UpdateOutfitButtons();
	}

	public void FirstScroll()
	{
		if( m_ScrollSnap != null )
		{
			// Uses the preview character's selection rather than the store item's.
			m_ScrollSnap.MoveToScreen( cCharacterManager.GetInstance().GetScrollIndex((cCharacterManager.eRunner)m_3DMenuCharacter.m_CharacterSelected), false );
		}
	}

	public void ChangedScrollCharacter()
	{
		if( m_ScrollSnap == null )
		{
			return;
		}
		// The result of this first call is discarded. The second call supplies the runner.
		m_ScrollcontentsCreator.GetCurrentScrollCharacter();
		ChangeCharacter((int)m_ScrollcontentsCreator.GetCurrentScrollCharacter().m_OutfitRunner);
	}

	public void OnOutfitButtonClicked(int buttonIndex)
	{
		// Only a click that OutfitButtonClicked reports as handled changes character and plays the
		// button sound.
		if( m_ScrollcontentsCreator.OutfitButtonClicked( m_ScrollSnap.GetCurrentScreen(), buttonIndex ) )
		{
			ChangeCharacter((int)m_ScrollcontentsCreator.GetCurrentScrollCharacter().m_OutfitRunner);
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS);
		}
	}
	#endregion
}
