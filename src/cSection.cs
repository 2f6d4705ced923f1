using UnityEngine;
using System.Collections.Generic;
using System;



public class cSection : MonoBehaviour {

	public enum eTurn
	{
		LEFT,
		RIGHT,
		BOTH
	}

	public enum eBaseBridgeType
	{
		A,
		B,
		C,
	};

	public enum eLaneBlocked
	{
		NONE,
		LEFT,
		LEFT_AND_MIDDLE,
		MIDDLE,
		RIGHT,
		RIGHT_AND_MIDDLE,
		COUNT
	}
	
	[Serializable]
	public struct cSectionDescription
	{
		public string name;
		public int layer;
		public string tag;
		[HideInInspector]public Vector3 localPosition;
		[HideInInspector]public Vector3 localRotation;
		[HideInInspector]public Vector3 localScale;
	}

	public enum eSectionDirection
	{
		DIRECTION_FORWARD,
		DIRECTION_RIGHT,
		DIRECTION_LEFT,
		DIRECTION_BACK
	}

	public List<cSectionDescription> m_SectionDescriptionEffects = new List<cSectionDescription>();

	
	public enum eTransitionToBase
	{
		 TO_BASE_NONE,
		 TO_BASE_17,
		 TO_BASE_BRIDGE_1,
		 TO_BASE_BRIDGE_2,
		 TO_BASE_BRIDGE_3,
		 TO_BASE_COMPLETE
	}
	public eTransitionToBase m_TransitionToBaseStage = eTransitionToBase.TO_BASE_NONE;
	
	public enum eTransitionFromBase
	{
		 FROM_BASE_NONE,
		 FROM_BASE_SHOOT_1,
		 FROM_BASE_SHOOT_2,
		 FROM_BASE_SHOOT_3,
		 FROM_BASE_BRIDGE_1,
		 FROM_BASE_BRIDGE_2,
		 FROM_BASE_BRIDGE_3,
		 FROM_BASE_EXIT,
		 FROM_BASE_COMPLETE
	};
	
	public eTransitionFromBase m_TransitionFromBaseStage = eTransitionFromBase.FROM_BASE_NONE;
	public eBaseBridgeType m_BaseBridgeType = eBaseBridgeType.A;

	public enum eProgress
	{
		START,
		PRE_GAME_MESH,
		PRE_GAME_LIGHTS,
		PRE_GAME_EFFECTS,
		PRE_GAME_COMPLETE,
		IN_GAME_START,
		IN_GAME_LIGHTMAP,
		IN_GAME_OBSTACLES,
		IN_GAME_GEMS,
		ALL_COMPLETE,
	}

	// environment
	public cSectionsManager.eEnvironment m_EnvironmentType;
	public cSectionsManager.eEnvironment m_NextSectionEnvironmentType;
	public int m_PlacedOnEnvironment = 0; // environment count

	public enum eSectionLink
	{
		LINK_FORWARD = 0,
		LINK_LEFT,
		LINK_RIGHT,
		LINK_COUNT
	}
	
	public cSection[] m_NextSectionLink = new cSection[(int)eSectionLink.LINK_COUNT];
	public bool[] m_bNextSection = new bool[(int)eSectionLink.LINK_COUNT];
	
	private static int m_AsyncMeshesUniqueID = 0;
	[Serializable]
	public class cNewMeshLoader
	{
		public int m_UniqueID;
		public string m_ObjectName;// name in the section object
		public string m_MeshResourceName;// name of the resource system,, fbx i.e. empty
		public MeshFilter m_MeshFilterReference; // for meshes
		
		public cSectionsManager.eEnvironment m_Environment;
	}

	//-------
	public List<cNewMeshLoader> 		m_AsyncMeshesList = new List<cNewMeshLoader>();
	[HideInInspector]public cSectionsManager		m_SectionManager;
	public bool							m_bLoadMeshInstantly = false; // in some cases sections need a preloaded content like straight on base
	//-------

	public enum eSectionType
	{
		TYPE_STRAIGHT = 0,
		TYPE_BASE = TYPE_STRAIGHT, // the straight (non-turn) section
		TYPE_TURN_RIGHT,
		TYPE_TURN_LEFT,
		TYPE_TURN_BOTH
	}

	public eSectionType m_Type = eSectionType.TYPE_STRAIGHT;// type of section


	public bool m_bNoObstacles = false;// no obstacles on this section
	
	public eSectionDirection m_DirectionOffset = eSectionDirection.DIRECTION_FORWARD; // offset of section forward 
	
	public string m_SectionName; // added by inspector
	public string m_CurrentSectionSet;
	public string m_CurrentSectionSetNumber;
	
	public int m_SectionsBetweenTurns = 0;
	public int m_SectionAfterTurn = 0;
	
	public Transform m_PreviousSectionTransform = null; // previous offset belongs to the previous in the sequence
	public Vector3 m_PlacementOffset = Vector3.forward;  // offset used to determinate next x,y,z position from the previous section
	public int m_SectionOnSceneID = -1; // position of the section in the array on the scene already placed
	public bool m_bBorderSection = false;// if this section is the last element placed on the sequence (not visible) e.g next turn
	public int m_UniqueID = 0;// unique ID set at start (Init - setSectionValuesForEachActiveSection)
	public bool m_bMarkForDelete = false;// mark this section for removing in the sequence

	public bool m_bSectionNotCurved = false;// tells the section manager that section has to be reinitialized after placing in world

	public bool m_bNoCollectionSet = false; // if there should be gems on this section
	public bool m_NoObstaclesUntilNextTurn = false; // if this section is after a turn obstacles can't be placed
	
	public bool m_bFallingObstacleOnThisSection = false;// if this section has a falling obstacle placed we can have the trigger to start with fade/ black in
	
	public float? m_DistanceFromRunner = null;
	public bool m_bEffectsActivated = false;
	public eLaneBlocked m_LaneBlocked = eLaneBlocked.NONE;
	
	public List<GameObject> m_EffectsList  = new List<GameObject> (); // contains effects to be activated when this section is placed on world
	public List<GameObject> m_EffectsListObstacles  = new List<GameObject> ();
	
	public List<int>	m_NextSectionsAllowed = new List<int> {(int)cTweakables.eSectionNumber._1, (int)cTweakables.eSectionNumber._2, (int)cTweakables.eSectionNumber._4, (int)cTweakables.eSectionNumber._5, (int)cTweakables.eSectionNumber._9, (int)cTweakables.eSectionNumber._10
		, (int)cTweakables.eSectionNumber._11, (int)cTweakables.eSectionNumber._12, (int)cTweakables.eSectionNumber._13, (int)cTweakables.eSectionNumber._14, (int)cTweakables.eSectionNumber._15}; // contains numbers of section base on this section sections num manager
	public bool[] m_bNextTurnAllowed = new bool[] {true,true,true}; // left, middle, right
	public List<GameObject>	m_LightsList = new List<GameObject> (); // contains lights, used to turn on/ off or to set in the correct position after being instantiated
	
	public int m_SectionNumberFromName = 0; // this number allow us to change between sequences and to use content to be same in a sequence but not on others
	
	public GameObject m_SectionMeshes = null; // mesh objects
	public GameObject m_SectionLights = null; // lights
	public GameObject m_SectionEffects = null; // effects
	public GameObject m_SectionSets = null; // obstacles, gems and pickups
	
	public float m_DelayedDestroyFrames = 2; // the frames to wait to wait for being destroy a section
	public int m_IgnorePlacementOffset = 1; // in some cases like base we don't want to apply an offset while placing a new curved section
	public int m_NextTurnIn = 0; // if the section is not a turn, but just before the next turn.
	public int m_SectionsPlacedBefore = 0; // number of sections placed before this one
	public bool m_bLockSectionPlacement = false; // in some cases we don't want to allow the section be placed from here like without this check ControllerBase.cs will be get buggy
	public cGenericPickup m_bBoostOnThisSection = null; // if this section has a boost on it
	public bool	m_bDailychallengeLetterOnThisSection = false;
	public bool m_bMysteryBoxOnThisSection = false;
	
	public List<GameObject> m_ObjectsPooled = new List<GameObject> (); // this list contains all the objects getting from the pool
	public bool m_bPlaceCollectionSets = false; // if we got a ready to go set, we can start placing the gems
	public List<Vector3> m_Gems = new List<Vector3>();// list of gem positions fr collection sets to be assigned later.
	
	private List<Renderer> 	m_SectionRenderers= new List<Renderer>(); // for setting lightmap next iteration must be stored to use less cycles
	public bool m_bSectionPlaced = false; // if the seqction was placed into the world
	public bool m_bTransitionToBase = false;	// this section is a transition to base already placed
	
	public bool m_bEffectsPlaced = false;
	
	private UnityEngine.Object m_ObjectToCreate = null; // we have this object instantiates everything outside from this class and this is this will be accessed via pooling to instantiate or reference objects
	private GameObject m_InstanceOfObjectCreated = null; // this variable is the one that actually is able to access the objects, to instantiate or activate or animate etc etc
	private int m_ObjectCreationIterator = 0; // this variable iterates through all the items or effects or lights to activate it by the order they appear on the object by inspector [Hierarchy view].
	private List<cSetItem> m_SetItemsToCreate = null; // reference to the set to list, we have a set item per object
	public eProgress m_LoadingProgress = eProgress.START; // this is to load all the sections in an iterative way to not lock the game [must be interacted on update].

	private cSection m_SectionToPlace = null;
	private int	m_NextSectionNumber = -1;
	private bool m_bNextSectionTransition = false;
	private eSectionType m_NextSectionType = eSectionType.TYPE_STRAIGHT;
	private List<int>	m_TempAllowedSetionsList = new List<int> ();

	private GameObject m_PooledObject = null;
	private cBoostsManager.eBoosts[] m_AvailableGadgetsList = new cBoostsManager.eBoosts[10];

	// Use this for initialization
	void Start () {
	
		SetSectionBlockedLanes();
		SetNextAllowedSections();
	}
	
	/* this is the more important method, here we create all the sections in an iterative way to not to load the system, it process only one stage at time
	 * depending on previously loaded stage */
	void ProcessSectionCreation()
	{
		// Called once per frame from Update; each call does at most one step of the load, so a
		// section is spread over many frames instead of stalling one. The stages run in eProgress
		// order and each stage resets m_ObjectCreationIterator before handing over.
		if (m_LoadingProgress == eProgress.ALL_COMPLETE)
			return;
		
		// Nothing starts while the manager is still doing its initial load; the section stays at
		// START until m_bInitialLoading clears.
		if (m_LoadingProgress == eProgress.START && !m_SectionManager.m_bInitialLoading)
		{
			m_ObjectCreationIterator = 0;
			m_LoadingProgress = eProgress.PRE_GAME_MESH;
			
			// straight on base or first straigth on environment must be loaded straight way
			if (m_EnvironmentType == cSectionsManager.eEnvironment.BASE || 
				(m_EnvironmentType == cTweakables.m_StartInEnvironment && !cGameManager.GetInstance().m_bShowTutorialOnGameStart) || 
				(m_EnvironmentType == default(cSectionsManager.eEnvironment) && cGameManager.GetInstance().m_bShowTutorialOnGameStart)
			   )
				m_bLoadMeshInstantly = true;
		}
		else if (m_LoadingProgress == eProgress.PRE_GAME_MESH)
		{
			// One mesh child per call. Every child's Renderer is stored for the lightmap stage; a
			// child without a Renderer adds no entry.
			if ( m_SectionMeshes && m_ObjectCreationIterator < m_SectionMeshes.transform.childCount)
			{
				m_InstanceOfObjectCreated =  m_SectionMeshes.transform.GetChild(m_ObjectCreationIterator).gameObject; // get reference to the object
				Renderer childRenderer = m_InstanceOfObjectCreated.transform.GetComponent<Renderer>();
				if (childRenderer)
				{
					m_SectionRenderers.Add(childRenderer);
					childRenderer.castShadows = false;
					childRenderer.receiveShadows = false;
				}
				
				// Only the first async entry whose m_ObjectName matches the child name is bound;
				// later duplicates with the same name keep no MeshFilter.
				for (int i=0; i < m_AsyncMeshesList.Count; ++i)
				{
					if (m_AsyncMeshesList[i].m_ObjectName.CompareTo(m_InstanceOfObjectCreated.name) == 0)
					{
						// The counter is static, so IDs are unique across every section, not just
						// within this one.
						m_AsyncMeshesList[i].m_UniqueID = m_AsyncMeshesUniqueID;
						++m_AsyncMeshesUniqueID;
						m_AsyncMeshesList[i].m_MeshFilterReference = m_InstanceOfObjectCreated.GetComponent<MeshFilter>();
						
						if (m_bLoadMeshInstantly)
						{
							m_SectionManager.m_MeshesManager.RequestAsset(m_AsyncMeshesList[i], true);
						}
						break;
					}
				}
				
				if (cGameInit.m_Instance)
				{
					// The 0.03 share of the loading bar is split over the children, e.g. 6
					// children add 0.005 each.
					cGameInit.m_Instance.UpdateLoadingProgress(0.03f/(float) m_SectionMeshes.transform.childCount);
				}
				
				++m_ObjectCreationIterator; // next
			}
			else
			{
				// The instant flag only covers this first pass; after it, meshes of this section
				// wait for IN_GAME_START like any other.
				m_bLoadMeshInstantly = false;
				m_LoadingProgress = eProgress.PRE_GAME_LIGHTS;
				m_ObjectCreationIterator = 0;
			}				
		}
		else if (m_LoadingProgress == eProgress.PRE_GAME_LIGHTS)
		{
			// Low quality skips this block, so no light is added to m_LightsList and EnableLights
			// has nothing to switch on.
			if  (m_SectionLights && m_ObjectCreationIterator < m_SectionLights.transform.childCount && !cGameManager.GetInstance().m_bLowQuality)
			{
				m_InstanceOfObjectCreated =  m_SectionLights.transform.GetChild(m_ObjectCreationIterator).gameObject; // get reference to the object
				
				if ( m_InstanceOfObjectCreated.GetComponent<Light>() )
				{
					m_InstanceOfObjectCreated.AddComponent<cLightSwitch>();
					
					// A light that also carries a Projector is turned off here and kept out of
					// m_LightsList, so EnableLights never turns it back on.
					if ( m_InstanceOfObjectCreated.GetComponent<Projector>() )
					{
						m_InstanceOfObjectCreated.SetActive(false); // don't get into lights as we are already processing projection lights
					}
					else
					{
						m_LightsList.Add(m_InstanceOfObjectCreated);
					}
				}
				
				++m_ObjectCreationIterator;
				
			}			
			
			else
			{
			if (cGameInit.m_Instance)
			{
				cGameInit.m_Instance.UpdateLoadingProgress(0.03f);
			}
			
			// The move to PRE_GAME_EFFECTS happens once every light child has been processed.
			m_LoadingProgress = eProgress.PRE_GAME_EFFECTS;
			m_ObjectCreationIterator = 0;
			}
		}
		else if (m_LoadingProgress == eProgress.PRE_GAME_EFFECTS)
		{
			// m_bEffectsPlaced survives ResetSection, so a pooled section never instantiates its
			// effects a second time.
			if  (!m_bEffectsPlaced && m_SectionEffects) // some sections don't have the same effects
			{
				if (m_ObjectCreationIterator < m_SectionDescriptionEffects.Count)
				{
					// On low quality, descriptions tagged EFFECT_EXPENSIVE are skipped entirely
					// rather than created and hidden.
					if (cGameManager.GetInstance().m_bLowQuality && m_SectionDescriptionEffects[m_ObjectCreationIterator].tag.CompareTo("EFFECT_EXPENSIVE") == 0)
					{
					}
					else
					{					
						// we can create this because is already in the game (enabled/ disabled)
						// create effects we want to create not all effects present on the prefab
						string effectName =  m_SectionDescriptionEffects[m_ObjectCreationIterator].name;
						// Anything from the first '#' on is dropped so several descriptions can
						// share one resource, e.g. "Fire#2" loads "Effects/Fire". A '#' at index 0
						// is kept, since only index > 0 is cut.
						int index = effectName.IndexOf("#");
						if (index > 0)
							effectName = effectName.Substring(0,index);	
						
						// A missing resource is skipped quietly; the iterator still advances.
						m_ObjectToCreate = Resources.Load("Effects/"+effectName);
						if (m_ObjectToCreate)
						{
							m_InstanceOfObjectCreated = Instantiate(m_ObjectToCreate, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
							m_InstanceOfObjectCreated.transform.parent = m_SectionEffects.transform;
							m_InstanceOfObjectCreated.transform.localEulerAngles = m_SectionDescriptionEffects[m_ObjectCreationIterator].localRotation;
							m_InstanceOfObjectCreated.transform.localPosition =  m_SectionDescriptionEffects[m_ObjectCreationIterator].localPosition;
						}
					}
					
					
					if (cGameInit.m_Instance)
					{
						cGameInit.m_Instance.UpdateLoadingProgress(0.03f/(float) m_SectionDescriptionEffects.Count);
					}
				
					
					++m_ObjectCreationIterator;
				}
				else
				{
				
					// check all effects are been added
					cSectionEffect[] effects = m_SectionEffects.GetComponentsInChildren<cSectionEffect> ();
					for (int i=0; i < effects.Length; ++i)
					{
						if (effects[i].m_EffectType != cSectionEffect.eEffectType.TYPE_MANUAL)
						{
							AddEffect(effects[i].gameObject);
						}
						
						// Deactivate all the pretty effects
			    		effects[i].gameObject.SetActive(false);
					}
				
			    	m_bEffectsPlaced = true;
				}
			    
			}
			else
			{
				if (cGameInit.m_Instance)
				{
					cGameInit.m_Instance.UpdateLoadingProgress(0.03f);
				}				
				
				m_LoadingProgress = eProgress.PRE_GAME_COMPLETE;
				m_ObjectCreationIterator = 0;
				
				// A section that has not been placed in the world yet is hidden as soon as its
				// pre-game content is ready.
				gameObject.SetActive( m_bSectionPlaced ); // activate depends if the sector the player as been there
				
				for (int i=0; i < m_EffectsList.Count; ++i)
				{
					// set effect to be enabled when waiting for it being placed
					m_EffectsList[i].SetActive(false);
				}
				
			}			
		}
		else if (m_LoadingProgress == eProgress.PRE_GAME_COMPLETE)
		{
			// The section waits here, at no cost, until it is placed; ResetSection also parks
			// pooled sections at this stage, so a reused section skips the mesh, light and effect
			// stages.
			if (m_bSectionPlaced)
			{
				m_LoadingProgress = eProgress.IN_GAME_START;
			}
		}	
		else if (m_LoadingProgress == eProgress.IN_GAME_START)
		{
			// The stage is advanced before the requests go out, so the mesh requests are made only
			// once.
			m_LoadingProgress = eProgress.IN_GAME_LIGHTMAP; 
			for (int i=0; i < m_AsyncMeshesList.Count; ++i)
			{
				m_SectionManager.m_MeshesManager.RequestAsset(m_AsyncMeshesList[i], false);
			}
		}
		else if (m_LoadingProgress == eProgress.IN_GAME_LIGHTMAP)
		{
			// One lightmap slot is shared by all renderers of the section, chosen by environment
			// and section number.
			int lightmapSlot = cGameManager.GetInstance().GetLightmapManager().RequestLightmapSlot((cSectionsManager.eEnvironment) m_EnvironmentType, m_SectionNumberFromName);
			
			for (int i=0; i < m_SectionRenderers.Count; ++i)
			{
				m_SectionRenderers[i].lightmapIndex = lightmapSlot;
			}
			
			m_LoadingProgress = eProgress.IN_GAME_OBSTACLES;
			m_ObjectCreationIterator = 0;
		}
		else if (m_LoadingProgress == eProgress.IN_GAME_OBSTACLES)
		{
			// Iterator 0 means the set has not been chosen yet. The choice is made once per load,
			// in this priority: tutorial, then forced sections, then the base transition, then a
			// random set.
			if (m_ObjectCreationIterator == 0)
			{
				// get new sets we have to do this only one iteration
				// this is tutorial section placement has the priority
				// set and items get from the set manager
				// or standard environment placement of items
				
				if (cGameManager.GetInstance().m_TutorialManager.m_bTutorialEnabled && cGameManager.GetInstance().m_TutorialManager.m_bTutorialSectionPlacement)
				{
					m_SetItemsToCreate = new List<cSetItem>();
					cGameManager.GetInstance().m_TutorialManager.GetSetItems(ref m_SetItemsToCreate, m_PlacedOnEnvironment+1);
					// An empty tutorial set is turned into null, which finishes the section at
					// once with no gems stage.
					if (m_SetItemsToCreate.Count == 0)
						m_SetItemsToCreate = null;
					
					// Tutorial sets override any no-obstacle or no-gem flags given by the placing
					// section.
					m_bNoCollectionSet = false;
					m_NoObstaclesUntilNextTurn = false;
					m_bNoObstacles = false;
				}
				else if (m_SectionManager.m_bForceSectionsPlacement && m_Type == eSectionType.TYPE_STRAIGHT && 
				         m_SectionAfterTurn < m_SectionManager.m_ForceSections.Length)
				{
					m_CurrentSectionSet = m_SectionManager.m_ForceSections[m_SectionAfterTurn].m_ForceSetName;
					m_SetItemsToCreate = m_SectionManager.GetSectionSetManager().GetSetWithID(m_SectionManager.m_ForceSections[m_SectionAfterTurn].m_ForceSetName) ;
				
					if (m_CurrentSectionSet.Length > 2)
					{
						// The set number is the last two characters of the set name, e.g. "Set_07"
						// gives "07"; names of two characters or fewer leave the previous number
						// in place.
						m_CurrentSectionSetNumber = m_CurrentSectionSet.Substring(m_CurrentSectionSet.Length - 2);
					}
				}
				else if (m_bTransitionToBase)
				{
					m_SetItemsToCreate = m_SectionManager.GetSectionSetManager().GetTransitionSection();
				}
				else // no currently in any event
				{
					m_CurrentSectionSet = "";
					m_SetItemsToCreate = m_SectionManager.GetSectionSetManager().GetRandomSetForSection(m_SectionNumberFromName, m_SectionAfterTurn, ref m_CurrentSectionSet);
				
					if (m_CurrentSectionSet.Length > 2)
					{
						m_CurrentSectionSetNumber = m_CurrentSectionSet.Substring(m_CurrentSectionSet.Length - 2);
					}
				}
				
			}
			
			if (m_SectionSets && m_SetItemsToCreate != null)
			{
				if (m_SetItemsToCreate.Count == 0)
				{
					// An empty list gets iterator -1 so it is not taken as "choose a set" again;
					// the count check below then sends it straight to the closing branch.
					m_ObjectCreationIterator = -1;
				}
				
				// Items are placed only from the third placed section onward
				// (m_SectionsPlacedBefore > 1) and never when gems are disabled; otherwise the
				// stage closes on the first call.
				if (m_SetItemsToCreate.Count > 0 && m_SetItemsToCreate.Count > m_ObjectCreationIterator && m_SectionsPlacedBefore > 1 && !m_bNoCollectionSet)
				{
					// 2 inverted actions for the different types of item to be instantiated
					if (m_SetItemsToCreate[m_ObjectCreationIterator] != null)
					{
						// Gems are not created here; only their positions are stored, and
						// IN_GAME_GEMS spawns them once m_bPlaceCollectionSets is set.
						if (m_SetItemsToCreate[m_ObjectCreationIterator].GetSetObjectType() == cSectionSetManager.eSetObjectType.OBJECT_GEM)
						{
							// add to the array , just collect the vectors.
							m_Gems.Add(m_SetItemsToCreate[m_ObjectCreationIterator].GetPrefabPos() );
						}
						else
						{
							// for obstacles we want to add the effects on trigger enter/ exit
							// instantiate object
							m_InstanceOfObjectCreated = null;
							cSectionSetManager.eSetObjectType setObjectType = m_SetItemsToCreate[m_ObjectCreationIterator].GetSetObjectType();
							m_InstanceOfObjectCreated = GetSetObjectToPlace(setObjectType);
							
							if (m_InstanceOfObjectCreated)
							{
								m_InstanceOfObjectCreated.SetActive(true);
								
								// needs stuff , parent, scale, size, etc ,  add to sections set list
								m_ObjectsPooled.Add(m_InstanceOfObjectCreated);
								m_InstanceOfObjectCreated.transform.parent = m_SectionSets.transform;
								
								// Slide obstacles keep the section's rotation and mark the section
								// as holding a falling obstacle, which Update uses to keep
								// obstacles off the next section. Every other item is turned 180
								// degrees to face the runner.
								if (setObjectType == cSectionSetManager.eSetObjectType.OBJECT_SLIDE)
								{
									m_InstanceOfObjectCreated.transform.eulerAngles = m_SectionSets.transform.eulerAngles ;
									m_bFallingObstacleOnThisSection = true;
								}
								else
								{
									m_InstanceOfObjectCreated.transform.eulerAngles = m_SectionSets.transform.eulerAngles + Vector3.up * 180;
								}
								m_InstanceOfObjectCreated.transform.localPosition = m_SetItemsToCreate[m_ObjectCreationIterator].GetPrefabPos();
							}
							else if (setObjectType == cSectionSetManager.eSetObjectType.OBJECT_GADGET && 
							   		 !m_bNoObstacles && 
							   		 !m_bNoCollectionSet && 
							   		 !cGameManager.GetInstance().m_bStartInAirDrop && 
							   		 !m_NoObstaclesUntilNextTurn && 
									   !cGameManager.GetInstance().m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_JETPACK) // exclude jetpack to spawn here in scenary or under the tunnel
							   		)
							{
								if (TryPlacingGadget(m_SetItemsToCreate[m_ObjectCreationIterator]) == false)
								{
									if (TryPlacingDailyChallengeLetter(m_SetItemsToCreate[m_ObjectCreationIterator]) == false)
									{
										TryPlacingMysteryBox(m_SetItemsToCreate[m_ObjectCreationIterator]);
									}
								}
							}
						}
					}
				
					// The iterator advances even when an item is null or got no object, so a
					// missing item never stalls the stage.
					++m_ObjectCreationIterator;
				}
				else
				{
					if (m_SectionSets)
					{
						// check all effects are been added
						cSectionEffect[] effects = m_SectionSets.GetComponentsInChildren<cSectionEffect> (true);
						for (int i=0; i < effects.Length; ++i)
						{
							if (effects[i].m_EffectType != cSectionEffect.eEffectType.TYPE_MANUAL)
							{
								AddObstacleEffect(effects[i].gameObject);
							}
							
							// Deactivate all the pretty effects
							effects[i].gameObject.SetActive(false);
						}
													
						// Cleared so ActivateSectionEffects will run again and pick up the
						// obstacle effects just queued.
						m_bEffectsActivated = false;
					}
			
					m_LoadingProgress = eProgress.IN_GAME_GEMS;
					m_ObjectCreationIterator = 0;
					// Dropping the set here keeps ResetSection from clearing a list that still
					// belongs to the set manager.
					m_SetItemsToCreate = null;
				}
			}
			else
			{
				// With no set, or no m_SectionSets to parent to, the gems stage is skipped and
				// loading ends.
				m_ObjectCreationIterator = -1;
				m_LoadingProgress = eProgress.ALL_COMPLETE;
			}
			
			// Only the first three sections switch their effects and lights on here; later ones
			// rely on ActivateSectionEffects and EnableLights being called from outside.
			if (m_LoadingProgress == eProgress.ALL_COMPLETE && m_UniqueID < 3) // only on first sections also otherwise we get error of overflow
			{	
				ActivateSectionEffects();
				if (!cGameManager.GetInstance().m_bLowQuality)
					EnableLights();	
			}
		}
		else if (m_LoadingProgress == eProgress.IN_GAME_GEMS && m_bPlaceCollectionSets)
		{
			if (m_ObjectCreationIterator  < m_Gems.Count)
			{
				m_InstanceOfObjectCreated = GetSetObjectToPlace(cSectionSetManager.eSetObjectType.OBJECT_GEM);
				
				// Gems are spawned in reverse order of collection, e.g. with 5 stored positions
				// the first call uses index 4 and the fifth uses index 0.
				int controlGemNum = m_Gems.Count-1 - m_ObjectCreationIterator;
				
				if (m_InstanceOfObjectCreated && controlGemNum >= 0 && controlGemNum < m_Gems.Count)
				{
					m_InstanceOfObjectCreated.SetActive(true);

					if (!cGameManager.GetInstance().m_bLowQuality && m_InstanceOfObjectCreated.GetComponent<Animation>() != null)
					{
						m_InstanceOfObjectCreated.GetComponent<Animation>().Play();
					}
					
					m_ObjectsPooled.Add(m_InstanceOfObjectCreated);
					m_InstanceOfObjectCreated.transform.parent = m_SectionSets.transform;
					m_InstanceOfObjectCreated.transform.eulerAngles = m_SectionSets.transform.eulerAngles + Vector3.up * 180;
					m_InstanceOfObjectCreated.transform.localPosition = m_Gems[controlGemNum];
				}
			}
			else
			{
				m_LoadingProgress = eProgress.ALL_COMPLETE;
			}
			
			
			// The iterator advances even when the pool returns no gem, so that position is skipped
			// instead of retried.
			++m_ObjectCreationIterator;
		}
	}
	
	public void AddEffect(GameObject gameObjectToAdd)
	{
		m_EffectsList.Add(gameObjectToAdd);
	}
	
	public void AddObstacleEffect(GameObject objectToAdd)
	{
		m_EffectsListObstacles.Add(objectToAdd);
	}
	
	/// <summary>
	/// Places this section one fixed step of 50 units from the previous one. E.g. previous at
	/// (0,0,100), forward offset, m_IgnorePlacementOffset 1 gives (0,0,150); with 0 it sits on the
	/// previous position.
	/// </summary>
	public void UpdatePosition()
	{
		// The length of m_PlacementOffset and m_rPreviousSectionTransform must be considered
		if (m_PreviousSectionTransform)
		{
			transform.localPosition =  m_PreviousSectionTransform.transform.localPosition + 50 * m_PlacementOffset * m_IgnorePlacementOffset;// offset to be added depending in the sides, back, forward, right, left			
		}
	}

	public void EnableLights()
	{
		//setup any lights that get turned on
		for (int i = 0; i < m_LightsList.Count; i++)
		{
			m_LightsList[i].SetActive(true);
		}
	}
	
	/// <summary>
	/// Fills the first open link slot, in LINK_FORWARD, LINK_LEFT, LINK_RIGHT order, and counts how
	/// many open slots are left after it.
	/// </summary>
	public void SetNextSectionLink(cSection nextSection)
	{
		int nextSections = 0;
		bool assigned = false;
		
		for (int i=0; i < (int)eSectionLink.LINK_COUNT; ++i)
		{
			if (m_bNextSection[i])
			{
				if (!assigned)
				{				
					m_NextSectionLink[i] = nextSection;
					m_bNextSection[i] = false;
					assigned = true;
				}
				else
				{
					++nextSections;
				}
			}
		}
		
		// a branching section stays the border while one of its paths is still free
		if (m_Type != eSectionType.TYPE_TURN_BOTH || nextSections == 0)
		{
			m_bBorderSection = false;
		}
	}
	
	
	/// <summary>
	/// Switches on the queued effects once per placement; sections with no sections placed before
	/// them are skipped.
	/// </summary>
	public void ActivateSectionEffects()
	{
		// we can have a: effectsList added at the start, effects added at ProcessSectionCreation, and obstacles added at ProcessSectionCreation
		if (m_bEffectsActivated || m_SectionsPlacedBefore == 0)
			return;

		m_bEffectsActivated = true;
		
		bool isLowQuality = cGameManager.GetInstance().m_bLowQuality;
		// On low quality, effects tagged EFFECT_EXPENSIVE stay off.
		for (int i=0; i < m_EffectsList.Count; ++i)
		{
			if (!isLowQuality)
			{
				m_EffectsList[i].SetActive(true);
			}
			else
			{
		    if (!m_EffectsList[i].CompareTag("EFFECT_EXPENSIVE"))
			    {
			     m_EffectsList[i].SetActive(true);
			    }
			}
		}
			
		for (int i=0; i < m_EffectsListObstacles.Count; ++i)
		{
			if (!isLowQuality)
			{
				m_EffectsListObstacles[i].SetActive(true);
			}
			else
			{
			    if (!m_EffectsListObstacles[i].CompareTag("EFFECT_EXPENSIVE"))
			    {
				    m_EffectsListObstacles[i].SetActive(true);
				}
			}
		}	
		// Obstacle effects come from pooled objects that change on each reuse, so they are dropped
		// after activation; m_EffectsList belongs to the section and is kept.
		m_EffectsListObstacles.Clear();
	}

	// Update is called once per frame
	void Update () {
		if (!m_SectionManager)
		{
			return;
		}
		
		// Loading and placing the next section share this frame; placing needs at least
		// IN_GAME_LIGHTMAP, so the next section is requested only after this one has started
		// loading its in-game content.
		if (m_LoadingProgress != eProgress.ALL_COMPLETE)
			ProcessSectionCreation();


		if (m_bBorderSection && m_LoadingProgress >= eProgress.IN_GAME_LIGHTMAP && m_SectionManager.CanSectionBePlaced() && !m_bLockSectionPlacement)
		{
				// Placing the next section takes two frames: first a number and type are chosen,
				// then the matching section is taken from the pool. If the pool returns nothing,
				// the same choice is tried again on later frames.
				if (m_NextSectionNumber == -1)
				{
					// Once the tutorial has placed its last section, the transition from base is
					// marked complete before the next choice is made.
					if (cGameManager.GetInstance().m_TutorialManager.WasLastSectionPlaced())
					{
						m_TransitionFromBaseStage = eTransitionFromBase.FROM_BASE_COMPLETE;
					}
					
					m_SectionManager.GetRandomSection(this, ref m_NextSectionNumber, ref m_NextSectionType, ref m_bNextSectionTransition);
				}
				else
				{
					m_SectionToPlace = m_SectionManager.GetSectionFromPool(m_NextSectionEnvironmentType, m_NextSectionType, m_NextSectionNumber, m_bNextSectionTransition);
					
					if (m_SectionToPlace)
					{
						bool noObstacles = m_NoObstaclesUntilNextTurn;
						
						// because the block seems isn't being placed we have to prepare and fix it how we will spawn
						noObstacles = noObstacles || ((m_NextSectionNumber == (int)cTweakables.eSectionNumber._17 && m_SectionManager.m_bTransitionToBaseAllowed && m_TransitionToBaseStage == eTransitionToBase.TO_BASE_NONE) && !(m_EnvironmentType == cSectionsManager.eEnvironment.BASE));
						
						// disable obstacles on sections connectors to transitions
						noObstacles = noObstacles || (m_EnvironmentType == cSectionsManager.eEnvironment.TOWN && (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._2 ||  m_SectionNumberFromName == (int)cTweakables.eSectionNumber._4));
						
						// no obstacles for falling obstacles triggering boss battle
						noObstacles = noObstacles || m_bFallingObstacleOnThisSection;
						
						// same as above but with  all sections (!TYPE_STRAIGHT), just no obstacles for the section on the right lane from turning left before base
						bool noObstaclesOnSecond = (m_TransitionFromBaseStage == eTransitionFromBase.FROM_BASE_NONE && m_NextSectionEnvironmentType == cSectionsManager.eEnvironment.BASE && m_PlacedOnEnvironment > 4 && !(m_Type == eSectionType.TYPE_STRAIGHT));
						m_SectionManager.CreateSectionInstance(m_SectionToPlace.gameObject, this, noObstacles, noObstaclesOnSecond);
					
						SetNextSectionLink(m_SectionToPlace);
						m_SectionToPlace = null;
					
						// reset number to get a new one next time
						m_NextSectionNumber = -1;
					}
				}
		}
	}
	
	
	/* reset sections in the sequence to not release memory and less stress. */
	public void ResetSection()
	{
		// base attributes
		transform.position = Vector3.up * -500;//initial pos
		m_PreviousSectionTransform = null;// points to the previous transform
		
		m_bEffectsActivated = false;
		m_bFallingObstacleOnThisSection = false;// if section has falling obstacle placed on it
		
		// gameplay
		m_bSectionPlaced = false;// do NOT spawn anything because has been a section with this position already placed
		
		m_bBorderSection = false;// is the last section to be placed this time, new one will be spawned from here
		m_bMarkForDelete = false;// is going to be removed by section manager since is outside of the sequence
		m_bPlaceCollectionSets = false;
		
		// PRE_GAME_COMPLETE, not START, so the next use goes straight to placing content and skips
		// the pre-game stages.
		m_LoadingProgress = eProgress.PRE_GAME_COMPLETE;
		
		m_IgnorePlacementOffset = 1; // in some cases we don't want to apply an offset while placing a new curved section
		m_bLockSectionPlacement = false;
		m_NextTurnIn = 0; // useful after a turn section, next sections will start adding this
		m_bNoObstacles = false;// no obstacles on this section
		m_bNoCollectionSet = false; // if there should be gems on this section
		m_NoObstaclesUntilNextTurn = false; // if this section is after a turn obstacles can't be placed
	
		// this section can be used to assign again later
		m_SectionToPlace  = null;
		m_NextSectionNumber  = -1;
		m_bNextSectionTransition = false;
		m_NextSectionType = eSectionType.TYPE_STRAIGHT;
	
		// link section
		// link to next section depending on type
		m_DirectionOffset = eSectionDirection.DIRECTION_FORWARD;//initial offset of section forward
		
		// Uses the forward direction of the current rotation, so the rotation must be set before
		// reset if the default link matters.
		m_PlacementOffset = transform.forward; // link sections on straight forward by default
		m_bSectionNotCurved = false; // by default , but very section base-base ( left ) the only section we want to regenerate next time we re-place it
		
		// clear object so we can add a new one next time
		m_ObjectToCreate = null;
		m_InstanceOfObjectCreated = null;
		m_ObjectCreationIterator = 0;
	
		m_DistanceFromRunner = null;
		
		if (m_SetItemsToCreate != null)
		{
			m_SetItemsToCreate.Clear();
			m_SetItemsToCreate = null;
		}
		
		// make all false to be set with the logic
		for (int i=0; i < (int)eSectionLink.LINK_COUNT; ++i)
		{
			if (m_NextSectionLink[i])
			{
				m_NextSectionLink[i].m_PreviousSectionTransform = null;
				m_NextSectionLink[i] = null;
			}
			
		}
		
		// Reopens the link slots the type allows: straight opens forward, a right turn opens
		// LINK_LEFT, a left turn opens LINK_RIGHT, and both-ways opens the two sides.
		switch (m_Type)
		{
			case eSectionType.TYPE_STRAIGHT:
				m_bNextSection[(int)eSectionLink.LINK_FORWARD] =  true;
			break;
			case eSectionType.TYPE_TURN_RIGHT:
				m_bNextSection[(int)eSectionLink.LINK_LEFT] =  true;
			break;
			case eSectionType.TYPE_TURN_LEFT:
				m_bNextSection[(int)eSectionLink.LINK_RIGHT] =  true;
			break;
			case eSectionType.TYPE_TURN_BOTH:
				m_bNextSection[(int)eSectionLink.LINK_LEFT] =  true;
				m_bNextSection[(int)eSectionLink.LINK_RIGHT] =  true;
			break;
		}

		// A boost pickup is handed back to the boosts manager and hidden; it is shared, so it must
		// leave this section's hierarchy before the section is reused.
		if (m_bBoostOnThisSection)
		{
			m_bBoostOnThisSection.transform.parent = cGameManager.GetInstance().m_BoostsManager.transform;
			m_bBoostOnThisSection.gameObject.SetActive(false);
			m_bBoostOnThisSection = null;
		}

		if (m_bDailychallengeLetterOnThisSection)
		{
			m_bDailychallengeLetterOnThisSection = false;
			m_SectionManager.m_DailyPlayLetters.DeactivateCurrentLetter(true);
		}
		
		if (m_bMysteryBoxOnThisSection)
		{
			m_bMysteryBoxOnThisSection = false;
			m_SectionManager.m_MysteryBox.Deactivate(true);
		}

		// now we are using pooling, so gets the obstacles parented to the pool
		if (m_SectionManager && m_SectionManager.m_PoolManager)
		{
			for (int i=0; i < m_ObjectsPooled.Count; ++i)
			{
				if (m_ObjectsPooled[i])
				{
					m_ObjectsPooled[i].transform.parent = m_SectionManager.m_PoolManager.transform;
					m_ObjectsPooled[i].gameObject.SetActive(false);
					m_ObjectsPooled[i] = null; // everything on this object must go away
				}
			}
		}
		
		// cAnimaionObject (), need to reset this effects, right now they are just bones of object so no code here
		if (m_EffectsList != null)
		{
			for (int i=0; i < m_EffectsList.Count; ++i)
			{
				m_EffectsList[i].SetActive(false);
			}
		}
		
		m_ObjectsPooled.Clear();
		m_Gems.Clear (); // could be same as gems but since we make a sequence, gems can be taken out, this is just for performance in placing gems
		
		m_TransitionFromBaseStage = eTransitionFromBase.FROM_BASE_NONE;
		m_TransitionToBaseStage = eTransitionToBase.TO_BASE_NONE;
		
		gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Builds the list of section numbers that may follow this one: a copy of the manager's list
	/// without this section's own number (first match only), then trimmed per environment.
	/// </summary>
	void SetNextAllowedSections()
	{
		// make an instance with the same values than in the sections manager
		m_NextSectionsAllowed = new List<int>(m_SectionManager.m_SectionsAllowedList);
		
		// base on section, make an instance to iterate
		// and remove ourselves from the section
		for (int i=0; i < m_NextSectionsAllowed.Count; ++i)
		{
			if (m_NextSectionsAllowed[i] == m_SectionNumberFromName)
			{
				m_NextSectionsAllowed.RemoveAt(i);
				break;
			}
		}
		
		// In each environment a turn may not be followed by any listed section. Sections from
		// group 2, 10, 14 may not be followed by 4, 12, 15, and the reverse also holds.
		if (m_EnvironmentType == default(cSectionsManager.eEnvironment))
		{
			if (m_Type != eSectionType.TYPE_STRAIGHT)
			{
				m_NextSectionsAllowed.Clear();
			}
			else if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._2 ||  m_SectionNumberFromName == (int)cTweakables.eSectionNumber._10 || m_SectionNumberFromName == (int)cTweakables.eSectionNumber._14 )
			{
				// remove these ones to match :(
				for (int i=0; i < m_NextSectionsAllowed.Count;)
				{
					if (m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._4 ||  m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._12
					    || m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._15)
					{
						m_NextSectionsAllowed.RemoveAt(i);
					}
					else 
					{
						++i;
					}
				}
			}
			else if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._4 ||  m_SectionNumberFromName == (int)cTweakables.eSectionNumber._12 || m_SectionNumberFromName == (int)cTweakables.eSectionNumber._15)
			{
				// remove these ones to match :(
				for (int i=0; i < m_NextSectionsAllowed.Count;)
				{
					if (m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._2 ||  m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._10
					    || m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._14)
					{
						m_NextSectionsAllowed.RemoveAt(i);
					}
					else 
					{
						++i;
					}
				}
			}
			else if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._11)
			{
				// remove these ones to match :(
				for (int i=0; i < m_NextSectionsAllowed.Count;)
				{
					// After section 11, sections 2 and 4 are removed only while fewer than five
					// sections have been placed before it.
					if (m_SectionsPlacedBefore < 5 && (m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._2 ||  m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._4))
					{
						m_NextSectionsAllowed.RemoveAt(i);
					}
					else 
					{
						++i;
					}
				}
			}
		}
		else if (m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
		{
			if (m_Type != eSectionType.TYPE_STRAIGHT)
			{
				m_NextSectionsAllowed.Clear();
			}
			else if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._2 ||  m_SectionNumberFromName == (int)cTweakables.eSectionNumber._10 || m_SectionNumberFromName == (int)cTweakables.eSectionNumber._14 )
			{
				// remove these ones to match :(
				for (int i=0; i < m_NextSectionsAllowed.Count;)
				{
					if (m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._4 ||  m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._12
					    || m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._15)
					{
						m_NextSectionsAllowed.RemoveAt(i);
					}
					else 
					{
						++i;
					}
				}
			}
			else if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._4 ||  m_SectionNumberFromName == (int)cTweakables.eSectionNumber._12 || m_SectionNumberFromName == (int)cTweakables.eSectionNumber._15)
			{
				// remove these ones to match :(
				for (int i=0; i < m_NextSectionsAllowed.Count;)
				{
					if (m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._2 ||  m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._10
					    || m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._14)
					{
						m_NextSectionsAllowed.RemoveAt(i);
					}
					else 
					{
						++i;
					}
				}
			}
		}
		else if (m_EnvironmentType == cSectionsManager.eEnvironment.TOWN)
		{
			if (m_Type != eSectionType.TYPE_STRAIGHT)
			{
				m_NextSectionsAllowed.Clear();
			}
			else if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._2 ||  m_SectionNumberFromName == (int)cTweakables.eSectionNumber._10 || m_SectionNumberFromName == (int)cTweakables.eSectionNumber._14 )
			{
				// remove these ones to match :(
				for (int i=0; i < m_NextSectionsAllowed.Count;)
				{
					if (m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._4 ||  m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._12
					    || m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._15)
					{
						m_NextSectionsAllowed.RemoveAt(i);
					}
					else 
					{
						++i;
					}
				}
			}
			else if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._4 ||  m_SectionNumberFromName == (int)cTweakables.eSectionNumber._12 || m_SectionNumberFromName == (int)cTweakables.eSectionNumber._15)
			{
				// remove these ones to match :(
				for (int i=0; i < m_NextSectionsAllowed.Count;)
				{
					if (m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._2 ||  m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._10
					    || m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._14)
					{
						m_NextSectionsAllowed.RemoveAt(i);
					}
					else 
					{
						++i;
					}
				}
			}
		}
		else if (m_EnvironmentType == cSectionsManager.eEnvironment.SNOW)
		{
			if (m_Type != eSectionType.TYPE_STRAIGHT)
			{
				m_NextSectionsAllowed.Clear();
			}
			else if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._2 ||  m_SectionNumberFromName == (int)cTweakables.eSectionNumber._10 || m_SectionNumberFromName == (int)cTweakables.eSectionNumber._14 )
			{
				// remove these ones to match :(
				for (int i=0; i < m_NextSectionsAllowed.Count;)
				{
					if (m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._4 ||  m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._12
					    || m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._15)
					{
						m_NextSectionsAllowed.RemoveAt(i);
					}
					else 
					{
						++i;
					}
				}
			}
			else if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._4 ||  m_SectionNumberFromName == (int)cTweakables.eSectionNumber._12 || m_SectionNumberFromName == (int)cTweakables.eSectionNumber._15)
			{
				// remove these ones to match :(
				for (int i=0; i < m_NextSectionsAllowed.Count;)
				{
					if (m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._2 ||  m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._10
					    || m_NextSectionsAllowed[i] == (int)cTweakables.eSectionNumber._14)
					{
						m_NextSectionsAllowed.RemoveAt(i);
					}
					else 
					{
						++i;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Picks the next section number at random from the allowed list, leaving out any number
	/// already on scene.
	/// </summary>
	public void GetRandomAllowedSection(out int randomSection)
	{
		m_TempAllowedSetionsList.Clear();
		int tempSectionType = 0;
		
		// make sure there are no other sections of the same type on the scene
		for (int j=0; j < m_NextSectionsAllowed.Count; ++j)
		{
			tempSectionType = m_NextSectionsAllowed[j];
			for (int i=0; i < m_SectionManager.m_SectionOnScene.Length; ++i)
			{
				if ( m_SectionManager.m_SectionOnScene[i] && m_SectionManager.m_SectionOnScene[i].m_SectionNumberFromName == tempSectionType)
				{
					// check the others
					tempSectionType =-1;
					break;
				}
			}
			
			// this sections is the same that other in the scene, so we stop to check to add a new one to the list
			if (tempSectionType ==-1)
				continue;
			
			
			// this list must contains all the sections possible to be placed
			m_TempAllowedSetionsList.Add(tempSectionType);
		}
		
		// make sure the base transition is in for the case there aren't other sections allowed
		if (m_SectionAfterTurn != 0)
		{
			m_TempAllowedSetionsList.Add( (int)cTweakables.eSectionNumber._17 );
		}
		
		// if we are transitioning to base there must be at least 1 attempt to get inside here
		if (m_TempAllowedSetionsList.Count == 0)
		{
			randomSection = (int)cTweakables.eSectionNumber._17;
			throw new Exception("No sections to spawn!");
		}
		else
		{
			// get a random from this new list, which contains everything we need.
			randomSection = m_TempAllowedSetionsList[UnityEngine.Random.Range(0 , m_TempAllowedSetionsList.Count)];
		}
	}

	/// <summary>
	/// Returns a pooled object for the item type, or null when that type is blocked on this section
	/// or not handled. Gems always advance the manager's gem counter, even when the pool returns
	/// null.
	/// </summary>
	private GameObject GetSetObjectToPlace(cSectionSetManager.eSetObjectType type)
	{
		m_PooledObject = null;
		switch (type)
		{
			case cSectionSetManager.eSetObjectType.OBJECT_GEM:
				int difficultyLevel = cGameManager.GetInstance().m_DifficultyLevel;
				// The colour cycle follows the manager's shared gem counter. At blue difficulty,
				// counts 0,1,2,3 give blue, red, white, white. At red difficulty, counts 0,1,2
				// give red, white, white.
				if (difficultyLevel >= cTweakables.m_DifficultyLevelForBlueGems)
				{
					if ((m_SectionManager.m_GemsPlaced % 4) == 0)
					{
						m_PooledObject = m_SectionManager.m_PoolManager.GetGem(cGems.eGemType.BLUE);
					}
					else if ((m_SectionManager.m_GemsPlaced % 4) == 1)
					{
						m_PooledObject =  m_SectionManager.m_PoolManager.GetGem(cGems.eGemType.RED);
					}
					else
					{
						m_PooledObject =  m_SectionManager.m_PoolManager.GetGem(cGems.eGemType.WHITE);
					}		
				}
				else if (difficultyLevel >= cTweakables.m_DifficultyLevelForRedGems)
				{
					if ((m_SectionManager.m_GemsPlaced % 3) == 0)
					{
						m_PooledObject =  m_SectionManager.m_PoolManager.GetGem(cGems.eGemType.RED);
					}
					else
					{
						m_PooledObject =  m_SectionManager.m_PoolManager.GetGem(cGems.eGemType.WHITE);
					}	
				}
				else
				{
					m_PooledObject =  m_SectionManager.m_PoolManager.GetGem(cGems.eGemType.WHITE);
				}
				m_SectionManager.m_GemsPlaced++;
				break;
			case cSectionSetManager.eSetObjectType.OBJECT_SLIDE:
				// Falling obstacles appear only after the run passes m_NoFallingTreesUntil, unless
				// the tutorial is placing sections.
				if (cGameManager.GetInstance().m_fDistancePerRun > cTweakables.m_NoFallingTreesUntil || cGameManager.GetInstance().m_TutorialManager.m_bTutorialSectionPlacement)
				{
					if (!m_bNoObstacles)
					{
						m_PooledObject =  m_SectionManager.m_PoolManager.GetSlideObstacle(m_EnvironmentType);
					}
				}
				break;
			case cSectionSetManager.eSetObjectType.OBJECT_JUMP_1:
				if (!m_bNoObstacles)
				{
					m_PooledObject =  m_SectionManager.m_PoolManager.GetSingleLaneJump(m_EnvironmentType);
				}
				break;
			case cSectionSetManager.eSetObjectType.OBJECT_JUMP_2:
				if (!m_bNoObstacles)
				{
					m_PooledObject =  m_SectionManager.m_PoolManager.GetDoubleLaneJump(m_EnvironmentType);
				}
				break;
			case cSectionSetManager.eSetObjectType.OBJECT_JUMP_3:
				if (!m_bNoObstacles)
				{
					m_PooledObject =  m_SectionManager.m_PoolManager.GetTripleLaneJump(m_EnvironmentType);
				}
				break;
			case cSectionSetManager.eSetObjectType.OBJECT_JUMP_AND_SLIDE:
				if (!m_bNoObstacles)
				{
					m_PooledObject =  m_SectionManager.m_PoolManager.GetJumpAndSlide(m_EnvironmentType);
				}
				break;
			case cSectionSetManager.eSetObjectType.OBJECT_SLIDE_SIGN:
				if (!m_bNoObstacles)
				{
					m_PooledObject =  m_SectionManager.m_PoolManager.GetSlideSign(m_EnvironmentType);
				}
				break;
			case cSectionSetManager.eSetObjectType.OBJECT_DESTRUCTIBLE_CRATE:
				if (!m_bNoObstacles)
				{
					m_PooledObject =  m_SectionManager.m_PoolManager.GetDestructibleCrate(m_EnvironmentType);
				}
				break;
			case cSectionSetManager.eSetObjectType.OBJECT_LANE_BLOCKER:
				if (!m_bNoObstacles)
				{
					m_PooledObject =  m_SectionManager.m_PoolManager.GetLaneBlocker(m_EnvironmentType);
				}
				break;
		}		
		
		return m_PooledObject;
	}
	
	/// <summary>
	/// Places one boost pickup on this section at the item's position, lowered by
	/// m_fGadgetYPosition. Returns false when nothing was placed.
	/// </summary>
	public bool TryPlacingGadget(cSetItem setItem)
	{
		m_InstanceOfObjectCreated = null;
		// && binds tighter than ||, so the cooldown check is ignored while the tutorial places
		// sections; a missing manager or a boost already on this section always refuses.
		if (!cGameManager.GetInstance().m_BoostsManager || m_bBoostOnThisSection || cGameManager.GetInstance().m_fNextGadgetPossibleIn > 0 && !cGameManager.GetInstance().m_TutorialManager.m_bTutorialSectionPlacement)
		{
			return false;
		}	
		
		//-----------------------------------------------
		// make a list with gadgets available to spawn
		int currentAvailableBoosts = 0;
		// A gadget is a candidate only while its pickup is hidden and its boost is not running. A
		// perk adds the same gadget a second time, which doubles its chance, e.g. [A, B, B] gives
		// B two in three.
		for (int i=0; i < (int)cBoostsManager.eBoosts.COUNT_GADGET_BOOSTS; ++i)
		{
			if (cGameManager.GetInstance().m_BoostsManager.m_Pickups[i].gameObject.activeSelf == false && 
			   !cGameManager.GetInstance().m_BoostsManager.IsBoostActive( (cBoostsManager.eBoosts) (i) ))
			{
				m_AvailableGadgetsList[currentAvailableBoosts] = (cBoostsManager.eBoosts)i;
				currentAvailableBoosts++;
			
				if (cCharacterPerkManager.GetInstance().ShouldImproveGadgetOdds( (cBoostsManager.eBoosts)(i) ))
				{
					m_AvailableGadgetsList[currentAvailableBoosts] = (cBoostsManager.eBoosts)(i);
					currentAvailableBoosts++;
				}
			}
		}
		
		if (currentAvailableBoosts == 0) // no boosts available to spawn
			return false;
		
		// spawn an available boost from the list
		int selectedGadgetToSpawn = UnityEngine.Random.Range(0, currentAvailableBoosts);
		cBoostsManager.eBoosts boostToPlace = m_AvailableGadgetsList[selectedGadgetToSpawn];
		
		// avoid errors
		if (boostToPlace < 0 || boostToPlace >= cBoostsManager.eBoosts.COUNT_GADGET_BOOSTS)
			return false;
		
		// get to the player we always need something
		if (cGameManager.GetInstance().m_TutorialManager.m_bTutorialSectionPlacement)
		{
			boostToPlace = cBoostsManager.eBoosts.BOOST_SLOMO; // will need to say to the player he doesn't get luck with pick ups such GODLIKE
		}
		//-----------------------------------------------
		
		m_bBoostOnThisSection = cGameManager.GetInstance().m_BoostsManager.m_Pickups[(int)boostToPlace]; // we are using pooling
		
		if (m_bBoostOnThisSection && !m_bBoostOnThisSection.gameObject.activeSelf)
		{
			if (m_bBoostOnThisSection && !m_bBoostOnThisSection.gameObject.activeSelf)
			{
				m_InstanceOfObjectCreated = m_bBoostOnThisSection.gameObject;
			}
		}
		else 
		{
			m_bBoostOnThisSection = null;
		}
		
		if (m_bBoostOnThisSection && m_InstanceOfObjectCreated)
		{
			m_InstanceOfObjectCreated.SetActive(true);
			m_InstanceOfObjectCreated.transform.parent = m_SectionSets.transform;
			m_InstanceOfObjectCreated.transform.localEulerAngles = Vector3.zero;
			Vector3 pos = setItem.GetPrefabPos();
			pos.y -= cTweakables.m_fGadgetYPosition;
			m_InstanceOfObjectCreated.transform.localPosition = pos;
			// Starts the distance cooldown that blocks the next gadget.
			cGameManager.GetInstance().m_fNextGadgetPossibleIn = cTweakables.m_PickupSpawnDistance;
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Places the next daily challenge letter, if no letter is out, no cooldown is running and the
	/// challenge is not yet rewarded.
	/// </summary>
	public bool TryPlacingDailyChallengeLetter(cSetItem setItem)
	{
		if (m_SectionManager.m_DailyPlayLetters.GetCurrentLetter() != cDailyPlayLetters.eLetter.NONE || 
		    m_bDailychallengeLetterOnThisSection || 
		    cGameManager.GetInstance().m_fNextDCLetterPossibleIn > 0 ||
		    cSaveDataComponent_Player.GetInstance().GetSaveData().IsDailyChallengeRewarded())
		{
			return false;
		}
		
		if (m_SectionManager.m_DailyPlayLetters.GetCurrentLetter() == cDailyPlayLetters.eLetter.NONE)
		{
			cDailyPlayLetters.eLetter letterToPlace = cDailyChallengeManager.GetInstance().GetNextLetterToCollectAsEnum();

			Vector3 pos = setItem.GetPrefabPos();
			pos.y -= cTweakables.m_fGadgetYPosition;
			

			// The cooldown is set and true is returned whatever TryPositionNewLetter reports; the
			// mystery box is then not tried for this item.
			m_bDailychallengeLetterOnThisSection = m_SectionManager.m_DailyPlayLetters.TryPositionNewLetter(pos, letterToPlace,  m_SectionSets.transform);
			cGameManager.GetInstance().m_fNextDCLetterPossibleIn = cTweakables.m_DailyLetterSpawnDistance;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Places the single shared mystery box, only when none has been used this run, no cooldown is
	/// running and the box is not placed elsewhere.
	/// </summary>
	public bool TryPlacingMysteryBox(cSetItem setItem)
	{
		if (m_bMysteryBoxOnThisSection
			|| cGameManager.GetInstance().m_iMysteryBoxRunCount > 0
			|| cGameManager.GetInstance().m_fNextMysteryBoxPossibleIn > 0)
		{
			return false;
		}
		
		
		if (!m_SectionManager.m_MysteryBox.IsPlaced())
		{
			Vector3 pos = setItem.GetPrefabPos();
			pos.y -= cTweakables.m_fGadgetYPosition;
			
			m_SectionManager.m_MysteryBox.TryPositionMysteryBox(pos, m_SectionSets.transform);
			m_bMysteryBoxOnThisSection = true;
			cGameManager.GetInstance().MysteryBoxSpawned();
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Sets which lanes are blocked for this section. For straight sections it also marks which
	/// turn entries are closed in m_bNextTurnAllowed, where index 0 is left and 1 is middle.
	/// </summary>
	void SetSectionBlockedLanes()
	{
		if (m_Type == eSectionType.TYPE_STRAIGHT)
		{
			// we always have a maps of m_SectionNumberFromName
			
			switch(m_SectionNumberFromName)
			{
			case (int)cTweakables.eSectionNumber._1: // 1
				m_LaneBlocked = eLaneBlocked.LEFT;
				m_bNextTurnAllowed[0] =false;
				break;
			case (int)cTweakables.eSectionNumber._2: //2
				m_LaneBlocked = eLaneBlocked.LEFT_AND_MIDDLE;
				m_bNextTurnAllowed[0] =false;
				break;
			case (int)cTweakables.eSectionNumber._4: //4
				m_LaneBlocked = eLaneBlocked.RIGHT_AND_MIDDLE;
				m_bNextTurnAllowed[1] =false;
				break;
			case (int)cTweakables.eSectionNumber._5: //5
				m_LaneBlocked = eLaneBlocked.RIGHT;
				m_bNextTurnAllowed[1] =false;
				break;
			case (int)cTweakables.eSectionNumber._9: //9
				m_LaneBlocked = eLaneBlocked.LEFT;
				m_bNextTurnAllowed[0] =false;
				break;
			case (int)cTweakables.eSectionNumber._10://10
				m_LaneBlocked = eLaneBlocked.LEFT_AND_MIDDLE;
				m_bNextTurnAllowed[0] =false;
				break;
			case (int)cTweakables.eSectionNumber._11://11
				m_LaneBlocked = eLaneBlocked.MIDDLE;
				break;
			case (int)cTweakables.eSectionNumber._12://12
				m_LaneBlocked = eLaneBlocked.RIGHT_AND_MIDDLE;
				m_bNextTurnAllowed[1] =false;
				break;
			case (int)cTweakables.eSectionNumber._13://13
				m_LaneBlocked = eLaneBlocked.RIGHT;
				m_bNextTurnAllowed[1] =false;
				break;
			case (int)cTweakables.eSectionNumber._14://14
				m_LaneBlocked = eLaneBlocked.LEFT_AND_MIDDLE;
				m_bNextTurnAllowed[0] =false;
				break;
			case (int)cTweakables.eSectionNumber._15://15
				m_LaneBlocked = eLaneBlocked.RIGHT_AND_MIDDLE;
				m_bNextTurnAllowed[1] =false;
				break;
			default:
				m_LaneBlocked = eLaneBlocked.NONE;
				break;
			}
		}
		else
		{
			// branching sections
			if (m_Type == eSectionType.TYPE_TURN_BOTH)
			{
				m_LaneBlocked = eLaneBlocked.MIDDLE;
			}
			else if (m_Type == eSectionType.TYPE_TURN_LEFT)
			{
				m_LaneBlocked = eLaneBlocked.RIGHT_AND_MIDDLE;
			}
			else if (m_Type == eSectionType.TYPE_TURN_RIGHT)
			{
				m_LaneBlocked = eLaneBlocked.LEFT_AND_MIDDLE;
			}
		}
		
		// base exceptions
		// just a sequence
		if (m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
		{
			if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._7 || m_SectionNumberFromName == (int)cTweakables.eSectionNumber._18)
			{
				m_LaneBlocked = eLaneBlocked.LEFT_AND_MIDDLE;
			}
			else if (m_SectionNumberFromName == (int)cTweakables.eSectionNumber._8 || m_SectionNumberFromName == (int)cTweakables.eSectionNumber._19)
			{
				m_LaneBlocked = eLaneBlocked.RIGHT_AND_MIDDLE;
			}
		}
	}
	
	/// <summary>
	/// A lane is free unless m_LaneBlocked names it; NONE and COUNT leave every lane free.
	/// </summary>
	public bool IsLaneFree(cCharacterController.eLane lane)
	{
		bool laneFree = true;
		
		switch(lane)
		{
		case cCharacterController.eLane.LANE_LEFT:
			if (m_LaneBlocked == eLaneBlocked.LEFT || 
				m_LaneBlocked == eLaneBlocked.LEFT_AND_MIDDLE)
			{
				laneFree = false;
			}
			break;
		case cCharacterController.eLane.LANE_MIDDLE:
			if (m_LaneBlocked == eLaneBlocked.MIDDLE || 
				m_LaneBlocked == eLaneBlocked.LEFT_AND_MIDDLE || 
				m_LaneBlocked == eLaneBlocked.RIGHT_AND_MIDDLE)
			{
				laneFree = false;
			}
			break;
		case cCharacterController.eLane.LANE_RIGHT:
			if (m_LaneBlocked == eLaneBlocked.RIGHT || 
				m_LaneBlocked == eLaneBlocked.RIGHT_AND_MIDDLE)
			{
				laneFree = false;
			}
			break;
		}
		
		return laneFree;
	}
}
