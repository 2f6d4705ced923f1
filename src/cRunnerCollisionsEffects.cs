/*
 * Reacts to trigger contacts in runner mode with environment feedback. Touching a layer 30 object
 * switches the main light, and touching a layer 10 object in runner mode plays a splash with
 * sounds and counts a death stat chosen from the current main section.
 */
using UnityEngine;

public class cRunnerCollisionsEffects : MonoBehaviour
{
	private void Awake()
	{
		// Registers itself with the character controller, so the game manager must exist before
		// this Awake runs.
		cGameManager.GetInstance().GetCharacterController().m_RunnerCollisionForEffects = this;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 30)
		{
			cGameManager.GetInstance().GetSectionsManager().SwitchMainLightOnEnvironment();
		}
		if (cGameManager.GetInstance().IsRunnerMode() && other.gameObject.layer == 10)
		{
			cGameManager.GetInstance().GetCharacterController().WaterSplash(other.ClosestPointOnBounds(base.transform.position));
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.WATER_SPLASH);
			cGameManager.GetInstance().m_AudioManager.PlayCharacterDrowningSound();
			// In the BASE environment, a turn-both section counts as acid and section numbers 9,
			// 11 and 13 count as lava; every other case counts as water.
			if (cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
			{
				int sectionNumber = cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_SectionNumberFromName;
				if (cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_Type == cSection.eSectionType.TYPE_TURN_BOTH)
				{
					cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_ACID);
				}
				else if (sectionNumber == 11 || sectionNumber == 13 || sectionNumber == 9)
				{
					cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_LAVA);
				}
				else
				{
					cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_WATER);
				}
			}
			else
			{
				cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_WATER);
			}
		}
	}
}
