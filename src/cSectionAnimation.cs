/*
 * Drives a one-shot reaction on a section object when PlayAnimation is called: sound, animation,
 * manual effects, hiding a mesh and, for destructible crates, score and stats. OnEnable runs
 * Initialise once, then rewinds the object: clips are sampled at time 0, effects hidden, the
 * Animator turned off, the mesh shown and the played flag cleared. PlayAnimation then fires at
 * most once per enable, returning false only for repeat calls. Jetpack, sliding and perk state
 * from the game singletons decide whether anything visible happens.
 */
using System.Collections.Generic;
using UnityEngine;

public class cSectionAnimation : MonoBehaviour
{
    /// <summary>
    /// Picks which gate PlayAnimation applies; SHOULD_BE_PLAYED_ALL_THE_TIME also skips the clip
    /// rewind in OnEnable.
    /// </summary>
    [System.Serializable]
    public enum eType
    {
        SHOULD_BE_PLAYED_ALL_THE_TIME,
        TRIGGERED_ON_COLLISION,
        PLAYED_ON_DESTRUCTIBLE_OBJECT,
        DESTROY_IF_JETPACK_EQUIPPED
    }
    
    public eType	            m_AnimationType = eType.SHOULD_BE_PLAYED_ALL_THE_TIME;
    public Animator			    m_Animator;
	public List<Animation>		m_Animation = new List<Animation>();
    public List<GameObject>     m_EffectsToStart;
	public MeshRenderer	        m_MeshToDisable;
	public AudioSource		    m_SoundToPlay;
    public List<cAudioManager.eSound>         m_SoundsToPlay = new List<cAudioManager.eSound>();
    /// <summary>
    /// Set once Initialise has run, so later enables skip the tag, layer and effect search.
    /// </summary>
    private bool                m_bInitialised = false;
    /// <summary>
    /// Cleared on every enable so the object can react again; PlayAnimation sets it before any
    /// early return.
    /// </summary>
    private bool                m_bAnimationPlayed = false;
    public bool                 NoAnimationWhenJetpackEnabled = false;


    private void OnEnable()
    {
        if (!m_bInitialised)
        {
            Initialise();
        }

        if (m_AnimationType != eType.SHOULD_BE_PLAYED_ALL_THE_TIME)
        {
            if (m_Animation.Count > 0)
            {
                for (int lAnimationCount = 0; lAnimationCount < m_Animation.Count; ++lAnimationCount)
                {
                    if (m_Animation[lAnimationCount] != null)
                    {
                        // Posing each clip at its first frame undoes an earlier play when the
                        // object is enabled again.
                        m_Animation[lAnimationCount].clip.SampleAnimation(m_Animation[lAnimationCount].gameObject, 0);
                    }
                }
            }
        }

        if (m_EffectsToStart != null)
        {
            if (m_EffectsToStart.Count > 0)
            {
                for (int lEffectsCount = 0; lEffectsCount < m_EffectsToStart.Count; ++lEffectsCount)
                {
                    m_EffectsToStart[lEffectsCount].gameObject.SetActive(false);
                }
            }
        }

        m_bAnimationPlayed = false;

        if (m_Animator)
        {
            // The Animator stays off until PlayAnimation turns it on, so its state does not run
            // before then.
            m_Animator.enabled = false;
        }

        if (m_MeshToDisable)
        {
            m_MeshToDisable.enabled = true;
        }
    }

    private void Initialise()
    {
        if (m_bInitialised)
        {
            return;
        }

        // Written on first enable, overriding whatever tag and layer the prefab had.
        this.gameObject.tag		= "Trigger_Animation";
        this.gameObject.layer	= 27;
        m_bInitialised			= true;

        // Let's assume that if we're looking for the section effects, it's the parent
        // that we need to look in???
        if (m_EffectsToStart == null)
        {
            cSectionEffect[] lEffects = null;
            if (transform.parent != null)
            {
                // Searches the parent's whole hierarchy, inactive objects included, so sibling
                // effects are found; without a parent, only this object's children are searched.
                lEffects        = transform.parent.GetComponentsInChildren<cSectionEffect>(true);
            }
            else
            {
                lEffects        = transform.GetComponentsInChildren<cSectionEffect>(true);
            }

            if (lEffects != null)
            {
                m_EffectsToStart = new List<GameObject>();
                for (int lEffectCount = 0; lEffectCount < lEffects.Length; ++lEffectCount)
                {
                    // Only TYPE_MANUAL effects are taken; they are hidden now and shown by
                    // PlayAnimation.
                    if (lEffects[lEffectCount].m_EffectType == cSectionEffect.eEffectType.TYPE_MANUAL)
                    {
                        lEffects[lEffectCount].gameObject.SetActive(false);
                        m_EffectsToStart.Add(lEffects[lEffectCount].gameObject);
                    }
                }
            }
        }
    }

	public bool PlayAnimation()
	{
        // A second call before the next OnEnable returns false and does nothing.
        if (m_bAnimationPlayed)
        {
            return false;
        }

        m_bAnimationPlayed              = true;

        bool bIsJetpackOn = cGameManager.GetInstance().m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_JETPACK);

        // With this flag set and the jetpack active, the call counts as played but shows nothing.
        if (NoAnimationWhenJetpackEnabled && bIsJetpackOn)
        {
            return true;
        }

        // A destructible object reacts only while the player slides or the crate-smash perk is on;
        // otherwise it is marked played with no effect.
        if (m_AnimationType == eType.PLAYED_ON_DESTRUCTIBLE_OBJECT &&
            !cGameManager.GetInstance().GetAnimationController().IsSliding() &&
            !cCharacterPerkManager.GetInstance().ShouldCrateSmash())
        {
            return true;
        }

        if (m_AnimationType == eType.DESTROY_IF_JETPACK_EQUIPPED &&  !bIsJetpackOn)
        {
            // The jetpack can't fly the player high enough to smash through so just break the crates if they get hit!
            return true;
        }



        // The AudioSource plays only when sound is enabled; the listed sounds below go through the
        // audio manager's TryPlaySound.
        if (m_SoundToPlay)
		{
            if (cGameManager.GetInstance().m_bSoundEnabled)
            {
                m_SoundToPlay.Play();
            }
		}

		for (int lSoundCount = 0; lSoundCount < m_SoundsToPlay.Count; ++lSoundCount)
		{
			cGameManager.GetInstance().m_AudioManager.TryPlaySound(m_SoundsToPlay[lSoundCount]);
		}

		// An Animator takes precedence: when one is set, the Animation list is not played.
		if (m_Animator)
		{
			m_Animator.enabled = true;
		}
		else if (m_Animation != null)
		{
			if (m_Animation.Count > 0)
			{
				for (int lAnimationCount = 0; lAnimationCount < m_Animation.Count; ++lAnimationCount)
				{
					m_Animation[lAnimationCount].Play();
				}
			}
		}
		
		if (m_EffectsToStart != null)
		{
			for (int lEffectCount = 0; lEffectCount < m_EffectsToStart.Count; ++lEffectCount)
            {
				m_EffectsToStart[lEffectCount].SetActive(true);
			}
		}
		
		// Score and stats are awarded only when a mesh to hide is assigned.
		if (m_MeshToDisable != null)
		{
			m_MeshToDisable.enabled = false;

            if (m_AnimationType == eType.PLAYED_ON_DESTRUCTIBLE_OBJECT)
            {
				// 200 points, doubled to 400 by the perk.
				int lScoreToAdd = 200;
				if (cCharacterPerkManager.GetInstance().ShouldCrateScoreBeDoubled())
				{
					lScoreToAdd *= 2;
				}
				cGameManager.GetInstance().AddScore((int)lScoreToAdd, true);

                cSectionsManager.eEnvironment eEnvironment          = cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType;
                // Stats need the mesh name to contain destructible_crate; the score above is added
                // whatever the name.
                if (m_MeshToDisable.name.Contains("destructible_crate"))
                {
                    // Integer Random.Range excludes the maximum, giving 0, 1 or 2 as an offset
                    // from CRATE_DESTRUCTION_1 to pick one of three consecutive sounds.
                    int lSoundNumber = UnityEngine.Random.Range(0, 3);
                    cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.CRATE_DESTRUCTION_1 + lSoundNumber);
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                    // Only these four environments have their own counter; any other value adds
                    // just the general count above.
                    switch (eEnvironment)
                    {
                        case cSectionsManager.eEnvironment.JUNGLE:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                            }
                            break;
                        case cSectionsManager.eEnvironment.TOWN:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                            }
                            break;
                        case cSectionsManager.eEnvironment.SNOW:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                            }
                            break;
                        case cSectionsManager.eEnvironment.BASE:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CRATES_SMASHED_BASE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                            }
                            break;
                    }
                }
            }
            else if (m_AnimationType == eType.DESTROY_IF_JETPACK_EQUIPPED && bIsJetpackOn)
            {
                // Reached only with the jetpack on, since the earlier check returned otherwise;
                // plays the first crate sound without score or stats.
                cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.CRATE_DESTRUCTION_1);
            }
		}

        // True here and on every early return after the first call.
        return true;
	}

    public void RocksShakeCamera()
    {
        // Shakes the camera and plays the rock impact sound.
        cGameManager.GetInstance().m_CameraManager.ShakeCamera(cCameraManager.eCameraShake.FALLING_ROCKS);
        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.FALLING_ROCKS_IMPACT);
    }
}
