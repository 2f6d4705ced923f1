/*
 * Turns what the runner's trigger collider touches into game events: boost and gem pickups,
 * letters, mystery boxes, obstacle statistics, drone-absorbed hits and death animations. Update
 * reshapes the capsule while the runner is jumping or on the jetpack, and moves the object to
 * follow the pelvis. OnTriggerEnter first filters by run state and tutorial mode and resets the
 * three disable flags. It then branches on the other object's layer and tag. Both methods reach
 * the game manager and animation controller through lazily cached getters.
 */
using UnityEngine;

public class cRunnerCollisions : MonoBehaviour
{
	/// <summary>
	/// The three disable flags are rewritten on each trigger entry, all true or all false together,
	/// so a value set elsewhere lasts only until the next contact.
	/// </summary>
	public bool m_bDisableHitCollision;

	public bool m_bDisableStumbleCollision;

	public bool m_bDisableFallCollision;

	public cAnimationController m_AnimatotionController;

	/// <summary>
	/// Subtracted from the live pelvis Y in Update to get the vertical offset, so the offset is
	/// zero when the pelvis sits at this height.
	/// </summary>
	public float m_DefaultPelvisPositionY;

	public Transform m_Pelvis;

	public CapsuleCollider m_Collider;

	/// <summary>
	/// Written as the local position every frame; only its Y is changed here, so X and Z keep
	/// whatever value they hold.
	/// </summary>
	public Vector3 m_NewPosition = Vector3.zero;

	public Vector3 m_CurrentPosition = Vector3.zero;

	public GameObject m_WaterFXCollider;

	public cGameManager m_GameManager;

	private void Awake()
	{
		GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Continuous;
	}

	private void Update()
	{
		if (GetAnimationController().IsJumping() || (bool)cGameManager.GetInstance().m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_JETPACK))
		{
			// The capsule is shortened to 1.6 and the offset tracks the pelvis: a pelvis at 1.4
			// with a default of 1.0 gives an offset of 0.4.
			m_Collider.height = 1.6f;
			m_NewPosition.y = m_Pelvis.position.y - m_DefaultPelvisPositionY;
		}
		else
		{
			// Height is reset only when it is below 1.8, so a height of 1.8 or more is left as it
			// is.
			if (m_Collider.height < 1.8f)
			{
				m_Collider.height = 2f;
			}
			// The offset sinks at 0.5 units per second and stops at zero: 0.3 with a deltaTime of
			// 0.02 becomes 0.29.
			m_NewPosition.y = Mathf.Max(0f, m_NewPosition.y - Time.deltaTime * 0.5f);
		}
		base.transform.localPosition = m_NewPosition;
		if ((bool)m_WaterFXCollider)
		{
			// Keeps the water effects collider at the pelvis, including its height.
			m_WaterFXCollider.transform.position = m_Pelvis.position;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Contacts are ignored once the runner is dead or outside runner mode, so nothing is
		// collected or triggered twice after death.
		if (!GetGameManager().IsRunnerAlive() || !GetGameManager().IsRunnerMode())
		{
			return;
		}
		// In the tutorial only section animations, slow-motion pickups and drone-absorbed lasers
		// are handled; the return below skips every death and stat check.
		if (GetGameManager().m_TutorialManager.m_bTutorialEnabled)
		{
			// Objects tagged for falling or named with "rocks" are left out, and other layer 27
			// objects are expected to carry a cSectionAnimation.
			if (!other.CompareTag("Collision_Fall") && !other.gameObject.name.Contains("rocks") && other.gameObject.layer == 27)
			{
				other.GetComponent<cSectionAnimation>().PlayAnimation();
			}
			if (other.CompareTag("Pickup_SloMo"))
			{
				GetGameManager().m_BoostsManager.PickupBoost(cBoostsManager.eBoosts.BOOST_SLOMO);
				other.gameObject.SetActive(false);
				GetGameManager().m_AudioManager.TryPlaySound(cAudioManager.eSound.PICK_UP_COLLECTED);
			}
			if (other.CompareTag("Collision_Laser_Obstacle"))
			{
				cDrone drone = GetGameManager().GetCharacterController().GetDrone();
				if ((bool)drone)
				{
					drone.ReactToCollision();
					other.transform.parent.gameObject.SetActive(false);
				}
			}
			return;
		}
		int layer = other.gameObject.layer;
		if (layer == 27)
		{
			// Outside the tutorial a missing cSectionAnimation is tolerated, and the animation
			// plays before the continue-mode check, so it still runs in continue mode.
			cSectionAnimation sectionAnimation = other.GetComponent<cSectionAnimation>();
			if (sectionAnimation != null)
			{
				sectionAnimation.PlayAnimation();
			}
		}
		// In continue mode nothing else is handled: no pickups, gems, stats or deaths.
		if (GetGameManager().m_bContinueMode)
		{
			return;
		}
		// The boost manager's result is tested against null, so any non-null value counts as an
		// active jetpack.
		bool bJetpackActive = GetGameManager().m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_JETPACK) != null;
		if (cTweakables.m_bRunnerCollisionsDisabled || bJetpackActive || GetGameManager().m_bStartInAirDrop)
		{
			m_bDisableHitCollision = true;
			m_bDisableStumbleCollision = true;
			m_bDisableFallCollision = true;
		}
		else
		{
			m_bDisableHitCollision = false;
			m_bDisableStumbleCollision = false;
			m_bDisableFallCollision = false;
		}
		bool bInvincible = GetGameManager().GetCharacterController().m_bInvincible;
		// With the jetpack or air drop on, a layer 28 object falls through to the last branch,
		// where the disable flags set above skip every death check.
		if (layer == 28 && !bJetpackActive && !GetGameManager().m_bStartInAirDrop)
		{
			if (other.CompareTag("Trigger_Helper_Slide"))
			{
				// A slide or jump stat counts only when the runner is not invincible and is doing
				// the matching move, and only for the obstacle types listed; others are ignored.
				if (!bInvincible && GetGameManager().GetAnimationController().IsSliding())
				{
					cObstacle.eObstacleType obstacleType = other.GetComponent<cObstacle>().m_Type;
					switch (obstacleType)
					{
					case cObstacle.eObstacleType.SLIDE_JUNGLE_TREE:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_JUNGLE_TREES);
						break;
					case cObstacle.eObstacleType.SLIDE_JUNGLE_WOODEN_BARRIER:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_JUNGLE_WOODEN_BARRIER);
						break;
					case cObstacle.eObstacleType.SLIDE_BASE_DOOR:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_BASE_DOORS);
						break;
					case cObstacle.eObstacleType.SLIDE_BASE_DANGER_BARRIER:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_BASE_DANGER_BARRIERS);
						break;
					case cObstacle.eObstacleType.SLIDE_TOWN_TRUCK:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_TOWN_TRUCKS);
						break;
					case cObstacle.eObstacleType.SLIDE_TOWN_METAL_BARRIER:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_TOWN_METAL_BARRIERS);
						break;
					case cObstacle.eObstacleType.SLIDE_SNOW_CABLECAR:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_SNOW_CABLECAR);
						break;
					case cObstacle.eObstacleType.SLIDE_SNOW_DANGER_BARRIER:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_SNOW_DANGER_BARRIERS);
						break;
					}
				}
			}
			else if (other.CompareTag("Trigger_Helper_Jump"))
			{
				if (!bInvincible && GetGameManager().GetAnimationController().IsJumping())
				{
					cObstacle.eObstacleType obstacleType = other.GetComponent<cObstacle>().m_Type;
					switch (obstacleType)
					{
					case cObstacle.eObstacleType.JUMP_JUNGLE_BARREL:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_JUNGLE_BARRELS);
						break;
					case cObstacle.eObstacleType.JUMP_JUNGLE_WOODEN_BARRIER:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_JUNGLE_WOODEN_BARRIERS);
						break;
					case cObstacle.eObstacleType.JUMP_BASE_LASER:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_BASE_LASERS);
						break;
					case cObstacle.eObstacleType.JUMP_BASE_DANGER_BARRIER:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_BASE_DANGER_BARRIERS);
						break;
					case cObstacle.eObstacleType.JUMP_TOWN_ROADBLOCK:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_TOWN_ROADBLOCKS);
						break;
					case cObstacle.eObstacleType.JUMP_TOWN_METAL_BARRIER:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_TOWN_METAL_BARRIERS);
						break;
					case cObstacle.eObstacleType.JUMP_SNOW_FENCE:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_SNOW_FENCES);
						break;
					case cObstacle.eObstacleType.JUMP_SNOW_DANGER_BARRIER:
						cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_SNOW_DANGER_BARRIERS);
						break;
					}
				}
			}
			else if (other.CompareTag("Trigger_Helper_Pass"))
			{
				// Pass triggers count their stat whatever the runner is doing or whether it is
				// invincible.
				cObstacle.eObstacleType obstacleType = other.GetComponent<cObstacle>().m_Type;
				if (obstacleType == cObstacle.eObstacleType.PASS_LAVA)
				{
					cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DODGE_BASE_LAVA_PILLARS);
				}
				else if (obstacleType == cObstacle.eObstacleType.PASS_BOULDERS)
				{
					cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DODGE_BASE_FALLING_ROCKS);
				}
			}
		}
		else if (layer == 25)
		{
			// During the air drop, pickups on this layer are ignored.
			bool bStartInAirDrop = GetGameManager().m_bStartInAirDrop;
			if (bStartInAirDrop)
			{
				return;
			}
			if (other.CompareTag("Pickup_Magnet"))
			{
				GetGameManager().m_BoostsManager.EnableBoost(cBoostsManager.eBoosts.BOOST_MAGNET);
				other.gameObject.SetActive(false);
				GetGameManager().m_AudioManager.TryPlaySound(cAudioManager.eSound.PICK_UP_COLLECTED);
			}
			else if (other.CompareTag("Pickup_Jetpack") && GetGameManager().m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_JETPACK) == null)
			{
				// A jetpack pickup touched while the jetpack runs matches no branch here and stays
				// active in the scene.
				GetGameManager().m_BoostsManager.EnableBoost(cBoostsManager.eBoosts.BOOST_JETPACK);
				GetGameManager().GetAnimationController().SwitchJetpack(true);
				other.gameObject.SetActive(false);
				GetGameManager().m_AudioManager.TryPlaySound(cAudioManager.eSound.PICK_UP_COLLECTED);
			}
			else if (other.CompareTag("Pickup_Cloak"))
			{
				GetGameManager().m_BoostsManager.EnableBoost(cBoostsManager.eBoosts.BOOST_CLOAK);
				other.gameObject.SetActive(false);
				GetGameManager().m_AudioManager.TryPlaySound(cAudioManager.eSound.PICK_UP_COLLECTED);
			}
			else if (other.CompareTag("Pickup_SloMo"))
			{
				GetGameManager().m_BoostsManager.PickupBoost(cBoostsManager.eBoosts.BOOST_SLOMO);
				other.gameObject.SetActive(false);
				GetGameManager().m_AudioManager.TryPlaySound(cAudioManager.eSound.PICK_UP_COLLECTED);
			}
			else if (other.CompareTag("Pickup_MultiplierGadget"))
			{
				GetGameManager().m_BoostsManager.EnableBoost(cBoostsManager.eBoosts.BOOST_MULTIPLIER);
				other.gameObject.SetActive(false);
				GetGameManager().m_AudioManager.TryPlaySound(cAudioManager.eSound.PICK_UP_COLLECTED);
			}
		}
		else if (layer == 26)
		{
			// Objects on this layer are expected to carry a cGems component.
			other.GetComponent<cGems>().CollectGem();
			GetGameManager().m_AudioManager.PlayGemSound();
		}
		else if (!m_bDisableStumbleCollision && layer == 22)
		{
			// Reached only with stumble collisions enabled; when they are disabled, a layer 22
			// contact falls to the last branch, where no death check runs.
			GetAnimationController().TriggerAnimation(cAnimationController.eType.TYPE_DEATH_WATER);
			GetGameManager().LogBlockBalancingTelemetry("Water");
		}
		else if (layer == 29)
		{
			GetGameManager().GetSectionsManager().m_DailyPlayLetters.CollectLetter();
			cDailyChallengeManager.GetInstance().CollectNextLetter();
		}
		else if (layer == 31)
		{
			GetGameManager().GetSectionsManager().m_MysteryBox.Collect();
			cMysteryBoxManager.GetInstance().AddDelayedMysteryBox();
			cGameManager.GetInstance().MysteryBoxCollected();
		}
		else
		{
			if (!m_bDisableHitCollision)
			{
				if (!bInvincible)
				{
					// A drone, when present, absorbs the hit: it reacts and the obstacle's parent
					// object is hidden instead of the runner dying.
					cDrone drone = null;
					if (!bJetpackActive)
					{
						drone = GetGameManager().GetCharacterController().GetDrone();
					}
					if (other.CompareTag("Collision_Laser_Obstacle"))
					{
						if ((bool)drone)
						{
							drone.ReactToCollision();
							other.transform.parent.gameObject.SetActive(false);
						}
						else
						{
							GetGameManager().m_AudioManager.TryPlaySound(cAudioManager.eSound.LASER_DEATH);
							GetAnimationController().TriggerAnimation(cAnimationController.eType.TYPE_DEATH_LASER);
							GetGameManager().GetCharacterController().Disintegrate();
						}
					}
					else if (other.CompareTag("Collision_Hit_Ignore_Slide"))
					{
						// While sliding, the drone is not spent for these tags and the death
						// animation trigger is sent instead.
						if ((bool)drone && !GetAnimationController().IsSliding())
						{
							drone.ReactToCollision();
							other.transform.parent.gameObject.SetActive(false);
						}
						else
						{
							GetAnimationController().TriggerAnimation(cAnimationController.eType.TYPE_DEATH_HIT_IGNORE_SLIDE);
						}
					}
					else if (other.CompareTag("Collision_Hit_Crate"))
					{
						if ((bool)drone && !GetAnimationController().IsSliding())
						{
							drone.ReactToCollision();
							other.transform.parent.gameObject.SetActive(false);
						}
						else
						{
							GetAnimationController().TriggerAnimation(cAnimationController.eType.TYPE_DEATH_HIT_CRATE);
						}
					}
					else if (other.CompareTag("Collision_Hit_Obstacle"))
					{
						if ((bool)drone)
						{
							drone.ReactToCollision();
							other.transform.parent.gameObject.SetActive(false);
						}
						else
						{
							GetAnimationController().TriggerAnimation(cAnimationController.eType.DEATH_HIT);
						}
					}
					else if (other.CompareTag("Collision_Stumble_Obstacle"))
					{
						if ((bool)drone)
						{
							drone.ReactToCollision();
							other.transform.parent.gameObject.SetActive(false);
						}
						else
						{
							GetAnimationController().TriggerAnimation(cAnimationController.eType.DEATH_STUMBLE);
						}
					}
				}
				// Unlike the obstacle tags above, these two tags are checked regardless of
				// invincibility or drone.
				if (other.CompareTag("Collision_Hit"))
				{
					GetAnimationController().TriggerAnimation(cAnimationController.eType.DEATH_HIT);
				}
				else if (other.CompareTag("Collision_Laser"))
				{
					GetGameManager().m_AudioManager.PlayCharacterImpactSound();
					GetAnimationController().TriggerAnimation(cAnimationController.eType.TYPE_DEATH_LASER);
					GetGameManager().GetCharacterController().Disintegrate();
				}
			}
			// Stumble and fall are separate checks, so a collider with either tag can trigger its
			// death even after a hit check above has run.
			if (!m_bDisableStumbleCollision && other.CompareTag("Collision_Stumble"))
			{
				GetAnimationController().TriggerAnimation(cAnimationController.eType.DEATH_STUMBLE);
			}
			if (!m_bDisableFallCollision && other.CompareTag("Collision_Fall"))
			{
				GetAnimationController().TriggerAnimation(cAnimationController.eType.TYPE_DEATH_FALL);
			}
			// A death caused by this contact is logged under the collider's tag.
			if (!GetGameManager().IsRunnerAlive())
			{
				GetGameManager().LogBlockBalancingTelemetry(other.tag);
			}
		}
	}

	private cAnimationController GetAnimationController()
	{
		// Filled from the game manager on first use and whenever the cached reference is missing
		// or destroyed.
		if (!m_AnimatotionController)
		{
			m_AnimatotionController = GetGameManager().GetAnimationController();
		}
		return m_AnimatotionController;
	}

	private cGameManager GetGameManager()
	{
		// Caches the singleton on first use, so later calls skip the lookup.
		if (m_GameManager == null)
		{
			m_GameManager = cGameManager.GetInstance();
		}
		return m_GameManager;
	}
}
