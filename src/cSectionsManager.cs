/*
 * Builds and runs an endless track of fixed-length pieces across four environments (JUNGLE, TOWN,
 * SNOW and BASE). At startup LoadAllSections instantiates each environment's prefabs into
 * per-environment pools and then lays the opening pieces; Update does nothing while
 * m_bInitialLoading is set. During a run, GetRandomSection chooses the number and type of the
 * piece that follows a linked piece, GetSectionFromPool finds a free instance, and
 * CreateSectionInstance positions it and registers it in the fixed-size m_SectionOnScene array.
 * Update culls pieces left behind, and ChangeMainSection advances the runner's current piece and
 * reacts to environment changes. GetMovementSpline and SetTurnPosition turn progress and lane into
 * a path and a chosen turn, while two staged state machines carried on the pieces drive the
 * bridges into and out of BASE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class cSectionsManager : MonoBehaviour
{
    /// <summary>
    /// COUNT gives the number of real environments and serves as a loop bound and array size.
    /// NOT_SET sits past it, so no loop over environments reaches it.
    /// </summary>
    public enum eEnvironment
    {
        JUNGLE,
        TOWN,
        SNOW,
        BASE,
        COUNT,
        NOT_SET
    }

    /// <summary>
    /// Inspector entry for forced placement. GetRandomSection reads only m_SectionNumber, indexed
    /// by m_SectionAfterTurn + 1, and uses the array's length as the gap between turns.
    /// </summary>
    [System.Serializable]
    public class cForceSectionPlacement
    {
        public int m_SectionNumber;
        public int m_SetNumber;
        public string m_ForceSetName;
        public string m_ForceSectionName;
    }

    /// <summary>
    /// Sets up only containers and defaults that need no scene; Awake does the scene lookups. The
    /// pool array has COUNT + 1 slots, but LoadAllSections fills only indices 0 to COUNT - 1.
    /// </summary>
    public cSectionsManager() {
        m_SectionRemovalList = new Queue<cSection>();

        m_SectionsPool = new List<cSection>[(int)cSectionsManager.eEnvironment.COUNT + 1];

        // Keeps Update idle and IsEnvironmentLoaded false until LoadAllSections finishes.
        m_bInitialLoading = true;

        m_LastSectionSetName = string.Empty;
        // Stays -1 until Update queues the first piece for removal.
        m_LastSectionNumber = -1;

        // Section numbers loaded for every environment. LoadAllSections formats each one as two
        // digits into the prefab path and instantiates it twice, so each environment gets 24
        // instances from this list.
        List<int> allowed = new List<int> {
            1,
            2,
            4,
            5,
            9,
            10,
            11,
            12,
            13,
            14,
            15,
            17
        };
        m_SectionsAllowedList = allowed;

    }

    /// <summary>
    /// Wires references and starts the asynchronous load. Order matters here:
    /// MAX_NUMBER_OF_SECTIONS_ON_SCENE must be read before m_SectionOnScene is sized, and before
    /// LoadAllSections uses it to size the pool of piece 17.
    /// </summary>
    private void Awake()
    {
        m_GameManager = cGameManager.GetInstance();
        
        MAX_NUMBER_OF_SECTIONS_ON_SCENE = m_GameManager.MAX_NUMBER_OF_SECTIONS_ON_SCENE;

        m_SectionOnScene = new cSection[MAX_NUMBER_OF_SECTIONS_ON_SCENE];

        // The curve manager is taken from the main camera, so Camera.main must exist and carry
        // that component when Awake runs.
        m_CurveManager = Camera.main.GetComponent<cCurvedWorldManager>();

        // The async asset manager is added to this object here; ReloadMeshes sends it every mesh
        // request.
        m_MeshesManager = gameObject.AddComponent<cAsyncAssetsManager>();

        m_SectionSetManager = GetComponent<cSectionSetManager>();
        
        if (m_SectionSetManager == null)
        {
            Debug.LogError("Can not find Section Set Manager component");
        }

        m_PoolManager = FindObjectOfType<cPoolManager>();
        
        GameObject dailyPlayLetter = new GameObject("Daily Play Letters");
        m_DailyPlayLetters = dailyPlayLetter.AddComponent<cDailyPlayLetters>();

        GameObject mysteryBoxParent = new GameObject("Mystery Box Holder");
        m_MysteryBox = mysteryBoxParent.AddComponent<cMysteryBoxPickup>();
                
        // StartCoroutine runs LoadAllSections up to its first yield before returning, so the
        // progress report below comes after that first step.
        StartCoroutine(LoadAllSections());

        if (cGameInit.m_Instance)
        {
            cGameInit.m_Instance.UpdateLoadingProgress(1.0f);
        }
    }

    /// <summary>
    /// Swaps streamed meshes from one environment to another. m_BaseBridgeType must already hold
    /// the bridge type for the target environment, because transition pieces of any other bridge
    /// type are skipped. ChangeMainSection and ResetGame both set it just before calling.
    /// </summary>
    public void ReloadMeshes(cSectionsManager.eEnvironment meshesToUnload, cSectionsManager.eEnvironment meshesToLoad, bool bInstant = false)
    {
        // The same environment on both sides means nothing to swap, and m_MeshesLoaded is left as
        // it is.
        if (meshesToLoad == meshesToUnload)
        {
            return;
        }

        // Recorded first so that ResetGame knows which environment to unload on its next swap.
        m_MeshesLoaded = meshesToLoad;

        // Pending requests are dropped first, and then the outgoing environment's assets are
        // freed, with bInstant passed through.
        m_MeshesManager.ClearLoadingQueue();
        m_MeshesManager.FreeEnvironmentAssets((int)meshesToUnload, bInstant);

        // Every async mesh of every pooled piece in the target environment is requested, one piece
        // at a time.
        for (int list = 0; list < m_SectionsPool[(int)meshesToLoad].Count; list++)
        {
            for (int asset = 0; asset < m_SectionsPool[(int)meshesToLoad][list].m_AsyncMeshesList.Count; asset++)
            {
                // A bridge piece built for a different bridge variant is never requested, so only
                // the set chosen by GetBaseBridgeType gets loaded.
                if (m_SectionsPool[(int)meshesToLoad][list].m_bTransitionToBase && m_SectionsPool[(int)meshesToLoad][list].m_BaseBridgeType != m_BaseBridgeType)
                {
                    continue;
                }

                m_MeshesManager.RequestAsset(m_SectionsPool[(int)meshesToLoad][list].m_AsyncMeshesList[asset], bInstant);
            }
        }
    }

    public cSectionSetManager GetSectionSetManager()
    {
        return m_SectionSetManager;
    }

    /// <summary>
    /// The last non-BASE environment a piece was placed in. CreateSectionInstance leaves it alone
    /// for BASE pieces, so inside the base it still names the environment before it, and the
    /// JUNGLE→TOWN→SNOW→JUNGLE cycle starts from that value.
    /// </summary>
    public eEnvironment m_LastPlacedEnvironment;
    
    private int MAX_NUMBER_OF_SECTIONS_ON_SCENE;    
    /// <summary>
    /// Fixed array of live pieces, where a null slot is free. A piece's m_SectionOnSceneID is its
    /// slot index, which Update uses to empty the slot on removal.
    /// </summary>
    public cSection[]m_SectionOnScene;
    /// <summary>
    /// Pieces marked for removal; Update frees one of them per frame.
    /// </summary>
    public Queue<cSection>m_SectionRemovalList;
    
    /// <summary>
    /// Running count of placed pieces. Its value after each increment becomes the new piece's
    /// m_UniqueID.
    /// </summary>
    public int m_SectionsPlaced;
    public int m_GemsPlaced;

    /// <summary>
    /// The piece the runner is on. GetMovementSpline, SetTurnPosition and the culling in Update all
    /// measure against it.
    /// </summary>
    public cSection m_MainSection;
    public float m_fTurnDistanceTravelled;
    public bool m_bActiveTurn;
    public bool m_bTurnAnimaitonBlend;
    /// <summary>
    /// Stays FORWARD until the runner commits to a turn in SetTurnPosition; ChangeMainSection sets
    /// it back to FORWARD on every straight piece.
    /// </summary>
    private cSection.eSectionDirection m_ChosenTurnDirection;
    
    /// <summary>
    /// Scratch state shared by CreateSectionInstance, CreateStartSection and the two turn-offset
    /// helpers, which write the rotation and direction of the piece being placed.
    /// </summary>
    private Quaternion m_NewSectionRotation;   
    private GameObject m_NewSectionInstance; 
    private cSection m_NewSectionScript;
    private cSection.eSectionDirection m_NewSectionDirection;

    private cSectionSetManager m_SectionSetManager;
    
    /// <summary>
    /// One list per environment, indexed by (int)eEnvironment. Each list holds every instantiated
    /// piece for that environment, whether placed or not.
    /// </summary>
    public List<cSection>[]m_SectionsPool;
   
    public cPoolManager m_PoolManager;

    public cAsyncAssetsManager m_MeshesManager;

    public cLightAdjustment m_LightAdjustment;
    /// <summary>
    /// Set when a turn is placed in a non-BASE environment that has had 19 or more pieces.
    /// GetRandomSection consumes it when it starts a bridge to the base.
    /// </summary>
    public bool m_bTransitionToBaseAllowed;
    /// <summary>
    /// The bridge variant of the transition pieces in use. It filters both ReloadMeshes and
    /// GetSectionFromPool.
    /// </summary>
    public cSection.eBaseBridgeType m_BaseBridgeType;

    [Header(" ")]
    [Header("Force sections placement")]
    public bool m_bForceSectionsPlacement;
    /// <summary>
    /// Read only while m_bForceSectionsPlacement is on.
    /// </summary>
    public cForceSectionPlacement[] m_ForceSections;
    
    public bool m_bInitialLoading;

    private cCurvedWorldManager m_CurveManager;

    /// <summary>
    /// Set when a piece is queued for removal, holding the set name and number of the last piece
    /// left behind.
    /// </summary>
    public string m_LastSectionSetName;
    public int m_LastSectionNumber;

    cGameManager m_GameManager;

    /// <summary>
    /// The environment whose meshes were last requested; ResetGame unloads from it.
    /// </summary>
    private eEnvironment m_MeshesLoaded;

    /// <summary>
    /// The latest turn placed by CreateSectionInstance. Bridge pieces into and out of the base mark
    /// it as not curved.
    /// </summary>
    public cSection m_LastTurnPlaced;

    public cDailyPlayLetters m_DailyPlayLetters;

    public cMysteryBoxPickup m_MysteryBox;

	public List<int>m_SectionsAllowedList; 

    /// <summary>
    /// Picks a random bridge variant for the base transition out of an environment. Integer
    /// Random.Range excludes its upper bound, so JUNGLE draws from the first two enum values and
    /// SNOW from the first three. TOWN draws like JUNGLE but turns B into C, and BASE or any other
    /// value keeps A.
    /// </summary>
    public cSection.eBaseBridgeType GetBaseBridgeType(cSectionsManager.eEnvironment environment)
    {
        cSection.eBaseBridgeType bridgeType = cSection.eBaseBridgeType.A;
        switch (environment)
        {
            case cSectionsManager.eEnvironment.JUNGLE:
            {
                bridgeType = (cSection.eBaseBridgeType)Random.Range(0, 2);
                break;
            }

            case cSectionsManager.eEnvironment.TOWN:
            {
                bridgeType = (cSection.eBaseBridgeType)Random.Range(0, 2);
                if (bridgeType == cSection.eBaseBridgeType.B)
                {
                    bridgeType = cSection.eBaseBridgeType.C;
                }
                break;
            }

            case cSectionsManager.eEnvironment.SNOW:
            {
                bridgeType = (cSection.eBaseBridgeType)Random.Range(0, 3);
                break;
            }
        }

        return bridgeType;
    }

    /// <summary>
    /// Chooses the number and type of the piece that follows sectionLink, writing them through the
    /// ref parameters, and advances state kept on sectionLink (turn countdown, transition stages
    /// and environment counters). Any ref value this method does not set keeps the caller's value.
    /// A from-base transition in progress takes precedence, then a to-base transition, then the
    /// normal countdown to the next turn. Forced placement turns off both transitions.
    /// </summary>
    public void GetRandomSection(cSection sectionLink, ref int nextSectionNumber, ref cSection.eSectionType nextSectionType, ref bool bSectionTransition)
    {
        // Forced
        if (!m_bForceSectionsPlacement && sectionLink.m_Type == cSection.eSectionType.TYPE_STRAIGHT && sectionLink.m_SectionNumberFromName == 17 && m_bTransitionToBaseAllowed && sectionLink.m_NextSectionEnvironmentType != eEnvironment.BASE)
        {
            // Starting a bridge to the base needs a straight link numbered 17, permission earned
            // at a turn, and a next environment that is not BASE. The permission is used up here,
            // so each grant starts one bridge.
            sectionLink.m_TransitionToBaseStage = cSection.eTransitionToBase.TO_BASE_BRIDGE_1;
            m_bTransitionToBaseAllowed = false;
        }
        // Force Transition from base
        else if (!m_bForceSectionsPlacement && sectionLink.m_TransitionFromBaseStage == cSection.eTransitionFromBase.FROM_BASE_NONE && sectionLink.m_NextSectionEnvironmentType == eEnvironment.BASE
                 && sectionLink.m_PlacedOnEnvironment > 12 && sectionLink.m_SectionAfterTurn == 0 && !m_GameManager.m_TutorialManager.m_bTutorialSectionPlacement)
        {
            // Leaving the base starts only after more than 12 pieces inside it, on the piece right
            // after a turn, and never during tutorial placement.
            sectionLink.m_TransitionFromBaseStage = cSection.eTransitionFromBase.FROM_BASE_SHOOT_1;
        }

        // Transition from base
        if (!m_bForceSectionsPlacement && sectionLink.m_TransitionFromBaseStage != cSection.eTransitionFromBase.FROM_BASE_NONE)
        {
            // On completion the next environment follows the cycle from the environment before the
            // base. The counters restart, with m_NextTurnIn at 1, so one normal piece is chosen
            // before a turn. Once the stage is back at NONE, SetSectionToPlace has no from-base
            // work left to do.
            if (sectionLink.m_TransitionFromBaseStage == cSection.eTransitionFromBase.FROM_BASE_COMPLETE)
            {
                if (m_LastPlacedEnvironment == cSectionsManager.eEnvironment.JUNGLE)
                {
                    sectionLink.m_NextSectionEnvironmentType = cSectionsManager.eEnvironment.TOWN;
                }
                else if (m_LastPlacedEnvironment == cSectionsManager.eEnvironment.TOWN)
                {
                    sectionLink.m_NextSectionEnvironmentType = cSectionsManager.eEnvironment.SNOW;
                }
                else if (m_LastPlacedEnvironment == cSectionsManager.eEnvironment.SNOW)
                {
                    sectionLink.m_NextSectionEnvironmentType = cSectionsManager.eEnvironment.JUNGLE;
                }

                sectionLink.m_TransitionFromBaseStage = cSection.eTransitionFromBase.FROM_BASE_NONE;
                sectionLink.m_PlacedOnEnvironment = 0;
                sectionLink.m_NextTurnIn = 1;
                sectionLink.m_SectionAfterTurn = -1;
                sectionLink.m_SectionsBetweenTurns = 1;
            }
            
            SetSectionToPlace(sectionLink, ref nextSectionNumber, ref nextSectionType, ref bSectionTransition);
        }
        // Transition to base
        else if (!m_bForceSectionsPlacement && sectionLink.m_TransitionToBaseStage != cSection.eTransitionToBase.TO_BASE_NONE)
        {
            // When the bridge is done, the next piece is the BASE straight piece 17 and the
            // environment switches. m_PlacedOnEnvironment 0 and m_SectionAfterTurn 0 restart the
            // counts that the from-base trigger reads.
            if (sectionLink.m_TransitionToBaseStage == cSection.eTransitionToBase.TO_BASE_COMPLETE)
            {
                sectionLink.m_NextSectionEnvironmentType = cSectionsManager.eEnvironment.BASE;
                sectionLink.m_TransitionToBaseStage = cSection.eTransitionToBase.TO_BASE_NONE;
                sectionLink.m_PlacedOnEnvironment = 0;
                sectionLink.m_NextTurnIn = 2;
                sectionLink.m_SectionAfterTurn = 0;

                nextSectionNumber = 17;
                nextSectionType = cSection.eSectionType.TYPE_STRAIGHT;
                bSectionTransition = false;
            }
            else
            {
                // During bridge stages 1 to 3 the piece number equals the stage.
                // bSectionTransition is set so that GetSectionFromPool looks only at transition
                // pieces of the current bridge type.
                SetSectionToPlace(sectionLink, ref nextSectionNumber, ref nextSectionType, ref bSectionTransition);
            }
        }
        // Normal section selection
        else 
        {    
            // Current environment is about to end, chance next after turn            
            if (sectionLink.m_NextTurnIn > 0)
            {
                // Get next section
                if (!m_GameManager.m_TutorialManager.m_bTutorialSectionPlacement)
                {
					// Straight pieces are chosen while the countdown is positive. The link picks
					// from its own allowed numbers, or the tutorial supplies both number and type.
					sectionLink.GetRandomAllowedSection(out nextSectionNumber);
                }
                else
                {
                    m_GameManager.m_TutorialManager.GetNextSectionNumber(out nextSectionNumber, out nextSectionType);
                }

                // Forced numbers are indexed by m_SectionAfterTurn + 1, and when the array is too
                // short the random choice stands. For example, a link at m_SectionAfterTurn 0 with
                // three forced entries uses entry 1.
                if (m_bForceSectionsPlacement && m_ForceSections.Length > sectionLink.m_SectionAfterTurn + 1)
                {
                    nextSectionNumber = m_ForceSections[sectionLink.m_SectionAfterTurn + 1].m_SectionNumber;
                }

                // While the environment is about to change, only piece 17 is placed. The link also
                // loses its obstacles when it is the first piece counted in its environment,
                // unless the next environment is BASE.
                if (sectionLink.m_EnvironmentType != sectionLink.m_NextSectionEnvironmentType)
                {
                    if (sectionLink.m_PlacedOnEnvironment == 0 && sectionLink.m_NextSectionEnvironmentType != eEnvironment.BASE)
                    {
                        sectionLink.m_bNoObstacles = true;
                    }

                    nextSectionNumber = 17;
                }


                // Decrementing after the choice means a countdown of 3 yields three straight
                // pieces before the turn branch runs.
                sectionLink.m_NextTurnIn -= 1;
            }
            // Place turn 
            else 
            {
                
                // The countdown has reached zero, so a turn is placed. Integer Random.Range(1, 4)
                // yields 1, 2 or 3, meaning both ways, left or right.
                if (!m_GameManager.m_TutorialManager.m_bTutorialSectionPlacement)
                {
                    nextSectionNumber = Random.Range(1, 4);
                }
                else
                {
                    m_GameManager.m_TutorialManager.GetNextSectionNumber(out nextSectionNumber, out nextSectionType);
                }

                // A turn in a non-BASE environment with at least 19 pieces placed grants
                // permission for the next bridge to the base.
                if (sectionLink.m_TransitionToBaseStage == cSection.eTransitionToBase.TO_BASE_NONE && sectionLink.m_EnvironmentType != eEnvironment.BASE && sectionLink.m_PlacedOnEnvironment >= 19)
                {
                    m_bTransitionToBaseAllowed = true;
                }
                // Generate how many sections is going to be after another turn approximately
                if (m_bForceSectionsPlacement)
                {
                    sectionLink.m_NextTurnIn = m_ForceSections.Length;
                }
                else
                {
                    // The next gap between turns is 3, 4 or 5 pieces.
                    sectionLink.m_NextTurnIn = Random.Range(3, 6);
                }

                // Generate turn
                // Turn left and right
                if (nextSectionNumber == 1)
                {
                    // Numbers 1 to 3 override any type the tutorial supplied; any other number
                    // keeps the tutorial's type.
                    nextSectionType = cSection.eSectionType.TYPE_TURN_BOTH;
                }
                // Turn left
                else if (nextSectionNumber == 2)
                {
                    // A side blocked on the link swaps the turn to the other side and changes its
                    // number with it. For example, a roll of 2 with m_bNextTurnAllowed[0] false
                    // becomes a right turn numbered 3.
                    if (sectionLink.m_bNextTurnAllowed[0])
                    {
                        nextSectionType = cSection.eSectionType.TYPE_TURN_LEFT;
                    }
                    else
                    {
                        nextSectionType = cSection.eSectionType.TYPE_TURN_RIGHT;
                        nextSectionNumber = 3;
                    }
                }
                // Turn right
                else if (nextSectionNumber == 3)
                {
                    if (sectionLink.m_bNextTurnAllowed[1])
                    {
                        nextSectionType = cSection.eSectionType.TYPE_TURN_RIGHT;
                    }
                    else
                    {
                        nextSectionType = cSection.eSectionType.TYPE_TURN_LEFT;
                        nextSectionNumber = 2;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances a to-base stage by one step: BRIDGE_1 → BRIDGE_2 → BRIDGE_3 → COMPLETE. NONE and
    /// COMPLETE are left unchanged. CreateSectionInstance passes the link's own field by ref, so
    /// the link is advanced in place.
    /// </summary>
    public void SetNextSectionForTransitionToBase(ref cSection.eTransitionToBase transitionStage)
    {
        switch (transitionStage)
        {
            case cSection.eTransitionToBase.TO_BASE_BRIDGE_1:
                transitionStage = cSection.eTransitionToBase.TO_BASE_BRIDGE_2;
                break;

            case cSection.eTransitionToBase.TO_BASE_BRIDGE_2:
                transitionStage = cSection.eTransitionToBase.TO_BASE_BRIDGE_3;
                break;

            case cSection.eTransitionToBase.TO_BASE_BRIDGE_3:
                transitionStage = cSection.eTransitionToBase.TO_BASE_COMPLETE;
                break;
        }
    }

    /// <summary>
    /// Advances a from-base stage: SHOOT_1 → SHOOT_2 → BRIDGE_1 → BRIDGE_2 → BRIDGE_3 → EXIT →
    /// COMPLETE. SHOOT_3 also leads to BRIDGE_1, though no case here moves into SHOOT_3. NONE and
    /// COMPLETE stay as they are.
    /// </summary>
    public void SetNextSectionForTransitionFromBase(ref cSection.eTransitionFromBase transitionStage)
    {
        switch (transitionStage)
        {
            // From here we can either pick up a gun or get on a bridge
            case cSection.eTransitionFromBase.FROM_BASE_SHOOT_1:
                transitionStage = cSection.eTransitionFromBase.FROM_BASE_SHOOT_2;
                break;
                
            case cSection.eTransitionFromBase.FROM_BASE_SHOOT_2:
                transitionStage = cSection.eTransitionFromBase.FROM_BASE_BRIDGE_1;
                break;

            case cSection.eTransitionFromBase.FROM_BASE_SHOOT_3:
                transitionStage = cSection.eTransitionFromBase.FROM_BASE_BRIDGE_1;
                break;
                
            // Step further in the bridge
            case cSection.eTransitionFromBase.FROM_BASE_BRIDGE_1:
                transitionStage = cSection.eTransitionFromBase.FROM_BASE_BRIDGE_2;
                break;
                
            case cSection.eTransitionFromBase.FROM_BASE_BRIDGE_2:
                transitionStage = cSection.eTransitionFromBase.FROM_BASE_BRIDGE_3;
                break;
                
            case cSection.eTransitionFromBase.FROM_BASE_BRIDGE_3:
                transitionStage = cSection.eTransitionFromBase.FROM_BASE_EXIT;
                break;
                
            // Exit 
            case cSection.eTransitionFromBase.FROM_BASE_EXIT:
                transitionStage = cSection.eTransitionFromBase.FROM_BASE_COMPLETE;
                break;
        }
    }

    /// <summary>
    /// Maps the link's transition stage to a piece number. Only the to-base branch sets the type
    /// and bTransition; the from-base branch writes only the number, so type and flag keep what the
    /// caller passed. A null link, or both stages at NONE, leaves every output unchanged.
    /// </summary>
    private void SetSectionToPlace(cSection sectionLink, ref int sectionNumber, ref cSection.eSectionType sectionType, ref bool bTransition)
    {
        //Handle transition to base
        if (sectionLink && sectionLink.m_TransitionToBaseStage != cSection.eTransitionToBase.TO_BASE_NONE)
        {
            bTransition = true;
            sectionType = cSection.eSectionType.TYPE_STRAIGHT;
            switch (sectionLink.m_TransitionToBaseStage)
            {
                // COMPLETE matches no case here and leaves the number as it was passed.
                case cSection.eTransitionToBase.TO_BASE_BRIDGE_1:
                    sectionNumber = 1;
                    break;

                case cSection.eTransitionToBase.TO_BASE_BRIDGE_2:
                    sectionNumber = 2;
                    break;

                case cSection.eTransitionToBase.TO_BASE_BRIDGE_3:
                    sectionNumber = 3;
                    break;
            }
        }
        // Handle transition from base
        else if (sectionLink && sectionLink.m_TransitionFromBaseStage != cSection.eTransitionFromBase.FROM_BASE_NONE)
        {
            switch (sectionLink.m_TransitionFromBaseStage)
            {
                // Every shooting stage uses piece 6, of which LoadAllSections pools four copies in
                // BASE.
                case cSection.eTransitionFromBase.FROM_BASE_SHOOT_1:
                case cSection.eTransitionFromBase.FROM_BASE_SHOOT_2:
                case cSection.eTransitionFromBase.FROM_BASE_SHOOT_3:
                    sectionNumber = 6;
                    break;
                
                case cSection.eTransitionFromBase.FROM_BASE_BRIDGE_1:
                    // The integer range 0..1 makes pieces 7 and 8 equally likely.
                    int seed = Random.Range(0, 2);
                    if (seed == 0)
                    {
                        sectionNumber = 7;
                    }
                    else if (seed == 1)
                    {
                        sectionNumber = 8;
                    }
                    break;
                
                case cSection.eTransitionFromBase.FROM_BASE_BRIDGE_2:
                case cSection.eTransitionFromBase.FROM_BASE_BRIDGE_3:
                    // Four equally likely pieces: 7, 8, 18 or 19.
                    int seedx = Random.Range(0, 4);
                    if (seedx == 0)
                    {
                        sectionNumber = 7;
                    }
                    else if (seedx == 1)
                    {
                        sectionNumber = 8;
                    }else if (seedx == 2)
                    {
                        sectionNumber = 18;
                    }else if (seedx == 3)
                    {
                        sectionNumber = 19;
                    }
                    break;
                
                // Exit piece 16; the link is also marked so that nothing gets obstacles until the
                // next turn.
                case cSection.eTransitionFromBase.FROM_BASE_EXIT:
                    sectionNumber = 16;
                    sectionLink.m_NoObstaclesUntilNextTurn = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Activates a pooled piece, places it after sectionLink and registers it. The new piece goes
    /// one piece length (50 units) from the link along an offset: a straight link passes on its own
    /// offset, direction and rotation, while a turn link gets them from SetLeftTurnOffset or
    /// SetRightTurnOffset. The link's transition stage is advanced before it is copied, so the new
    /// piece carries the next stage. The piece is returned even when no scene slot was free.
    /// </summary>
    public cSection CreateSectionInstance(GameObject objectToSpawn, cSection sectionLink, bool bNoOBstacles, bool bNoCollectionSet)
    {
        Vector3 newSectionPlacement = Vector3.zero;

        switch (sectionLink.m_Type)
        {
            //Straight section 
            case cSection.eSectionType.TYPE_STRAIGHT:
                m_NewSectionDirection = sectionLink.m_DirectionOffset;
                newSectionPlacement = sectionLink.m_PlacementOffset;
                m_NewSectionRotation = sectionLink.transform.localRotation;
                break;

            //Turn section
            // Turn both 
            case cSection.eSectionType.TYPE_TURN_BOTH:
                // For a both-ways turn the branch comes from m_bNextSection: index 1 builds the
                // left branch and index 2 the right. With neither set, the offset stays
                // Vector3.zero and the piece lands on the link's position.
                if (sectionLink.m_bNextSection[1])
                {
                    SetLeftTurnOffset(sectionLink.m_DirectionOffset, ref newSectionPlacement);
                }
                else if (sectionLink.m_bNextSection[2])
                {
                    SetRightTurnOffset(sectionLink.m_DirectionOffset, ref newSectionPlacement);
                }
                break;

            // Turn left
            case cSection.eSectionType.TYPE_TURN_LEFT:
                SetLeftTurnOffset(sectionLink.m_DirectionOffset, ref newSectionPlacement);
                break;

            // Turn right
            case cSection.eSectionType.TYPE_TURN_RIGHT:
                SetRightTurnOffset(sectionLink.m_DirectionOffset, ref newSectionPlacement);
                break;
        }

        m_NewSectionInstance = objectToSpawn;

        m_NewSectionInstance.SetActive(true);

        m_NewSectionScript = m_NewSectionInstance.GetComponent<cSection>();
        // Setting m_bSectionPlaced hides the instance from GetSectionFromPool, which skips placed
        // pieces.
        m_NewSectionScript.m_bSectionPlaced = true;
        m_NewSectionScript.m_SectionManager = this;
        m_NewSectionScript.m_DirectionOffset = m_NewSectionDirection;
        m_NewSectionScript.m_PlacementOffset = newSectionPlacement;
        m_NewSectionScript.m_PreviousSectionTransform = sectionLink.transform;
        m_NewSectionScript.m_bBorderSection = true;
        m_NewSectionScript.m_bNoObstacles = bNoOBstacles;
        m_NewSectionScript.m_bNoCollectionSet = bNoCollectionSet;
        // The countdown is carried forward, so the next GetRandomSection call on the new piece
        // continues from it.
        m_NewSectionScript.m_NextTurnIn = sectionLink.m_NextTurnIn;

        Vector3 newSectionPosition = new Vector3();

        // Handle transition to base sections
        if (sectionLink.m_TransitionToBaseStage != cSection.eTransitionToBase.TO_BASE_NONE)
        {
            // Bridge pieces sit one length ahead and flatten the last turn's curve. For example, a
            // link at local (0, 0, 100) with offset Vector3.forward puts the new piece at (0, 0,
            // 150).
            if (sectionLink.m_TransitionToBaseStage == cSection.eTransitionToBase.TO_BASE_BRIDGE_1 || sectionLink.m_TransitionToBaseStage == cSection.eTransitionToBase.TO_BASE_BRIDGE_2 || sectionLink.m_TransitionToBaseStage == cSection.eTransitionToBase.TO_BASE_BRIDGE_3)
            {
                newSectionPosition = sectionLink.transform.localPosition + (newSectionPlacement * 50.0f);
                m_LastTurnPlaced.m_bSectionNotCurved = true;
            }
            else
            {
                // At COMPLETE the piece shares the link's position and gets
                // m_IgnorePlacementOffset 0, which makes ChangeMainSection step over it to its
                // successor.
                newSectionPosition = sectionLink.transform.localPosition;
                m_NewSectionScript.m_IgnorePlacementOffset = 0;
            }
            
            // Advanced after positioning but before the copy into the new piece further down. A
            // link at BRIDGE_1 therefore produces a piece carrying BRIDGE_2, and the next call
            // picks bridge piece 2.
            if (sectionLink.m_TransitionToBaseStage != cSection.eTransitionToBase.TO_BASE_COMPLETE)
            {
                SetNextSectionForTransitionToBase(ref sectionLink.m_TransitionToBaseStage);
            }
        }
        // Handle transition from base sections
        else if (sectionLink.m_TransitionFromBaseStage != cSection.eTransitionFromBase.FROM_BASE_NONE)
        {
            // Leaving the base also flattens the last turn's curve.
            m_LastTurnPlaced.m_bSectionNotCurved = true;

            // One bridge section, others are empty
            sectionLink.m_NoObstaclesUntilNextTurn = true;

            newSectionPosition = sectionLink.transform.localPosition + (newSectionPlacement * 50.0f);

            // Same advance-then-copy order as the to-base branch; COMPLETE stays until
            // GetRandomSection clears it.
            if (sectionLink.m_TransitionFromBaseStage != cSection.eTransitionFromBase.FROM_BASE_COMPLETE)
            {
                SetNextSectionForTransitionFromBase(ref sectionLink.m_TransitionFromBaseStage);
            }
        }
        else
        {
            newSectionPosition = sectionLink.transform.localPosition + (newSectionPlacement * 50.0f);
        }

        // Parenting to the manager makes localPosition relative to it, which is the space
        // ResetWorldPosition shifts.
        m_NewSectionInstance.transform.parent = transform;
        m_NewSectionInstance.transform.localPosition = newSectionPosition;
        m_NewSectionInstance.transform.localRotation = m_NewSectionRotation;
        m_NewSectionInstance.transform.localScale = Vector3.one;

        // IDs continue from the opening pieces: after PrepareGameStart leaves the counter at 1,
        // the first piece placed here gets ID 2.
        m_SectionsPlaced++;

        m_NewSectionScript.m_UniqueID = m_SectionsPlaced;
        m_NewSectionScript.m_SectionsPlacedBefore = sectionLink.m_SectionsPlacedBefore + 1;

        m_NewSectionScript.m_TransitionToBaseStage = sectionLink.m_TransitionToBaseStage;
        m_NewSectionScript.m_TransitionFromBaseStage = sectionLink.m_TransitionFromBaseStage;

        //Check for all active and finished sections on the scene
        for (int i = 0; i < MAX_NUMBER_OF_SECTIONS_ON_SCENE; i++)
        {
           
                // The first free slot wins. CanSectionBePlaced reports whether one exists; without
                // one the piece is not tracked in m_SectionOnScene, and m_SectionOnSceneID keeps
                // its old value.
                if (m_SectionOnScene[i] == null)
                {
                    m_SectionOnScene[i] = m_NewSectionScript;
                    m_NewSectionScript.m_SectionOnSceneID = i;

                    // A piece 17 on a branch of a both-ways turn starts locked. SetTurnPosition
                    // later unlocks the branch the runner keeps and resets the other.
                    if (sectionLink.m_Type == cSection.eSectionType.TYPE_TURN_BOTH && m_NewSectionScript.m_SectionNumberFromName == 17)
                    {
                        m_NewSectionScript.m_bLockSectionPlacement = true;
                    }
                    else
                    {
                        m_NewSectionScript.m_bLockSectionPlacement = false;
                    }
                    break;
                }
               
            }
        

        // Counts pieces in the current environment; GetRandomSection compares this count against
        // 12 and 19.
        m_NewSectionScript.m_PlacedOnEnvironment = sectionLink.m_PlacedOnEnvironment + 1;
        m_NewSectionScript.m_NextSectionEnvironmentType = sectionLink.m_NextSectionEnvironmentType;

        // If new section  is turn then it doesn't have section links, so assign them into a main script
        if (m_NewSectionScript.m_Type != cSection.eSectionType.TYPE_STRAIGHT)
        {
            // A turn takes the link's fresh countdown as the gap to the next turn and restarts the
            // after-turn count at -1, so the straight piece after it gets 0.
            m_NewSectionScript.m_SectionsBetweenTurns = sectionLink.m_NextTurnIn;
            m_NewSectionScript.m_SectionAfterTurn = -1;
            m_LastTurnPlaced = m_NewSectionScript;
            m_NewSectionScript.m_NoObstaclesUntilNextTurn = false;
        }
        // Copy section assign info for all other sections
        else
        {
            // Straight pieces inherit the no-obstacle flag and sit one step further from the last
            // turn.
            m_NewSectionScript.m_NoObstaclesUntilNextTurn = sectionLink.m_NoObstaclesUntilNextTurn;
            m_NewSectionScript.m_SectionsBetweenTurns = sectionLink.m_SectionsBetweenTurns;
            m_NewSectionScript.m_SectionAfterTurn = sectionLink.m_SectionAfterTurn + 1;
        }
        
        // BASE pieces are skipped, so m_LastPlacedEnvironment keeps the environment before the
        // base.
        if (m_NewSectionScript.m_EnvironmentType != eEnvironment.BASE)
        {
            m_LastPlacedEnvironment = m_NewSectionScript.m_EnvironmentType;
        }

        // During tutorial placement, piece 3 is kept flat and clear of obstacles until the next
        // turn.
        if (m_GameManager.m_TutorialManager.m_bTutorialSectionPlacement && m_NewSectionScript.m_SectionNumberFromName == 3)
        {
            m_NewSectionScript.m_bSectionNotCurved = true;
            m_NewSectionScript.m_NoObstaclesUntilNextTurn = true;
        }

        // The first piece leading into the base restarts the after-turn count at 0.
        if (sectionLink.m_EnvironmentType != eEnvironment.BASE && sectionLink.m_NextSectionEnvironmentType == eEnvironment.BASE)
        {
            m_NewSectionScript.m_SectionAfterTurn = 0;
        }

        return m_NewSectionScript;
    }

    public bool IsTurning()
    {
        return m_bActiveTurn;
    }

    /// <summary>
    /// Per-frame work once loading is done and the game is not paused. It handles turns on the
    /// current piece, starts shooting in the base, and measures each live piece's squared distance
    /// to the runner. Far pieces left behind are queued for removal, near pieces get collection
    /// sets and effects, and one queued piece is freed.
    /// </summary>
    void Update()
    {
        if (m_GameManager.IsGamePaused())
        {
            return;
        }

        if (m_bInitialLoading)
        {
            return;
        }

        if (m_MainSection)
        {
            if (m_MainSection.m_Type != cSection.eSectionType.TYPE_STRAIGHT)
            {
                SetTurnPosition();
            }

            // Shooting begins on BASE piece 17 once the runner is past the middle of its path and
            // the first linked piece ahead is number 6.
            if (m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE && m_MainSection.m_SectionNumberFromName == 17 && !m_GameManager.m_pShootingManager.IsShootingActive())
            {
                bool setShooting = false;

                if (m_MainSection.m_SectionNumberFromName == 17 && m_GameManager.GetCharacterController().m_fCurrentSplineProgress > 0.5f)
                {
                    // Only the first non-null link is examined; the break ends the search whether
                    // or not that link is piece 6.
                    for (int i = 0; i < 3; i++)
                    {
                        if (m_MainSection.m_NextSectionLink[i])
                        {
                            if (m_MainSection.m_NextSectionLink[i].m_SectionNumberFromName == 6)
                            {
                                setShooting = true;
                                cEasyMenu.GetInstance().HideButton(cButton.eButton.INGAME_USE_DRONE);
                            }
                            break;
                        }
                    }
                }

                if (setShooting)
                {
                    m_GameManager.m_pShootingManager.SetShootingActive(true);
                    m_GameManager.GetAnimationController().SetShooting(true);
                    m_CurveManager.ResetForBase(false);

                    // Disable power ups as they can get into shooting section and start interfering
                    for (int i = 0; i < (int)cBoostsManager.eBoosts.BOOST_COUNT; i++)
                    {
                        // The drone boost is the one boost left running.
                        if (i != (int)cBoostsManager.eBoosts.BOOST_DRONE && m_GameManager.m_BoostsManager.IsBoostActive((cBoostsManager.eBoosts)i))
                        {
                            m_GameManager.m_BoostsManager.DisableBoost((cBoostsManager.eBoosts)i, cBoostsManager.eBoosts.BOOST_COUNT);
                        }
                    }
                }
            }

        }
        
        Vector3 characterPosition = m_GameManager.GetCharacterController().transform.position;
        for (int i = 0; i < MAX_NUMBER_OF_SECTIONS_ON_SCENE; i++)
        {
            if (m_SectionOnScene[i])
            {                       
                // The squared distance avoids a square root, so the thresholds below are squares:
                // 900 is 30 units, 10000 is 100 and 14400 is 120.
                m_SectionOnScene[i].m_DistanceFromRunner = (m_SectionOnScene[i].transform.position - characterPosition).sqrMagnitude;

                // A piece with a null m_PreviousSectionTransform has been passed
                // (ChangeMainSection clears it) or was laid without a link. Once such a piece is
                // not the main piece and is more than 30 units away, it is marked and queued
                // exactly once.
                if (m_SectionOnScene[i].m_UniqueID != m_MainSection.m_UniqueID && m_SectionOnScene[i].m_PreviousSectionTransform == null && !m_SectionOnScene[i].m_bMarkForDelete)
                {                            
                    if (m_SectionOnScene[i].m_DistanceFromRunner > 900.0f)
                    {
                        m_SectionOnScene[i].m_bMarkForDelete = true;
                        m_SectionOnScene[i].m_bBorderSection = false;
                        m_SectionRemovalList.Enqueue(m_SectionOnScene[i]);
                        // Remembers the set name and number of the piece just left behind.
                        m_LastSectionSetName = m_SectionOnScene[i].m_CurrentSectionSet;
                        m_LastSectionNumber = m_SectionOnScene[i].m_SectionNumberFromName;
                    }
                }
                else
                {
                    // The main piece, linked pieces ahead and already-marked pieces land here.
                    // Collection sets are allowed within 120 units, and effects start within 100.
                    if (m_SectionOnScene[i].m_bPlaceCollectionSets == false)
                    {
                        if (m_SectionOnScene[i].m_DistanceFromRunner < 14400.0f)
                        {
                            m_SectionOnScene[i].m_bPlaceCollectionSets = true;
                        }
                    }
                    if (m_SectionOnScene[i].m_bEffectsActivated == false)
                    {
                        if (m_SectionOnScene[i].m_DistanceFromRunner < 10000.0f)
                        {
                            m_SectionOnScene[i].ActivateSectionEffects();
                        }
                    }
                }                          
            }
        }
            
        // Only one queued piece is freed per frame: its slot is emptied through m_SectionOnSceneID
        // and the piece is reset.
        if (m_SectionRemovalList.Count > 0 && m_MainSection)
        {
            cSection removedSection = null;

            removedSection = m_SectionRemovalList.Dequeue();
            m_SectionOnScene[removedSection.m_SectionOnSceneID] = null;
            removedSection.ResetSection();
        }
    }

    /// <summary>
    /// Moves m_MainSection on to the next piece and applies the effects of arriving there. These
    /// cover fog, lights, camera and animation for the bridge into the base, shooting state,
    /// difficulty, the mesh swap for the next environment, stats, ambient sound and the tutorial
    /// stage. lastEnvironment is captured first because every environment-change test below
    /// compares against it.
    /// </summary>
    public void ChangeMainSection()
    {
                
        eEnvironment lastEnvironment = m_MainSection.m_EnvironmentType;
        
        // The first non-null of the three links is followed.
        for (int i = 0; i < 3; i++)
        {
            if (m_MainSection.m_NextSectionLink[i])
            {                
                // A link with m_IgnorePlacementOffset 0 overlaps its predecessor, since it is the
                // piece placed at bridge COMPLETE. The runner therefore skips it and moves to that
                // link's first non-null link, and the skipped piece's back-reference is cleared so
                // that Update can cull it.
                if (m_MainSection.m_NextSectionLink[i].m_IgnorePlacementOffset == 0)
                {
                    // Transition to base bridges require placement offset
                    m_MainSection.m_NextSectionLink[i].m_PreviousSectionTransform = null;
                    for (int k = 0; k < 3; k++)
                    {
                        if (m_MainSection.m_NextSectionLink[i].m_NextSectionLink[k])
                        {
                            m_MainSection = m_MainSection.m_NextSectionLink[i].m_NextSectionLink[k];
                            break;
                        }
                    }
                }
                else
                {
                    m_MainSection = m_MainSection.m_NextSectionLink[i];
                }
                break;
            }
        }

        // Clearing the new main piece's back-reference makes it eligible for Update's culling once
        // the runner has moved past it.
        m_MainSection.m_PreviousSectionTransform = null;

        if (m_MainSection.m_Type == cSection.eSectionType.TYPE_STRAIGHT)
        {
            // Fog switches as soon as the runner is on a straight piece whose next environment
            // differs.
            if (m_MainSection.m_NextSectionEnvironmentType != m_MainSection.m_EnvironmentType)
            {
                m_CurveManager.ChangeFogSettings(m_MainSection.m_NextSectionEnvironmentType, false);
            }
            m_ChosenTurnDirection = cSection.eSectionDirection.DIRECTION_FORWARD;
        }

        m_MainSection.EnableLights();

        // Reaching bridge piece 3 starts the arrival into the base: camera, in-game highscore, fog
        // moved back unless on low quality, and the transition animation.
        if (m_MainSection.m_TransitionToBaseStage == cSection.eTransitionToBase.TO_BASE_BRIDGE_3)
        {
            m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_TRANSITION_TO_BASE);

            if (cInGameHighscore.GetInstance() != null)
            {
                cInGameHighscore.GetInstance().ShowInGameHighscore();
            }

            if (!m_GameManager.m_bLowQuality)
            {
                m_CurveManager.MoveFogBack();
            }

            m_GameManager.m_AnimationController.TriggerAnimation(cAnimationController.eType.TYPE_TRANSITION_TO_BASE);
        }
        else if (m_MainSection.m_TransitionToBaseStage == cSection.eTransitionToBase.TO_BASE_BRIDGE_2 && m_GameManager.m_bStartInAirDrop)
        {
            // On bridge piece 2 of a run that began with an air drop, the air drop ends and the
            // light is set for this piece's environment.
            m_GameManager.EndAirDrop();
            m_LightAdjustment.SwitchLight(m_MainSection.m_EnvironmentType, false, false);
        }
        else if (m_MainSection.m_TransitionToBaseStage == cSection.eTransitionToBase.TO_BASE_NONE && cInGameHighscore.GetInstance() != null)
        {
            // Outside any bridge stage, the in-game highscore is hidden.
            cInGameHighscore.GetInstance().HideInGameHighscore();
        }
        
        if (m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
        {
            // Back to normal if shooting is active
            if (m_MainSection.m_SectionNumberFromName != 6 && m_MainSection.m_SectionNumberFromName != 17 &&
                m_GameManager.m_pShootingManager.IsShootingActive())
            {
                // Shooting is switched off once the runner is on a base piece other than 6 or 17.
                m_GameManager.m_pShootingManager.SetShootingActive(false);
                m_GameManager.GetAnimationController().SetShooting(false);
            }
            
            // Entering the base from another environment raises difficulty and takes the next
            // environment from the cycle starting at m_LastPlacedEnvironment, which still holds
            // the environment before the base. For example, arriving from SNOW gives JUNGLE. The
            // bridge type is drawn before ReloadMeshes because that method filters transition
            // pieces by it.
            if (lastEnvironment != eEnvironment.BASE)
            {
                m_GameManager.m_AnimationController.ResetTransitionToBaseAnimation();
                m_GameManager.m_DifficultyLevel += 1;
                    
                eEnvironment nextEnvironment = eEnvironment.JUNGLE;
                switch (m_LastPlacedEnvironment)
                {
                    case eEnvironment.JUNGLE:
                        nextEnvironment = eEnvironment.TOWN;
                        break;

                    case eEnvironment.TOWN:
                        nextEnvironment = eEnvironment.SNOW;
                        break;

                    case eEnvironment.SNOW:
                        nextEnvironment = eEnvironment.JUNGLE;
                        break;
                }

                m_BaseBridgeType = GetBaseBridgeType(nextEnvironment);
                ReloadMeshes(m_LastPlacedEnvironment, nextEnvironment);
            }
        }
            
        // Stats record the environment just completed.
        if (m_MainSection.m_EnvironmentType != lastEnvironment)
        {
           
            switch(lastEnvironment)
            {
                case cSectionsManager.eEnvironment.JUNGLE:
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_JUNGLE, 
                                                                         cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                    break;

                case cSectionsManager.eEnvironment.BASE:
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_BASE, 
                                                                         cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                    break;

                case cSectionsManager.eEnvironment.TOWN:
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_TOWN, 
                                                                        cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                break;

                case cSectionsManager.eEnvironment.SNOW:
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_SNOW, 
                                                                        cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                break;
            };  // @switch (lastEnvironment) {

            cCharacterPerkManager.GetInstance().SetPerkScoreMultiplier();
            cCharacterPerkManager.GetInstance().SetPerkDiamondMultiplier();

            m_GameManager.m_AudioManager.ChangeAmbient(m_MainSection.m_EnvironmentType);
        }

        if (m_MainSection.m_EnvironmentType != lastEnvironment)
        {
            // Leaving the base raises difficulty again, so each full visit adds 2 to
            // m_DifficultyLevel. It also stops camera shake and shows the drone button when uses
            // remain.
            if (lastEnvironment == eEnvironment.BASE)
            {
                m_GameManager.m_DifficultyLevel += 1;
                m_GameManager.m_CameraManager.ToggleCameraShake(false);

                if (m_GameManager.m_DroneUsesLeftForRun > 0)
                {
                    cEasyMenu.GetInstance().ShowButton(cButton.eButton.INGAME_USE_DRONE, m_GameManager.m_DroneUsesLeftForRun);
                }
            }
          
            m_LightAdjustment.SwitchLight(m_MainSection.m_EnvironmentType, false, false);
            m_GameManager.m_AudioManager.ChangeAmbient(m_MainSection.m_EnvironmentType);

            m_GameManager.m_EnvironmentPerRun++;
        }
        
        // Check for any remaining section links
        if (m_MainSection.m_SectionAfterTurn == 0 || m_MainSection.m_EnvironmentType != lastEnvironment)
        {
            GetNextSection(m_MainSection, 0);
        }

        // In the tutorial, any non-BASE piece completes it, and piece 18 unlocks input.
        if (m_GameManager.m_TutorialManager.enabled)        
        {
            if (m_GameManager.m_TutorialManager.m_bTutorialEnabled)
            {
                if (m_MainSection.m_EnvironmentType != cSectionsManager.eEnvironment.BASE)
                {
                    m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.COMPLETE);
                }
                // Enable input on transition out of tutorial
                if (m_MainSection.m_SectionNumberFromName == 18)
                {
                    m_GameManager.m_TutorialManager.m_bInputLocked = false;
                }
            }
        }
    }
    
    /// <summary>
    /// Walks forward along the first non-null link of each straight piece, counting steps in
    /// afterTurn. It stops at the first piece that is not straight or has no links, and changes no
    /// state.
    /// </summary>
    public void GetNextSection(cSection section, int afterTurn)
    {
        if (section.m_Type == cSection.eSectionType.TYPE_STRAIGHT)
        {
            for (int i = 0; i < 3; i++)
            {
                if (section.m_NextSectionLink[i])
                {
                    afterTurn++;
                    GetNextSection(section.m_NextSectionLink[i], afterTurn);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// True when m_SectionOnScene has a free slot, meaning CreateSectionInstance can register
    /// another piece.
    /// </summary>
    public bool CanSectionBePlaced()
    {
        for (int i = 0; i < m_SectionOnScene.Length; i++)
        {
            if (m_SectionOnScene[i] == null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Computes the runner's world position and Euler rotation on m_MainSection for a progress from
    /// 0 to 1 along the piece. Offsets are built in the piece's own axes, and a 180° yaw is added
    /// to the piece's rotation. A straight runs from +25 to -25 along its forward axis, with 0.5 at
    /// the centre. Turns stay straight until 0.2, follow a quarter circle of radius 15 until 0.8,
    /// and then run sideways.
    /// </summary>
    public void GetMovementSpline(float sectionProgress, cCharacterController.eLane characterLane, ref Vector3 position, ref Vector3 rotation)
    {
        Transform sectionTransform = m_MainSection.transform;

        cSection.eSectionType checkSection = m_MainSection.m_Type;

        Vector3 newRotation = new Vector3(0.0f, 180.0f, 0.0f);
        Vector3 newPosition = new Vector3();
        // A both-ways turn counts as straight up to 0.2. From 0.2 to 0.5 the runner's lane picks
        // the side (the middle lane stays straight); from 0.5 the direction chosen in
        // SetTurnPosition decides, and FORWARD keeps it straight.
        if (checkSection == cSection.eSectionType.TYPE_TURN_BOTH)
        {
            checkSection = cSection.eSectionType.TYPE_STRAIGHT;

            if (sectionProgress > 0.2f)
            {
                if (sectionProgress < 0.5f)
                {
                    if (characterLane == cCharacterController.eLane.LANE_LEFT)
                    {
                        checkSection = cSection.eSectionType.TYPE_TURN_LEFT;
                    }
                    else if (characterLane == cCharacterController.eLane.LANE_RIGHT)
                    {
                        checkSection = cSection.eSectionType.TYPE_TURN_RIGHT;
                    }
                }
                else  // @if (sectionProgress < 0.5f) {
                {
                    if (m_ChosenTurnDirection == cSection.eSectionDirection.DIRECTION_LEFT)
                    {
                        checkSection = cSection.eSectionType.TYPE_TURN_LEFT;
                    }
                    else if (m_ChosenTurnDirection == cSection.eSectionDirection.DIRECTION_RIGHT)
                    {
                        checkSection = cSection.eSectionType.TYPE_TURN_RIGHT;
                    }
                }
            }
        }  // @if (checkSection == cSection.eSectionType.TYPE_TURN_BOTH) {

        switch (checkSection)
        {
            case cSection.eSectionType.TYPE_STRAIGHT:
                {
                    // For example, progress 0.2 gives -forward × (-15), which is 15 units ahead of
                    // the centre along forward.
                    newPosition = -sectionTransform.forward * (-25.0f + 50.0f * sectionProgress);
                    break;
                }

            case cSection.eSectionType.TYPE_TURN_LEFT:
                {
                    if (sectionProgress <= 0.2f)
                    {
                        newPosition = -sectionTransform.forward * (-25.0f + 50.0f * sectionProgress);
                    }
                    else if (sectionProgress >= 0.8f)
                    {
                        // From 0.8 on the runner moves along +right, at 15 units at 0.8 and 25 at
                        // 1.0, with a -90° yaw added.
                        newPosition = -sectionTransform.right * (25.0f - 50.0f * sectionProgress);
                        newRotation.y += -90.0f;
                    }
                    else
                    {
                        // Remaps 0.2–0.8 to 0–1. With θ = 90° × newProgress, the point
                        // forward·15·(1 − sin θ) + right·15·(1 − cos θ) traces a quarter circle of
                        // radius 15 centred at forward·15 + right·15. It runs from forward·15,
                        // where the straight part ends, to right·15, where the exit part starts,
                        // while the yaw turns linearly to -90°. For example, newProgress 0.5 gives
                        // about forward·4.39 + right·4.39.
                        float newProgress = (sectionProgress - 0.2f) / 0.6f;

                        Vector3 firstPosition = (sectionTransform.forward * (15.0f)) - (sectionTransform.forward * 15.0f * (Mathf.Sin(newProgress * 90.0f * Mathf.Deg2Rad)));


                        Vector3 secondPosition = (sectionTransform.right * 15.0f * (1.0f - Mathf.Cos(newProgress * 90.0f * Mathf.Deg2Rad)));


                        newPosition = secondPosition + firstPosition;
                        newRotation.y += -90.0f * newProgress;
                    }

                    break;
                }

            case cSection.eSectionType.TYPE_TURN_RIGHT:
                {
                    if (sectionProgress <= 0.2f)
                    {
                        newPosition = -sectionTransform.forward * (-25.0f + 50.0f * sectionProgress);
                    }
                    else if (sectionProgress >= 0.8f)
                    {
                        // Mirror of the left exit along -right: 15 units at 0.8 and 25 at 1.0 on
                        // that side, with a +90° yaw.
                        newPosition = -sectionTransform.right * (-25.0f + 50.0f * sectionProgress);
                        newRotation.y += 90.0f;
                    }
                    else
                    {
                        // The same quarter circle as the left turn, but bending toward -right
                        // while the yaw rises to +90°.
                        float newProgress = (sectionProgress - 0.2f) / 0.6f;

                        Vector3 firstPosition = (sectionTransform.forward * (15.0f)) - (sectionTransform.forward * 15.0f * (Mathf.Sin(newProgress * 90.0f * Mathf.Deg2Rad)));


                        Vector3 secondPosition = (-sectionTransform.right * 15.0f * (1.0f - Mathf.Cos(newProgress * 90.0f * Mathf.Deg2Rad)));


                        newPosition = secondPosition + firstPosition;
                        newRotation.y += 90.0f * newProgress;
                    }

                    break;
                }
        }

        // Offsets are added to the piece's world transform, so the rotation is the piece's Euler
        // angles plus the local yaw.
        rotation = sectionTransform.eulerAngles + newRotation;
        position = sectionTransform.position + newPosition;
    }

    /// <summary>
    /// Runs each frame while the main piece is a turn. It flags the turn as active, commits to a
    /// direction once the runner is in a side lane or continue mode is on, plays the turn animation
    /// and drone sound, and bends the curved world that way. The commit happens once per turn
    /// because it needs m_ChosenTurnDirection still at FORWARD, which ChangeMainSection restores on
    /// the next straight piece.
    /// </summary>
    public void SetTurnPosition()
    {
        Vector3 playerPos = m_GameManager.GetCharacterController().transform.position;
        Vector3 sectionPos = m_MainSection.transform.position;

        // Active from spline progress 0.21 to 0.7, inside the 0.2–0.8 span where GetMovementSpline
        // bends the path.
        m_bActiveTurn = (m_GameManager.GetCharacterController().m_fCurrentSplineProgress > 0.21f && m_GameManager.GetCharacterController().m_fCurrentSplineProgress < 0.7f);

        m_bTurnAnimaitonBlend = m_bActiveTurn;

        // Outside that window, both turn animations are cleared every frame.
        if (!m_bActiveTurn)
        {
            m_GameManager.m_AnimationController.SetLeftTurn(false);
            m_GameManager.m_AnimationController.SetRightTurn(false);
        }

        // Gate on world X and Z: both of the runner's coordinates must exceed the piece's
        // coordinates minus 15.
        if (playerPos.x > (sectionPos.x - 15.0) && playerPos.z > (sectionPos.z - 15.0))
        {
            cCharacterController.eLane characterLane = m_GameManager.GetCharacterController().m_TargetLane;
            // A direction is chosen only while the turn is active and still FORWARD, and only when
            // the target lane is a side lane or continue mode is on.
            if (m_bActiveTurn && m_ChosenTurnDirection == cSection.eSectionDirection.DIRECTION_FORWARD && (characterLane != cCharacterController.eLane.LANE_MIDDLE || m_GameManager.m_bContinueMode) )
            {
                // Chosen by player
                if (m_MainSection.m_Type == cSection.eSectionType.TYPE_TURN_LEFT)
                {
                    m_ChosenTurnDirection = cSection.eSectionDirection.DIRECTION_LEFT;
                }
                else if (m_MainSection.m_Type == cSection.eSectionType.TYPE_TURN_RIGHT)
                {
                    m_ChosenTurnDirection = cSection.eSectionDirection.DIRECTION_RIGHT;
                }
                // If chosen turn, then delete previously instantiated section
                else
                {
                    // On a both-ways turn, a left lane becomes direction value 2 and anything else
                    // value 1, so the middle lane in continue mode takes 1. The branch index to
                    // drop is 2 when the direction is DIRECTION_LEFT and 1 otherwise. That branch
                    // is reset and unlinked, and the kept branch, locked when
                    // CreateSectionInstance placed its piece 17, is unlocked.
                    m_ChosenTurnDirection = (cSection.eSectionDirection)(characterLane == cCharacterController.eLane.LANE_LEFT ? 2 : 1);

                    int deletedIndex = (m_ChosenTurnDirection == cSection.eSectionDirection.DIRECTION_LEFT ? 2 : 1);
                    if (m_MainSection.m_NextSectionLink[deletedIndex])
                    {
                        m_MainSection.m_NextSectionLink[deletedIndex].ResetSection();
                        m_MainSection.m_NextSectionLink[deletedIndex] = null;
                    }

                    deletedIndex = (deletedIndex == 2 ? 1 : 2);

                    m_MainSection.m_NextSectionLink[deletedIndex].m_bLockSectionPlacement = false;
                }

                if (m_ChosenTurnDirection == cSection.eSectionDirection.DIRECTION_LEFT)
                {
                    m_GameManager.m_AnimationController.SetLeftTurn(true);

                    if (m_GameManager.GetCharacterController().IsDroneActivated())
                    {
                        m_GameManager.GetCharacterController().m_Drone.PlayTurnSound();
                    }
                }
                else if (m_ChosenTurnDirection == cSection.eSectionDirection.DIRECTION_RIGHT)
                {
                    m_GameManager.m_AnimationController.SetRightTurn(true);
                    if (m_GameManager.GetCharacterController().IsDroneActivated())
                    {
                        m_GameManager.GetCharacterController().m_Drone.PlayTurnSound();
                    }
                }

                // A not-curved main piece that is a plain left or right turn resets the curve for
                // the base right after the new curve is generated.
                if (m_CurveManager)
                {
                    m_CurveManager.GenerateNewCurve(m_ChosenTurnDirection, false);
                    if (m_MainSection.m_bSectionNotCurved && m_MainSection.m_Type != cSection.eSectionType.TYPE_TURN_BOTH)
                    {
                        m_CurveManager.ResetForBase(false);
                    }
                }
            }

            // A flat both-ways turn resets the curve once and then clears its flag, so later
            // frames skip this.
            if (m_MainSection.m_Type == cSection.eSectionType.TYPE_TURN_BOTH && m_CurveManager && m_MainSection.m_bSectionNotCurved)
            {
                m_MainSection.m_bSectionNotCurved = false;
                m_CurveManager.ResetForBase(false);
            }
        }
    }

    // Left turn in corner, assign offset right away, straight forward
    private void SetLeftTurnOffset(cSection.eSectionDirection currentOffset, ref Vector3 placementOffset)
    {
        // The mapping is FORWARD→LEFT→BACK→RIGHT→FORWARD. The next piece goes one unit along the
        // chosen axis (scaled by 50 in CreateSectionInstance), and its yaw and direction go into
        // the shared m_NewSection fields. For example, travelling DIRECTION_FORWARD sends the next
        // piece along Vector3.left with a 90° yaw.
        switch (currentOffset)
        {
            case cSection.eSectionDirection.DIRECTION_FORWARD:
                {
                    placementOffset = Vector3.left;
                    m_NewSectionRotation.eulerAngles = Vector3.up * 90.0f;
                    m_NewSectionDirection = cSection.eSectionDirection.DIRECTION_LEFT;
                    break;
                }

            case cSection.eSectionDirection.DIRECTION_LEFT:
                {
                    placementOffset = Vector3.back;
                    m_NewSectionRotation.eulerAngles = Vector3.zero;
                    m_NewSectionDirection = cSection.eSectionDirection.DIRECTION_BACK;
                    break;
                }

            case cSection.eSectionDirection.DIRECTION_RIGHT:
                {
                    placementOffset = Vector3.forward;
                    m_NewSectionRotation.eulerAngles = Vector3.up * 180.0f;
                    m_NewSectionDirection = cSection.eSectionDirection.DIRECTION_FORWARD;
                    break;
                }

            case cSection.eSectionDirection.DIRECTION_BACK:
                {
                    placementOffset = Vector3.right;
                    m_NewSectionRotation.eulerAngles = Vector3.up * 270.0f;
                    m_NewSectionDirection = cSection.eSectionDirection.DIRECTION_RIGHT;
                    break;
                }
        }
    }
    // Right turn in corner, assign offset right away, straight forward
    private void SetRightTurnOffset(cSection.eSectionDirection currentOffset, ref Vector3 placementOffset)
    {
        // The inverse of the left mapping: FORWARD→RIGHT→BACK→LEFT→FORWARD, each with its own axis
        // and a yaw of 0°, 90°, 180° or 270°. A direction outside the four cases leaves every
        // output untouched.
        switch (currentOffset)
        {
            case cSection.eSectionDirection.DIRECTION_FORWARD:
                {
                    placementOffset = Vector3.right;
                    m_NewSectionRotation.eulerAngles = Vector3.up * 270.0f;
                    m_NewSectionDirection = cSection.eSectionDirection.DIRECTION_RIGHT;
                    break;
                }

            case cSection.eSectionDirection.DIRECTION_LEFT:
                {
                    placementOffset = Vector3.forward;
                    m_NewSectionRotation.eulerAngles = Vector3.up * 180.0f;
                    m_NewSectionDirection = cSection.eSectionDirection.DIRECTION_FORWARD;
                    break;
                }

            case cSection.eSectionDirection.DIRECTION_RIGHT:
                {
                    placementOffset = Vector3.back;
                    m_NewSectionRotation.eulerAngles = Vector3.zero;
                    m_NewSectionDirection = cSection.eSectionDirection.DIRECTION_BACK;
                    break;
                }

            case cSection.eSectionDirection.DIRECTION_BACK:
                {
                    placementOffset = Vector3.left;
                    m_NewSectionRotation.eulerAngles = Vector3.up * 90.0f;
                    m_NewSectionDirection = cSection.eSectionDirection.DIRECTION_LEFT;
                    break;
                }
        }
    }

    /// <summary>
    /// Ready only when no mesh is loading, every pooled piece has reached PRE_GAME_COMPLETE and every
    /// piece in the scene IN_GAME_GEMS (its gems wait for the runner to come near).
    /// </summary>
    public bool IsEnvironmentLoaded()
    {
        // Meshes still streaming, or the initial load still running, count as not loaded.
        if (m_MeshesManager.IsLoading() || m_bInitialLoading)
        {
            return false;
        }

        // Pools are checked for the four real environments only, and null entries are skipped.
        for (int i = 0; i < (int)cSectionsManager.eEnvironment.COUNT; i++)
        {
            for (int k = 0; k < m_SectionsPool[i].Count; k++)
            {
                if (m_SectionsPool[i][k] && m_SectionsPool[i][k].m_LoadingProgress < cSection.eProgress.PRE_GAME_COMPLETE)
                {
                    return false;
                }
            }
        }

        if (m_SectionOnScene != null)
        {
            for (int i = 0; i < m_SectionOnScene.Length; i++)
            {
                if (m_SectionOnScene[i] != null && m_SectionOnScene[i].m_LoadingProgress < cSection.eProgress.IN_GAME_GEMS)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Subtracts offset from the local position of every live piece, so their positions relative to
    /// each other are unchanged. Pooled pieces not on the scene are left where they are.
    /// </summary>
    public void ResetWorldPosition(Vector3 offset)
    {
        for (int i = 0; i < m_SectionOnScene.Length; i++)
        {
            if (m_SectionOnScene[i])
            {
                m_SectionOnScene[i].transform.localPosition -= offset;
            }
        }
    }

    /// <summary>
    /// Fills the pools over many frames. Each Resources.Load is followed by a yield, so
    /// instantiation comes a frame later, and progress is reported through cGameInit before each
    /// load. Environments are walked in enum order from JUNGLE up to COUNT, and afterwards every
    /// piece is parked below the origin. The store manager is then awaited to choose the starting
    /// environment, the opening pieces are laid unless the tutorial shows at start, and
    /// m_bInitialLoading is cleared last.
    /// </summary>
    IEnumerator LoadAllSections()
    {
        float timeOut = 0.0f;
        // Waits one frame when cGameInit is not yet available.
        if (cGameInit.m_Instance == null && timeOut < 2.0f)
        {
            timeOut += 1.0f / 30.0f;
            yield return null;
        }


        GameObject sectionInstance = null;
        StringBuilder resourcePath = new StringBuilder();
        Object loadedObject = null;
        eEnvironment env = cSectionsManager.eEnvironment.JUNGLE;
        while (env != cSectionsManager.eEnvironment.COUNT)
        {
            resourcePath.Remove(0, resourcePath.Length);

            m_SectionsPool[(int)env] = new List<cSection>();

            // Starting section
            if (env == cSectionsManager.eEnvironment.JUNGLE)
            {
                // Only JUNGLE has piece 00, which PrepareGameStart uses as the very first opening
                // piece.
                if (cGameInit.m_Instance)
                {
                    cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                }

                loadedObject = Resources.Load("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section00");

                yield return null;

                sectionInstance = Instantiate(loadedObject) as GameObject;
                sectionInstance.transform.parent = transform;
                sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());
            }

            // Normal sections
            

			int allowedCount = m_SectionsAllowedList.Count;

			// Paths take the form "Environments/<ENV>/env_<ENV>_section" plus a two-digit number,
			// for example "Environments/TOWN/env_TOWN_section05" for number 5. Each prefab is
			// loaded once and instantiated twice.
			for (int index = 0; index < allowedCount; ++index)
            {
                resourcePath.Append("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section").AppendFormat("{0:00}", m_SectionsAllowedList[index]);

                if (cGameInit.m_Instance)
                {
                    cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                }

                loadedObject = Resources.Load(resourcePath.ToString());

                yield return null;

                for (int i = 0; i < 2; i++)
                {
                    sectionInstance = Instantiate(loadedObject) as GameObject;
                    sectionInstance.transform.parent = transform;
                    sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                    m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());
                    // The builder is emptied after the instances are made, so the next number
                    // starts from an empty path.
                    resourcePath.Remove(0, resourcePath.Length);
                }
            }

            // BASE also pools the transition-out pieces that SetSectionToPlace asks for: piece 6
            // four times, 7 and 8 three times each, 18 and 19 twice each, and exit piece 16 once.
            if (env == cSectionsManager.eEnvironment.BASE)
            {

                if (cGameInit.m_Instance)
                {
                    cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                }

                loadedObject = Resources.Load("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section06");

                yield return null;

                for (int i = 0; i < 4; i++)
                {
                    sectionInstance = Instantiate(loadedObject) as GameObject;
                    sectionInstance.transform.parent = transform;
                    sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                    m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());
                }

                if (cGameInit.m_Instance)
                {
                    cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                }

                loadedObject = Resources.Load("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section07");

                yield return null;

                for (int i = 0; i < 3; i++)
                {
                    sectionInstance = Instantiate(loadedObject) as GameObject;
                    sectionInstance.transform.parent = transform;
                    sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                    m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());
                }

                if (cGameInit.m_Instance)
                {
                    cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                }

                loadedObject = Resources.Load("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section08");
                
                yield return null;

                for (int i = 0; i < 3; i++)
                {
                    sectionInstance = Instantiate(loadedObject) as GameObject;
                    sectionInstance.transform.parent = transform;
                    sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                    m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());
                }

                if (cGameInit.m_Instance)
                {
                    cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                }

                loadedObject = Resources.Load("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section18");

                yield return null;

                for (int i = 0; i < 2; i++)
                {
                    sectionInstance = Instantiate(loadedObject) as GameObject;
                    sectionInstance.transform.parent = transform;
                    sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                    m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());
                }

                if (cGameInit.m_Instance)
                {
                    cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                }

                loadedObject = Resources.Load("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section19");

                yield return null;

                for (int i = 0; i < 2; i++)
                {
                    sectionInstance = Instantiate(loadedObject) as GameObject;
                    sectionInstance.transform.parent = transform;
                    sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                    m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());
                }

                if (cGameInit.m_Instance)
                {
                    cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                }

                loadedObject = Resources.Load("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section16");

                yield return null;

                for (int i = 0; i < 1; i++)
                {
                    sectionInstance = Instantiate(loadedObject) as GameObject;
                    sectionInstance.transform.parent = transform;
                    sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                    m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());
                }
            }

            if (cGameInit.m_Instance)
            {
                cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
            }

            // Piece 17, used around environment changes, gets MAX_NUMBER_OF_SECTIONS_ON_SCENE − 3
            // copies per environment.
            loadedObject = Resources.Load("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section17");

            yield return null;

            for (int i = 0; i < (MAX_NUMBER_OF_SECTIONS_ON_SCENE - 3); i++)
            {
                sectionInstance = Instantiate(loadedObject) as GameObject;
                sectionInstance.transform.parent = transform;
                sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());
            }

            // Turns
            for (int i = 1; i < 4; i++)
            {
                // Turn prefabs turn01 to turn03 match GetRandomSection's turn numbers 1 (both
                // ways), 2 (left) and 3 (right), with two copies of each.
                if (cGameInit.m_Instance)
                {
                    cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                }

                loadedObject = Resources.Load("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section_turn0" + i);

                yield return null;

                for (int k = 0; k < 2; k++)
                {
                    sectionInstance = Instantiate(loadedObject) as GameObject;
                    sectionInstance.transform.parent = transform;
                    sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                    m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());
                }
            }

            // Transition to base sections
            if (env != cSectionsManager.eEnvironment.BASE)
            {
                // Bridge pieces 1 to 3 come in up to three variants: a for every non-BASE
                // environment, b for all but TOWN, and c for all but JUNGLE. JUNGLE therefore has
                // a and b, TOWN a and c, and SNOW all three. Each one is flagged
                // m_bTransitionToBase so that GetSectionFromPool and ReloadMeshes can filter it by
                // bridge type.
                for(int i =1; i < 4; i++)
                {
                    if (cGameInit.m_Instance)
                    {
                        cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                    }

                    resourcePath.Append("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section_transition_a").AppendFormat("{0:00}", i);
                    loadedObject = Resources.Load(resourcePath.ToString());

                    yield return null;

                    sectionInstance = Instantiate(loadedObject) as GameObject;
                    sectionInstance.transform.parent = transform;
                    sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                    sectionInstance.GetComponent<cSection>().m_bTransitionToBase = true;
                    m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());

                    resourcePath.Remove(0, resourcePath.Length);
                    if (env != cSectionsManager.eEnvironment.TOWN)
                    {
                        if (cGameInit.m_Instance)
                        {
                            cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                        }

                        resourcePath.Append("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section_transition_b").AppendFormat("{0:00}", i);
                        loadedObject = Resources.Load(resourcePath.ToString());

                        yield return null;

                        sectionInstance = Instantiate(loadedObject) as GameObject;
                        sectionInstance.transform.parent = transform;
                        sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                        sectionInstance.GetComponent<cSection>().m_bTransitionToBase = true;

                        m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());

                        resourcePath.Remove(0, resourcePath.Length);
                    }
                    if (env != cSectionsManager.eEnvironment.JUNGLE)
                    {
                        if (cGameInit.m_Instance)
                        {
                            cGameInit.m_Instance.UpdateLoadingProgress(0.06f);
                        }

                        resourcePath.Append("Environments/" + env.ToString() + "/env_" + env.ToString() + "_section_transition_c").AppendFormat("{0:00}", i);
                        loadedObject = Resources.Load(resourcePath.ToString());

                        yield return null;

                        sectionInstance = Instantiate(loadedObject) as GameObject;
                        sectionInstance.transform.parent = transform;
                        sectionInstance.GetComponent<cSection>().m_SectionManager = this;
                        sectionInstance.GetComponent<cSection>().m_bTransitionToBase = true;

                        m_SectionsPool[(int)env].Add(sectionInstance.GetComponent<cSection>());

                        resourcePath.Remove(0, resourcePath.Length);
                    }
                }
            }

            // Enum arithmetic moves to the next environment, and the loop ends at COUNT.
            env += 1;
        }


        for (int envIndex = 0; envIndex < (int)cSectionsManager.eEnvironment.COUNT; envIndex++)
        {
            for (int j = 0; j < m_SectionsPool[envIndex].Count; j++)
            {
                // Pieces are parked 500 units below the origin until they are placed.
                m_SectionsPool[envIndex][j].transform.position = Vector3.up * -500.0f;
            }
        }

        // Give soomla a chance to load stuff
        yield return null;
        // The starting area comes from the store: wait for its manager, then up to 4 seconds for
        // its sync. A sync still pending falls back to the backup starting area. Otherwise the
        // first equipped starting-area item wins, checked in the order jungle, town, snow, with
        // JUNGLE as the default.
        while (ElneRex.cFatStoreManager.GetInstance() == null)
        {
            yield return null;
        }

        float soomlaTimer = 0.0f;
        while (ElneRex.cFatStoreManager.GetInstance().IsWaitingForSoomlaSync()
            && soomlaTimer < 4.0f)
        {
            soomlaTimer += Time.deltaTime;
            yield return null;
        }

        if (ElneRex.cFatStoreManager.GetInstance().IsWaitingForSoomlaSync())
        {
            cTweakables.m_StartInEnvironment = cTweakables.GetBackupStartingArea();
        }
        else if (ElneRex.cFatStoreManager.GetInstance().IsEquipped("Starting_Area_Jungle"))
        {
            cTweakables.m_StartInEnvironment = cSectionsManager.eEnvironment.JUNGLE;
        }
        else if (ElneRex.cFatStoreManager.GetInstance().IsEquipped("Starting_Area_Town"))
        {
            cTweakables.m_StartInEnvironment = cSectionsManager.eEnvironment.TOWN;
        }
        else if (ElneRex.cFatStoreManager.GetInstance().IsEquipped("Starting_Area_Snow"))
        {
            cTweakables.m_StartInEnvironment = cSectionsManager.eEnvironment.SNOW;
        }
        else
        {
            cTweakables.m_StartInEnvironment = cSectionsManager.eEnvironment.JUNGLE;
        }

        
        // Drawn before PrepareGameStart so that bridge-piece lookups for the starting environment
        // see it.
        m_BaseBridgeType = GetBaseBridgeType(cTweakables.m_StartInEnvironment);

        if (m_GameManager.m_bShowTutorialOnGameStart == false)
        {
            PrepareGameStart();
        }

        // ResetGame's mesh swap unloads from this environment.
        m_MeshesLoaded = cTweakables.m_StartInEnvironment;
        // Update and IsEnvironmentLoaded stay idle until this point.
        m_bInitialLoading = false;

        yield return null;
    }

    /// <summary>
    /// Linear search for the first unplaced piece with the given type and number in one
    /// environment's pool. With bTransition set, only pieces flagged m_bTransitionToBase and
    /// matching the current m_BaseBridgeType qualify. Returns null when every matching piece is
    /// already placed.
    /// </summary>
    public cSection GetSectionFromPool(cSectionsManager.eEnvironment environment, cSection.eSectionType type, int number, bool bTransition = false)
    {
        int iEnvironment = (int)environment;

        if (bTransition)
        {
            // Don't allow transition section to be placed if alreayd placed, needs to be regenerated
            for (int i = 0; i < m_SectionsPool[iEnvironment].Count; i++)
            {
                if (m_SectionsPool[iEnvironment][i].m_bTransitionToBase && m_SectionsPool[iEnvironment][i].m_BaseBridgeType == m_BaseBridgeType)
                {
                    if (m_SectionsPool[iEnvironment][i].m_Type == type && m_SectionsPool[iEnvironment][i].m_SectionNumberFromName == number && !m_SectionsPool[iEnvironment][i].m_bSectionPlaced)
                    {
                        return m_SectionsPool[iEnvironment][i];
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < m_SectionsPool[iEnvironment].Count; i++)
            {
                if (m_SectionsPool[iEnvironment][i].m_Type == type && m_SectionsPool[iEnvironment][i].m_SectionNumberFromName == number && !m_SectionsPool[iEnvironment][i].m_bSectionPlaced)
                {
                    return m_SectionsPool[iEnvironment][i];
                }
            }
        }

        return null;
    }

    public bool CheckIfSectionIsAvailableinPool()
    {
        return false;
    }

    /// <summary>
    /// Returns to the pre-run state. It swaps meshes to the environment the next run starts in
    /// (JUNGLE under the tutorial), drawing the bridge type first because ReloadMeshes filters by
    /// it. It then resets turn and counter state, resets and empties every live slot, and restores
    /// light, curve, fog and gun. The swap is instant and returns early when that environment is
    /// already loaded.
    /// </summary>
    public void ResetGame()
    {
        if (m_GameManager.m_TutorialManager.m_bTutorialEnabled)
        {
            m_BaseBridgeType = GetBaseBridgeType(cSectionsManager.eEnvironment.JUNGLE);

            if (m_MeshesLoaded != cSectionsManager.eEnvironment.JUNGLE)
            {
                ReloadMeshes(m_MeshesLoaded, cSectionsManager.eEnvironment.JUNGLE, true);
            }
        }
        else
        {
            m_BaseBridgeType = GetBaseBridgeType(cTweakables.m_StartInEnvironment);
            ReloadMeshes(m_MeshesLoaded, cTweakables.m_StartInEnvironment, true);
        }

        m_NewSectionInstance = null;
        m_NewSectionScript = null;
        m_NewSectionDirection = cSection.eSectionDirection.DIRECTION_FORWARD;
        m_ChosenTurnDirection = cSection.eSectionDirection.DIRECTION_FORWARD;        
        // Set before ChangeFogSettings below reads it.
        m_LastPlacedEnvironment = cTweakables.m_StartInEnvironment;
        m_MainSection = null;
        m_bActiveTurn = false;
        m_bTurnAnimaitonBlend = false;
        m_SectionsPlaced = 0;
        m_GemsPlaced = 0;
        m_fTurnDistanceTravelled = 0.0f;
        m_bTransitionToBaseAllowed = false;

        for (int i = 0; i < MAX_NUMBER_OF_SECTIONS_ON_SCENE; i++)
        {
            if (m_SectionOnScene[i])
            {
                m_SectionOnScene[i].ResetSection();
                m_SectionOnScene[i] = null;
            }
        }

        m_LightAdjustment.SwitchLight(cSectionsManager.eEnvironment.JUNGLE, true, true);

        m_CurveManager.GenerateNewCurve(cSection.eSectionDirection.DIRECTION_FORWARD, true);
        m_CurveManager.ChangeFogSettings(m_LastPlacedEnvironment, true);
        
        m_GameManager.GetCharacterController().m_cRunnerScript.SetGunActive(false);
    }

    /// <summary>
    /// Lays the three opening pieces along the manager's Z axis, each yawed 180°: the JUNGLE piece
    /// 00, then piece 17 twice in the starting environment. Each position is back × offset +
    /// forward × 50, so offsets 50, 75 and 25 give Z values of 0, -25 and 25. The order matters
    /// because CreateStartSection links each piece to those already in slots 0 and 1, and the third
    /// becomes m_MainSection.
    /// </summary>
    public void PrepareGameStart()
    {
        CreateStartSection(50.0f, 180.0f, 0, cSectionsManager.eEnvironment.JUNGLE);
        CreateStartSection(75.0f, 180.0f, 1, cTweakables.m_StartInEnvironment);
        CreateStartSection(25.0f, 180.0f, 2, cTweakables.m_StartInEnvironment);

        m_LightAdjustment.SwitchLight(cSectionsManager.eEnvironment.JUNGLE, true, true);

        m_CurveManager.ChangeFogSettings(cTweakables.m_StartInEnvironment, true);
        m_CurveManager.GenerateNewCurve(cSection.eSectionDirection.DIRECTION_FORWARD, true);

        m_GameManager.m_AudioManager.ChangeAmbient(cTweakables.m_StartInEnvironment);
    }

    /// <summary>
    /// Tutorial version with three BASE pieces chosen by the tutorial manager, at Z 25, 75 and 125,
    /// where piece 0 becomes m_MainSection. m_LastPlacedEnvironment is set to SNOW so that leaving
    /// the base cycles on to JUNGLE.
    /// </summary>
    public void PrepareTutorialStartSections()
    {
        CreateStartSection(25.0f, 180.0f, 0, cSectionsManager.eEnvironment.BASE, true);
        CreateStartSection(-25.0f, 180.0f, 1, cSectionsManager.eEnvironment.BASE, true);
        CreateStartSection(-75.0f, 180.0f, 2, cSectionsManager.eEnvironment.BASE, true);

        m_CurveManager.ResetForBase(true);

        m_CurveManager.ChangeFogSettings(cSectionsManager.eEnvironment.BASE, true);

        m_GameManager.m_AudioManager.ChangeAmbient(cSectionsManager.eEnvironment.BASE);

        m_LastPlacedEnvironment = cSectionsManager.eEnvironment.SNOW;

        m_LightAdjustment.SwitchLight(cSectionsManager.eEnvironment.BASE, false, true);

        m_GameManager.PrepareStartRun();
    }

    /// <summary>
    /// Places one opening piece into scene slot number. Without the tutorial, number 0 takes piece
    /// 00 and the later ones piece 17; with it, the tutorial manager supplies number and type.
    /// m_SectionsPlaced is set to number − 1, giving IDs -1, 0 and 1, and m_SectionOnSceneID equals
    /// the slot. A piece with a previous transform takes that piece's countdown minus one.
    /// </summary>
    private void CreateStartSection(float offset, float rotation, int number, eEnvironment environment, bool bTutorial = false)
    {
        int sectionNumber = 0;
        cSection.eSectionType checkSection = cSection.eSectionType.TYPE_STRAIGHT;

        if (number > 0)
        {
            sectionNumber = 17;
        }

        if (bTutorial)
        {
            m_GameManager.m_TutorialManager.GetNextSectionNumber(out sectionNumber, out checkSection);
        }

        Vector3 newSectionPlacement = Vector3.forward;

        m_NewSectionScript = GetSectionFromPool(environment, checkSection, sectionNumber);
        m_NewSectionInstance = m_NewSectionScript.gameObject;
        m_NewSectionInstance.SetActive(true);

        m_NewSectionRotation = transform.rotation;
        m_NewSectionRotation.eulerAngles = Vector3.up * rotation;

        Vector3 position = Vector3.back * offset + newSectionPlacement * 50.0f;

        m_NewSectionScript.m_bSectionPlaced = true;
        m_NewSectionScript.m_DirectionOffset = m_NewSectionDirection;
        m_NewSectionScript.m_PlacementOffset = newSectionPlacement;
        m_NewSectionScript.m_bBorderSection = false;
        m_NewSectionInstance.transform.parent = transform;
        m_NewSectionInstance.transform.localPosition = position;
        m_NewSectionInstance.transform.localRotation = m_NewSectionRotation;
        m_NewSectionInstance.transform.localScale = Vector3.one;

        
        if (bTutorial)
        {
            if (number == 0)
            {
                // In the tutorial, piece 0 is the main piece with two pieces to the first turn.
                // Pieces 1 and 2 link back in a chain, so the countdown they inherit below becomes
                // 1 and then 0.
                m_NewSectionScript.m_NextTurnIn = 2;
                m_MainSection = m_NewSectionScript;
                m_NewSectionScript.m_SectionAfterTurn = 0;
                m_NewSectionScript.m_SectionsBetweenTurns = 2;
            }
            else if (number == 1)
            {
                m_SectionOnScene[number - 1].SetNextSectionLink(m_NewSectionScript);
                m_NewSectionScript.m_PreviousSectionTransform = m_SectionOnScene[number - 1].transform;
                m_NewSectionScript.m_SectionAfterTurn = 1;
            }
            else if (number == 2)
            {
                m_NewSectionScript.m_bBorderSection = true;
                m_SectionOnScene[number - 1].SetNextSectionLink(m_NewSectionScript);
                m_NewSectionScript.m_PreviousSectionTransform = m_SectionOnScene[number - 1].transform;
                m_NewSectionScript.m_SectionAfterTurn = 2;
            }
        }
        else
        {  
            if (number == 1)
            {
                // Outside the tutorial, piece 1 gets m_PlacementOffset zero and a countdown of 4
                // or 5 (integer range 3..4, plus one).
                m_NewSectionScript.m_SectionsBetweenTurns = 5;                
                m_NewSectionScript.m_NextTurnIn = 1 + Random.Range(3, 5);
                m_NewSectionScript.m_PlacementOffset = Vector3.zero;
                m_NewSectionScript.m_SectionAfterTurn = 0;
            }
            else if (number == 2)
            {                
                // Piece 2 is the main piece and is linked from both earlier pieces. It inherits
                // piece 1's countdown minus one, which is 3 or 4.
                m_MainSection = m_NewSectionScript;
                m_SectionOnScene[number - 1].SetNextSectionLink(m_NewSectionScript);
                m_SectionOnScene[number - 2].SetNextSectionLink(m_NewSectionScript);
                m_NewSectionScript.m_PreviousSectionTransform = m_SectionOnScene[number - 1].transform;
                m_NewSectionScript.m_SectionAfterTurn = 0;
                m_NewSectionScript.m_bBorderSection = true;
            }
        }
        m_SectionsPlaced = number - 1;
        m_SectionOnScene[number] = m_NewSectionScript;
        m_NewSectionScript.m_SectionOnSceneID = m_SectionsPlaced +1;
        m_NewSectionScript.m_UniqueID = m_SectionsPlaced;
        m_NewSectionScript.m_SectionsPlacedBefore = m_SectionsPlaced;
        m_NewSectionScript.m_NextSectionEnvironmentType = environment;
        m_NewSectionScript.m_bLockSectionPlacement = false;

        m_NewSectionScript.m_PlacedOnEnvironment = m_SectionsPlaced;

        if (m_NewSectionScript.m_PreviousSectionTransform)
        {
            m_NewSectionScript.m_NextTurnIn = m_NewSectionScript.m_PreviousSectionTransform.GetComponent<cSection>().m_NextTurnIn - 1;
            m_NewSectionScript.m_SectionsBetweenTurns = m_NewSectionScript.m_PreviousSectionTransform.GetComponent<cSection>().m_SectionsBetweenTurns;
        }        

        // Outside the tutorial, the start environment becomes the last placed environment.
        if (m_GameManager.m_TutorialManager.m_bTutorialEnabled == false)
        {
            m_LastPlacedEnvironment = environment;
        }
    }

    /// <summary>
    /// Every SwitchLight call in this class goes through the stored reference, so it must be
    /// registered before any of them runs.
    /// </summary>
    public void RegisterLightAdjustment(cLightAdjustment light)
    {
        m_LightAdjustment = light;
    }

    /// <summary>
    /// Sets the light for the environment of the piece the runner is on.
    /// </summary>
    public void SwitchMainLightOnEnvironment()
    {
        m_LightAdjustment.SwitchLight(m_MainSection.m_EnvironmentType, false, false);
    }
}
