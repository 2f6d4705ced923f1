/*
 * Singleton registry of playable runners. It maps each eRunner value to a store item ID, groups
 * runners into main scroll characters with their outfits, and answers ownership, equip and
 * purchase queries through the store manager. Awake builds the Characters list once via
 * SetupCharacters, and most lookups afterwards go through GetScrollIndex, which needs that list
 * filled in scrollChars order. Equipping fans out to the store, save data, character controller,
 * stats and perk managers. Unlockable runners are bought automatically with virtual currency: each
 * purchase reports back through callbacks that set a delay, and Update re-runs the check when that
 * delay runs out.
 */
using UnityEngine;
using ElneRex;
using System.Collections.Generic;
using Soomla.Store;
public class cCharacterManager: MonoBehaviour
{
	//Character Serialisation data
	public string[] m_CharacterItemIDs = new string[27];
	
	
	/// <summary>
	/// Values serve as indices into m_CharacterItemIDs, are saved as the equipped character's
	/// integer, and are walked by range in GetRandomCharacterToBuy and
	/// AreAllCharactersAndOutfitsOwned, so inserting or reordering members shifts every mapping.
	/// </summary>
	public enum eRunner 
	{
		AgentDash,  // MAIN CHARACTER - Dash
		AgentDash_Groovy,
		AgentDash_Tuxedo,
		AgentDash_Tacticalturtleneck,
			
		JoannaGoodtug, //MAIN CHARACTER - Joanna
		JoannaGoodtug_flying,
		JoannaGoodtug_catsuit,
		JoannaGoodtug_groovy,
		JoannaGoodtug_swimsuit,
			
		DrQuantumFinger, //MAIN CHARACTER - the Doc
		ViscountVoodoo, //MAIN CHARACTER - the Visitor
		Bobajob, //MAIN CHARACTER - Bobajob
		JawBone, //MAIN CHARACTER - Jawbone
		TheQueen,
		DashJr, //MAIN CHARACTER - Dash Jr
		AgentRiley, //MAIN CHARACTER - Agent Riley	
			
		AgentDash_Gold,
		JoannaGoodtug_gold,
		DashJr_kungfu,
		DashJr_future, 
		AgentRiley_camo,
		AgentRiley_retro,
		
		AgentDash_blocky,
		AgentRiley_blocky,
		AgentDash_Swimsuit,
		
		JawBone_Wrestler,
		Bobajob_Formal,
			
		/// <summary>
		/// Count marker rather than a runner; loops over runners stop before it.
		/// </summary>
		CHARACTER_COUNT
	};
	
		
	
	//Character Selection Scroll menu
		
	eRunner[] scrollChars = {
		//main characters
		eRunner.ViscountVoodoo,
		eRunner.DrQuantumFinger,
		eRunner.JawBone,
		eRunner.Bobajob,
		eRunner.AgentDash,
		eRunner.AgentRiley_blocky,
		eRunner.AgentDash_blocky,
		eRunner.JoannaGoodtug,
		eRunner.AgentRiley,
		eRunner.DashJr,
		eRunner.TheQueen,
		eRunner.JoannaGoodtug_gold,
		eRunner.AgentDash_Gold,
	};
	
	/// <summary>
	/// One entry per scroll position, filled by SetupCharacters; lookups index it with positions
	/// taken from scrollChars, so it must be filled before any query runs.
	/// </summary>
	public List<CharacterForScrollBox> Characters = new List<CharacterForScrollBox>();
	
	
	/// <summary>
	/// A scroll-menu slot: its main runner plus the outfit runners grouped under it, each with a
	/// primary and secondary colour. SetupCharacters adds the main runner first, so it is outfit 0.
	/// </summary>
	public class CharacterForScrollBox
	{
		public eRunner m_Type;
		public List<sOutfit> m_Outfits = new List<sOutfit>();
		
		public void AddOutFit(eRunner outfit, Color primaryColour, Color secondaryColour)
		{
			sOutfit newOutFit = new sOutfit();
			newOutFit.Init(outfit, primaryColour, secondaryColour);
			
			m_Outfits.Add(newOutFit);
		}
		
		public struct sOutfit
		{
			public void Init(eRunner outfit, Color primaryColour, Color secondaryColour)
			{
				m_PrimaryColour = primaryColour;
				m_SecondaryColour = secondaryColour;
				m_Outfit = outfit;
			}
			
			public eRunner m_Outfit;
			public Color m_PrimaryColour;
			public Color m_SecondaryColour;
		};
	};
	
	/// <summary>
	/// Runner whose automatic purchase is in progress; the parameterless success callback reads it
	/// to name the reward.
	/// </summary>
	private eRunner m_CollectableRunnerToUnlock = eRunner.AgentDash_blocky;
	/// <summary>
	/// Seconds left before Update re-runs CheckUnlockableCharacters; zero means no check is
	/// pending.
	/// </summary>
	private float m_fUnlockDelay;
	
	/// <summary>
	/// Runners bought automatically with virtual currency; GetRandomCharacterToBuy leaves them out.
	/// </summary>
	private eRunner[] m_UnlockableChars = {
		eRunner.AgentDash_blocky,
		eRunner.AgentRiley_blocky,
	};
	
	static cCharacterManager m_Instance = null;
	/// <summary>
	/// The first instance becomes the singleton and survives scene loads; any later copy is
	/// destroyed at once, so SetupCharacters runs once and Characters is not filled twice.
	/// </summary>
	void Awake()
	{
		// Only have one instance..
		if(m_Instance == null)
		{
			m_Instance = this;
			DontDestroyOnLoad(gameObject);
			
			SetupCharacters();

			// Loading progress is reported only when a game init instance exists.
			if (cGameInit.m_Instance)
			{
				cGameInit.m_Instance.UpdateLoadingProgress(6);
			}
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}
	
	public static cCharacterManager GetInstance()
	{
		return m_Instance;
	}
	
	//Character creation
	public void SetupCharacters()
	{
		for(int i = 0; i < scrollChars.Length; i++)
		{		
			CharacterForScrollBox newCharacter = new CharacterForScrollBox();
			newCharacter.m_Type = scrollChars[i]; 

			//special case for Agent Dash
			if(newCharacter.m_Type == eRunner.AgentDash)
			{
				newCharacter.AddOutFit(eRunner.AgentDash,new Color(0.2980392f,0.2980392f,0.2980392f),new Color(1f,1f,1f));
			}
			else if(newCharacter.m_Type == eRunner.JoannaGoodtug)
			{
				newCharacter.AddOutFit(eRunner.JoannaGoodtug,new Color(0.2470588f,0.2470588f,0.2470588f),new Color(0.9490196f,0.7137255f,0.5333334f));			
			}
			else if(newCharacter.m_Type == eRunner.DashJr)
			{
				newCharacter.AddOutFit(eRunner.DashJr,new Color(0.1568628f,0.2509804f,0.2509804f),new Color(1f,1f,1f));						
			}
			else if(newCharacter.m_Type == eRunner.AgentRiley)
			{
				newCharacter.AddOutFit(eRunner.AgentRiley,new Color(0.3294118f,0.4f,0.5529412f),new Color(1f,0.3529412f,0.4313726f));			
			}
			else if(newCharacter.m_Type == eRunner.JawBone)
			{
				newCharacter.AddOutFit(eRunner.JawBone,new Color(0.6313726f,0.5215687f,0.3686274f),new Color(1f,0.3529412f,0.4313726f));				
			}
			else if(newCharacter.m_Type == eRunner.Bobajob)
			{
				newCharacter.AddOutFit(eRunner.Bobajob,new Color(0.01568628f,0.8196079f,0.8235294f),new Color(1f,0f,0f));				
			}
			else //used for any unlockable character
			{
				// Reached by ViscountVoodoo, DrQuantumFinger, TheQueen and the blocky and gold
				// entries, which all get white and blue.
				newCharacter.AddOutFit(scrollChars[i],Color.white,Color.blue);
			}

			Characters.Add(newCharacter);
		}
		
		// dash
		int index = GetScrollIndex(eRunner.AgentDash);
		// Extra outfits are appended after the main entry, and this order sets GetOutfitIndex: for
		// AgentDash, Groovy is 1, Tacticalturtleneck 2 and Tuxedo 3. AgentDash_Swimsuit and
		// JoannaGoodtug_swimsuit are added to no entry, so GetScrollIndex returns -1 for them.
		Characters[index].AddOutFit(eRunner.AgentDash_Groovy,new Color(0.3686275f,0.3333334f,0.5294118f),new Color(1f,1f,1f));
		Characters[index].AddOutFit(eRunner.AgentDash_Tacticalturtleneck,new Color(0.2274510f,0.2313726f,0.3529412f),new Color(0.9490196f,0.7137255f,0.5333334f));
		Characters[index].AddOutFit(eRunner.AgentDash_Tuxedo,new Color(1f,0.9607844f,0.8627451f),new Color(0.1019608f,0.1019608f,0.1019608f));				
		// joanna		
		index = GetScrollIndex(eRunner.JoannaGoodtug);
		Characters[index].AddOutFit(eRunner.JoannaGoodtug_groovy,new Color(1f,0.1803922f,0.6627451f),new Color(1f,1f,1f));
		Characters[index].AddOutFit(eRunner.JoannaGoodtug_catsuit,new Color(0.2392157f,0.1411765f,0.5137255f),new Color(1f,0.9215687f,0.192157f));
		Characters[index].AddOutFit(eRunner.JoannaGoodtug_flying,new Color(0.2823530f,0.3450980f,0.1254902f),new Color(0.7058824f,0.4509804f,0.1764706f));
		
		// Dash jr
		index = GetScrollIndex(eRunner.DashJr);
		Characters[index].AddOutFit(eRunner.DashJr_future,new Color(0.8392157f,0.05882353f,0.07058824f),new Color(0f,0f,0f));
		Characters[index].AddOutFit(eRunner.DashJr_kungfu,new Color(1f,0.7686275f,0f),new Color(1f,1f,1f));
		
		// Riley
		index = GetScrollIndex(eRunner.AgentRiley);
		Characters[index].AddOutFit(eRunner.AgentRiley_camo,new Color(0.2274510f,0.3647059f,0.1529412f),new Color(0.6078431f,0.5764706f,0.6941177f));
		Characters[index].AddOutFit(eRunner.AgentRiley_retro,new Color(0.5411765f,0.2431373f,0.6274510f),new Color(0.8392157f,0.7215686f,0.8666667f));
		
		// Jaw Bone
		index = GetScrollIndex(eRunner.JawBone);
		Characters[index].AddOutFit(eRunner.JawBone_Wrestler,new Color(1f,0f,0f),new Color(0.05882353f,0.7450981f,0));
		
		index = GetScrollIndex(eRunner.Bobajob);
		Characters[index].AddOutFit(eRunner.Bobajob_Formal,new Color(0.2980392f,0.2980392f,0.2980392f),new Color(1f,1f,1f));
	}
	
	/// <summary>
	/// Linear search of the item ID table; the matching slot number is cast back to a runner, and
	/// an ID that matches no slot yields AgentDash.
	/// </summary>
	public eRunner GetCharacterFromSoomlaID(string soomlaID)
	{
		for(int i = 0; i < m_CharacterItemIDs.Length; i++)
		{
			if(soomlaID == m_CharacterItemIDs[i])
			{
				return (eRunner)i;
			}
		}
		return eRunner.AgentDash;
	}
	
	public int GetScrollCharactersCount()
	{
		return Characters.Count;
	}
	
	/// <summary>
	/// True when the runner is a scroll entry or one of its outfits, so the two swimsuit runners
	/// are not valid.
	/// </summary>
	public bool IsValidCharacter(eRunner runner)
	{
		if(GetScrollIndex(runner) != -1)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Matches scroll entry types only, not outfits; it reads Characters, so SetupCharacters must
	/// have run.
	/// </summary>
	public bool IsAMainCharacter(eRunner runner)
	{
		for(int i = 0; i < scrollChars.Length; i++)
		{
			if( runner == Characters[i].m_Type )
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Builds the pool a random purchase is drawn from and returns AgentDash when nothing
	/// qualifies.
	/// </summary>
	public eRunner GetRandomCharacterToBuy()
	{
		List<eRunner> listToBuyFrom = new List<eRunner>();
		
		// Starting at AgentDash_Groovy leaves AgentDash itself out; the two gold runners are then
		// excluded as well.
		for(eRunner i = eRunner.AgentDash_Groovy; i < eRunner.CHARACTER_COUNT; i++) // ignore character that are already unlocked
		{
			if( i == eRunner.JoannaGoodtug_gold
				|| i == eRunner.AgentDash_Gold)
				continue;
				
			if(IsCharacterOwned(i) == false)
			{
				// skip fixed unlocks
				bool skipCharacter = false;
				for(int u = 0; u < m_UnlockableChars.Length; u++)
				{
					if(i == m_UnlockableChars[u])
					{
						skipCharacter = true;
						break;
					}
				}
				
				if(skipCharacter)
					continue;
				
				// A main scroll entry qualifies on its own. An outfit qualifies only if its
				// entry's runner is owned: AgentDash_Groovy is offered once AgentDash is owned,
				// while runners with no entry (index -1) are never offered.
				if(IsAMainCharacter(i))
				{
					listToBuyFrom.Add(i);
				}
				else
				{
					int index = GetScrollIndex(i);
					if( index != -1 && IsCharacterOwned(scrollChars[index]))
					{
						listToBuyFrom.Add(i);
					}
				}
			}
		}
				
		if(listToBuyFrom.Count > 0)
		{
			//get a random character id from the remaining characters
			int numCharacters = listToBuyFrom.Count;
			// With int arguments Random.Range excludes the upper bound, so the pick lies in
			// 0..Count-1.
			int unlockCharacterID = Random.Range(0, numCharacters);
			return listToBuyFrom[unlockCharacterID];
		}

		return eRunner.AgentDash;
	}
	
	/// <summary>
	/// For each scroll entry, checks the main type first and then every outfit, returning the entry
	/// position; -1 means the runner belongs to no entry. The loop runs to scrollChars.Length while
	/// reading Characters, so both must have the same length.
	/// </summary>
	public int GetScrollIndex(eRunner runner)
	{
		for(int i = 0; i < scrollChars.Length; i++)
		{
			if( runner == Characters[i].m_Type )
			{
				return i;
			}
			
			for(int j = 0; j < Characters[i].m_Outfits.Count; j++)
			{
				if(Characters[i].m_Outfits[j].m_Outfit == runner)
				{
					return i;
				}
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Indices outside the scroll range yield AgentDash.
	/// </summary>
	public eRunner GetScrollCharacterFromIndex(int index)
	{
		if(index >= 0 && index < scrollChars.Length)
			return scrollChars[index];
		return eRunner.AgentDash;
	}

	/// <summary>
	/// Position of the runner in its entry's outfit list, 0 for the main runner and also 0 when no
	/// outfit matches. Expects a runner that GetScrollIndex can place.
	/// </summary>
	public int GetOutfitIndex(eRunner runner)
	{
		int charIndex = GetScrollIndex(runner);
		
		for(int i = 0; i < Characters[charIndex].m_Outfits.Count; i++)
		{
			if(Characters[charIndex].m_Outfits[i].m_Outfit == runner)
			{
				return i;;
			}
		}
		return 0;
	}
	
	public int GetOutfitCount(eRunner runner)
	{
		// Expects a runner that GetScrollIndex can place.
		int charIndex = GetScrollIndex(runner);
		return Characters[charIndex].m_Outfits.Count;
	}

	/// <summary>
	/// Owned means a store balance above zero for the runner's item ID.
	/// </summary>
	public bool IsCharacterOwned(eRunner runner)
	{
		string item = m_CharacterItemIDs[(int)runner];

		int numItems = cFatStoreManager.GetInstance().GetItemBalance(item );

		return (numItems > 0);
	}
	
	/// <summary>
	/// Checks the scroll entry's runner, so for an outfit this reports whether its main runner is
	/// owned; e.g. DashJr_kungfu checks DashJr.
	/// </summary>
	public bool IsMainCharacterOwned(eRunner runner)
	{
		int index = GetScrollIndex(runner);
		return IsCharacterOwned(scrollChars[index]);
		
	}
	
	public bool AreAllMainCharactersOwned()
	{
		for(int i = 0; i < scrollChars.Length; i++) // skip none
		{
			if( IsCharacterOwned(scrollChars[i]) == false )
			{
				return false;
			}
		}
		
		return true;		
	}
	
	/// <summary>
	/// Runners outside every scroll entry are skipped, so they never make this return false.
	/// </summary>
	public bool AreAllCharactersAndOutfitsOwned()
	{
		for(int i = 0; i < (int)eRunner.CHARACTER_COUNT; i++) // skip none
		{
			if( IsValidCharacter((eRunner)i) && !IsCharacterOwned((eRunner)i) )
			{
				return false;
			}
		}
		
		return true;		
	}
		
	/// <summary>
	/// True when any scroll entry runner other than AgentDash is owned; outfits are not counted.
	/// </summary>
	public bool IsACharacterOwned()
	{
		for(int i = 0; i < scrollChars.Length; i++)
		{
			if( IsCharacterOwned(scrollChars[i]) && scrollChars[i] != eRunner.AgentDash )
			{
				return true;
			}
		}
		
		return false;		
	}
	
	/// <summary>
	/// Maps an outfit to its scroll entry runner, e.g. AgentRiley_camo gives AgentRiley.
	/// </summary>
	public eRunner GetMainCharacter(eRunner runner)
	{
		int index = GetScrollIndex(runner);
		return scrollChars[index];
	}

	public bool IsCharacterEquipped(eRunner runner)
	{
		string item = m_CharacterItemIDs[(int)runner];

		return cFatStoreManager.GetInstance().IsEquipped(item);
	}
	
	public string GetCharacterDisplayName(eRunner runner)
	{
		return StoreInfo.GetItemByItemId(m_CharacterItemIDs[(int)runner]).Name;
	}
		
	/// <summary>
	/// Steps run in order: store equip, equipped index in save data, live character swap, reset of
	/// the runs-since-change stat, perk switch, then a save once all of these are applied.
	/// </summary>
	public void EquipCharacter(eRunner runner )
	{		
		cFatStoreManager.GetInstance().EquipItem(m_CharacterItemIDs[(int)runner], false );
		
		cSaveDataComponent_Player.GetInstance().GetSaveData().SetEquippedCharacter((int)runner);
		cGameManager.GetInstance().GetCharacterController().ChangeCharacter(runner,false);
		
		cSaveDataComponent_Stats.GetInstance().SetStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_CHARACTER_CHANGED, 0);

		cCharacterPerkManager.GetInstance().SetPerk(runner);
		
		cSaveDataManager.GetInstance().SaveGame();
	}
		
	
	/// <summary>
	/// Does nothing in runner mode. Otherwise tries each unlockable runner in order and stops after
	/// the first purchase it starts, so one purchase at a time is started here; the purchase
	/// callbacks schedule the next check.
	/// </summary>
	public void CheckUnlockableCharacters()
	{
		if (cGameManager.GetInstance().IsRunnerMode())
		{
			return;
		}

		for(int i = 0; i < m_UnlockableChars.Length; i++)
		{
			if(CheckForUnlockableCharacter(m_UnlockableChars[i]))
			{
				return;
			}
		}
	}
	
	/// <summary>
	/// Returns true only when a purchase was started: the runner is unowned, its store item exists,
	/// and it is paid with a virtual item the player can afford. Items priced in real money return
	/// false.
	/// </summary>
	private bool CheckForUnlockableCharacter(eRunner characterToCheck)
	{
		//if we already own them then dont check
		if(IsCharacterOwned(characterToCheck))
		{
			return false;
		}
		
		string itemID = m_CharacterItemIDs[(int)characterToCheck];
		PurchasableVirtualItem purchasableItem = (PurchasableVirtualItem) StoreInfo.GetItemByItemId(itemID);
		if(purchasableItem == null)
		{
			return false;
		}
		
		//this character costs real money which is fine but if we can afford then buy
		if(purchasableItem.PurchaseType is PurchaseWithMarket)
		{
			return false;
		}
		else if(purchasableItem.PurchaseType is PurchaseWithVirtualItem && ((PurchaseWithVirtualItem) purchasableItem.PurchaseType).CanAfford())
		{
			// Stored because the success callback takes no parameters.
			m_CollectableRunnerToUnlock = characterToCheck;
			
			cFatStoreManager.GetInstance().StartPurchaseItem(itemID, false
				, new cFatStoreManager.StartPurchaseCallback(OnUnlockablePurchaseStart)
				, new cFatStoreManager.SuccessfulPurchaseCallback(OnUnlockablePurchaseSuccess)
				, new cFatStoreManager.FailedPurchaseCallback(OnUnlockablePurchaseFailed)
				);
			
			return true;
		}
		
		return false;
	}
	
	
	private void OnUnlockablePurchaseStart()
	{
		/* do nothing */
	}
	private void OnUnlockablePurchaseSuccess()
	{
		//play purchase sound
		cGameManager.GetInstance().m_AudioManager.TryPlaySound( cAudioManager.eSound.UI_PURCHASE );

		//this will trigger a popup asking to equip the new character
		string item = m_CharacterItemIDs[(int)m_CollectableRunnerToUnlock];
		cUnlockedItemManager.GetInstance().ShowRewardPopup(cUnlockedItemManager.eUnlockRewardType.CHARACTER, item);
		// A short wait before the next check, so a further affordable unlockable can be bought in
		// turn.
		m_fUnlockDelay = 0.1f;
	}
	
	private void OnUnlockablePurchaseFailed()
	{
		//play button press sound
		cGameManager.GetInstance().m_AudioManager.TryPlaySound( cAudioManager.eSound.UI_BUTTON_PRESS );
		
		// A longer wait before the unlock check runs again.
		m_fUnlockDelay = 0.5f;
	}	
	
	/// <summary>
	/// Counts the delay down by frame time; on reaching zero it clears the delay and runs the
	/// unlock check once.
	/// </summary>
	public void Update()
	{
		if(m_fUnlockDelay > 0.0f)
		{
			m_fUnlockDelay -= Time.deltaTime;
			
			if(m_fUnlockDelay <= 0.0f)
			{
				m_fUnlockDelay = 0.0f;
				CheckUnlockableCharacters();
			}
		}
	}
	
	/// <summary>
	/// True only for the six runners listed; every other runner, including their other outfits,
	/// returns false.
	/// </summary>
	public bool IsEvil( eRunner runner )
	{
		bool ev = false;
		
		switch( runner )
		{
		case eRunner.DrQuantumFinger:
		case eRunner.ViscountVoodoo:
		case eRunner.Bobajob:
		case eRunner.JawBone:
		case eRunner.JawBone_Wrestler:
		case eRunner.Bobajob_Formal:
			ev = true;
			break;
		};
		
		return ev;
	}
};
