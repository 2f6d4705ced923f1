using UnityEngine;
using System.Collections.Generic;

////////////////////////////
// 
// Script to control the character
// 
////////////////////////////

public class cCharacterController : MonoBehaviour
{
    //--------------------//
    // Enums
    //--------------------//
    public enum eLane
    {
        LANE_LEFT,
        LANE_MIDDLE,
        LANE_RIGHT
    }

    public enum eDirection
    {
        DIRECTION_LEFT,
        DIRECTION_RIGHT
    };

    //--------------------//
    // Constants
    //--------------------//
    private const float m_fTurnDistance = 23.561945f; // Distance from center of road to center of turn ( used for calculation in section manager )

    //--------------------//
    // Variables
    //--------------------//
    public GameObject m_RunnerHolder;
    public GameObject m_RunnerObject;

    public eLane m_CurrentLane = eLane.LANE_MIDDLE;
    public eLane m_TargetLane = eLane.LANE_MIDDLE;
    public List<cCharacterManager.eRunner> m_AvailableCharacters = new List<cCharacterManager.eRunner>();
    private eDirection m_CurrentMoveDirection;

    cCharacterManager.eRunner m_Character;
    [HideInInspector]
    public cCharacterManager.eRunner m_CharacterSelected; // Character to swap to
    private ResourceRequest m_CharacterResource;

    public float m_fLaneSwitchTimer;
    public float m_fCurrentMaxLaneSwitchTimer;
    public float m_fCurrentSplineProgress;

    public Transform m_PlayerCollider;
    public Transform m_MagnetCollider;

    public bool m_bInvincible;
    public cRunner m_cRunnerScript;
    int m_GemPickupEffectNumber;
    public List<GameObject> m_GemPickupEffectInstance = new List<GameObject>();
    public cRunner.eGadgetAttachPoint m_GemSpawnPoint;
    public AnimationCurve m_AnimationBlendHelper;
    public AnimationCurve m_LaneMovementHelper;
    public AnimationCurve m_JetpackMovementHelper;
    public float m_LastLaneSwitchTimer;

    [HideInInspector]
    public Vector3 m_DistanceToMove = Vector3.zero;

    [HideInInspector]
    public bool m_bIsRunnerMale = true;
    public bool m_bInitShader = true;
    bool m_bInstantCharacterChange = false;

    public bool m_bAutoMovement = false;

    [HideInInspector]
    public bool m_bIsRunnerKid = false;

    cGameManager m_GameManager;
    cAnimationController m_AnimationController;
    cSectionsManager m_SectionsManager;

    public Transform selfTransform;

    public GameObject m_SloMoEffects;
    public GameObject m_DisintegrateEffect;
    public GameObject m_ToxicSplash;
    public GameObject m_WaterSplash;
    public GameObject m_LavaSplash;

    public cRunnerCollisionsEffects m_RunnerCollisionForEffects;
    Vector3 m_RaycastDirection = Vector3.zero;
    RaycastHit m_RaycastHit;
    Transform m_AttachParent;

    public bool m_bJetpackCooldownHelper;
    public float m_fJetpackCooldownHelperTimer;

    public cDrone m_Drone;
    public float m_fDroneCooldown;

    public Shader m_DefaultCharacterShader;
    public Shader m_DefaultGoldenCharacterShader;
    public Shader m_LowEndCharacterShader;
    public Shader m_LowEndGoldenCharacterShader;

    bool m_bDelayShaderSetup;

    cSection m_CurrentSection;
    cSection m_NextSection;

    //--------------------//
    // Methods
    //--------------------//

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        // Get character
        if( cSaveDataComponent_Player.GetInstance() != null )
        {
            m_CharacterSelected = (cCharacterManager.eRunner)cSaveDataComponent_Player.GetInstance().GetSaveData().GetEquippedCharacter();
            m_Character = m_CharacterSelected;

            cCharacterPerkManager.GetInstance().SetPerk(m_CharacterSelected);
        }

        // get our child drone
        if( !m_Drone )
        {
            m_Drone = this.gameObject.GetComponentInChildren<cDrone>();
        }

        // Loading is asynchronous; Update builds the runner only when the request is done.
        m_CharacterResource = Resources.LoadAsync("Characters/" + m_CharacterSelected.ToString());

        m_CharacterSelected = m_Character;

        // Reset timer
        m_fCurrentSplineProgress = 0.0f;

        GameObject gemPickUpEffect = Resources.Load("Effects/PFX_collectable_gem_sparks") as GameObject;
        if( gemPickUpEffect)
        {
            // Exactly three effects are created; code elsewhere indexes 0 to 2 without checking
            // the count.
            for( int i=0 ; i<3 ; i++)
            {
                m_GemPickupEffectInstance.Add(Instantiate(gemPickUpEffect) as GameObject);
            }
        }

        selfTransform = transform;

        m_DisintegrateEffect.SetActive(false);
        m_WaterSplash.SetActive(false);
        m_ToxicSplash.SetActive(false);
        m_LavaSplash.SetActive(false);
    }

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        // Game manager instance
        m_GameManager = cGameManager.GetInstance();

        // Get current sections
        m_SectionsManager = m_GameManager.GetSectionsManager();
    }

    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
        if ( m_GameManager.IsGamePaused() )
        {
            return;
        }

        // prefetch animation controler for faster access later
        m_AnimationController = m_GameManager.GetAnimationController();

        // if we need to initialize the shader and the resource is ready
        if( m_bDelayShaderSetup && m_RunnerObject && m_CharacterResource.isDone )
        {
            m_bDelayShaderSetup = false;

            // then set character shaders
            SetCharacterShader( m_CharacterSelected );
        }

        // if no runner object and character resource has loaded
        if ( !m_RunnerObject && m_CharacterResource.isDone)
        {
            // Instantiate character prefab
            m_RunnerObject = Instantiate(m_CharacterResource.asset, selfTransform.position, selfTransform.rotation) as GameObject;
            // Parenting to the holder means lane offsets move the model while this object follows
            // the spline.
            m_RunnerObject.transform.parent = m_RunnerHolder.transform;
            m_cRunnerScript = m_RunnerObject.GetComponent<cRunner>();
            SwitchMagnet(false);
            SwitchJetpackMagnet(false);

            if( m_bInitShader)
            {
                SetCharacterShader( cGameManager.GetInstance().GetCharacterController().m_CharacterSelected );
                m_bInitShader = false;
            }

            for( int i=0 ; i<3 ; i++)
            {
                // All gem effects hang from attach point 0, set back 0.1 along the forward
                // direction.
                m_GemPickupEffectInstance[i].transform.parent = m_cRunnerScript.m_GadgetAttachPoint[0].transform;
                m_GemPickupEffectInstance[i].transform.localPosition = Vector3.zero + selfTransform.forward*-0.1f;
            }

            m_AnimationController.AssignAnimationControler(m_RunnerObject.GetComponent<Animator>());
            m_AnimationController.AssignCharacterController(cGameManager.GetInstance().GetCharacterController());
            if (m_GameManager.IsGameLoaded())
            {
                m_AnimationController.TriggerGameStarted(m_bInstantCharacterChange);

                // Unused assets are unloaded only once the game is loaded, clearing the replaced
                // character.
                Resources.UnloadUnusedAssets();
            }

            // Attach point 6 is taken as the player collider.
            m_PlayerCollider = m_cRunnerScript.m_GadgetAttachPoint[6].transform;
            m_RunnerObject.layer = LayerMask.NameToLayer("Player");

            if (m_SloMoEffects != null)
            {
                m_SloMoEffects.transform.parent = m_cRunnerScript.m_PlayerCollider.transform;
            }

            // Test for Male/Female and adult/kid
            switch (m_CharacterSelected)
            {
                case cCharacterManager.eRunner.DashJr:
                case cCharacterManager.eRunner.DashJr_kungfu:
                case cCharacterManager.eRunner.DashJr_future:
                    m_bIsRunnerKid = true;
                    m_bIsRunnerMale = true;
                    break;

                case cCharacterManager.eRunner.AgentDash:
                case cCharacterManager.eRunner.AgentDash_Groovy:
                case cCharacterManager.eRunner.AgentDash_Tuxedo:
                case cCharacterManager.eRunner.AgentDash_Tacticalturtleneck:
                case cCharacterManager.eRunner.DrQuantumFinger:
                case cCharacterManager.eRunner.ViscountVoodoo:
                case cCharacterManager.eRunner.Bobajob:
                case cCharacterManager.eRunner.JawBone:
                case cCharacterManager.eRunner.AgentDash_Gold:
                case cCharacterManager.eRunner.AgentDash_blocky:
                case cCharacterManager.eRunner.AgentDash_Swimsuit:
                case cCharacterManager.eRunner.JawBone_Wrestler:
                case cCharacterManager.eRunner.Bobajob_Formal:
                   m_bIsRunnerMale = true;
                   m_bIsRunnerKid = false;
                   break;

                case cCharacterManager.eRunner.AgentRiley:
                case cCharacterManager.eRunner.AgentRiley_camo:
                case cCharacterManager.eRunner.AgentRiley_retro:
                case cCharacterManager.eRunner.AgentRiley_blocky:
                    m_bIsRunnerKid = true;
                    m_bIsRunnerMale = false;
                    break;

                case cCharacterManager.eRunner.TheQueen:
                    m_bIsRunnerMale = false;
                    m_bIsRunnerKid = false;
                    break;

                case cCharacterManager.eRunner.JoannaGoodtug:
                case cCharacterManager.eRunner.JoannaGoodtug_flying:
                case cCharacterManager.eRunner.JoannaGoodtug_catsuit:
                case cCharacterManager.eRunner.JoannaGoodtug_groovy:
                case cCharacterManager.eRunner.JoannaGoodtug_swimsuit:
                case cCharacterManager.eRunner.JoannaGoodtug_gold:
                   m_bIsRunnerMale = false;
                   m_bIsRunnerKid = false;
                   break;
            }

            if (cGameManager.GetInstance().m_AudioManager)
            {
                cGameManager.GetInstance().m_AudioManager.ReloadCharacterSounds(m_bIsRunnerKid, m_bIsRunnerMale, m_CharacterSelected);
            }
        }

        // Character swaps are only handled outside runner mode, so a selection during a run waits.
        if ( m_Character != m_CharacterSelected && !m_GameManager.IsRunnerMode())
        {
            // Change character
            m_Character = m_CharacterSelected;

            // start loading resource
            m_CharacterResource = Resources.LoadAsync("Characters/" + m_CharacterSelected.ToString());

            // and play animation
            m_AnimationController.TriggerCharacterChange(m_bInstantCharacterChange);
        }

        // if current state is to run
        if ( m_GameManager.IsRunnerAliveAndRunnerMode() )
        {
            // handle out cooldown for getting and activating a drone
            if( m_fDroneCooldown > 0.0f )
            {
                // The cooldown can go below zero; only being above zero counts as on cooldown.
                m_fDroneCooldown -= Time.deltaTime;
            }

            // jetpack helper - to count down a cooldown timer for before we can leave the jetpack state
            if( m_bJetpackCooldownHelper )
            {
                m_fJetpackCooldownHelperTimer -= Time.deltaTime;
                if( m_fJetpackCooldownHelperTimer < 0.0f )
                {
                    m_bJetpackCooldownHelper = false;
                }
            }

            // calculate how much travel the player has this frame
            float fDeltaTraval = m_GameManager.GetRunnerSpeed(false) * Time.deltaTime;

            // progress on current spline
            // this is a total hack - the two cases where we experience travel on the spline should be controled not increment
            if ( m_SectionsManager.m_MainSection.m_Type == cSection.eSectionType.TYPE_BASE || m_fCurrentSplineProgress < 0.2f || m_fCurrentSplineProgress > 0.8f )
            {
                // Straight pieces and the first and last fifth of a turn are treated as 50 units
                // long, so 10 units of travel adds 0.2 progress.
                m_fCurrentSplineProgress += fDeltaTraval / 50f;
            }
            else
            {
                // the middle part of a turn has its own length
                // therefore it makes the turn case simpler to break out into its own section here
                // rather than accomodating all cases
                m_fCurrentSplineProgress += fDeltaTraval / 43.561943f;
            }

            // New section
            if (m_fCurrentSplineProgress > 1.0f)
            {
                // Decrement spline progress
                m_fCurrentSplineProgress -= 1.0f;

                // Change main section
                m_SectionsManager.ChangeMainSection();

                // Resurrection is started only on a section boundary, so a continue always begins
                // at the start of a fresh main section.
                if ( m_GameManager.m_bContinueMode )
                {
                    m_GameManager.ContinueGame( cGameManager.eContinueStage.PLAY_RESURRECT_ANIMATION );

                    //trigger resurrection now
                    if( m_DisintegrateEffect)
                    {
                        m_DisintegrateEffect.SetActive(false);
                    }
                }
            }

            // Set new position and rotation
            Vector3 newPosition = selfTransform.position;
            Vector3 newRotation = selfTransform.rotation.eulerAngles;

            // If free on shop zone
            if (m_SectionsManager.m_MainSection != null)
            {
                m_SectionsManager.GetMovementSpline(m_fCurrentSplineProgress, m_TargetLane, ref newPosition, ref newRotation);
            }

            // If change in progress
            if (m_CurrentLane != m_TargetLane)
            {
                // Increment timer
                m_fLaneSwitchTimer = Mathf.Min(m_fLaneSwitchTimer + Time.deltaTime, m_fCurrentMaxLaneSwitchTimer);

                if ( m_AnimationBlendHelper != null && !m_bAutoMovement )
                {
                    //activate move blend if we have a animation curve for it
                    float normalizedBlendTimer = m_fLaneSwitchTimer / m_fCurrentMaxLaneSwitchTimer;
                    float moveBlend = m_AnimationBlendHelper.Evaluate( normalizedBlendTimer );

                    if( m_CurrentMoveDirection == eDirection.DIRECTION_LEFT )
                    {
                        moveBlend *= -1.0f;
                    }

                    m_AnimationController.SetLaneSwitchTime( moveBlend );
                }

                // calculate target lane
                Vector3 vTargetDistance = Vector3.zero;
                switch (m_TargetLane)
                {
                    case eLane.LANE_LEFT:
                        // Lane centres are at x = -2, 0 and 2; these must match the same values in
                        // TryMoveLeft and TryMoveRight.
                        vTargetDistance.x = -2.0f;
                        break;
                    case eLane.LANE_RIGHT:
                        vTargetDistance.x = 2.0f;
                        break;
                }

                // recalculate the steady distance to move based on the target lane
                Vector3 vDistanceToMove = vTargetDistance - m_DistanceToMove;

                // move over the course of the lane switch time
                float fCoeficientCurve = 0f;

                if (m_bAutoMovement && !m_bJetpackCooldownHelper)
                {
                    // using a entirly different lane switch time when chaning lane
                    fCoeficientCurve = m_JetpackMovementHelper.Evaluate(m_fLaneSwitchTimer / m_fCurrentMaxLaneSwitchTimer);
                }
                else
                {
                    fCoeficientCurve = m_LaneMovementHelper.Evaluate(m_fLaneSwitchTimer / m_fCurrentMaxLaneSwitchTimer);
                }

                m_LastLaneSwitchTimer = fCoeficientCurve;
                // Lerp runs from the start position (target minus distance) to the target, because
                // m_DistanceToMove was taken from the holder's local position when the switch
                // began; e.g. from x 0 to the left lane gives distance -2, so the holder goes 0 to
                // -2.
                m_RunnerHolder.transform.localPosition = Vector3.Lerp(vDistanceToMove, vDistanceToMove + m_DistanceToMove, fCoeficientCurve); // move

                // need to give the drone the updated height
                if (IsDroneActivated())
                {
                    float droneMoveFloat = 1.0f;

                    if (m_TargetLane > m_CurrentLane)
                    {
                        droneMoveFloat = 1.0f;
                    }
                    else
                    {
                        droneMoveFloat = -1.0f;// left
                    }

                    // flipping behind
                    float droneMoveFloatRaw = fCoeficientCurve;
                    // The drone value rises to 0.5 and then falls back, so a curve value of 0.8
                    // gives (1 - 0.8) * 2 = 0.4, peaking mid-switch and returning to 0 at the end.
                    if (droneMoveFloatRaw > 0.5f)
                    {
                        droneMoveFloatRaw = (1.0f - droneMoveFloatRaw) * 2.0f;
                    }

                    m_Drone.m_Animations.SetLaneFloat(droneMoveFloatRaw, droneMoveFloat);
                }

                // If we reached the maximum time
                if (m_fLaneSwitchTimer >= m_fCurrentMaxLaneSwitchTimer )
                {
                    // Update current lane
                    m_CurrentLane = m_TargetLane;

                    // Reset
                    if( m_bAutoMovement && !((bool)m_GameManager.m_BoostsManager.IsBoostActive( cBoostsManager.eBoosts.BOOST_JETPACK))
                       && !m_GameManager.m_bStartInAirDrop && !m_GameManager.m_bContinueMode && !m_bJetpackCooldownHelper )
                    {
                        m_bAutoMovement = false;
                    }
                }
            }
            // late termination for storing the auto movement state
            else if( m_bAutoMovement && !((bool)m_GameManager.m_BoostsManager.IsBoostActive( cBoostsManager.eBoosts.BOOST_JETPACK))
                && !m_GameManager.m_bStartInAirDrop && !m_GameManager.m_bContinueMode && !m_bJetpackCooldownHelper)
            {
                m_bAutoMovement = false;
            }

            // Apply new position and rotation –– this is the model following the path
            if ( ((bool)m_GameManager.m_BoostsManager.IsBoostActive( cBoostsManager.eBoosts.BOOST_JETPACK) && m_CurrentLane == m_TargetLane)
                || (m_GameManager.m_bContinueMode || m_GameManager.m_bStartInAirDrop) )
            {
                // make sure we are following the autreorundner crossroads rules
                MakeAutoMove();
            }
            // else make sure that after the delay the jetpack was ended on, that we can fix the lane because the user want to leave the jetpack midway
            else if( m_bJetpackCooldownHelper )
            {
                // find out next rule about fixing a lane from jetpack and do it
                // so basicly repeat the last known runner path and try and make sure we are still on the right track
                m_CurrentSection = m_SectionsManager.m_MainSection;

                // During the cooldown after the jetpack, the target lane is left alone when the
                // forward raycast finds it clear or the section leads back to the base.
                if( !IsLaneFreeForJetpackMovement(m_TargetLane) && !m_CurrentSection.m_bTransitionToBase ) // if that lane is jetpack free, just let it chill out, we are fine
                {
                    // if we want the left lane, and we are not on the left lane
                    if( m_TargetLane == eLane.LANE_LEFT )
                    {
                        // then check if we are allowed to try and move right, and do it
                        if( IsLaneAvailable( eDirection.DIRECTION_RIGHT, false /*jetpack is not jumping*/, false /*we are here because of cooldown*/ ) )
                        {
                            // we are allowed to move - then try move
                            TryMoveRight(false);
                        }
                    }
                    // else if we want the right lane then
                    else if( m_TargetLane == eLane.LANE_RIGHT )
                    {
                        // then check if we are allowed to try and move left, and do it
                        if( IsLaneAvailable( eDirection.DIRECTION_LEFT, false /*jetpack is not jumping*/, false /*we are here because of cooldown*/ ) )
                        {
                            // we are allowed to move - then try move
                            TryMoveLeft(false);
                        }
                    }
                    // else if we are in the middle lane
                    else if( m_TargetLane == eLane.LANE_MIDDLE )
                    {
                        // we prioritise to the left lane first
                        // so check if the left lane has no obsticles, and move
                        if( m_CurrentSection.IsLaneFree( eLane.LANE_LEFT ) && IsLaneAvailable( eDirection.DIRECTION_LEFT, false /*jetpack is not jumping*/, false /*we are here because of cooldown*/ )
                           && IsLaneFreeForJetpackMovement( eLane.LANE_LEFT ) )
                        {
                            // we are allowed to move - then try move
                            TryMoveLeft(false);
                        }
                        // then the right lane
                        else if( m_CurrentSection.IsLaneFree( eLane.LANE_RIGHT ) && IsLaneAvailable( eDirection.DIRECTION_RIGHT, false /*jetpack is not jumping*/, false /*we are here because of cooldown*/ )
                                && IsLaneFreeForJetpackMovement( eLane.LANE_RIGHT ) )
                        {
                            TryMoveRight(false);
                        }
                        // else we have no place to move, there is a obsticle in front of us but we found somewhere to land which is not the best
                    }
                }
                // otherwise make sure a lane change in progress is finished
                else if( m_CurrentLane != m_TargetLane )
                {
                    // The lane change is snapped to finished so a half-done switch does not linger
                    // during the cooldown.
                    m_CurrentLane = m_TargetLane;
                }
            }

            // Position and rotation come from the spline every frame, so lane offset lives only on
            // m_RunnerHolder's local position.
            selfTransform.position = newPosition;
            selfTransform.eulerAngles = newRotation;

            // Notify game manager of distance traveled
            m_GameManager.AddDistance(fDeltaTraval);
        }

    }

    /// <summary>
    /// Make auto move given the current and future maps
    /// </summary>
    public void MakeAutoMove()
    {
        m_bAutoMovement = true;

        // If turning
        if ( m_SectionsManager.IsTurning() && !m_GameManager.m_bContinueMode)
        {
            return;
        }

        // This reads the spline progress through the game manager's controller, which is this
        // instance when it is the active character.
        float fCharacterProgressOnSpline = m_GameManager.GetCharacterController().m_fCurrentSplineProgress;

        // Get current section
        m_CurrentSection = m_SectionsManager.m_MainSection;

        // To know if we have to switch lane
        bool shouldSwitchLane = false;

        // If on the left lane on the spline and there is an obstacle
        if (m_TargetLane == eLane.LANE_LEFT && !m_CurrentSection.IsLaneFree(eLane.LANE_LEFT))
        {
            shouldSwitchLane = true;
        }
        // Otherwise if on the right and there is an obstacle
        else if (m_TargetLane == eLane.LANE_RIGHT && !m_CurrentSection.IsLaneFree(eLane.LANE_RIGHT))
        {
            shouldSwitchLane = true;
        }
        // Otherwise if in the middle and there is an obstacle
        else if (m_TargetLane == eLane.LANE_MIDDLE && !m_CurrentSection.IsLaneFree(eLane.LANE_MIDDLE))
        {
            shouldSwitchLane = true;
        }

        // Check if we should go to the base next (with airdrop)
        bool bTransitionToBase = m_CurrentSection.m_bTransitionToBase && cGameManager.GetInstance().m_bStartInAirDrop;

        if (bTransitionToBase)
        {
            if (m_TargetLane != eLane.LANE_MIDDLE)
            {
                if (m_TargetLane == eLane.LANE_LEFT)
                {
                    TryMoveRight();
                }
                else
                {
                    TryMoveLeft();
                }
            }
        }
        // Check if we should move
        else if (fCharacterProgressOnSpline < 0.5f && shouldSwitchLane)
        {
            // If main mode -> try to make a move since we are at the crossroad
            if( m_CurrentSection.m_Type == cSection.eSectionType.TYPE_BASE )
            {
                // check each possibility
                if( m_TargetLane != eLane.LANE_MIDDLE)
                {
                    // if the middle lane is empty
                    if( m_CurrentSection.IsLaneFree( eLane.LANE_MIDDLE ) )
                    {
                        // then move to the middle for the player
                        if (m_TargetLane == eLane.LANE_LEFT)
                        {
                            TryMoveRight();
                        }
                        else
                        {
                            TryMoveLeft();
                        }
                    }
                    // otherwise the middle is no good, but there is an obstical in the way, and the left or right is a option, so move to that, in the meantime
                    // since we have a full lane free we can do a double move, but we have to add exceptions like in the single, we want the lane that was not our target to compromise on, which is whatever is in the middle of left and right
                    else if( m_CurrentSection.IsLaneFree( eLane.LANE_LEFT ) )
                    {
                        // Two calls are needed to cross from right to left; a blocked raycast can
                        // stop either call, leaving the runner partway.
                        TryMoveLeft();
                        TryMoveLeft();
                    }
                    // left lane is not free, so check for right
                    else if( m_CurrentSection.IsLaneFree( eLane.LANE_RIGHT ) )
                    {
                        TryMoveRight();
                        TryMoveRight();
                    }
                }
                // if the user wants the middle - else "m_TargetLane == eLane.LANE_MIDDLE"
                // check the left and right lanes and see if they are free
                else if( m_CurrentSection.IsLaneFree( eLane.LANE_LEFT ) )
                {
                    TryMoveLeft();
                }
                else if( m_CurrentSection.IsLaneFree( eLane.LANE_RIGHT ) )
                {
                    TryMoveRight();
                }
            }
            // else it is a turn left/right/both so we can't move middle
            // extra if statement to satisfy the condition that it cannot be a option between a lane and a turn
            else if( m_CurrentSection.m_Type == cSection.eSectionType.TYPE_TURN_LEFT )
            {
                // so basicly if the user is not trying to move right, then stay in our current lane
                if( m_TargetLane == eLane.LANE_RIGHT )
                {
                    // go from middle to left first to catch the turn properly
                    TryMoveLeft();
                }

                // otherwise go left to catch the turn
                TryMoveLeft();
            }
            else if( m_CurrentSection.m_Type == cSection.eSectionType.TYPE_TURN_RIGHT )
            {
                // so basicly if the user is not trying to move left, then stay in our current lane
                if( m_TargetLane == eLane.LANE_LEFT )
                {
                    // go from middle to right first to catch the turn properly
                    TryMoveRight();
                }
                // otherwise go right to catch the turn
                TryMoveRight();
            }
            else if( m_CurrentSection.m_Type == cSection.eSectionType.TYPE_TURN_BOTH )
            {
                // special case where we don't know which way the crossroad will take us, so just pick anything for rule based playability of jetpack
                bool bMoveRightAndNotLeft = (Random.Range(0,2) == 0);
                if( bMoveRightAndNotLeft )
                {
                    TryMoveRight();     // move right
                }
                else
                {
                    TryMoveLeft();      // move left
                }
            }
        }
        // Otherwise check if we are getting on the next section
        else if( fCharacterProgressOnSpline > 0.7f )
        {
            // Get next section
            for( int eSectionIndex = 0 ; eSectionIndex < 3 ; eSectionIndex++)
            {
                if ( m_CurrentSection.m_NextSectionLink[eSectionIndex] )
                {
                    m_NextSection = m_CurrentSection.m_NextSectionLink[eSectionIndex];
                    break;
                }
            }

            // If on the left lane on the spline and there is an obstacle
            if ( m_TargetLane == eLane.LANE_LEFT && !m_NextSection.IsLaneFree(eLane.LANE_LEFT) )
            {
                shouldSwitchLane = true;
            }
            // Otherwise if on the right and there is an obstacle
            else if (m_TargetLane == eLane.LANE_RIGHT && !m_NextSection.IsLaneFree(eLane.LANE_RIGHT) )
            {
                shouldSwitchLane = true;
            }
            // Otherwise if in the middle and there is an obstacle
            else if (m_TargetLane == eLane.LANE_MIDDLE && !m_NextSection.IsLaneFree(eLane.LANE_MIDDLE) )
            {
                shouldSwitchLane = true;
            }

            if (!shouldSwitchLane)
            {
                // Skip
                return;
            }

            // in the middle lane - check both sides first
            if (m_TargetLane == eLane.LANE_MIDDLE)
            {
                if (m_NextSection.IsLaneFree(eLane.LANE_LEFT))
                {
                    TryMoveLeft();
                }
                else if (m_NextSection.IsLaneFree(eLane.LANE_RIGHT))
                {
                    TryMoveRight();
                }
            }
            // is it a crossroads - just clamp onto the lanes that are available
            else if (m_NextSection.m_Type == cSection.eSectionType.TYPE_BASE)
            {
                if( !m_NextSection.IsLaneFree( eLane.LANE_LEFT ) && m_TargetLane == eLane.LANE_LEFT )
                {
                    TryMoveRight();
                    // since its a full lane we have space to capatulate since the internal function
                    if ( !m_NextSection.IsLaneFree(eLane.LANE_MIDDLE) )
                    {
                        TryMoveRight();
                    }
                }
                else if( !m_NextSection.IsLaneFree( eLane.LANE_RIGHT ) && m_TargetLane == eLane.LANE_RIGHT )
                {
                    TryMoveLeft();
                    if( !m_NextSection.IsLaneFree(eLane.LANE_MIDDLE))
                    {
                        TryMoveLeft();
                    }
                }
            }
            // otherwise counter the turns since jetpack cannot handle it
            // the turn is far away at this point so we set this up to double swipe
            else if( m_TargetLane == eLane.LANE_LEFT && m_NextSection.m_Type == cSection.eSectionType.TYPE_TURN_RIGHT )
            {
                TryMoveRight();
                TryMoveRight();
            }
            else if ( m_TargetLane == eLane.LANE_RIGHT && m_NextSection.m_Type == cSection.eSectionType.TYPE_TURN_LEFT )
            {
                TryMoveLeft();
                TryMoveLeft();
            }
        }
    }

    private bool IsLaneFreeForJetpackMovement( eLane lane )
    {
        // offset our raycast to the center of the next lane and make it straight, arch persuasion on ignoring slight arcs in the predicate test
        Vector3 vRaycastOrigin = m_RunnerHolder.transform.position;
        // The ray is cast at a fixed world height of 1 rather than relative to the runner.
        vRaycastOrigin.y = 1.0f;
        // The enum order left, middle, right gives steps of -1, 0 and 1, so each lane step shifts
        // the ray by 2 units, the same as the lane offsets.
        vRaycastOrigin += (lane - m_TargetLane) * 2.0f * m_RunnerHolder.transform.right; // sway the other way to align to the target lane
        m_RaycastDirection = m_RunnerHolder.transform.forward; // check forwards
        Debug.DrawLine( vRaycastOrigin, vRaycastOrigin + (m_RaycastDirection*10.0f), Color.red, 1.0f );
        // Only layer 23 is tested, for 10 units ahead; any hit there counts as blocking.
        if( Physics.Raycast( vRaycastOrigin, m_RaycastDirection, out m_RaycastHit, 10.0f, 1 << 23 ) )
        {
            // if there is a collision then assume that is means we cannot move into the item - that this lane is not free
            return false;
        }

        // else it is free to jetpack into
        return true;
    }


    // slow start and slow down - supposed to make running switching lanes easier
    float SmoothStep(float t)
    {
        // This is the quintic 6t^5 - 15t^4 + 10t^3, which maps 0 to 0, 0.5 to 0.5 and 1 to 1 with
        // zero slope at both ends.
        return t * t * t * (t * (6 * t - 15) + 10);
    }

    /// <summary>
    /// Try to move left
    /// </summary>
    public bool TryMoveLeft(bool bManual = false)
    {
        // If not on the left already
        if (m_TargetLane != eLane.LANE_LEFT)
        {
            // Check that we can move left
            if (!IsLaneAvailable(eDirection.DIRECTION_LEFT, m_AnimationController.IsJumping(), (m_TargetLane - m_CurrentLane) != 0 ) )
            {
                return false;
            }

            // if we are allowed the movement - then play sound
            if( m_AnimationController.IsSliding() )
            {
                //play swipe gem
                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.SWIPE_IN_SLIDE, null, true);
            }
            // else if in the air then activate the other player gem sound
            else if( m_AnimationController.IsJumping() )
            {
                // air swipe
                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.SWIPE_IN_AIR, null, true);
            }

            // If moving from middle
            eLane currentTargetLane = m_TargetLane;
            if( m_TargetLane == eLane.LANE_MIDDLE )
            {
                m_TargetLane = eLane.LANE_LEFT;
            }

            // if moving from the right
            else if (m_TargetLane == eLane.LANE_RIGHT)
            {
                m_TargetLane = eLane.LANE_MIDDLE;
            }

            // special predicate if we look ahead and notice that we are already at the same place that we are super zooming to
            // in this case its a double switch, just keep it
            if( currentTargetLane == m_TargetLane)
            {
                // rollback to zero, because we dont want to mess up the state, since its going to progresstransition away next update
                return false;
            }

            // Initialize timer
            m_fLaneSwitchTimer = 0.0f;

            // Get max time
            if (!bManual)
            {
                // Calls from auto movement leave bManual false and get the jetpack switch time;
                // player swipes pass true for the normal time.
                m_fCurrentMaxLaneSwitchTimer = cTweakables.m_fJetpackLaneSwitchTime;
            }
            else
            {
                m_fCurrentMaxLaneSwitchTimer = cTweakables.m_fLaneSwitchTime;
            }

            // remember to update the current lane after leaving the new target lane, in the cross roads, when the user switches to a zoom fast target before this lane has had time to reset
            // otherwise, then go on the displacement curve
            // this is for the case that the user pushes the other lane against the first lane during the lane switching transition, and the actual idle state is not returned to first
            if( m_TargetLane == m_CurrentLane)
            {
                m_CurrentLane = currentTargetLane;
            }

            // Reset camera (asymetry due to the reording of the enum for the old draw faster system, should be consistant with change lane right
            if( !m_AnimationController.IsSliding() && m_fLaneSwitchTimer == 0.0f && !m_GameManager.m_bStartInAirDrop && m_GameManager.m_BoostsManager.IsBoostActive( cBoostsManager.eBoosts.BOOST_JETPACK ) == null )
            {
                m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_CHANGE_LANE_LEFT);
            }

            // Compute distance
            Vector3 vLocalPosition = m_RunnerHolder.transform.localPosition;
            Vector3 vTargetDistance = Vector3.zero;
            switch (m_TargetLane)
            {
                case eLane.LANE_LEFT:
                    vTargetDistance.x = -2.0f;
                    break;
                case eLane.LANE_RIGHT:
                    vTargetDistance.x = 2.0f;
                    break;
            }
            // calculate the displacement to travel based on current position and target position
            m_DistanceToMove = (vTargetDistance - vLocalPosition);

            // Inform camera
            m_GameManager.m_CameraFollow.SwitchLaneLeft(m_TargetLane);
            m_CurrentMoveDirection = eDirection.DIRECTION_LEFT;
            m_LastLaneSwitchTimer = 0.0f;
            // Any new lane move ends the post-jetpack cooldown at once.
            m_bJetpackCooldownHelper = false;

            // move drone
            if (IsDroneActivated())
            {
                m_Drone.MakeMove(vTargetDistance);
            }

            return true;

        }

        return false;
    }

    /// <summary>
    /// Try to move right
    /// </summary>
    public bool TryMoveRight(bool bManual = false)
    {
        // If not on the right already
        if (m_TargetLane != eLane.LANE_RIGHT)
        {
            // Check that we can move right
            if ( !IsLaneAvailable( eDirection.DIRECTION_RIGHT, m_AnimationController.IsJumping(), (m_TargetLane - m_CurrentLane) != 0 ) )
            {
                return false;
            }

            // if we are allowed the movement - then play sound
            if( m_AnimationController.IsSliding() )
            {
                //play swipe gem
                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.SWIPE_IN_SLIDE, null, true);
            }
            // else if in the air then activate the other player gem sound
            else if( m_AnimationController.IsJumping() )
            {
                // air swipe
                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.SWIPE_IN_AIR, null, true);
            }


            // If moving from middle
            eLane currentTargetLane = m_TargetLane;
            if( m_TargetLane == eLane.LANE_MIDDLE )
            {
                m_TargetLane = eLane.LANE_RIGHT;
            }

            // if moving from the left
            else if (m_TargetLane == eLane.LANE_LEFT)
            {
                m_TargetLane = eLane.LANE_MIDDLE;
            }

            // special predicate if we look ahead and notice that we are already at the same place that we are super zooming to
            // in this case its a double switch, just keep it
            if( currentTargetLane == m_TargetLane)
            {
                // rollback to zero, because we dont want to mess up the state, since its going to progresstransition away next update
                return false;
            }

            // Initialize timer
            m_fLaneSwitchTimer = 0.0f;

            // Get max time
            if (!bManual)
            {
                m_fCurrentMaxLaneSwitchTimer = cTweakables.m_fJetpackLaneSwitchTime;
            }
            else
            {
                m_fCurrentMaxLaneSwitchTimer = cTweakables.m_fLaneSwitchTime;
            }

            // remember to update the current lane after leaving the new target lane, in the cross roads, when the user switches to a zoom fast target before this lane has had time to reset
            // otherwise, then go on the displacement curve
            // this is for the case that the user pushes the other lane against the first lane during the lane switching transition, and the actual idle state is not returned to first
            if( m_TargetLane == m_CurrentLane)
            {
                m_CurrentLane = currentTargetLane;
            }

            // Reset camera
            if( !m_AnimationController.IsSliding() && m_fLaneSwitchTimer == 0.0f && !m_GameManager.m_bStartInAirDrop && ((bool)m_GameManager.m_BoostsManager.IsBoostActive( cBoostsManager.eBoosts.BOOST_JETPACK ) == false) )
            {
                m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_CHANGE_LANE_RIGHT);
            }

            // Compute distance
            Vector3 vLocalPosition = m_RunnerHolder.transform.localPosition;
            Vector3 vTargetDistance = Vector3.zero;
            switch (m_TargetLane)
            {
                case eLane.LANE_LEFT:
                    vTargetDistance.x = -2.0f;
                    break;
                case eLane.LANE_RIGHT:
                    vTargetDistance.x = 2.0f;
                    break;
            }
            // calculate the displacement to travel based on current position and target position
            m_DistanceToMove = (vTargetDistance - vLocalPosition);

            // Inform camera
            m_GameManager.m_CameraFollow.SwitchLaneRight(m_TargetLane);
            m_CurrentMoveDirection = eDirection.DIRECTION_RIGHT;
            m_LastLaneSwitchTimer = 0.0f;
            m_bJetpackCooldownHelper = false;

            // move drone
            if (IsDroneActivated())
            {
                m_Drone.MakeMove(vTargetDistance);
            }

            return true;

        }

        return false;
    }

    /// <summary>
    /// Check if shifting horizontaly is allowed
    /// </summary>
    private bool IsLaneAvailable( eDirection direction, bool bJumping, bool doubleSwipe = false )
    {
        // Check that there is no barrier
        m_RaycastDirection = ((direction == eDirection.DIRECTION_LEFT) ? m_RunnerHolder.transform.right * -1.0f : m_RunnerHolder.transform.right) + m_RunnerHolder.transform.forward;
        // The ray starts one unit up and points diagonally forward and sideways, with length 2, or
        // 4 for a double swipe.
        if (Physics.Raycast(m_RunnerHolder.transform.position + (m_RunnerHolder.transform.up), m_RaycastDirection , out m_RaycastHit, 2 * (doubleSwipe?2f:1f) , 1 << 23))
        {
            if( direction == eDirection.DIRECTION_LEFT )
            {
                // On the ground, side-blocking, jump-only and general move tags all block; in the
                // air only the jump-specific tag for that side blocks.
                if( !bJumping )
                {
                    if (m_RaycastHit.collider.CompareTag("Collision_Move_Left") ||
                        m_RaycastHit.collider.CompareTag("Collision_Move_While_Jump_Left") ||
                        m_RaycastHit.collider.CompareTag("Collision_Move"))
                    {
                        return false;
                    }
                }

                if( bJumping )
                {
                    if (m_RaycastHit.collider.CompareTag("Collision_Move_While_Jump_Left"))
                    {
                        return false;
                    }
                }
            }
            else
            {
                if( !bJumping )
                {
                    if (m_RaycastHit.collider.CompareTag("Collision_Move_Right") ||
                        m_RaycastHit.collider.CompareTag("Collision_Move_While_Jump_Right") ||
                        m_RaycastHit.collider.CompareTag("Collision_Move") )
                    {
                        return false;
                    }
                }
                if( bJumping )
                {
                    if (m_RaycastHit.collider.CompareTag("Collision_Move_While_Jump_Right"))
                    {
                        return false;
                    }
                }
            }
        }

        // Available
        return true;
    }

    /// <summary>
    /// Is not initialized
    /// </summary>
    /// <returns>true or false</returns>
    public bool IsCharacterIdleOnStart()
    {
        // Not ready while a character swap is pending, even if the old runner object is still
        // present.
        if (m_RunnerObject == null || m_Character != m_CharacterSelected)
        {
            return false;
        }

        return cGameManager.GetInstance().GetAnimationController().IsRunnerIdleOnStart();
    }

    /// <summary>
    /// Is not initialized
    /// </summary>
    /// <returns>true or false</returns>
    public bool IsCharacterReady()
    {
        return m_RunnerObject != null && m_Character == m_CharacterSelected;
    }

    /// <summary>
    /// Swap character before continuing
    /// </summary>
    public void SwapCharacter()
    {
        //Detach gem pickup effects
        for( int i=0 ; i<3 ; i++)
        {
            // Effects are moved back under this object first so destroying the runner does not
            // destroy them with it.
            m_GemPickupEffectInstance[i].transform.parent = transform;
        }

        if (m_SloMoEffects != null)
        {
            m_SloMoEffects.transform.parent = transform;
        }

        // Destroying the runner lets Update load and build the selected character again on the
        // next frame once the resource is done.
        Destroy(m_RunnerObject);
    }

    /// <summary>
    /// Change character
    /// </summary>
    public void ChangeCharacter( cCharacterManager.eRunner newCharacter, bool instant = false )
    {
        m_bInstantCharacterChange = instant;
        m_CharacterSelected = newCharacter;
    }

    /// <summary>
    /// Attach gadget to character
    /// </summary>
    public Transform AttachGadget(cBoostsManager.eBoosts boost, int currentBoost)
    {
        // Result
        m_AttachParent = null;

        // Check boost type
        switch (boost)
        {
            // Handheld magnet
            case cBoostsManager.eBoosts.BOOST_MAGNET:
            case cBoostsManager.eBoosts.BOOST_JETPACK:
                m_AttachParent = m_cRunnerScript.m_GadgetAttachPoint[0].transform;
                break;

            // Cloak
            case cBoostsManager.eBoosts.BOOST_CLOAK:
                m_AttachParent = m_cRunnerScript.m_GadgetAttachPoint[2].transform;

                // Change mesh shader
                for (int i = 0; i < m_cRunnerScript.m_RunnerMesh.GetComponent<Renderer>().sharedMaterials.Length; ++i)
                {
                    m_cRunnerScript.m_RunnerMesh.GetComponent<Renderer>().sharedMaterials[i].shader = m_GameManager.m_BoostsManager.GetCloakShader(currentBoost, false);
                }

                break;

            // Slowmo
            case cBoostsManager.eBoosts.BOOST_SLOMO:
                m_AttachParent = m_cRunnerScript.m_GadgetAttachPoint[4].transform;
                break;
        }

        // Return result
        return m_AttachParent;
    }

    public void SwitchCloakEffect(bool enable, bool bDefaultShader)
    {
        if (enable)
        {
            Material mat = null;

            // Change mesh shader
            for (int i = 0; i < m_cRunnerScript.m_CharacterMaterials.Length; ++i)
            {
                mat = m_cRunnerScript.m_RunnerMesh.GetComponent<Renderer>().sharedMaterials[i];
                mat.shader = m_GameManager.m_BoostsManager.GetCloakShader(-1, bDefaultShader);

                if (cGameManager.GetInstance().m_bLowQuality)
                {
                    mat.SetFloat("_V_CW_Rim_Bias", 0.75f);
                    mat.SetFloat("_V_CW_Emission_Strength", 0.2f);
                }
            }
        }
        else
        {
            // restore character shader
            for (int i = 0; i < m_cRunnerScript.m_CharacterMaterials.Length; ++i)
            {
                m_cRunnerScript.m_RunnerMesh.GetComponent<Renderer>().sharedMaterials[i].shader = GetDefaultCharacterShader(cGameManager.GetInstance().GetCharacterController().m_CharacterSelected);
            }
        }
    }

    /// <summary>
    /// Restart
    /// </summary>
    public void ResetGame()
    {
        m_bJetpackCooldownHelper = false;

        m_bAutoMovement = false;

        m_CurrentLane = eLane.LANE_MIDDLE;
        m_TargetLane = eLane.LANE_MIDDLE;

        m_fLaneSwitchTimer = 0.0f;
        m_fCurrentSplineProgress = 0.0f;
        m_fDroneCooldown = 0.0f;

        SetInvincible(false);
        selfTransform.position = Vector3.zero;
        selfTransform.eulerAngles = Vector3.zero;
        m_RunnerHolder.transform.localPosition = Vector3.zero;
        m_cRunnerScript.SetGunActive(false);

        if (m_DisintegrateEffect)
        {
            m_DisintegrateEffect.SetActive(false);
        }

        SetRunnerEnabled(true);
        SwitchMagnet(false);
        m_cRunnerScript.SetFootstepEffects(true);

        if( m_WaterSplash)
        {
            m_WaterSplash.SetActive(false);
        }

        if( m_ToxicSplash)
        {
            m_ToxicSplash.SetActive(false);
        }

        if( m_LavaSplash)
        {
            m_LavaSplash.SetActive(false);
        }

        if (m_Drone)
        {
            m_Drone.Deactivate(cDrone.eDeactivationType.GAME_RESET);
        }
    }

    /// <summary>
    /// Determines whether this instance is drone activated.
    /// </summary>
    public bool IsDroneActivated()
    {
        return m_Drone && m_Drone.IsActive();
    }

    public cDrone GetDrone()
    {
        if ( IsDroneActivated() )
        {
            return m_Drone;
        }

        return null;
    }

    public cDrone ForceGetDrone()
    {
        return m_Drone;
    }

    /// <summary>
    /// Continue
    /// </summary>
    public void ContinueGame()
    {
        if (m_DisintegrateEffect)
        {
            m_DisintegrateEffect.SetActive(false);
        }

        if( m_WaterSplash)
        {
            m_WaterSplash.SetActive(false);
        }

        if( m_ToxicSplash)
        {
            m_ToxicSplash.SetActive(false);
        }

        if( m_LavaSplash)
        {
            m_LavaSplash.SetActive(false);
        }
    }

    /// <summary>
    /// Trigger gem collect effect
    /// </summary>
    public void TriggerGemCollectEffect()
    {
        // On this quality setting gem effects are skipped and the round-robin index does not
        // advance.
        if( m_GameManager.m_bIPhone4Quality)
        {
            return;
        }

        if ( m_GemPickupEffectInstance[m_GemPickupEffectNumber])
        {
            // Toggling off then on restarts an effect that is still playing.
            if( m_GemPickupEffectInstance[m_GemPickupEffectNumber].activeSelf)
            {
                m_GemPickupEffectInstance[m_GemPickupEffectNumber].SetActive(false);
            }
            m_GemPickupEffectInstance[m_GemPickupEffectNumber].SetActive(true);
        }

        m_GemPickupEffectNumber++;

        // The three pooled effects are reused in turn, so at most three play at once.
        if( m_GemPickupEffectNumber >= 3)
        {
            m_GemPickupEffectNumber = 0;
        }
    }

    public cRunnerCollisionsEffects GetRunnerCollisionEffects()
    {
        if( m_RunnerCollisionForEffects == null)
        {
            m_RunnerCollisionForEffects = m_cRunnerScript.GetComponentInChildren<cRunnerCollisionsEffects>();
        }

        return m_RunnerCollisionForEffects;
    }

    public void SetRunnerEnabled( bool active)
    {
        // renderer and collider control only
        if ( m_cRunnerScript)
        {
            m_cRunnerScript.m_RunnerMesh.SetActive( active);
            m_cRunnerScript.m_PlayerCollider.gameObject.SetActive( active);

            if( active)
            {
                m_cRunnerScript.SetFootstepEffects( active);
            }
        }
        if (GetRunnerCollisionEffects() != null)
        {
            // Collision effects run only while the runner is hidden, the opposite of the mesh and
            // collider.
            GetRunnerCollisionEffects().enabled = (!active);
        }

        if(m_WaterSplash)
        {
            m_WaterSplash.SetActive(false);
        }

        if(m_LavaSplash)
        {
            m_LavaSplash.SetActive(false);
        }

        if(m_ToxicSplash)
        {
            m_ToxicSplash.SetActive(false);
        }
    }

    public void StartAirDrop()
    {
        // Progress 1.0 makes the next update cross into a new section at once.
        m_fCurrentSplineProgress = 1.0f;
        SwitchMagnet(true);
    }

    public void Disintegrate()
    {
        if(m_DisintegrateEffect)
        {
            m_DisintegrateEffect.SetActive(true);
        }

        SetRunnerEnabled(false);
        m_cRunnerScript.SetFootstepEffects(false);
    }

    public void WaterSplash(Vector3 position )
    {
        cSection currentSection = cGameManager.GetInstance().GetSectionsManager().m_MainSection;
        if (currentSection == null)
        {
            return;
        }

        if (currentSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
        {
            //SPACE_OPERA_LAVA: 11,
            //RETRO_LAVA: 13,
            //JADE_LAVA: 9,
            int currentSectionNumber = cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_SectionNumberFromName;

            // Section numbers here come from the section's own name number; the lava, water and
            // toxic groupings follow the labels above, so a new base environment needs its number
            // added to one group or it shows no splash at all.
            if ((currentSectionNumber == 11) || (currentSectionNumber == 13) || (currentSectionNumber == 9))
            {
                if (m_LavaSplash)
                {
                    m_LavaSplash.SetActive(true);
                    m_LavaSplash.transform.position = position;
                }
            }
            //SPACE_OPERA_WATER:3,
            //RETRO_WATERR: 2,
            //JADE_WATER:12,
            else if ( (currentSectionNumber == 3) || (currentSectionNumber == 2) || (currentSectionNumber == 12) )
            {
                if (m_WaterSplash)
                {
                    m_WaterSplash.SetActive(true);
                    m_WaterSplash.transform.position = position;
                }
            }
            // toxic base
            else if (currentSectionNumber == 1)
            {
                if (m_ToxicSplash)
                {

                    m_ToxicSplash.SetActive(true);
                    m_ToxicSplash.transform.position = position;
                }
            }
        }
        else
        {
            // Every non-base environment falls back to the water splash, whatever its section
            // number.
            if (m_WaterSplash)
            {
                m_WaterSplash.SetActive(true);
                m_WaterSplash.transform.position = position;
            }
        }
    }

    public void SwitchJetpackMagnet(bool bEnabled)
    {
        // reset the auto move as soon as the jetpack is over and we are switching it to false
        if( m_bAutoMovement && !bEnabled)
        {
            // and activate the delay counter for it
            m_bJetpackCooldownHelper = true;
            // The player has two seconds after the jetpack ends before auto movement is released
            // and lanes can be fixed.
            m_fJetpackCooldownHelperTimer = 2.0f;
        }

        // the case thatwe find a jetpack trigger to enable it on, then do that
        if( m_cRunnerScript.m_GemJetpackTrigger != null)
        {
            m_cRunnerScript.m_GemJetpackTrigger.enabled = bEnabled;
        }
        // else move it back to the hand magnet
        else
        {
            m_cRunnerScript.m_GemMagnetTrigger.enabled = bEnabled;
        }
    }

    public void SwitchMagnet(bool bEnabled)
    {
        m_cRunnerScript.m_GemMagnetTrigger.enabled = bEnabled;
    }

    // invincibility for powerup usage
    public void SetInvincible( bool bInvincible)
    {
        m_bInvincible = bInvincible;
    }
    public bool IsInvincible()
    {
        return m_bInvincible;
    }

    public void SetDroneCooldown()
    {
        // Five seconds before another drone can be got or activated, counted only while running.
        m_fDroneCooldown = 5.0f;
    }

    public bool IsDroneOnCooldown()
    {
        return m_fDroneCooldown > 0.0f;
    }

    public Shader GetDefaultCharacterShader( cCharacterManager.eRunner runner )
    {
        Shader shaderToSet = null;
        if( cGameManager.GetInstance().m_bLowQuality )
        {
            // Only the two gold characters use the golden shaders, in both quality levels.
            if( runner != cCharacterManager.eRunner.AgentDash_Gold && runner != cCharacterManager.eRunner.JoannaGoodtug_gold )
            {
                shaderToSet = m_LowEndCharacterShader;
            }
            else
            {
                shaderToSet = m_LowEndGoldenCharacterShader;
            }
        }
        else
        {
            if( runner != cCharacterManager.eRunner.AgentDash_Gold && runner != cCharacterManager.eRunner.JoannaGoodtug_gold )
            {
                shaderToSet = m_DefaultCharacterShader;
            }
            else
            {
                shaderToSet = m_DefaultGoldenCharacterShader;
            }
        }

        return shaderToSet;
    }

    public void SetMainCharacterShader()
    {
        SetCharacterShader( cGameManager.GetInstance().GetCharacterController().m_CharacterSelected );
    }

    public void SetCharacterShader(cCharacterManager.eRunner runner)
    {
        // if object is instantiated and not null
        if( m_RunnerObject && m_CharacterResource.isDone == true )
        {
            Material mat = null;

            // Change mesh shader
            if (m_cRunnerScript != null)
            {
                for (int i = 0; i < m_cRunnerScript.m_CharacterMaterials.Length; ++i)
                {
                    mat = m_cRunnerScript.m_RunnerMesh.GetComponent<Renderer>().sharedMaterials[i];
                    mat.shader = GetDefaultCharacterShader( runner );

                    // Colour is reset to white so tints left by other shaders do not carry over.
                    mat.color = Color.white;

                    if (cGameManager.GetInstance().m_bLowQuality)
                    {
                        mat.SetFloat("_V_CW_Rim_Bias", 0.75f);
                        mat.SetFloat("_V_CW_Emission_Strength", 0.2f);
                    }
                }
            }
        }
        // preset bool to overide original
        else
        {
            // Applied later by Update once the runner exists and its resource has loaded.
            m_bDelayShaderSetup = true;
        }
    }
}
