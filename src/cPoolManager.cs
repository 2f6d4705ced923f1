/*
 * Builds and hands out object pools for gems and obstacles. Awake starts a coroutine that adds
 * cObjectPooler components to this GameObject and gives each one a prefab loaded from Resources.
 * It picks low-resolution prefabs when the game manager's low-quality flag is set. Between batches
 * it reports loading progress to cGameInit, and at the end it calls Initialise on every pool and
 * raises m_bPoolLoaded. Each Get method turns a gem type or environment enum into an array index
 * and asks that pool for an object, so these methods depend on the coroutine having finished.
 */
using UnityEngine;
using System.Collections;

public class cPoolManager : MonoBehaviour 
{
	/// <summary>
	/// Becomes true only at the end of LoadAllObstacles, after every pool has its prefab and has
	/// been initialised. The Get methods do not check it, so callers need to wait for it.
	/// </summary>
	public bool m_bPoolLoaded = false;
	
	/// <summary>
	/// One pool per gem type, indexed by the integer value of the cGems.eGemType passed to GetGem.
	/// </summary>
	public cObjectPooler[] m_Gem = new cObjectPooler[3];
	/// <summary>
	/// These obstacle arrays each hold four pools, one per environment slot. The Get methods index
	/// them with the integer value of cSectionsManager.eEnvironment, so the order in which
	/// LoadAllObstacles assigns prefabs must match that enum.
	/// </summary>
	public cObjectPooler[] m_SlideObstace = new cObjectPooler[4];
	public cObjectPooler[] m_JumpSingleLane = new cObjectPooler[4];
	public cObjectPooler[] m_JumpDoubleLane = new cObjectPooler[4];
	public cObjectPooler[] m_JumpTripleLane = new cObjectPooler[4];
	public cObjectPooler[] m_JumpAndSlideObstacle = new cObjectPooler[4];
    public cObjectPooler[] m_SlideObstaceSign = new cObjectPooler[4];
	public cObjectPooler[] m_DestructibleCrate = new cObjectPooler[4];
	public cObjectPooler[] m_LaneBlocker = new cObjectPooler[4];
	
	// Use this for initialization
	void Awake () 
	{
		// Loading runs as a coroutine, so the work is spread over several frames after Awake
		// returns; every array slot stays null until the coroutine reaches it.
		StartCoroutine(LoadAllObstacles());
	}
	
   private IEnumerator LoadAllObstacles()
    {
		float timeOut = 0.0f;
		// If the cGameInit singleton is not set yet, the coroutine yields one frame before
		// loading. Each progress report below still checks for it separately.
		if(cGameInit.m_Instance==null && timeOut < 2.0f)
		{
			timeOut += 1.0f / 30.0f;
			yield return null;	
		}
		
		
		
		//*********GEMS**********//
		for (int i=0; i<3; ++i)
		{
			// The three gem poolers are added to this same GameObject. With the 32 obstacle
			// poolers added later, the object ends up carrying 35 cObjectPooler components.
			m_Gem[i] = gameObject.AddComponent<cObjectPooler>();;
		}
		// The quality flag only changes which prefab each slot points at. The slot indices stay
		// the same in both branches, with the blue gem at 1 and the red gem at 2.
		if (!cGameManager.GetInstance().m_bLowQuality)
        {
            m_Gem[0].m_SourceObject = (GameObject)Resources.Load("Pickups/collectable_gem_white");
            m_Gem[1].m_SourceObject = (GameObject)Resources.Load("Pickups/collectable_gem_blue");
            m_Gem[2].m_SourceObject = (GameObject)Resources.Load("Pickups/collectable_gem_red");
        }
        else
        {
            m_Gem[0].m_SourceObject = (GameObject)Resources.Load("Pickups/collectable_gem_lowres");
            m_Gem[1].m_SourceObject = (GameObject)Resources.Load("Pickups/collectable_gem_lowres_blue");
            m_Gem[2].m_SourceObject = (GameObject)Resources.Load("Pickups/collectable_gem_lowres_red");
        }
		
	    // Every progress report is guarded because cGameInit may be absent. On either quality path
	    // the coroutine makes eight reports, each with the value 1.0.
	    if (cGameInit.m_Instance)
	    {
	        cGameInit.m_Instance.UpdateLoadingProgress(1.0f);
	    }
	    // Each yield lets a frame pass between loading batches.
	    yield return null;
		
		// Pool sizes differ per gem: 50 for slot 0, 25 for slot 2 and 20 for slot 1, which gives
		// 95 gems in all. Each pool's prefab is assigned before its Initialise call.
		m_Gem[0].Initialise(50);
		m_Gem[2].Initialise(25);
	    m_Gem[1].Initialise(20);
		//***********************//
		
		
		
		//*****OBSTACLES*********//
		for (int i=0; i<4; ++i)
		{
			// For each of the four environment slots, one pooler per obstacle category is added,
			// 32 in all. Their prefabs are assigned in the batches below.
			m_SlideObstace[i] = gameObject.AddComponent<cObjectPooler>();
			m_JumpSingleLane[i] = gameObject.AddComponent<cObjectPooler>();
			m_JumpDoubleLane[i] = gameObject.AddComponent<cObjectPooler>();
			m_JumpTripleLane[i] = gameObject.AddComponent<cObjectPooler>();
			m_JumpAndSlideObstacle[i] = gameObject.AddComponent<cObjectPooler>();
			m_SlideObstaceSign[i] = gameObject.AddComponent<cObjectPooler>();
			m_DestructibleCrate[i] = gameObject.AddComponent<cObjectPooler>();
			m_LaneBlocker[i] = gameObject.AddComponent<cObjectPooler>();;
		}									
		
	    if (cGameInit.m_Instance)
	    {
	        cGameInit.m_Instance.UpdateLoadingProgress(1.0f);
	    }
	    yield return null;
		
		// Slot i of each array receives the asset for one environment. In the arrays whose asset
		// names carry a theme, indices 0 to 3 are jungle, town, snow and base, and this order must
		// match how the Get methods cast the environment enum.
		m_SlideObstace[0].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Falling_Tree_Slide_Alt");
		m_SlideObstace[1].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Truck");
		m_SlideObstace[2].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Cable_Car");
		m_SlideObstace[3].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Base_Door_Slide");
		
		m_JumpSingleLane[0].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Oil_Barrel_Single");
		m_JumpSingleLane[1].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/bollards_single");
		m_JumpSingleLane[2].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/snow_fence_single");
		m_JumpSingleLane[3].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Laser_Emitter_Single");
		
	    if (cGameInit.m_Instance)
	    {
	        cGameInit.m_Instance.UpdateLoadingProgress(1.0f);
	    }
	    yield return null;
		
		m_JumpDoubleLane[0].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Oil_Barrel_Double");
		m_JumpDoubleLane[1].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/bollards_double");
		m_JumpDoubleLane[2].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/snow_fence_double");
		m_JumpDoubleLane[3].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Laser_Emitter_Double");
		
		m_JumpTripleLane[0].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Oil_Barrel_Triple");
		m_JumpTripleLane[1].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/bollards_triple");
		m_JumpTripleLane[2].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/snow_fence_triple");
		m_JumpTripleLane[3].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Laser_Emitter_Triple");

      
        if (cGameInit.m_Instance)
	    {
	        cGameInit.m_Instance.UpdateLoadingProgress(1.0f);
	    }
	    yield return null;
		
        // Only the jump-and-slide and slide-sign obstacles have low-resolution variants. Both
        // branches yield once in the middle, so the number of frames is the same either way.
        if (!cGameManager.GetInstance().m_bLowQuality)
        {
            m_JumpAndSlideObstacle[0].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_jump_slide_sign_jungle");
            m_JumpAndSlideObstacle[1].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_jump_slide_sign_town");
            m_JumpAndSlideObstacle[2].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_jump_slide_sign_snow");
            m_JumpAndSlideObstacle[3].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_jump_slide_sign_base");

            if (cGameInit.m_Instance)
            {
                cGameInit.m_Instance.UpdateLoadingProgress(1.0f);
            }
            yield return null;
            m_SlideObstaceSign[0].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_slide_sign_jungle");
            m_SlideObstaceSign[1].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_slide_sign_town");
            m_SlideObstaceSign[2].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_slide_sign_snow");
            m_SlideObstaceSign[3].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_slide_sign_base");
        }

        else
        {
            m_JumpAndSlideObstacle[0].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_jump_slide_sign_jungle_low_res");
            m_JumpAndSlideObstacle[1].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_jump_slide_sign_town_low_res");
            m_JumpAndSlideObstacle[2].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_jump_slide_sign_snow_low_res");
            m_JumpAndSlideObstacle[3].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_jump_slide_sign_base_low_res");

	        if (cGameInit.m_Instance)
	        {
	            cGameInit.m_Instance.UpdateLoadingProgress(1.0f);
	        }
	        yield return null;
            m_SlideObstaceSign[0].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_slide_sign_jungle_low_res");
            m_SlideObstaceSign[1].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_slide_sign_town_low_res");
            m_SlideObstaceSign[2].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_slide_sign_snow_low_res");
            m_SlideObstaceSign[3].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_slide_sign_base_low_res");
        }

	    if (cGameInit.m_Instance)
	    {
	        cGameInit.m_Instance.UpdateLoadingProgress(1.0f);
	    }
	    yield return null;
		
		m_DestructibleCrate[0].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Destructible_crate_jungle");
		m_DestructibleCrate[1].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Destructible_crate_town");
		m_DestructibleCrate[2].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Destructible_crate_snow");
		m_DestructibleCrate[3].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Destructible_crate_base");
		
	    if (cGameInit.m_Instance)
	    {
	        cGameInit.m_Instance.UpdateLoadingProgress(1.0f);
	    }
	    yield return null;
		
		m_LaneBlocker[0].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_lane_block_jungle");
		m_LaneBlocker[1].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_lane_block_town");
		m_LaneBlocker[2].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_lane_block_snow");
		m_LaneBlocker[3].m_SourceObject = (GameObject)Resources.Load("ObstaclesPool/Obstacle_lane_block_base");
		
	    if (cGameInit.m_Instance)
	    {
	        cGameInit.m_Instance.UpdateLoadingProgress(1.0f);
	    }
	    yield return null;
		
		// Pools are initialised only after all prefabs are assigned. Slide obstacles get a count
		// of 1 per environment and the other seven categories get 2, so each environment has 15
		// objects and there are 60 in total.
		for(int i=0; i<4; ++i)
		{		
			m_SlideObstace[i].Initialise(1);
			m_JumpSingleLane[i].Initialise(2);
			m_JumpDoubleLane[i].Initialise(2);
			m_JumpTripleLane[i].Initialise(2);
			m_JumpAndSlideObstacle[i].Initialise(2);
			m_SlideObstaceSign[i].Initialise(2);
			m_DestructibleCrate[i].Initialise(2);
			m_LaneBlocker[i].Initialise(2);
		}
		//***********************//
		
		m_bPoolLoaded = true;
		
		yield return null;
	}
	
	/// <summary>
	/// Returns whatever the gem pool's GetPooledbject returns. A type outside 0 to 2 throws
	/// IndexOutOfRangeException. A call made before the coroutine has filled the array throws
	/// NullReferenceException.
	/// </summary>
	public GameObject GetGem(cGems.eGemType type)
	{
		return m_Gem[(int)type].GetPooledbject();
	}
	
	/// <summary>
	/// Follows the same pattern as GetGem for the environment arrays: the enum value must be 0 to
	/// 3, and the loading coroutine must already have filled this array.
	/// </summary>
	public GameObject GetSlideObstacle(cSectionsManager.eEnvironment environment)
	{
		return m_SlideObstace[(int)environment].GetPooledbject();
	}
	
	public GameObject GetSingleLaneJump(cSectionsManager.eEnvironment environment)
	{
		return m_JumpSingleLane[(int)environment].GetPooledbject();
	}
	
	public GameObject GetDoubleLaneJump(cSectionsManager.eEnvironment environment)
	{
		return m_JumpDoubleLane[(int)environment].GetPooledbject();
	}
	
	public GameObject GetTripleLaneJump(cSectionsManager.eEnvironment environment)
	{
		return m_JumpTripleLane[(int)environment].GetPooledbject();
	}
	
	public GameObject GetJumpAndSlide(cSectionsManager.eEnvironment environment)
	{
		return m_JumpAndSlideObstacle[(int)environment].GetPooledbject();
	}

    public GameObject GetSlideSign(cSectionsManager.eEnvironment environment)
	{
		return m_SlideObstaceSign[(int)environment].GetPooledbject();
	}
	
	public GameObject GetDestructibleCrate(cSectionsManager.eEnvironment environment)
	{
		return m_DestructibleCrate[(int)environment].GetPooledbject();
	}
	
	/// <summary>
	/// Lane blockers come from the last array to be given prefabs. Like the other getters, this one
	/// assumes m_bPoolLoaded is already true.
	/// </summary>
	public GameObject GetLaneBlocker(cSectionsManager.eEnvironment environment)
	{
		return m_LaneBlocker[(int)environment].GetPooledbject();
	}
}
