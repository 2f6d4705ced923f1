// Track content for the host: the prefabs the scripts load by path (runners, sections, obstacle and gem pools), built blank (no meshes) with the components, tags, layers and collider shapes the scripts and the physics stand-in read.
using UnityEngine;
using TMPro;

/// <summary>
/// The prefabs a run needs, registered with Resources.RegisterAsset under the paths the scripts
/// load. What a section holds (gems, obstacles, crates, gadget spots) comes from the game's
/// collection sets (XMLs/setlist.xml, read by cSectionSetManager); the pools give the objects.
/// Colliders carry the tags and layers cRunnerCollisions reads: 25 gadget pickups, 26 gems,
/// 27 animated/destructible objects, 28 dodge helpers (with cObstacle), others by tag Collision_*.
/// Shapes are plain boxes from the lanes (x = -2, 0, 2, 1.8 wide) and the runner's height (2):
/// jump obstacles low (1), slide obstacles high (from 1.2), lane blockers, crates and walls full
/// height (3); gems and pickups at the runner's height.
/// </summary>
public static class Track
{
    /// <summary>Straight sections that hold collection sets (the numbers setlist.xml fills).</summary>
    static readonly int[] SectionsWithSets = { 0, 1, 2, 4, 5, 9, 10, 11, 12, 13, 14, 15, 17 };

    static readonly string[] Areas = { "jungle", "town", "snow", "base" };

    #region Prefabs

    /// <summary>
    /// The runners ("Characters/&lt;runner&gt;"), the track sections
    /// ("Environments/&lt;ENV&gt;/env_&lt;ENV&gt;_section..."), the gems and pickups ("Pickups/...")
    /// and the obstacles ("ObstaclesPool/...").
    /// </summary>
    public static void RegisterPrefabs()
    {
        for (cCharacterManager.eRunner runner = (cCharacterManager.eRunner)0; runner < cCharacterManager.eRunner.CHARACTER_COUNT; runner++)
        {
            GameObject prefab = RunnerPrefab(runner.ToString());
            Resources.RegisterAsset("Characters/" + runner, prefab);
            prefab.SetActive(true);
        }
        for (cSectionsManager.eEnvironment env = (cSectionsManager.eEnvironment)0; env < cSectionsManager.eEnvironment.COUNT; env++)
        {
            string prefix = "Environments/" + env + "/env_" + env + "_section";
            for (int number = 0; number <= 19; number++)
            {
                SectionPrefab(prefix + number.ToString("00"), env, number, cSection.eSectionType.TYPE_STRAIGHT, cSection.eBaseBridgeType.A);
            }
            SectionPrefab(prefix + "_turn01", env, 1, cSection.eSectionType.TYPE_TURN_BOTH, cSection.eBaseBridgeType.A);
            SectionPrefab(prefix + "_turn02", env, 2, cSection.eSectionType.TYPE_TURN_LEFT, cSection.eBaseBridgeType.A);
            SectionPrefab(prefix + "_turn03", env, 3, cSection.eSectionType.TYPE_TURN_RIGHT, cSection.eBaseBridgeType.A);
            for (int number = 1; number <= 3; number++)
            {
                SectionPrefab(prefix + "_transition_a" + number.ToString("00"), env, number, cSection.eSectionType.TYPE_STRAIGHT, cSection.eBaseBridgeType.A);
                SectionPrefab(prefix + "_transition_b" + number.ToString("00"), env, number, cSection.eSectionType.TYPE_STRAIGHT, cSection.eBaseBridgeType.B);
                SectionPrefab(prefix + "_transition_c" + number.ToString("00"), env, number, cSection.eSectionType.TYPE_STRAIGHT, cSection.eBaseBridgeType.C);
            }
        }
        foreach (string quality in new string[] { "", "_lowres" })
        {
            GemPrefab("Pickups/collectable_gem" + (quality.Length > 0 ? quality : "_white"), cGems.eGemType.WHITE);
            GemPrefab("Pickups/collectable_gem" + quality + "_blue", cGems.eGemType.BLUE);
            GemPrefab("Pickups/collectable_gem" + quality + "_red", cGems.eGemType.RED);
        }
        ObstaclePrefabs();
        Pickup("Pickups/DailyPlayAlphabet/pickup_daily_play_letter", 29).AddComponent<MeshFilter>();
        Pickup("Pickups/pickup_mystery_briefcase", 31);
    }

    /// <summary>
    /// A pickup placed at a set's gadget spot when no gadget is due: the daily challenge letter
    /// (layer 29, its mesh swapped per letter) or the mystery briefcase (layer 31).
    /// </summary>
    static GameObject Pickup(string path, int layer)
    {
        GameObject prefab = Build.Root(path.Substring(path.LastIndexOf('/') + 1));
        prefab.layer = layer;
        Build.Add<SphereCollider>(prefab).center = new Vector3(0.0f, 1.0f, 0.0f);
        Resources.RegisterAsset(path, prefab);
        prefab.SetActive(true);
        return prefab;
    }

    /// <summary>
    /// A runner: its Animator (moved by RunnerAnimator, standing in for the controller asset),
    /// cRunner with the attach points, the player collider (cRunnerCollisions) and the animation
    /// times the scripts read.
    /// </summary>
    static GameObject RunnerPrefab(string name)
    {
        GameObject prefab = Build.Root(name);
        Build.Add<Animator>(prefab);
        Build.Add<RunnerAnimator>(prefab);
        cRunner runner = Build.Add<cRunner>(prefab);
        runner.m_FootstepEffects = Build.Add<cCharacterAnimationEvents>(prefab);
        for (int i = 0; i < runner.m_GadgetAttachPoint.Length; i++)
        {
            runner.m_GadgetAttachPoint[i] = Build.Child(((cRunner.eGadgetAttachPoint)i).ToString(), prefab);
        }
        for (int i = 0; i < runner.m_fAnimationTime.Length; i++)
        {
            runner.m_fAnimationTime[i] = 1.5f;
        }
        Build.Blanks(runner, "m_RunnerMesh", "m_GemMagnetTrigger", "m_GemJetpackTrigger");
        // The body mesh's renderer, whose shader the cloak swaps (no materials: nothing is drawn).
        Build.Add<MeshRenderer>(runner.m_RunnerMesh);
        // A gadget's place and size on the runner, one each, indexed by cBoostsManager.eBoosts.
        runner.m_GadgetOffset = new Vector3[(int)cBoostsManager.eBoosts.BOOST_COUNT];
        runner.m_GadgetScale = new Vector3[] { Vector3.one, Vector3.one, Vector3.one, Vector3.one, Vector3.one };

        GameObject body = Build.Child("PlayerCollider", prefab, false);
        Build.Add<Rigidbody>(body);
        CapsuleCollider capsule = Build.Add<CapsuleCollider>(body);
        capsule.height = 2.0f;
        capsule.center = new Vector3(0.0f, 1.0f, 0.0f);
        cRunnerCollisions collisions = Build.Add<cRunnerCollisions>(body);
        collisions.m_Collider = capsule;
        collisions.m_Pelvis = Build.Child("Pelvis", prefab).transform;
        collisions.m_Pelvis.localPosition = new Vector3(0.0f, RunnerAnimator.PELVIS_HEIGHT, 0.0f);
        collisions.m_DefaultPelvisPositionY = RunnerAnimator.PELVIS_HEIGHT;
        Build.Add<cRunnerCollisionsEffects>(body);
        body.SetActive(true);
        runner.m_PlayerCollider = body;
        RunnerTriggers(runner);
        return prefab;
    }

    /// <summary>
    /// The runner's other triggers: the gem magnet (cMagnetCollision, switched by
    /// cCharacterController.SwitchMagnet) and the helper that brings the base's targets into
    /// range ahead ("Player_Helper_Collider", read by cShootingDestructible).
    /// </summary>
    static void RunnerTriggers(cRunner runner)
    {
        GameObject magnet = runner.m_GemMagnetTrigger.gameObject;
        magnet.SetActive(false);
        Build.Add<Rigidbody>(magnet);
        Build.Add<cMagnetCollision>(magnet);
        runner.m_GemMagnetTrigger.center = new Vector3(0.0f, 1.0f, 0.0f);
        runner.m_GemMagnetTrigger.radius = 8.0f;
        magnet.SetActive(true);

        GameObject helper = Build.Child("ShootingHelper", runner.gameObject, false);
        helper.tag = "Player_Helper_Collider";
        Build.Add<Rigidbody>(helper);
        BoxCollider range = Build.Add<BoxCollider>(helper);
        range.center = new Vector3(0.0f, 1.0f, 30.0f);
        range.size = new Vector3(30.0f, 6.0f, 60.0f);
        helper.SetActive(true);
    }

    /// <summary>
    /// A plain box collider on the object: its size, standing on the object's origin.
    /// </summary>
    static BoxCollider Box(GameObject go, float width, float bottom, float top, float depth)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = Build.Add<BoxCollider>(go);
        }
        box.center = new Vector3(0.0f, (bottom + top) * 0.5f, 0.0f);
        box.size = new Vector3(width, top - bottom, depth);
        return box;
    }

    /// <summary>
    /// A track section: its environment, number, shape, bridge type and open links; the straights that have
    /// collection sets get the "Sets" object the items are placed under. No meshes or lights.
    /// </summary>
    static void SectionPrefab(string path, cSectionsManager.eEnvironment env, int number, cSection.eSectionType type, cSection.eBaseBridgeType bridge)
    {
        GameObject prefab = Build.Root(path.Substring(path.LastIndexOf('/') + 1));
        cSection section = Build.Add<cSection>(prefab);
        section.m_EnvironmentType = env;
        section.m_NextSectionEnvironmentType = env;
        section.m_SectionNumberFromName = number;
        section.m_Type = type;
        section.m_BaseBridgeType = bridge;
        section.m_SectionName = prefab.name;
        // The open link slots, as cSection.ResetSection reopens them for the type: a straight
        // links forward, a one-way turn to its one side, a two-way turn to both.
        section.m_bNextSection[(int)cSection.eSectionLink.LINK_FORWARD] = type == cSection.eSectionType.TYPE_STRAIGHT;
        section.m_bNextSection[(int)cSection.eSectionLink.LINK_LEFT] = type == cSection.eSectionType.TYPE_TURN_RIGHT || type == cSection.eSectionType.TYPE_TURN_BOTH;
        section.m_bNextSection[(int)cSection.eSectionLink.LINK_RIGHT] = type == cSection.eSectionType.TYPE_TURN_LEFT || type == cSection.eSectionType.TYPE_TURN_BOTH;
        if (type == cSection.eSectionType.TYPE_STRAIGHT && System.Array.IndexOf(SectionsWithSets, number) >= 0 && !path.Contains("_transition_"))
        {
            section.m_SectionSets = Build.Child("Sets", prefab);
        }
        if (type != cSection.eSectionType.TYPE_STRAIGHT)
        {
            // The dead end of a turn, past the crossing road (|z| < 3): a runner that takes no
            // side runs into it (a death on a T-junction counts as one by T-junction).
            GameObject wall = Build.Child("DeadEndWall", prefab);
            wall.tag = "Collision_Hit";
            Box(wall, 6.0f, 0.0f, 3.0f, 1.0f);
            wall.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
        }
        if (env == cSectionsManager.eEnvironment.BASE && number == 6 && type == cSection.eSectionType.TYPE_STRAIGHT && !path.Contains("_transition_"))
        {
            BaseTargets(prefab);
        }
        Resources.RegisterAsset(path, prefab);
        prefab.SetActive(true);
    }

    /// <summary>
    /// The villain base's shootable buildings on the shooting section (base section 6): beside
    /// the road, intact until shot down.
    /// </summary>
    static void BaseTargets(GameObject section)
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject target = Build.Child("ShootingTarget" + i, section, false);
            target.transform.localPosition = new Vector3(i % 2 == 0 ? -8.0f : 8.0f, 0.0f, 15.0f - 10.0f * i);
            Box(target, 4.0f, 0.0f, 6.0f, 4.0f);
            cShootingDestructible destructible = Build.Add<cShootingDestructible>(target);
            destructible.m_pDefaultObject = Build.Child("Intact", target);
            destructible.m_pDestroyedObject = Build.Child("Destroyed", target, false);
            target.SetActive(true);
        }
    }

    /// <summary>
    /// The collection sets asset of the track, as the editor makes it: the game's set list
    /// (XMLs/setlist.xml under Application.dataPath) read by cSectionSetManager.BuildAsset, then
    /// saved the way Unity saves an asset, which keeps no empty slot (every section number and
    /// position has its list of sets, empty where the list names none).
    /// </summary>
    public static void SectionSets(cSectionSetManager manager)
    {
        cSectionSets asset;
        manager.BuildAsset(out asset);
        foreach (cSectionNumber number in asset.m_SectionNumbers)
        {
            Build.Serialized(number);
        }
        Build.Serialized(asset);
    }

    /// <summary>
    /// A gem (layer 26): cGems with its renderer (hidden once collected), its magnet (off until a
    /// magnet pulls it) and its sparkle.
    /// </summary>
    static void GemPrefab(string path, cGems.eGemType type)
    {
        GameObject prefab = Build.Root(path.Substring(path.LastIndexOf('/') + 1));
        prefab.layer = 26;
        prefab.tag = "Collision_Gems";
        Build.Add<SphereCollider>(prefab).center = new Vector3(0.0f, 1.0f, 0.0f);
        cGems gem = Build.Add<cGems>(prefab);
        gem.m_Type = type;
        gem.m_Renderer = Build.Add<MeshRenderer>(prefab);
        gem.m_Magnet = Build.Child<cMagnet>("Magnet", prefab);
        gem.m_Magnet.enabled = false;
        gem.m_EffectsList = new GameObject[] { Build.Child("Sparkle", prefab, false) };
        Resources.RegisterAsset(path, prefab);
        prefab.SetActive(true);
    }

    /// <summary>
    /// The obstacle pools of cPoolManager, one prefab per area (jungle, town, snow, base): the
    /// deadly collider by tag, and for jump/slide obstacles the layer-28 helper that counts a dodge.
    /// </summary>
    static void ObstaclePrefabs()
    {
        string[] slides = { "Falling_Tree_Slide_Alt", "Truck", "Cable_Car", "Base_Door_Slide" };
        cObstacle.eObstacleType[] slideTypes = { cObstacle.eObstacleType.SLIDE_JUNGLE_TREE, cObstacle.eObstacleType.SLIDE_TOWN_TRUCK, cObstacle.eObstacleType.SLIDE_SNOW_CABLECAR, cObstacle.eObstacleType.SLIDE_BASE_DOOR };
        string[] jumps = { "Oil_Barrel", "bollards", "snow_fence", "Laser_Emitter" };
        cObstacle.eObstacleType[] jumpTypes = { cObstacle.eObstacleType.JUMP_JUNGLE_BARREL, cObstacle.eObstacleType.JUMP_TOWN_ROADBLOCK, cObstacle.eObstacleType.JUMP_SNOW_FENCE, cObstacle.eObstacleType.JUMP_BASE_LASER };
        cObstacle.eObstacleType[] signJumpTypes = { cObstacle.eObstacleType.JUMP_JUNGLE_WOODEN_BARRIER, cObstacle.eObstacleType.JUMP_TOWN_METAL_BARRIER, cObstacle.eObstacleType.JUMP_SNOW_DANGER_BARRIER, cObstacle.eObstacleType.JUMP_BASE_DANGER_BARRIER };
        cObstacle.eObstacleType[] signSlideTypes = { cObstacle.eObstacleType.SLIDE_JUNGLE_WOODEN_BARRIER, cObstacle.eObstacleType.SLIDE_TOWN_METAL_BARRIER, cObstacle.eObstacleType.SLIDE_SNOW_DANGER_BARRIER, cObstacle.eObstacleType.SLIDE_BASE_DANGER_BARRIER };
        string[] jumpSizes = { "Single", "Double", "Triple" };
        for (int area = 0; area < Areas.Length; area++)
        {
            Obstacle(slides[area], "Collision_Hit_Obstacle", "Trigger_Helper_Slide", slideTypes[area]);
            string jumpTag = area == 3 ? "Collision_Laser_Obstacle" : "Collision_Stumble_Obstacle";
            foreach (string size in jumpSizes)
            {
                Obstacle(jumps[area] + "_" + (area == 1 || area == 2 ? size.ToLower() : size), jumpTag, "Trigger_Helper_Jump", jumpTypes[area]);
            }
            foreach (string quality in new string[] { "", "_low_res" })
            {
                Obstacle("Obstacle_jump_slide_sign_" + Areas[area] + quality, "Collision_Hit_Ignore_Slide", "Trigger_Helper_Jump", signJumpTypes[area]);
                Obstacle("Obstacle_slide_sign_" + Areas[area] + quality, "Collision_Hit_Obstacle", "Trigger_Helper_Slide", signSlideTypes[area]);
            }
            Obstacle("Obstacle_lane_block_" + Areas[area], "Collision_Hit_Obstacle", null, cObstacle.eObstacleType.NOT_SET);
            CratePrefab("Destructible_crate_" + Areas[area]);
        }
    }

    /// <summary>
    /// An obstacle: the root (hidden when the drone absorbs the hit), its deadly "Collision" child
    /// and, if any, its dodge helper (the lane's full height, so it is passed however the runner
    /// dodges). A jump obstacle is low, a slide obstacle high; one without a helper (lane blocker,
    /// crate) fills the lane's height and its sides stop a lane change into it (layer 23, read by
    /// cCharacterController.IsLaneAvailable).
    /// </summary>
    static GameObject Obstacle(string name, string collisionTag, string helperTag, cObstacle.eObstacleType type)
    {
        GameObject prefab = Build.Root(name);
        BoxCollider collision = Build.Child<BoxCollider>("Collision", prefab);
        collision.gameObject.tag = collisionTag;
        Box(collision.gameObject, 1.8f, helperTag == "Trigger_Helper_Slide" ? 1.2f : 0.0f, helperTag == "Trigger_Helper_Jump" ? 1.0f : 3.0f, 1.0f);
        if (helperTag == null)
        {
            GameObject sides = Build.Child("Sides", prefab);
            sides.tag = "Collision_Move";
            sides.layer = 23;
            Box(sides, 1.8f, 0.0f, 3.0f, 1.0f);
        }
        if (helperTag != null)
        {
            cObstacle helper = Build.Child<cObstacle>("Helper", prefab);
            helper.m_Type = type;
            helper.gameObject.tag = helperTag;
            helper.gameObject.layer = 28;
            Box(helper.gameObject, 1.8f, 0.0f, 3.0f, 1.0f);
        }
        Resources.RegisterAsset("ObstaclesPool/" + name, prefab);
        prefab.SetActive(true);
        return prefab;
    }

    /// <summary>
    /// A destructible crate: smashed by a sliding runner (cSectionAnimation on layer 27, with the
    /// "destructible_crate" mesh and the points pop-up), deadly otherwise ("Collision_Hit_Crate").
    /// </summary>
    static void CratePrefab(string name)
    {
        GameObject prefab = Obstacle(name, "Collision_Hit_Crate", null, cObstacle.eObstacleType.NOT_SET);
        GameObject crate = Build.Child("Crate", prefab, false);
        crate.layer = 27;
        Box(crate, 1.8f, 0.0f, 3.0f, 1.0f);
        cSectionAnimation smash = Build.Add<cSectionAnimation>(crate);
        smash.m_AnimationType = cSectionAnimation.eType.PLAYED_ON_DESTRUCTIBLE_OBJECT;
        smash.m_MeshToDisable = Build.Child<MeshRenderer>("destructible_crate", crate);
        cCratePoints points = Build.Child<cCratePoints>("CratePoints", crate, false);
        points.m_Text = Build.Child<TextMeshPro>("Text", points.gameObject);
        smash.m_EffectsToStart.Add(points.gameObject);
        crate.SetActive(true);
    }

    /// <summary>
    /// A gadget pickup of cBoostsManager (layer 25), tagged as cRunnerCollisions reads it.
    /// </summary>
    public static void GadgetPickup(GameObject boosts, cBoostsManager.eBoosts type)
    {
        string[] tags = { "Pickup_Magnet", "Pickup_Jetpack", "Pickup_SloMo", "Pickup_Cloak", "Pickup_MultiplierGadget" };
        cGenericPickup pickup = Build.Child<cGenericPickup>("Pickup_" + type, boosts);
        pickup.m_Type = type;
        pickup.gameObject.tag = tags[(int)type];
        pickup.gameObject.layer = 25;
        Build.Add<SphereCollider>(pickup.gameObject).center = new Vector3(0.0f, 1.0f, 0.0f);
    }

    #endregion

    #region End of a run

    /// <summary>
    /// The game-over page (continue with an owned continue, the perk, its price, or a video; a 3 s
    /// countdown, shortened by a tap outside the buttons) and the results page's gem payout, wired
    /// as the scene wires them: when the countdown ends the results page shows, the run's gems
    /// are banked and the end-of-run checks (stats, missions, achievements, save) run; the
    /// picked-up briefcases are left to the results page (cResultsUpdateScore), which processes
    /// them once.
    /// </summary>
    public static void RunEnd(GameObject resultsGroup)
    {
        GameObject gameOver = resultsGroup.transform.Find("GameOver").gameObject;
        GameObject results = resultsGroup.transform.Find("Results_Results").gameObject;
        cResultsUpdateCurrency currency = Build.Add<cResultsUpdateCurrency>(results);
        cMissionEndGameChecks checks = Build.Add<cMissionEndGameChecks>(results);

        cContinueButtonChoice choice = Build.Add<cContinueButtonChoice>(gameOver);
        choice.m_OneButtonHolder = Build.Child("OneButton", gameOver);
        choice.m_TwoButtonHolder = Build.Child("TwoButtons", gameOver, false);
        GameObject one = ContinueButton(choice.m_OneButtonHolder, "Continue");
        ContinueButton(choice.m_TwoButtonHolder, "Continue");
        GameObject video = Build.Child("WatchVideo", choice.m_TwoButtonHolder);
        Build.Add<RectTransform>(video);
        Build.Add<UnityEngine.UI.Button>(video).onClick.AddListener(choice.VideoButtonPressed);

        GameObject countdown = Build.Child("Countdown", gameOver, false);
        cCountdownTimer timer = Build.Add<cCountdownTimer>(countdown);
        timer.m_TextMeshComponent = Build.Child<TextMeshProUGUI>("Number", countdown);
        timer.m_Slider = Build.Child<UnityEngine.UI.Slider>("Bar", countdown);
        timer.m_ContinueButtonChoiceController = choice;
        timer.m_ActionOnCompletion.AddListener(() => cUIManager.GetInstance().ShowPage("Results_Results"));
        timer.m_ActionOnCompletion.AddListener(currency.ProcessUpdates);
        timer.m_ActionOnCompletion.AddListener(checks.EndGameStatsUpdate);
        timer.m_ActionOnCompletion.AddListener(checks.EndGameMissionsUpdate);
        timer.m_ActionOnCompletion.AddListener(checks.EndGameAchievementsUpdate);
        timer.m_ActionOnCompletion.AddListener(Build.Add<cSaveGame_Trigger>(results).SaveGame);
        cContinueSkip skip = Build.Add<cContinueSkip>(countdown);
        skip.m_ScreenRectTransform = Build.Add<RectTransform>(countdown);
        skip.m_ScreenRectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
        skip.m_ContinueButtonRectTransform_OneButton = one.GetComponent<RectTransform>();
        skip.m_ContinueButtonRectTransform_TwoButton = video.GetComponent<RectTransform>();
        skip.m_CountdownTimerComponent = timer;
        countdown.SetActive(true);
    }

    /// <summary>
    /// A continue button: the store item "Continue_Running" (owned, the perk's free one, or bought
    /// at its price, doubling with each paid continue of the run).
    /// </summary>
    static GameObject ContinueButton(GameObject parent, string name)
    {
        GameObject go = Build.Child(name, parent, false);
        Build.Add<RectTransform>(go).anchoredPosition = new Vector2(0.0f, -400.0f);
        cStoreItemContinue item = Build.Art(Build.Add<cStoreItemContinue>(go));
        item.m_SoomlaItemID = ElneRex.FatStore.CONTINUE_GOOD_ITEM_ID;
        item.m_PriceText.m_TextMeshPro = Build.Child<TextMeshProUGUI>("Price", go);
        Build.Add<UnityEngine.UI.Button>(go).onClick.AddListener(item.PurchaseItem);
        go.SetActive(true);
        return go;
    }

    #endregion
}
