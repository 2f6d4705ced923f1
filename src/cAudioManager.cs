/*
 * Runs the game's audio as one Unity component. It keeps a pool of 14 AudioSource channels for
 * effects, one looping ambient source and two music sources that take turns. Awake builds the
 * channels and loads the common effect, gem, footstep and music clips through Resources, and Start
 * registers with cGameManager and starts the menu music. Gameplay asks for effects by eSound
 * through TryPlaySound, or passes a clip to PlaySound, which picks channels in rotation. Update
 * runs everything timed: the gem chain timer, the ambient fade-out, reload and fade-in, handing
 * one run music stage to the next, delayed sounds and channel fade-outs. Character voice sets are
 * loaded by ReloadCharacterSounds, and the PlayCharacter methods choose from them using the flags
 * that call records.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class cAudioManager : MonoBehaviour
{
    /// <summary>
    /// One loadable sound: the eSound key it was stored under, whether it loops, its clip, and a
    /// countdown in seconds that only matters while it waits in m_DelayedSounds. It is a struct, so
    /// the dictionaries, the delay queue and the scratch field each hold separate copies, and a
    /// changed copy has to be written back.
    /// </summary>
    [Serializable]
    public struct cSoundData
    {
        public cAudioManager.eSound m_Type;
        public bool m_bLoop;
        public AudioClip m_AudioClip;
        /// <summary>
        /// Seconds left before a queued sound plays. Update lowers it by Time.deltaTime each frame.
        /// Entries stored in the loaded-sound dictionaries by ReloadCharacterSounds have it set to
        /// 0.
        /// </summary>
        public float delay;
    }

    /// <summary>
    /// Index of the channel PlaySound will try next. It always stays in the range 0 to
    /// m_Channels.Length - 1 and wraps to 0 after the last channel.
    /// </summary>
    public int m_NextFreeChannel;
    /// <summary>
    /// Fixed pool of 14 effect channels, filled by Awake. m_bChanngelAudioPaused and
    /// m_SoundsPlayedOnChannel are indexed in the same loops, so all three arrays must keep the
    /// same length.
    /// </summary>
    public AudioSource[] m_Channels = new AudioSource[14];
    /// <summary>
    /// Set only for channels that ToggleInGameSounds(false) paused, so that enabling again resumes
    /// those channels and leaves channels idle that were already idle.
    /// </summary>
    public bool[] m_bChanngelAudioPaused = new bool[14];
    /// <summary>
    /// Stage of the ambient change run by Update. DONE means nothing is happening, and
    /// ChangeAmbient restarts the sequence at FADE_OUT.
    /// </summary>
    public cAudioManager.eAmbientSwitch m_AmbientSwitch = cAudioManager.eAmbientSwitch.DONE;
    /// <summary>
    /// Async load started by ChangeAmbient. It is read and cleared in the RELOAD stage once it
    /// reports isDone.
    /// </summary>
    public ResourceRequest m_AmbientRequest;
    public AudioSource m_Ambient;
    /// <summary>
    /// Tag of the eSound each channel last played. NOT_SET marks a freed channel or a raw clip
    /// played without a tag (gems, footsteps). StopSound, duplicate checks and ResetGame find
    /// channels only by this tag.
    /// </summary>
    public cAudioManager.eSound[] m_SoundsPlayedOnChannel = new cAudioManager.eSound[14];
    /// <summary>
    /// Counts down to zero in Update. While it is above zero, the next gem continues the current
    /// scale instead of starting again at the lowest clip.
    /// </summary>
    private float m_fGemTimer = 0f;
    /// <summary>
    /// Index into m_GemAudioClips of the gem clip played last.
    /// </summary>
    private int m_GemNumber = 0;
    /// <summary>
    /// Starts as NOT_SET, so the first ChangeAmbient call always differs from it and always loads
    /// an ambient.
    /// </summary>
    private cSectionsManager.eEnvironment m_CurrentEnvironmentAmbient = cSectionsManager.eEnvironment.NOT_SET;
    public List<AudioClip> m_GemAudioClips = new List<AudioClip>();
    /// <summary>
    /// One row per environment and eight variants per row. LoadCommonSounds fills the rows as
    /// jungle 0, town 1, snow 2 and base 3, and PlayFootstepSound picks the row by casting the
    /// environment enum to int.
    /// </summary>
    public AudioClip[,] m_FootstepsClips = new AudioClip[4, 8];
    /// <summary>
    /// Current music stage. Update increases it while RUN_1 to RUN_3 play out, so its int value
    /// always indexes m_Musiclips.
    /// </summary>
    public cAudioManager.eMusic m_CurrentMusic;
    /// <summary>
    /// Which of the two music sources is active, always 0 or 1. Swapping uses 1 - value, so 0
    /// becomes 1 and 1 becomes 0.
    /// </summary>
    public int m_CurrentMusicSource;
    /// <summary>
    /// Playback advance of the active music source since the previous frame. Update uses it to
    /// predict whether the clip ends before the next frame.
    /// </summary>
    private float m_LastFrameIncrease;
    /// <summary>
    /// Playback time of the active music source recorded on the previous frame. PlayMusic resets it
    /// to 0 when a run stage starts.
    /// </summary>
    private float m_LastFrameTime;
    /// <summary>
    /// Channel indices Update is fading out at 3 volume units per second. Each index is removed
    /// once its channel reaches zero volume and has been stopped.
    /// </summary>
    public List<int> m_SoundsToFadeOut = new List<int>();
    /// <summary>
    /// Common sounds keyed by eSound, loaded once by LoadCommonSounds. TryPlaySound searches this
    /// dictionary first, and it is the only one StopSound accepts.
    /// </summary>
    private Dictionary<cAudioManager.eSound, cAudioManager.cSoundData> m_SoundsLoaded = new Dictionary<cAudioManager.eSound, cAudioManager.cSoundData>();
    /// <summary>
    /// Character voice sounds keyed by eSound. ReloadCharacterSounds adds and removes whole sets
    /// here, and TryPlaySound falls back to this dictionary.
    /// </summary>
    private Dictionary<cAudioManager.eSound, cAudioManager.cSoundData> m_SoundsLoadedForCharacters = new Dictionary<cAudioManager.eSound, cAudioManager.cSoundData>();
    /// <summary>
    /// Scratch value shared by TryPlaySound, Update and the loaders. Each of them overwrites it, so
    /// nothing should expect its contents to survive from one call to the next.
    /// </summary>
    private cAudioManager.cSoundData m_Temp_SoundData;


    //Gems
    public float m_fTimeBetweenGems = 0.3f;
    /// <summary>
    /// Direction of the gem scale: true steps up through m_GemAudioClips, false steps down.
    /// </summary>
    private bool m_bGemSoundUp = true;

    /// <summary>
    /// Sounds waiting for their delay to run out. TryPlaySound adds them, and Update plays and
    /// removes them.
    /// </summary>
    private List<cAudioManager.cSoundData> m_DelayedSounds = new List<cAudioManager.cSoundData>();

    /// <summary>
    /// One clip per eMusic value before COUNT, so seven clips. LoadMusic fills them from
    /// m_MusicPath in the same order.
    /// </summary>
    public AudioClip[] m_Musiclips = new AudioClip[7];
    /// <summary>
    /// Two sources, so the next run stage can be set up on the idle one while the other plays.
    /// m_CurrentMusicSource selects the active one.
    /// </summary>
    public AudioSource[] m_MusicSource = new AudioSource[2];

    /// <summary>
    /// Objects whose volume ToggleSound and ToggleInGameSounds set to 0 or 1 together with the
    /// channels.
    /// </summary>
    public List<cIngameSound> m_IngameSounds = new List<cIngameSound>();

    /// <summary>
    /// Stays null until the first ReloadCharacterSounds call, which also uses the null to skip
    /// unloading. The PlayCharacter methods treat null as not TheQueen.
    /// </summary>
    private cCharacterManager.eRunner? m_CharacterSoundsLoaded = null;
    /// <summary>
    /// Null before any character load, and read as false by the PlayCharacter methods. Also decides
    /// which kid set ReloadCharacterSounds unloads.
    /// </summary>
    private bool? m_bMaleSoundsLoaded = null;
    /// <summary>
    /// Null before any character load, and read as false when the PlayCharacter methods choose a
    /// kid set.
    /// </summary>
    private bool? m_bKidSoundsLoaded = null;

    /// <summary>
    /// Local copy of the game manager's music setting, read in Awake. Every music Play call checks
    /// it.
    /// </summary>
    private bool m_bMusic = true;
    /// <summary>
    /// Local copy of the sound setting. PlaySound still assigns and tags a clip when this is false
    /// but does not play it, and the ambient source also checks it.
    /// </summary>
    private bool m_bSound = true;

    /// <summary>
    /// Handle to the running fade coroutine, kept so that a new FadeMusic call can stop the fade
    /// already in progress.
    /// </summary>
    private Coroutine musicFadeRoutine;

    /// <summary>
    /// Female voice set. Index n pairs with m_CharacterSoundsFemalePath[n] when the set is loaded,
    /// and both arrays hold 22 entries. The PlayCharacter methods add random offsets to members
    /// such as CHARACTER_FEMALE_JUMP_1, so the enum must keep each run of variants next to each
    /// other.
    /// </summary>
    private cAudioManager.eSound[] m_SoundsCharacterFemale = new cAudioManager.eSound[]
	{
        cAudioManager.eSound.CHARACTER_FEMALE_DEATH_FALL_1,
        cAudioManager.eSound.CHARACTER_FEMALE_DEATH_FALL_2,
        cAudioManager.eSound.CHARACTER_FEMALE_DEATH_FALL_1_BASE,
        cAudioManager.eSound.CHARACTER_FEMALE_DEATH_FALL_2_BASE,
        cAudioManager.eSound.CHARACTER_FEMALE_DEATH_IMPACT_1,
        cAudioManager.eSound.CHARACTER_FEMALE_DEATH_IMPACT_2,
        cAudioManager.eSound.CHARACTER_FEMALE_DEATH_IMPACT_1_BASE,
        cAudioManager.eSound.CHARACTER_FEMALE_DEATH_IMPACT_2_BASE,
        cAudioManager.eSound.CHARACTER_FEMALE_DROWNING_1,
        cAudioManager.eSound.CHARACTER_FEMALE_DROWNING_2,	
        cAudioManager.eSound.CHARACTER_FEMALE_JUMP_1,	
        cAudioManager.eSound.CHARACTER_FEMALE_JUMP_2,	
        cAudioManager.eSound.CHARACTER_FEMALE_JUMP_3,
        cAudioManager.eSound.CHARACTER_FEMALE_JUMP_1_BASE,	
        cAudioManager.eSound.CHARACTER_FEMALE_JUMP_2_BASE,	
        cAudioManager.eSound.CHARACTER_FEMALE_JUMP_3_BASE,
        cAudioManager.eSound.CHARACTER_FEMALE_LAND_1,
        cAudioManager.eSound.CHARACTER_FEMALE_LAND_2,
        cAudioManager.eSound.CHARACTER_FEMALE_LAND_3,
        cAudioManager.eSound.CHARACTER_FEMALE_LAND_1_BASE,
        cAudioManager.eSound.CHARACTER_FEMALE_LAND_2_BASE,
        cAudioManager.eSound.CHARACTER_FEMALE_LAND_3_BASE

    };

    /// <summary>
    /// Male voice set of 20 entries, paired by index with m_CharacterSoundsMalePath. It has a
    /// single impact clip per environment, which is why PlayCharacterImpactSound adds no random
    /// offset for it.
    /// </summary>
    private cAudioManager.eSound[] m_SoundsCharacterMale = new cAudioManager.eSound[]
	{
        cAudioManager.eSound.CHARACTER_MALE_DEATH_FALL_1,
        cAudioManager.eSound.CHARACTER_MALE_DEATH_FALL_2,
        cAudioManager.eSound.CHARACTER_MALE_DEATH_FALL_1_BASE,
        cAudioManager.eSound.CHARACTER_MALE_DEATH_FALL_2_BASE,
        cAudioManager.eSound.CHARACTER_MALE_DEATH_IMPACT,
        cAudioManager.eSound.CHARACTER_MALE_DEATH_IMPACT_BASE,
        cAudioManager.eSound.CHARACTER_MALE_DROWNING_1,
        cAudioManager.eSound.CHARACTER_MALE_DROWNING_2,	
        cAudioManager.eSound.CHARACTER_MALE_JUMP_1,	
        cAudioManager.eSound.CHARACTER_MALE_JUMP_2,	
        cAudioManager.eSound.CHARACTER_MALE_JUMP_3,	
        cAudioManager.eSound.CHARACTER_MALE_JUMP_1_BASE,	
        cAudioManager.eSound.CHARACTER_MALE_JUMP_2_BASE,	
        cAudioManager.eSound.CHARACTER_MALE_JUMP_3_BASE,
        cAudioManager.eSound.CHARACTER_MALE_LAND_1,
        cAudioManager.eSound.CHARACTER_MALE_LAND_2,
        cAudioManager.eSound.CHARACTER_MALE_LAND_3,
        cAudioManager.eSound.CHARACTER_MALE_LAND_1_BASE,
        cAudioManager.eSound.CHARACTER_MALE_LAND_2_BASE,
        cAudioManager.eSound.CHARACTER_MALE_LAND_3_BASE	
    };
    /// <summary>
    /// Kid voice set loaded when the male flag is off, 14 entries paired with
    /// m_CharacterSoundsRileyPath. It has three fall and impact variants and four jump and land
    /// variants, matching the random ranges the PlayCharacter methods use.
    /// </summary>
    private cAudioManager.eSound[] m_SoundsCharacterRiley = new cAudioManager.eSound[]
	{
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_FALL_1,
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_FALL_2,
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_FALL_3,	
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_IMPACT_1,	
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_IMPACT_2,	
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_IMPACT_3,
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_JUMP_1,	
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_JUMP_2,	
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_JUMP_3,	
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_JUMP_4,
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_LAND_1,
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_LAND_2,
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_LAND_3,
        cAudioManager.eSound.CHARACTER_RILEY_DEATH_LAND_4
    };
    /// <summary>
    /// Kid voice set loaded when the male flag is on, 14 entries paired with
    /// m_CharacterSoundsDashJrPath. It follows the same layout of three and four variants as the
    /// m_SoundsCharacterRiley set.
    /// </summary>
    private cAudioManager.eSound[] m_SoundsCharacterDashJr = new cAudioManager.eSound[]
	{
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_FALL_1,
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_FALL_2,
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_FALL_3,
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_IMPACT_1,	
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_IMPACT_2,	
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_IMPACT_3,	
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_JUMP_1,	
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_JUMP_2,	
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_JUMP_3,	
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_JUMP_4,
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_LAND_1,
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_LAND_2,
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_LAND_3,
        cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_LAND_4	
    };
    /// <summary>
    /// Set loaded when the runner is TheQueen: three variants each for crash, drowning, fall and
    /// jump, paired with m_CharacterSoundsQueenPath. It has no land sounds, so
    /// PlayCharacterLandSound never picks from it.
    /// </summary>
    private cAudioManager.eSound[] m_SoundsCharacterQueen = new cAudioManager.eSound[]
	{
        cAudioManager.eSound.CHARACTER_QUEEN_CRASH_1,
        cAudioManager.eSound.CHARACTER_QUEEN_CRASH_2,
        cAudioManager.eSound.CHARACTER_QUEEN_CRASH_3,	
        cAudioManager.eSound.CHARACTER_QUEEN_DROWNING_1,
        cAudioManager.eSound.CHARACTER_QUEEN_DROWNING_2,
        cAudioManager.eSound.CHARACTER_QUEEN_DROWNING_3,	
        cAudioManager.eSound.CHARACTER_QUEEN_FALL_1,	
        cAudioManager.eSound.CHARACTER_QUEEN_FALL_2,	
        cAudioManager.eSound.CHARACTER_QUEEN_FALL_3,	
        cAudioManager.eSound.CHARACTER_QUEEN_JUMP_1,	
        cAudioManager.eSound.CHARACTER_QUEEN_JUMP_2,	
        cAudioManager.eSound.CHARACTER_QUEEN_JUMP_3	
    };

    /// <summary>
    /// Builds the audio objects before anything can play. Channels and the ambient source become
    /// child GameObjects, clips load synchronously, the menu music is set up without being started,
    /// and the enable flags are read from cGameManager.
    /// </summary>
    private void Awake()
    {
        GameObject m_GameObject;
        // Each channel is stored in the pool and marked free and not paused, so the first
        // PlaySound can use channel 0.
        for (int i = 0; i < m_Channels.Length; i++)
        {
            m_GameObject = new GameObject();
            m_GameObject.transform.parent = this.gameObject.transform;
            m_GameObject.name = "Channel_" + i;
            m_Channels[i] = m_GameObject.AddComponent<AudioSource>();
            // Without this, an AudioSource added with no clip would still be set to start itself,
            // and the pool must only play when PlaySound asks.
            m_Channels[i].playOnAwake = false;
            m_SoundsPlayedOnChannel[i] = eSound.NOT_SET;
            m_bChanngelAudioPaused[i] = false;
        }
        // The ambient source gets no clip here. It only receives one once ChangeAmbient has run
        // the reload stage in Update.
        m_GameObject = new GameObject();
        m_GameObject.transform.parent = this.gameObject.transform;
        m_GameObject.name = "Ambient";
        m_Ambient = m_GameObject.AddComponent<AudioSource>();
        m_Ambient.loop = true;
        LoadCommonSounds();
        LoadMusic();
        // The menu clip is assigned to the active source (index 0 unless set otherwise) and set to
        // loop, but Start decides whether it plays.
        m_CurrentMusic = cAudioManager.eMusic.MENU;
        m_MusicSource[m_CurrentMusicSource].clip = m_Musiclips[(int)m_CurrentMusic];
        m_MusicSource[m_CurrentMusicSource].loop = true;
        m_bMusic = cGameManager.GetInstance().m_bMusicEnabled;
        m_bSound = cGameManager.GetInstance().m_bSoundEnabled;
        // Music sources ignore AudioListener.volume, so a change to the global listener volume
        // affects effects only, and music level is left to FadeMusic.
        for (int i = 0; i < m_MusicSource.Length; i++)
        {
            m_MusicSource[i].ignoreListenerVolume = true;
        }

        //Mute audio if any other audio is playing on the device. The user can re-enable audio after the game starts
        if (FatApp.GetInstance() != null && FatApp.GetInstance().IsOtherAudioPlaying())
        {
            // Each setting is switched only when it is currently on, so an already disabled
            // setting is not turned back on by the toggle.
            if (m_bMusic)
            {
                cGameManager.GetInstance().ToggleMusic();
            }
            if (m_bSound)
            {
                cGameManager.GetInstance().ToggleSound();
            }
        }
    }

    /// <summary>
    /// Registers with cGameManager once every object's Awake has run, then starts the menu music
    /// prepared in Awake. Music stays silent when it is disabled or the game manager reports low
    /// quality.
    /// </summary>
    private void Start()
    {
        cGameManager.GetInstance().RegisterAudioManager(this);
        if (m_bMusic && !cGameManager.GetInstance().m_bLowQuality)
        {
            m_MusicSource[m_CurrentMusicSource].Play();
        }    
    }

    // Update is called once per frame
    private void Update()
    {
        // The gem timer stops lowering once it is at or below zero, so PlayGemSound can treat any
        // value that is not positive as the chain having ended.
        if (m_fGemTimer > 0f)
        {
            m_fGemTimer -= Time.deltaTime;
        }
        // Ambient change: FADE_OUT lowers the volume to zero, unloads the old clip and moves on to
        // RELOAD. RELOAD waits for the async request, then plays the new clip. FADE_IN raises the
        // volume back to 1.
        if (m_AmbientSwitch != cAudioManager.eAmbientSwitch.DONE)
        {

            switch (m_AmbientSwitch)
            {
            case cAudioManager.eAmbientSwitch.FADE_OUT:
                if (m_Ambient.clip != null)
                {
                    // At 6 volume units per second, a fade from full volume takes about 1/6
                    // second. For example, at 60 fps each frame removes 0.1.
                    m_Ambient.volume = Mathf.Max(0f, m_Ambient.volume - Time.deltaTime * 6f);
                    if (m_Ambient.volume == 0f)
                    {
                        if (m_bSound)
                        {
                            m_Ambient.Stop();
                        }
                        // The old clip is unloaded from memory before the field is cleared. On the
                        // next frame the null clip sends the state to RELOAD.
                        Resources.UnloadAsset(m_Ambient.clip);
                        m_Ambient.clip = null;
                    }
                }
                else
                {
                    m_AmbientSwitch = cAudioManager.eAmbientSwitch.RELOAD;
                }
                break;
            case cAudioManager.eAmbientSwitch.RELOAD:
                // The state waits here until the request ChangeAmbient started reports isDone,
                // which can take several frames.
                if (m_AmbientRequest != null && m_AmbientRequest.isDone)
                {
                    m_Ambient.clip = (AudioClip)m_AmbientRequest.asset;
                    if (m_bSound)
                    {
                        m_Ambient.Play();
                    }
                    m_AmbientRequest = null;
                    // The volume is still zero from the fade-out, so FADE_IN starts the new clip
                    // from silence.
                    m_AmbientSwitch = cAudioManager.eAmbientSwitch.FADE_IN;
                }
                break;
            case cAudioManager.eAmbientSwitch.FADE_IN:
                // Rises at the same rate of 6 per second and is clamped to 1. The exact comparison
                // that follows relies on that clamp.
                m_Ambient.volume = Mathf.Min(1f, m_Ambient.volume + Time.deltaTime * 6f);
                if (m_Ambient.volume == 1f)
                {
                    m_AmbientSwitch = cAudioManager.eAmbientSwitch.DONE;
                }
                break;
            }
        }
        if (m_bMusic)
        {
            // Only RUN_1 to RUN_3 hand over to the next stage. RUN_4 is looped and every other
            // track is left to its own loop setting.
            if (m_CurrentMusic >= cAudioManager.eMusic.RUN_1 && m_CurrentMusic < cAudioManager.eMusic.RUN_4)
            {
                bool bSwitch = false;
                if (m_MusicSource[m_CurrentMusicSource].isPlaying)
                {
                    // Playback advance since the last frame. For example, a time of 12.50 s after
                    // 12.47 s gives 0.03 s.
                    m_LastFrameIncrease = m_MusicSource[m_CurrentMusicSource].time - m_LastFrameTime;
                    // If one more step of the same size would pass the clip's end, the switch
                    // happens now. For example, a 30 s clip at 29.98 s plus 0.03 s gives 30.01 s,
                    // so the next stage starts this frame.
                    if (m_MusicSource[m_CurrentMusicSource].time + m_LastFrameIncrease >= m_MusicSource[m_CurrentMusicSource].clip.length)
                    {
                        bSwitch = true;
                    }
                    else
                    {
                        m_LastFrameTime = m_MusicSource[m_CurrentMusicSource].time;
                    }
                }
                else
                {
                    // The clip already ended between frames, so hand off to the next stage now.
                    bSwitch = true;
                }
                if (bSwitch)
                {
                    // The next stage's clip is already on the other source: PlayMusic or the
                    // previous switch put it there. So advancing the stage and swapping sources is
                    // enough.
                    m_CurrentMusic += 1;
                    m_CurrentMusicSource = (1 - m_CurrentMusicSource);
                    if (m_bMusic)
                    {
                        m_MusicSource[m_CurrentMusicSource].Play();
                        // The new source starts at the measured frame step instead of 0, which
                        // roughly makes up for the part of the frame the old clip would have
                        // covered.
                        m_MusicSource[m_CurrentMusicSource].time = m_LastFrameIncrease;
                    }
                    if (m_CurrentMusic == cAudioManager.eMusic.RUN_4)
                    {
                        //Make the last one loop
                        m_MusicSource[m_CurrentMusicSource].loop = true;
                    }
                    else
                    {
                        // The now idle source is given the stage after the new one, ready for the
                        // following switch. The current stage is set not to loop so that it
                        // reaches its end.
                        m_MusicSource[(1 - m_CurrentMusicSource)].clip = m_Musiclips[(int)(m_CurrentMusic + 1)];
                        m_MusicSource[m_CurrentMusicSource].loop = false;
                    }
                }
            }
        }
        // Works through the delay queue in place. The index only advances when an entry stays,
        // because RemoveAt moves the next entry into the current slot.
        if (m_DelayedSounds.Count > 0)
        {
            int i = 0;
            while (i < m_DelayedSounds.Count)
            {
                m_Temp_SoundData = m_DelayedSounds[i];
                m_Temp_SoundData.delay -= Time.deltaTime;
                // The test reads the stored entry, so it sees the delay as it was before this
                // frame's decrement. The decremented copy is only written back when the sound
                // stays queued.
                if (m_DelayedSounds[i].delay < 0f)
                {
                    // The queued copy carries its own clip, tag and loop flag, so it plays through
                    // PlaySound exactly as an undelayed TryPlaySound would.
                    PlaySound(m_DelayedSounds[i].m_AudioClip, m_DelayedSounds[i].m_Type, m_DelayedSounds[i].m_bLoop);
                    m_DelayedSounds.RemoveAt(i);
                }
                else
                {
                    m_DelayedSounds[i] = m_Temp_SoundData;
                    i++;
                }
            }
        }

        // Fades the listed channels at 3 volume units per second, so a channel at full volume goes
        // silent in about a third of a second. It is then stopped, its loop is cleared and its tag
        // is freed.
        if (m_SoundsToFadeOut.Count > 0)
        {
            int i = 0;
            while (i < m_SoundsToFadeOut.Count)
            {
                m_Channels[m_SoundsToFadeOut[i]].volume = Mathf.Max(m_Channels[m_SoundsToFadeOut[i]].volume - Time.deltaTime * 3f, 0f);
                if (m_Channels[m_SoundsToFadeOut[i]].volume == 0f)
                {
                    m_Channels[m_SoundsToFadeOut[i]].Stop();
                    m_Channels[m_SoundsToFadeOut[i]].loop = false;
                    m_SoundsPlayedOnChannel[m_SoundsToFadeOut[i]] = cAudioManager.eSound.NOT_SET;
                    m_SoundsToFadeOut.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// Clears every pause flag and stops every tagged channel at once. StopSound only acts on
    /// sounds found in m_SoundsLoaded, so channels tagged with character voices are not stopped
    /// here.
    /// </summary>
    public void ResetGame()
    {
        for (int i = 0; i < m_Channels.Length; i++)
        {
            m_bChanngelAudioPaused[i] = false;
            if (m_SoundsPlayedOnChannel[i] != cAudioManager.eSound.NOT_SET)
            {
                StopSound(m_SoundsPlayedOnChannel[i], false);
            }
        }
    }

    /// <summary>
    /// Switches music at once with no crossfade: it stops the active source, swaps to the other
    /// one, assigns the requested clip and plays it if music is on. For a run stage it first puts
    /// the following stage on the source being left, so Update can chain to it.
    /// </summary>
    public void PlayMusic(cAudioManager.eMusic music)
    {
        if (m_MusicSource[m_CurrentMusicSource].clip != null && m_bMusic)
        {
            m_MusicSource[m_CurrentMusicSource].Stop();
        }

        // Example: PlayMusic(RUN_1) with source 0 active puts RUN_2 on source 0, then plays RUN_1
        // on source 1. When RUN_1 ends, Update swaps back to source 0. The frame timers restart so
        // that the end-of-clip prediction begins fresh.
        if (music >= cAudioManager.eMusic.RUN_1 && music < cAudioManager.eMusic.RUN_4)
        {
            m_MusicSource[m_CurrentMusicSource].clip = m_Musiclips[((int)music + 1)];
            m_LastFrameTime = 0;
            m_LastFrameIncrease = 0;
        }
        m_CurrentMusicSource = (1 - m_CurrentMusicSource);
        m_CurrentMusic = music;
        m_MusicSource[m_CurrentMusicSource].clip = m_Musiclips[(int)music];
        // Run stages 1 to 3 and GAME_OVER play once. MENU, RESULTS and RUN_4 loop. Update's
        // chaining then depends on the non-looping run stages reaching their end.
        if (music >= cAudioManager.eMusic.RUN_1 && music < cAudioManager.eMusic.RUN_4 || music == cAudioManager.eMusic.GAME_OVER)
        {
            m_MusicSource[m_CurrentMusicSource].loop = false;
        }
        else
        {
            m_MusicSource[m_CurrentMusicSource].loop = true;
        }
        if (m_bMusic)
        {
            m_MusicSource[m_CurrentMusicSource].Play();
        }
    }

    /// <summary>
    /// Fades the music in or out.
    /// </summary>
    /// <param name="fadeIn">true = fade in, false = fade out</param>
    /// <param name="lengthInSeconds"></param>
    public void FadeMusic(bool fadeIn, float lengthInSeconds)
    {
        // Only one fade runs at a time: a new call cancels the previous coroutine so that two
        // fades do not write the volume together.
        if (musicFadeRoutine != null)
        {
            StopCoroutine(musicFadeRoutine);
        }
        musicFadeRoutine = StartCoroutine(FadeMusicInCoroutine(fadeIn, lengthInSeconds));
    }

    /// <summary>
    /// Sets the active music source's volume on each frame. 0.45 counts as full volume. For
    /// example, a 2 s fade-in gives 0.225 after 1 s and 0.45 at the end, and a fade-out mirrors
    /// this. If the length is zero or below, the loop never runs and the volume is left as it was.
    /// </summary>
    private IEnumerator FadeMusicInCoroutine(bool fadeIn, float lengthInSecs)
    {
        float t = 0f;
        float musicVolume = 0.45f;
        while (t < lengthInSecs)
        {
            t += Time.deltaTime;
            // Clamped to 1 so the last frame, where t can pass the length, does not go beyond the
            // full level.
            float vol = Mathf.Min(1f, t / lengthInSecs);

            if (fadeIn)
            {
                m_MusicSource[m_CurrentMusicSource].volume = vol * musicVolume;
            }
            else
            {
                m_MusicSource[m_CurrentMusicSource].volume = (1f - vol) * musicVolume;
            }
            // Waits one frame between steps, so the fade follows Time.deltaTime.
            yield return 0;
        }
    }

    /// <summary>
    /// Plays gem clips as a scale. A gem arriving within m_fTimeBetweenGems of the previous one
    /// steps up or down one clip, and a later gem starts again at clip 0 going up. m_GemAudioClips
    /// must not be empty, because clip 0 is always read.
    /// </summary>
    public void PlayGemSound()
    {
        if (m_fGemTimer > 0f)
        {
            if (m_bGemSoundUp)
            {
                // Clamped to the last index, so a long chain never reads beyond the clip list.
                m_GemNumber = Mathf.Min(m_GemNumber + 1, m_GemAudioClips.Count - 1);
            }
            else
            {
                m_GemNumber = Mathf.Max(m_GemNumber - 1, 0);
            }
            // With 15 clips, a chain plays 0, 1, … 14, then turns down at 14 and goes 13, 12.
            // Descending to index 12 (Count - 3) turns it up again, so a long chain keeps moving
            // between 12, 13 and 14. The test against 0 does not flip at the start of a chain,
            // because that case goes through the reset branch instead.
            if (m_GemNumber == m_GemAudioClips.Count - 1 
                || m_GemNumber == 0 
                || ((m_bGemSoundUp == false) && (m_GemNumber == (m_GemAudioClips.Count - 3)))
                )
            {
                m_bGemSoundUp = !m_bGemSoundUp;
            }
        }
        else
        {
            m_GemNumber = 0;
            m_bGemSoundUp = true;
        }
        // Reset on every gem, so the chain continues as long as gems keep arriving less than the
        // window apart.
        m_fGemTimer = m_fTimeBetweenGems;
        // Played as a raw clip tagged NOT_SET. StopSound and duplicate checks therefore never
        // match it, and several gems can overlap on different channels.
        this.PlaySound((AudioClip)this.m_GemAudioClips[this.m_GemNumber], cAudioManager.eSound.NOT_SET, false);
    }

    /// <summary>
    /// Plays one of eight footstep variants for the main section's environment, and does nothing
    /// while the animation controller reports sliding.
    /// </summary>
    public void PlayFootstepSound()
    {
        if (cGameManager.GetInstance().GetAnimationController().IsSliding())
        {
            return;
        }
        int environment = (int)cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType;
        // Random.Range with int arguments excludes the maximum, so the column is 0 to 7. The row
        // comes from the environment cast to int and must stay within the four rows.
        this.PlaySound((AudioClip)this.m_FootstepsClips[environment,UnityEngine.Random.Range(0,8)], cAudioManager.eSound.NOT_SET, false);
    }

    /// <summary>
    /// Starts an ambient change only when the environment differs from the last one requested. The
    /// async load begins at once and runs while Update fades the old clip out, so the new clip is
    /// often ready by the time RELOAD checks it.
    /// </summary>
    public void ChangeAmbient(cSectionsManager.eEnvironment env)
    {
        if (env != this.m_CurrentEnvironmentAmbient)
        {
            this.m_AmbientRequest = Resources.LoadAsync(this.m_AmbientsPath[(int)env]);
            this.m_CurrentEnvironmentAmbient = env;
            // Setting FADE_OUT also interrupts a fade-in in progress. The fade then continues down
            // from whatever volume it had reached.
            m_AmbientSwitch = cAudioManager.eAmbientSwitch.FADE_OUT;
        }
    }

    /// <summary>
    /// Chooses a fall voice from the recorded flags in this order: male kid
    /// (m_SoundsCharacterDashJr set), male adult, non-male kid (m_SoundsCharacterRiley set),
    /// TheQueen, then female. A null flag counts as false. If the chosen clip was never loaded,
    /// TryPlaySound plays nothing.
    /// </summary>
    public void PlayCharacterFallSound()
    {
        if (this.m_bMaleSoundsLoaded.GetValueOrDefault() == true && this.m_bMaleSoundsLoaded.HasValue)
        {
            if (this.m_bKidSoundsLoaded.GetValueOrDefault() == true && this.m_bKidSoundsLoaded.HasValue)
            {
                // Random.Range(0, 3) gives an offset of 0 to 2, picking
                // CHARACTER_DASH_JR_DEATH_FALL_1 to _3. This relies on those enum members being
                // next to each other.
                int rand = UnityEngine.Random.Range(0, 3);
                this.TryPlaySound(cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_FALL_1 + rand, null, true);
                return;
            }
            // Two variants for adults. In the BASE environment the offset is added to the _BASE
            // pair instead, so an offset of 1 gives CHARACTER_MALE_DEATH_FALL_2_BASE.
            int randMale = UnityEngine.Random.Range(0, 2);
            if (cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
            {
                this.TryPlaySound(cAudioManager.eSound.CHARACTER_MALE_DEATH_FALL_1_BASE + randMale, null, true);
                return;
            }
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_MALE_DEATH_FALL_1 + randMale, null, true);
            return;
        }
        if (this.m_bKidSoundsLoaded.GetValueOrDefault() == true && this.m_bKidSoundsLoaded.HasValue)
        {
            int rand2 = UnityEngine.Random.Range(0, 3);
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_RILEY_DEATH_FALL_1 + rand2, null, true);
            return;
        }
        // Checked only after both kid checks, so the runner value matters only when neither kid
        // set applies.
        if (this.m_CharacterSoundsLoaded.GetValueOrDefault() == cCharacterManager.eRunner.TheQueen && this.m_CharacterSoundsLoaded.HasValue)
        {
            int rand3 = UnityEngine.Random.Range(0, 3);
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_QUEEN_FALL_1 + rand3, null, true);
            return;
        }
        // The default is the female set, used whenever the male flag is off and no other branch
        // applied, including before any set has been loaded.
        int rand4 = UnityEngine.Random.Range(0, 2);
        if (cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
        {
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_FEMALE_DEATH_FALL_1_BASE + rand4, null, true);
            return;
        }
        this.TryPlaySound(cAudioManager.eSound.CHARACTER_FEMALE_DEATH_FALL_1 + rand4, null, true);
    }

    /// <summary>
    /// Chooses an impact voice using the same priority as PlayCharacterFallSound. The male adult
    /// has only one impact clip per environment, and TheQueen uses its crash clips.
    /// </summary>
    public void PlayCharacterImpactSound()
    {
        if (this.m_bMaleSoundsLoaded.GetValueOrDefault() == true && this.m_bMaleSoundsLoaded.HasValue)
        {
            if (this.m_bKidSoundsLoaded.GetValueOrDefault() == true && this.m_bKidSoundsLoaded.HasValue)
            {
                // Three kid impact variants: an offset of 0 to 2 from
                // CHARACTER_DASH_JR_DEATH_IMPACT_1.
                int rand = UnityEngine.Random.Range(0, 3);
                this.TryPlaySound(cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_IMPACT_1 + rand, null, true);
                return;
            }
            if (cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
            {
                this.TryPlaySound(cAudioManager.eSound.CHARACTER_MALE_DEATH_IMPACT_BASE, null, true);
                return;
            }
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_MALE_DEATH_IMPACT, null, true);
            return;
        }
        if (this.m_bKidSoundsLoaded.GetValueOrDefault() == true && this.m_bKidSoundsLoaded.HasValue)
        {
            int rand2 = UnityEngine.Random.Range(0, 3);
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_RILEY_DEATH_IMPACT_1 + rand2, null, true);
            return;
        }
        if (this.m_CharacterSoundsLoaded.GetValueOrDefault() == cCharacterManager.eRunner.TheQueen && this.m_CharacterSoundsLoaded.HasValue)
        {
            int rand3 = UnityEngine.Random.Range(0, 3);
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_QUEEN_CRASH_1 + rand3, null, true);
            return;
        }
        // Female impact has two variants per environment. Offset 0 or 1 selects _1 or _2, or their
        // _BASE versions in BASE.
        int rand4 = UnityEngine.Random.Range(0, 2);
        if (cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
        {
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_FEMALE_DEATH_IMPACT_1_BASE + rand4, null, true);
            return;
        }
        this.TryPlaySound(cAudioManager.eSound.CHARACTER_FEMALE_DEATH_IMPACT_1 + rand4, null, true);
    }

    /// <summary>
    /// Only the male, TheQueen and female sets have drowning clips. So a male kid gets the male
    /// clip, and a non-male kid falls through to the queen or female choice. The male branch always
    /// plays CHARACTER_MALE_DROWNING_1.
    /// </summary>
    public void PlayCharacterDrowningSound()
    {
        if (this.m_bMaleSoundsLoaded.GetValueOrDefault() == true && this.m_bMaleSoundsLoaded.HasValue)
        {
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_MALE_DROWNING_1, null, true);
            return;
        }
        if (this.m_CharacterSoundsLoaded.GetValueOrDefault() == cCharacterManager.eRunner.TheQueen && this.m_CharacterSoundsLoaded.HasValue)
        {
            int rand = UnityEngine.Random.Range(0, 3);
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_QUEEN_DROWNING_1 + rand, null, true);
            return;
        }
        // Two female drowning variants, chosen with an offset of 0 or 1.
        int rand2 = UnityEngine.Random.Range(0, 2);
        this.TryPlaySound(cAudioManager.eSound.CHARACTER_FEMALE_DROWNING_1 + rand2, null, true);
    }

    /// <summary>
    /// Chooses a jump voice with the same priority as the fall sound. The kid sets have four jump
    /// variants, so Range(0, 4) is used for them, while the adults and TheQueen use Range(0, 3).
    /// </summary>
    public void PlayCharacterJumpSound()
    {
        if (this.m_bMaleSoundsLoaded.GetValueOrDefault() == true && this.m_bMaleSoundsLoaded.HasValue)
        {
            if (this.m_bKidSoundsLoaded.GetValueOrDefault() == true && this.m_bKidSoundsLoaded.HasValue)
            {
                int rand = UnityEngine.Random.Range(0, 4);
                this.TryPlaySound(cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_JUMP_1 + rand, null, true);
                return;
            }
            // An adult male offset of 0 to 2 selects JUMP_1 to JUMP_3, or JUMP_1_BASE to
            // JUMP_3_BASE when the main section is BASE.
            int randMale = UnityEngine.Random.Range(0, 3);
            if (cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
            {
                this.TryPlaySound(cAudioManager.eSound.CHARACTER_MALE_JUMP_1_BASE + randMale, null, true);
                return;
            }
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_MALE_JUMP_1 + randMale, null, true);
            return;
        }
        if (this.m_bKidSoundsLoaded.GetValueOrDefault() == true && this.m_bKidSoundsLoaded.HasValue)
        {
            int rand2 = UnityEngine.Random.Range(0, 4);
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_RILEY_DEATH_JUMP_1 + rand2, null, true);
            return;
        }
        if (this.m_CharacterSoundsLoaded.GetValueOrDefault() == cCharacterManager.eRunner.TheQueen && this.m_CharacterSoundsLoaded.HasValue)
        {
            int rand3 = UnityEngine.Random.Range(0, 3);
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_QUEEN_JUMP_1 + rand3, null, true);
            return;
        }
        int rand4 = UnityEngine.Random.Range(0, 3);
        if (cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
        {
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_FEMALE_JUMP_1_BASE + rand4, null, true);
            return;
        }
        this.TryPlaySound(cAudioManager.eSound.CHARACTER_FEMALE_JUMP_1 + rand4, null, true);
    }

    /// <summary>
    /// Chooses a landing voice. There is no TheQueen branch, because that set has no land clips, so
    /// such a runner gets the male or female landing by the male flag.
    /// </summary>
    public void PlayCharacterLandSound()
    {
        if (this.m_bMaleSoundsLoaded.GetValueOrDefault() == true && this.m_bMaleSoundsLoaded.HasValue)
        {
            if (this.m_bKidSoundsLoaded.GetValueOrDefault() == true && this.m_bKidSoundsLoaded.HasValue)
            {
                // Four kid landing variants: an offset of 0 to 3 from
                // CHARACTER_DASH_JR_DEATH_LAND_1.
                int rand = UnityEngine.Random.Range(0, 4);
                this.TryPlaySound(cAudioManager.eSound.CHARACTER_DASH_JR_DEATH_LAND_1 + rand, null, true);
                return;
            }
            int randMale = UnityEngine.Random.Range(0, 3);
            if (cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
            {
                this.TryPlaySound(cAudioManager.eSound.CHARACTER_MALE_LAND_1_BASE + randMale, null, true);
                return;
            }
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_MALE_LAND_1 + randMale, null, true);
            return;
        }
        if (this.m_bKidSoundsLoaded.GetValueOrDefault() == true && this.m_bKidSoundsLoaded.HasValue)
        {
            int rand2 = UnityEngine.Random.Range(0, 4);
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_RILEY_DEATH_LAND_1 + rand2, null, true);
            return;
        }
        // Three female landing variants. An offset of 0 to 2 picks LAND_1 to LAND_3, or their
        // _BASE versions.
        int rand3 = UnityEngine.Random.Range(0, 3);
        if (cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
        {
            this.TryPlaySound(cAudioManager.eSound.CHARACTER_FEMALE_LAND_1_BASE + rand3, null, true);
            return;
        }
        this.TryPlaySound(cAudioManager.eSound.CHARACTER_FEMALE_LAND_1 + rand3, null, true);
    }

    /// <summary>
    /// Looks a sound up by enum, first among the common sounds and then among the character sounds.
    /// It then plays the sound at once, or queues it when a delay applies. A sound found in neither
    /// dictionary leaves the scratch value at its default, whose null clip makes the call do
    /// nothing.
    /// </summary>
    public void TryPlaySound(cAudioManager.eSound sound, float? delay = null, bool allowDuplicates = true)
    {
        if (!this.m_SoundsLoaded.TryGetValue(sound, out this.m_Temp_SoundData))
        {
            this.m_SoundsLoadedForCharacters.TryGetValue(sound, out this.m_Temp_SoundData);
        }
        // With duplicates disallowed, the call is dropped if any channel tagged with this sound is
        // still playing. A tagged channel that has finished does not block it.
        if (!allowDuplicates)
        {
            for (int i = 0; i < this.m_SoundsPlayedOnChannel.Length; i++)
            {
                if (this.m_SoundsPlayedOnChannel[i] == sound && this.m_Channels[i].isPlaying)
                {
                    return;
                }
            }
        }
        if (this.m_Temp_SoundData.m_AudioClip != null)
        {
            // TREE_FALL always waits 0.5 s, overriding whatever delay the caller passed, including
            // none.
            if (sound == cAudioManager.eSound.TREE_FALL)
            {
                delay = new float?(0.5f);
            }
            // Only a null delay plays at once. A delay of 0 is still queued and plays from Update
            // on a later frame.
            if (delay == null)
            {
                this.PlaySound(this.m_Temp_SoundData.m_AudioClip, sound, this.m_Temp_SoundData.m_bLoop);
                return;
            }
            // The delay goes on the scratch copy, and Add stores that copy in the queue, so later
            // use of the scratch field does not change the queued entry.
            this.m_Temp_SoundData.delay = delay.Value;
            this.m_DelayedSounds.Add(this.m_Temp_SoundData);
        }
    }

    /// <summary>
    /// Stops a common sound by its tag, at once or by handing it to the fade-out list. Only the
    /// first matching channel in index order is affected, and sounds not in m_SoundsLoaded are
    /// ignored.
    /// </summary>
    public void StopSound(cAudioManager.eSound sound, bool bFadeOut = false)
    {
        if (!this.m_SoundsLoaded.ContainsKey(sound))
        {
            return;
        }
        for (int i = 0; i < this.m_Channels.Length; i++)
        {
            if (this.m_SoundsPlayedOnChannel[i] == sound)
            {
                if (!bFadeOut)
                {
                    this.m_Channels[i].Stop();
                    this.m_Channels[i].loop = false;
                    this.m_SoundsPlayedOnChannel[i] = cAudioManager.eSound.NOT_SET;
                }
                else
                {
                    // Only the channel index is queued. Update lowers its volume and clears its
                    // tag once it is silent, so until then the channel still counts as playing
                    // this sound.
                    this.m_SoundsToFadeOut.Add(i);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Puts a clip on the next channel in rotation and cuts off whatever non-looping sound was
    /// there. Channels holding a looping clip that is still playing are skipped. The tag, clip and
    /// loop flag are always set, but Play is only called while sound is enabled.
    /// </summary>
    public void PlaySound(AudioClip soundToPlay, cAudioManager.eSound sound = cAudioManager.eSound.NOT_SET, bool bLoop = false)
    {
        // Skips forward past busy looping channels. For example, if channel 3 loops and plays and
        // channel 4 does not, channel 4 is used and the next call starts at 5. If all 14 are busy
        // loops, 14 steps bring it back to the starting channel, which is then taken over.
        if (this.m_Channels[this.m_NextFreeChannel].loop && this.m_Channels[this.m_NextFreeChannel].isPlaying)
        {
            for (int i = 0; i < this.m_Channels.Length; i++)
            {
                this.m_NextFreeChannel++;
                if (this.m_NextFreeChannel >= this.m_Channels.Length)
                {
                    this.m_NextFreeChannel = 0;
                }
                if (!this.m_Channels[this.m_NextFreeChannel].loop || !this.m_Channels[this.m_NextFreeChannel].isPlaying)
                {
                    break;
                }
            }
        }
        // The old sound is stopped first so the clip can be swapped cleanly. When sound is
        // disabled the channel is expected to be silent already.
        if (this.m_Channels[this.m_NextFreeChannel].isPlaying && this.m_bSound)
        {
            this.m_Channels[this.m_NextFreeChannel].Stop();
        }
        this.m_SoundsPlayedOnChannel[this.m_NextFreeChannel] = sound;
        this.m_Channels[this.m_NextFreeChannel].clip = soundToPlay;
        if (this.m_bSound)
        {
            // UI_MENU_SWIPE plays at 0.6 volume and everything else at 1. This also restores the
            // volume on a channel that a fade-out left at 0.
            if (sound == cAudioManager.eSound.UI_MENU_SWIPE)
            {
                m_Channels[m_NextFreeChannel].volume = 0.6f;
            }
            else
            {
                m_Channels[m_NextFreeChannel].volume = 1;
            }
            this.m_Channels[this.m_NextFreeChannel].Play();
        }
        // The loop flag is set on every call, so a channel that played a looping sound returns to
        // one-shot playback when reused.
        this.m_Channels[this.m_NextFreeChannel].loop = bLoop;
        this.m_NextFreeChannel++;
        if (this.m_NextFreeChannel >= this.m_Channels.Length)
        {
            this.m_NextFreeChannel = 0;
        }
    }

    /// <summary>
    /// Brings the loaded character voices in line with the kid, male and runner values. It first
    /// unloads sets the new values no longer need, then loads any entries of the needed sets that
    /// are missing, and finally records the values for the PlayCharacter methods. Example: moving
    /// from female with no kid to male as TheQueen unloads the female set and loads the male and
    /// queen sets.
    /// </summary>
    public void ReloadCharacterSounds(bool bKid, bool bMale, cCharacterManager.eRunner runner)
    {
        // On the first call nothing is recorded yet, so the unloading is skipped and only loading
        // happens.
        if (this.m_CharacterSoundsLoaded != null)
        {
            // The kid set is unloaded only when kids are no longer wanted. Which kid set goes
            // depends on the male value recorded earlier: m_SoundsCharacterDashJr if it was male,
            // m_SoundsCharacterRiley otherwise.
            if (!bKid && this.m_bKidSoundsLoaded.GetValueOrDefault() == true && this.m_bKidSoundsLoaded.HasValue)
            {
                if (this.m_bMaleSoundsLoaded.GetValueOrDefault() == true && this.m_bMaleSoundsLoaded.HasValue)
                {
                    for (int i = 0; i < this.m_SoundsCharacterDashJr.Length; i++)
                    {
                        if (this.m_SoundsLoadedForCharacters.ContainsKey(this.m_SoundsCharacterDashJr[i]))
                        {
                            // Each clip is released from memory before its entry is removed,
                            // because the dictionary entry is the only place the loaded clip is
                            // kept.
                            Resources.UnloadAsset(this.m_SoundsLoadedForCharacters[this.m_SoundsCharacterDashJr[i]].m_AudioClip);
                            this.m_SoundsLoadedForCharacters.Remove(this.m_SoundsCharacterDashJr[i]);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < this.m_SoundsCharacterRiley.Length; j++)
                    {
                        if (this.m_SoundsLoadedForCharacters.ContainsKey(this.m_SoundsCharacterRiley[j]))
                        {
                            Resources.UnloadAsset(this.m_SoundsLoadedForCharacters[this.m_SoundsCharacterRiley[j]].m_AudioClip);
                            this.m_SoundsLoadedForCharacters.Remove(this.m_SoundsCharacterRiley[j]);
                        }
                    }
                }
            }
            // This compares the bool? with a bool. When the recorded male value differs, the adult
            // set that matched the old value (male or female) is unloaded.
            if (this.m_bMaleSoundsLoaded != bMale)
            {
                if (this.m_bMaleSoundsLoaded.GetValueOrDefault() == true && this.m_bMaleSoundsLoaded.HasValue)
                {
                    for (int k = 0; k < this.m_SoundsCharacterMale.Length; k++)
                    {
                        if (this.m_SoundsLoadedForCharacters.ContainsKey(this.m_SoundsCharacterMale[k]))
                        {
                            Resources.UnloadAsset(this.m_SoundsLoadedForCharacters[this.m_SoundsCharacterMale[k]].m_AudioClip);
                            this.m_SoundsLoadedForCharacters.Remove(this.m_SoundsCharacterMale[k]);
                        }
                    }
                }
                else
                {
                    for (int l = 0; l < this.m_SoundsCharacterFemale.Length; l++)
                    {
                        if (this.m_SoundsLoadedForCharacters.ContainsKey(this.m_SoundsCharacterFemale[l]))
                        {
                            Resources.UnloadAsset(this.m_SoundsLoadedForCharacters[this.m_SoundsCharacterFemale[l]].m_AudioClip);
                            this.m_SoundsLoadedForCharacters.Remove(this.m_SoundsCharacterFemale[l]);
                        }
                    }
                }
            }
            // When the runner changes, the queen set is unloaded if the previous runner was
            // TheQueen.
            if (runner != this.m_CharacterSoundsLoaded || this.m_CharacterSoundsLoaded == null)
            {
                if (this.m_CharacterSoundsLoaded.GetValueOrDefault() == cCharacterManager.eRunner.TheQueen && this.m_CharacterSoundsLoaded.HasValue)
                {
                    for (int m = 0; m < this.m_SoundsCharacterQueen.Length; m++)
                    {
                        if (this.m_SoundsLoadedForCharacters.ContainsKey(this.m_SoundsCharacterQueen[m]))
                        {
                            Resources.UnloadAsset(this.m_SoundsLoadedForCharacters[this.m_SoundsCharacterQueen[m]].m_AudioClip);
                            this.m_SoundsLoadedForCharacters.Remove(this.m_SoundsCharacterQueen[m]);
                        }
                    }
                }
            }
        }
        // Exactly one adult set is always loaded, male or female. Only missing keys are added, so
        // calling again with the same values loads nothing new.
        if (bMale)
        {
            for (int n = 0; n < this.m_SoundsCharacterMale.Length; n++)
            {
                if (!this.m_SoundsLoadedForCharacters.ContainsKey(this.m_SoundsCharacterMale[n]))
                {
                    this.m_Temp_SoundData.m_bLoop = false;
                    this.m_Temp_SoundData.m_Type = this.m_SoundsCharacterMale[n];
                    this.m_Temp_SoundData.delay = 0f;
                    // The path is taken from the same index as the enum entry, so the path array
                    // must stay in step with m_SoundsCharacterMale. Character sounds never loop
                    // and start with no delay.
                    this.m_Temp_SoundData.m_AudioClip = (AudioClip)Resources.Load(this.m_CharacterSoundsMalePath[n], typeof(AudioClip));
                    this.m_SoundsLoadedForCharacters.Add(this.m_SoundsCharacterMale[n], this.m_Temp_SoundData);
                }
            }
        }
        else
        {
            for (int i2 = 0; i2 < this.m_SoundsCharacterFemale.Length; i2++)
            {
                if (!this.m_SoundsLoadedForCharacters.ContainsKey(this.m_SoundsCharacterFemale[i2]))
                {
                    this.m_Temp_SoundData.m_bLoop = false;
                    this.m_Temp_SoundData.m_Type = this.m_SoundsCharacterFemale[i2];
                    this.m_Temp_SoundData.delay = 0f;
                    this.m_Temp_SoundData.m_AudioClip = (AudioClip)Resources.Load(this.m_CharacterSoundsFemalePath[i2], typeof(AudioClip));
                    this.m_SoundsLoadedForCharacters.Add(this.m_SoundsCharacterFemale[i2], this.m_Temp_SoundData);
                }
            }
        }
        // The kid set follows the male value: m_SoundsCharacterDashJr when it is on,
        // m_SoundsCharacterRiley when it is off. This matches the branches the PlayCharacter
        // methods take.
        if (bKid)
        {
            if (bMale)
            {
                for (int i3 = 0; i3 < this.m_SoundsCharacterDashJr.Length; i3++)
                {
                    if (!this.m_SoundsLoadedForCharacters.ContainsKey(this.m_SoundsCharacterDashJr[i3]))
                    {
                        this.m_Temp_SoundData.m_bLoop = false;
                        this.m_Temp_SoundData.m_Type = this.m_SoundsCharacterDashJr[i3];
                        this.m_Temp_SoundData.delay = 0f;
                        this.m_Temp_SoundData.m_AudioClip = (AudioClip)Resources.Load(this.m_CharacterSoundsDashJrPath[i3], typeof(AudioClip));
                        this.m_SoundsLoadedForCharacters.Add(this.m_SoundsCharacterDashJr[i3], this.m_Temp_SoundData);
                    }
                }
            }
            else
            {
                for (int i4 = 0; i4 < this.m_SoundsCharacterRiley.Length; i4++)
                {
                    if (!this.m_SoundsLoadedForCharacters.ContainsKey(this.m_SoundsCharacterRiley[i4]))
                    {
                        this.m_Temp_SoundData.m_bLoop = false;
                        this.m_Temp_SoundData.m_Type = this.m_SoundsCharacterRiley[i4];
                        this.m_Temp_SoundData.delay = 0f;
                        this.m_Temp_SoundData.m_AudioClip = (AudioClip)Resources.Load(this.m_CharacterSoundsRileyPath[i4], typeof(AudioClip));
                        this.m_SoundsLoadedForCharacters.Add(this.m_SoundsCharacterRiley[i4], this.m_Temp_SoundData);
                    }
                }
            }
        }
        if (runner == cCharacterManager.eRunner.TheQueen)
        {
            for (int i5 = 0; i5 < this.m_SoundsCharacterQueen.Length; i5++)
            {
                if (!this.m_SoundsLoadedForCharacters.ContainsKey(this.m_SoundsCharacterQueen[i5]))
                {
                    this.m_Temp_SoundData.m_bLoop = false;
                    this.m_Temp_SoundData.m_Type = this.m_SoundsCharacterQueen[i5];
                    this.m_Temp_SoundData.delay = 0f;
                    this.m_Temp_SoundData.m_AudioClip = (AudioClip)Resources.Load(this.m_CharacterSoundsQueenPath[i5], typeof(AudioClip));
                    this.m_SoundsLoadedForCharacters.Add(this.m_SoundsCharacterQueen[i5], this.m_Temp_SoundData);
                }
            }
        }
        // The values are recorded only after loading, and the PlayCharacter methods read them to
        // pick a set.
        this.m_bMaleSoundsLoaded = new bool?(bMale);
        this.m_CharacterSoundsLoaded = new cCharacterManager.eRunner?(runner);
        this.m_bKidSoundsLoaded = new bool?(bKid);
    }

    /// <summary>
    /// Synchronously loads every effect clip from AIRDROP up to, but not including,
    /// END_OF_COMMON_SOUNDS, along with the gem and footstep clips. Each eSound's int value indexes
    /// m_SoundsPath, so the first 68 enum members and that array must keep the same order.
    /// Dictionary.Add throws on a key already present, so this must only run once per instance.
    /// </summary>
    public void LoadCommonSounds()
    {
        for (cAudioManager.eSound i = cAudioManager.eSound.AIRDROP; i < cAudioManager.eSound.END_OF_COMMON_SOUNDS; i = (i + 1))
        {
            this.m_Temp_SoundData.m_Type = i;
            this.m_Temp_SoundData.m_AudioClip = (AudioClip)Resources.Load(this.m_SoundsPath[(int)i], typeof(AudioClip));
            this.m_Temp_SoundData.m_bLoop = this.IsSoundLooped(i);
            this.m_SoundsLoaded.Add(i, this.m_Temp_SoundData);
        }
        // Gem clips are appended in path order, so index 0 is the first step of the scale that
        // PlayGemSound plays.
        for (int j = 0; j < this.m_GemSoundsPath.Length; j++)
        {
            this.m_GemAudioClips.Add((AudioClip)Resources.Load(this.m_GemSoundsPath[j], typeof(AudioClip)));
        }
        // The rows are filled as jungle 0, town 1, snow 2 and base 3, the same order as
        // m_AmbientsPath. Each row loop is bounded by its path array, which must not be longer
        // than the eight columns.
        for (int k = 0; k < this.m_JungleFootstepsPath.Length; k++)
        {
            this.m_FootstepsClips[0, k] = (AudioClip)Resources.Load(this.m_JungleFootstepsPath[k], typeof(AudioClip));
        }
        for (int l = 0; l < this.m_BaseFootstepsPath.Length; l++)
        {
            this.m_FootstepsClips[3, l] = (AudioClip)Resources.Load(this.m_BaseFootstepsPath[l], typeof(AudioClip));
        }
        for (int m = 0; m < this.m_TownFootstepsPath.Length; m++)
        {
            this.m_FootstepsClips[1, m] = (AudioClip)Resources.Load(this.m_TownFootstepsPath[m], typeof(AudioClip));
        }
        for (int n = 0; n < this.m_SnowFootstepsPath.Length; n++)
        {
            this.m_FootstepsClips[2, n] = (AudioClip)Resources.Load(this.m_SnowFootstepsPath[n], typeof(AudioClip));
        }
    }

    /// <summary>
    /// Decides which common sounds get the loop flag. Twelve do: rumble, alarm, jetpack, jungle and
    /// base slides, wheelchair, slow motion, the two drone loops, airdrop wind, magnet, and the
    /// score count-up. A looping sound keeps its channel, and PlaySound skips that channel, until
    /// StopSound or ToggleSound stops it.
    /// </summary>
    private bool IsSoundLooped(cAudioManager.eSound sound)
    {
        bool result = false;
        switch (sound)
        {
        case cAudioManager.eSound.RUMBLE_LOOP:
        case cAudioManager.eSound.BASE_KLAXON_ALARM:
        case cAudioManager.eSound.JETPACK_LOOP:
        case cAudioManager.eSound.JUNGLE_SLIDE:
        case cAudioManager.eSound.BASE_SLIDE:
        case cAudioManager.eSound.WHEELCHAIR_LOOP:
        case cAudioManager.eSound.SLO_MO_LOOP:
        case cAudioManager.eSound.DRONE_ACTIVE_LOOP:
        case cAudioManager.eSound.DRONE_DEATH_LOOP:
        case cAudioManager.eSound.AIRDROP_WIND_LOOP:
        case cAudioManager.eSound.MAGNET_LOOP:
        case cAudioManager.eSound.UI_SCORE_COUNT_UP:
            result = true;
            break;
        default:
            result = false;
            break;
        }
        return result;
    }

    /// <summary>
    /// Loads all seven music clips synchronously, in the order of eMusic, so
    /// m_Musiclips[(int)stage] is always that stage's clip.
    /// </summary>
    public void LoadMusic()
    {
        for (int i = 0; i < 7; i++)
        {
            this.m_Musiclips[i] = (AudioClip)Resources.Load(this.m_MusicPath[i], typeof(AudioClip));
        }
    }

    /// <summary>
    /// Turning music on restarts the current stage from its beginning through PlayMusic, which also
    /// sets up the next run stage again. Turning it off stops only the active source; the other
    /// source holds a stage that has not started, so there is nothing else to stop.
    /// </summary>
    public void ToggleMusic(bool bEnabled)
    {
        if (this.m_bMusic != bEnabled)
        {
            this.m_bMusic = bEnabled;
            if (bEnabled)
            {
                this.PlayMusic(this.m_CurrentMusic);
            }
            else if (this.m_MusicSource[this.m_CurrentMusicSource].clip != null)
            {
                this.m_MusicSource[this.m_CurrentMusicSource].Stop();
            }
        }

        m_bMusic = bEnabled;
    }

    /// <summary>
    /// Adds a sound object that ToggleSound and ToggleInGameSounds will mute and unmute along with
    /// the channels.
    /// </summary>
    public void RegisterInGameSound(cIngameSound sound)
    {
        m_IngameSounds.Add(sound);
    }

    /// <summary>
    /// Pauses or resumes game audio without changing the sound setting, and does nothing while
    /// sound is disabled. Pausing marks each playing channel, except one tagged UI_BUTTON_PRESS, so
    /// that resuming calls Play only on the channels it paused.
    /// </summary>
    public void ToggleInGameSounds(bool bEnabled)
    {
        if (!m_bSound)
        {
            return;
        }
        for (int i = 0; i < m_IngameSounds.Count; i++)
        {
            // Registered sounds are set to volume 0 when disabled and 1 when enabled. Nothing
            // fades in or out.
            m_IngameSounds[i].SetSoundVolume(!bEnabled ? 0.0f : 1.0f);
        }
        if (bEnabled)
        {
            m_Ambient.Play();
            for (int i = 0; i < m_Channels.Length; i++)
            {
                if (m_bChanngelAudioPaused[i] == true)
                {
                    m_bChanngelAudioPaused[i] = false;
                    m_Channels[i].Play();
                }
            }
        }
        else
        {
            m_Ambient.Stop();
            for (int i = 0; i < m_Channels.Length; i++)
            {
                // Channels tagged UI_BUTTON_PRESS keep playing, so the press that triggered the
                // pause is not cut off.
                if (m_Channels[i].isPlaying && m_SoundsPlayedOnChannel[i] != eSound.UI_BUTTON_PRESS)
                {
                    m_bChanngelAudioPaused[i] = true;
                    m_Channels[i].Pause();
                }
            }
        }
    }

    /// <summary>
    /// Changes the sound setting. Disabling stops every channel that has a clip and clears every
    /// tag. In runner mode, enabling only sets the flag and returns, leaving the registered sounds
    /// and the ambient as they are. Otherwise those are muted or unmuted to match.
    /// </summary>
    public void ToggleSound(bool bEnabled)
    {
        if (m_bSound && !bEnabled)
        {
            for (int i = 0; i < m_Channels.Length; i++)
            {
                if (m_Channels[i].clip != null)
                {
                    m_Channels[i].Stop();
                }
                // Tags are cleared even on channels without a clip, so after disabling no channel
                // counts as holding any sound.
                m_SoundsPlayedOnChannel[i] = eSound.NOT_SET;
            }
        }
        m_bSound = bEnabled;

        if (bEnabled && cGameManager.GetInstance().IsRunnerMode())
        {
            return;
        }

        for (int i = 0; i < m_IngameSounds.Count; i++)
        {
            m_IngameSounds[i].SetSoundVolume(!bEnabled ? 0.0f : 1.0f);
        }
        if (bEnabled)
        {
            m_Ambient.Play();
        }
        else
        {
            m_Ambient.Stop();
        }
    }

    /// <summary>
    /// Order matters: members before END_OF_COMMON_SOUNDS index m_SoundsPath, and each character
    /// run is used as a base plus a random offset. NOT_SET marks free channels and raw clip plays.
    /// Members after it are not loaded by LoadCommonSounds or by any character set.
    /// </summary>
    public enum eSound
    {
        AIRDROP,
        AIRDROP_WIND_LOOP,
        LASER_DEATH,
        METAL_JUMP,
        PICK_UP_COLLECTED,
        SLOW_MO_TRANSITION,
        SLOW_MO_TRANSIITON_OUT,
        WATER_SPLASH,
        DIRT_JUMP,
        COUNTER_TICK,
        COUNTER_GO,
        EXPLOSION_LARGE,
        JETPACK_END,
        MAGNET_LOOP,
        ADULT_SHOT_1,
        ADULT_SHOT_2,
        ADULT_SHOT_3,
        RESURRECTION,
        KID_SHOT_1,
        KID_SHOT_2,
        KID_SHOT_3,
        CRATE_DESTRUCTION_1,
        CRATE_DESTRUCTION_2,
        CRATE_DESTRUCTION_3,
        METAL_CRASH_1,
        METAL_CRASH_2,
        METAL_CRASH_3,
        METAL_CRASH_4,
        RICOCHET_1,
        RICOCHET_2,
        RICOCHET_3,
        RICOCHET_4,
        UI_BACK,
        UI_BUTTON_PRESS,
        UI_CONFIRM,
        UI_ITEM_BOUGHT,
        UI_MENU_SWIPE,
        UI_PLAY_BUTTON_PRESSED,
        UI_PURCHASE,
        UI_TRANSITION,
        UI_SCORE_COUNT_UP,
        UI_EQUIP,
        UI_WEEKLY_TOURNAMENT_WIN,
        TREE_EXPLOSION,
        TREE_FALL,
        FALLING_ROCKS_IMPACT,
        RUMBLE_LOOP,
        BASE_KLAXON_ALARM,
        JETPACK_LOOP,
        SWIPE_IN_AIR,
        SWIPE_IN_SLIDE,
        JUNGLE_SLIDE,
        BASE_SLIDE,
        TOWN_LAND,
        DEFUALT_LAND,
        BASE_LAND,
        WHEELCHAIR_SLIDE,
        WHEELCHAIR_JUMP,
        WHEELCHAIR_LOOP,
        SLO_MO_LOOP,
        DRONE_ACTIVATE,
        DRONE_ACTIVE_LOOP,
        DRONE_COLLISION,
        DRONE_DEATH_LOOP,
        DRONE_JUMP_LAND,
        DRONE_SHIFT_LANE,
        DRONE_SLIDE,
        DRONE_TURN,
        /// <summary>
        /// Marks the end of the common range. LoadCommonSounds stops before it, and it is never
        /// loaded or played itself.
        /// </summary>
        END_OF_COMMON_SOUNDS,
        CHARACTER_FEMALE_DEATH_FALL_1,
        CHARACTER_FEMALE_DEATH_FALL_2,
        CHARACTER_FEMALE_DEATH_FALL_1_BASE,
        CHARACTER_FEMALE_DEATH_FALL_2_BASE,
        CHARACTER_FEMALE_DEATH_IMPACT_1,
        CHARACTER_FEMALE_DEATH_IMPACT_2,
        CHARACTER_FEMALE_DEATH_IMPACT_1_BASE,
        CHARACTER_FEMALE_DEATH_IMPACT_2_BASE,
        CHARACTER_FEMALE_DROWNING_1,
        CHARACTER_FEMALE_DROWNING_2,
        CHARACTER_FEMALE_JUMP_1,
        CHARACTER_FEMALE_JUMP_2,
        CHARACTER_FEMALE_JUMP_3,
        CHARACTER_FEMALE_JUMP_1_BASE,
        CHARACTER_FEMALE_JUMP_2_BASE,
        CHARACTER_FEMALE_JUMP_3_BASE,
        CHARACTER_FEMALE_LAND_1,
        CHARACTER_FEMALE_LAND_2,
        CHARACTER_FEMALE_LAND_3,
        CHARACTER_FEMALE_LAND_1_BASE,
        CHARACTER_FEMALE_LAND_2_BASE,
        CHARACTER_FEMALE_LAND_3_BASE,
        CHARACTER_MALE_DEATH_FALL_1,
        CHARACTER_MALE_DEATH_FALL_2,
        CHARACTER_MALE_DEATH_FALL_1_BASE,
        CHARACTER_MALE_DEATH_FALL_2_BASE,
        CHARACTER_MALE_DEATH_IMPACT,
        CHARACTER_MALE_DEATH_IMPACT_BASE,
        CHARACTER_MALE_DROWNING_1,
        CHARACTER_MALE_DROWNING_2,
        CHARACTER_MALE_JUMP_1,
        CHARACTER_MALE_JUMP_2,
        CHARACTER_MALE_JUMP_3,
        CHARACTER_MALE_JUMP_1_BASE,
        CHARACTER_MALE_JUMP_2_BASE,
        CHARACTER_MALE_JUMP_3_BASE,
        CHARACTER_MALE_LAND_1,
        CHARACTER_MALE_LAND_2,
        CHARACTER_MALE_LAND_3,
        CHARACTER_MALE_LAND_1_BASE,
        CHARACTER_MALE_LAND_2_BASE,
        CHARACTER_MALE_LAND_3_BASE,
        CHARACTER_QUEEN_CRASH_1,
        CHARACTER_QUEEN_CRASH_2,
        CHARACTER_QUEEN_CRASH_3,
        CHARACTER_QUEEN_DROWNING_1,
        CHARACTER_QUEEN_DROWNING_2,
        CHARACTER_QUEEN_DROWNING_3,
        CHARACTER_QUEEN_FALL_1,
        CHARACTER_QUEEN_FALL_2,
        CHARACTER_QUEEN_FALL_3,
        CHARACTER_QUEEN_JUMP_1,
        CHARACTER_QUEEN_JUMP_2,
        CHARACTER_QUEEN_JUMP_3,
        CHARACTER_DASH_JR_DEATH_FALL_1,
        CHARACTER_DASH_JR_DEATH_FALL_2,
        CHARACTER_DASH_JR_DEATH_FALL_3,
        CHARACTER_DASH_JR_DEATH_IMPACT_1,
        CHARACTER_DASH_JR_DEATH_IMPACT_2,
        CHARACTER_DASH_JR_DEATH_IMPACT_3,
        CHARACTER_DASH_JR_DEATH_JUMP_1,
        CHARACTER_DASH_JR_DEATH_JUMP_2,
        CHARACTER_DASH_JR_DEATH_JUMP_3,
        CHARACTER_DASH_JR_DEATH_JUMP_4,
        CHARACTER_DASH_JR_DEATH_LAND_1,
        CHARACTER_DASH_JR_DEATH_LAND_2,
        CHARACTER_DASH_JR_DEATH_LAND_3,
        CHARACTER_DASH_JR_DEATH_LAND_4,
        CHARACTER_RILEY_DEATH_FALL_1,
        CHARACTER_RILEY_DEATH_FALL_2,
        CHARACTER_RILEY_DEATH_FALL_3,
        CHARACTER_RILEY_DEATH_IMPACT_1,
        CHARACTER_RILEY_DEATH_IMPACT_2,
        CHARACTER_RILEY_DEATH_IMPACT_3,
        CHARACTER_RILEY_DEATH_JUMP_1,
        CHARACTER_RILEY_DEATH_JUMP_2,
        CHARACTER_RILEY_DEATH_JUMP_3,
        CHARACTER_RILEY_DEATH_JUMP_4,
        CHARACTER_RILEY_DEATH_LAND_1,
        CHARACTER_RILEY_DEATH_LAND_2,
        CHARACTER_RILEY_DEATH_LAND_3,
        CHARACTER_RILEY_DEATH_LAND_4,
        NOT_SET,
        KID_SHOT_BY_1, KID_SHOT_BY_2, KID_SHOT_BY_3, KID_SHOT_BY_4, // no clip path: not loaded, so they play nothing
        ADULT_SHOT_BY_1, ADULT_SHOT_BY_2, ADULT_SHOT_BY_3, ADULT_SHOT_BY_4
    }

    /// <summary>
    /// The int value of each member indexes m_Musiclips and m_MusicPath. RUN_1 to RUN_4 must stay
    /// consecutive, because Update advances the stage with += 1. COUNT equals the seven clips.
    /// </summary>
    public enum eMusic
    {
        MENU,
        RESULTS,
        GAME_OVER,
        RUN_1,
        RUN_2,
        RUN_3,
        RUN_4,
        COUNT
    }

    /// <summary>
    /// Stages of an ambient change, in the order Update moves through them. DONE is the idle state.
    /// </summary>
    public enum eAmbientSwitch
    {
        FADE_OUT,
        RELOAD,
        FADE_IN,
        DONE
    }


    /// <summary>
    /// Indexed by (int)eSound for every common sound, 68 entries. UI_BUTTON_PRESS and UI_EQUIP load
    /// the same path, so they get separate clip references to the same asset.
    /// </summary>
    private string[] m_SoundsPath = new string[]
	{
        "Audio/Sounds/misc/AirDrop", 
        "Audio/Sounds/misc/Airdrop_Wind_Loop", 
        "Audio/Sounds/misc/LaserDeath", 
        "Audio/Sounds/misc/MetalJump", 
        "Audio/Sounds/misc/PickUpCollected", 
        "Audio/Sounds/misc/SlowMoTransition", 
        "Audio/Sounds/misc/SlowMoTransitionOut", 
        "Audio/Sounds/misc/WaterSplash", 
        "Audio/Sounds/misc/DirtJump", 
        "Audio/Sounds/misc/Countdown", 
        "Audio/Sounds/misc/Go", 
        "Audio/Sounds/misc/ExplosionLarge", 
        "Audio/Sounds/misc/JetPackEnd", 
        "Audio/Sounds/misc/MagnetHumLoop",
        "Audio/Sounds/misc/Pistol1", 
        "Audio/Sounds/misc/Pistol2", 
        "Audio/Sounds/misc/Pistol3", 
        "Audio/Sounds/misc/Resurrection",
        "Audio/Sounds/misc/Nerf_Gun_Fire_1",
        "Audio/Sounds/misc/Nerf_Gun_Fire_2",
		"Audio/Sounds/misc/Nerf_Gun_Fire_3",
        "Audio/Sounds/misc/Destructable_Crate_1", 
        "Audio/Sounds/misc/Destructable_Crate_2",
        "Audio/Sounds/misc/Destructable_Crate_3",
        "Audio/Sounds/misc/MetalCrash1", 
        "Audio/Sounds/misc/MetalCrash2", 
        "Audio/Sounds/misc/MetalCrash3", 
        "Audio/Sounds/misc/MetalCrash4", 
        "Audio/Sounds/misc/RicochetMetal1", 
        "Audio/Sounds/misc/RicochetMetal2", 
        "Audio/Sounds/misc/RicochetMetal3", 
        "Audio/Sounds/misc/RicochetMetal4", 
        "Audio/Sounds/UI/Back", 
        "Audio/Sounds/UI/ButtonPress", 
        "Audio/Sounds/UI/Confirm", 
        "Audio/Sounds/UI/ItemBought", 
        "Audio/Sounds/UI/MenuSwipe", 
        "Audio/Sounds/UI/PlayButtonPress", 
        "Audio/Sounds/UI/Purchase", 
        "Audio/Sounds/UI/ResultsFlowElements", 
        "Audio/Sounds/UI/ScoreCountUp", 
        "Audio/Sounds/UI/ButtonPress", 
        "Audio/Sounds/UI/WonTournament",
        "Audio/Sounds/misc/TreeExplosion", 
        "Audio/Sounds/misc/TreeFall_1", 
        "Audio/Sounds/misc/Thud", 
        "Audio/Sounds/misc/RumbleLoop", 
        "Audio/Sounds/misc/KlaxonAlarm", 
        "Audio/Sounds/misc/JetPackThrustersLoop", 
        "Audio/Sounds/misc/HighSwoosh", 
        "Audio/Sounds/misc/LowSwoosh", 
        "Audio/Sounds/misc/DirtSlide", 
        "Audio/Sounds/misc/MetalSlide", 
        "Audio/Sounds/misc/ConcreteLand", 
        "Audio/Sounds/misc/DirtLand", 
        "Audio/Sounds/misc/MetalLand", 
        "Audio/Sounds/misc/wheelchair_slide", 
        "Audio/Sounds/misc/wheelchair_jump", 
        "Audio/Sounds/misc/wheelchair_loop", 
        "Audio/Sounds/misc/SloMo_Ultra_Loop", 
        "Audio/Sounds/Drone/Drone_Activate", 
        "Audio/Sounds/Drone/Drone_Active_Loop", 
        "Audio/Sounds/Drone/Drone_Collision", 
        "Audio/Sounds/Drone/Drone_Death_Loop", 
        "Audio/Sounds/Drone/Drone_Jump_Land", 
        "Audio/Sounds/Drone/Drone_Shift_Lane", 
        "Audio/Sounds/Drone/Drone_Slide", 
        "Audio/Sounds/Drone/Drone_Turn"
    };

    /// <summary>
    /// Indexed by (int)eMusic. The three RUN_2 to RUN_4 entries are the stages Update chains to
    /// after RUN_1.
    /// </summary>
    private string[] m_MusicPath = new string[]
	{
        "Audio/Music/RunnerThemev1", 
        "Audio/Music/Results", 
        "Audio/Music/GameOverJingle", 
        "Audio/Music/RunnerIgLong1", 
        "Audio/Music/RunnerIgLoop2", 
        "Audio/Music/RunnerIgLoop3", 
        "Audio/Music/RunnerIgLoop4"
    };

    /// <summary>
    /// Indexed by the environment enum cast to int in ChangeAmbient. The four entries follow the
    /// same order as the footstep rows.
    /// </summary>
    private string[] m_AmbientsPath = new string[]
	{
        "Audio/Sounds/Ambient/JungleAmbience", 
        "Audio/Sounds/Ambient/TownAmbience", 
        "Audio/Sounds/Ambient/Glacial_Ambience_Loop", 
        "Audio/Sounds/Ambient/VillianBaseAmbience"
    };

    /// <summary>
    /// Fifteen steps of the gem scale in playing order. The clip count sets where PlayGemSound
    /// turns around, at the last index going up and at Count - 3 going down.
    /// </summary>
    private string[] m_GemSoundsPath = new string[]
	{
        "Audio/Sounds/Gems/ChromaticGemCollect1", 
        "Audio/Sounds/Gems/ChromaticGemCollect2", 
        "Audio/Sounds/Gems/ChromaticGemCollect3", 
        "Audio/Sounds/Gems/ChromaticGemCollect4", 
        "Audio/Sounds/Gems/ChromaticGemCollect5", 
        "Audio/Sounds/Gems/ChromaticGemCollect6", 
        "Audio/Sounds/Gems/ChromaticGemCollect7", 
        "Audio/Sounds/Gems/ChromaticGemCollect8", 
        "Audio/Sounds/Gems/ChromaticGemCollect9", 
        "Audio/Sounds/Gems/ChromaticGemCollect10", 
        "Audio/Sounds/Gems/ChromaticGemCollect11", 
        "Audio/Sounds/Gems/ChromaticGemCollect12", 
        "Audio/Sounds/Gems/ChromaticGemCollect13", 
        "Audio/Sounds/Gems/ChromaticGemCollect14", 
        "Audio/Sounds/Gems/ChromaticGemCollect15"
    };

    /// <summary>
    /// Fills footstep row 0. Each footstep array must keep exactly eight entries so that every
    /// column PlayFootstepSound can pick holds a clip.
    /// </summary>
    private string[] m_JungleFootstepsPath = new string[]
	{
        "Audio/Sounds/Footsteps/Jungle/DirtFootstep1", 
        "Audio/Sounds/Footsteps/Jungle/DirtFootstep2", 
        "Audio/Sounds/Footsteps/Jungle/DirtFootstep3", 
        "Audio/Sounds/Footsteps/Jungle/DirtFootstep4", 
        "Audio/Sounds/Footsteps/Jungle/DirtFootstep5", 
        "Audio/Sounds/Footsteps/Jungle/DirtFootstep6", 
        "Audio/Sounds/Footsteps/Jungle/DirtFootstep7", 
        "Audio/Sounds/Footsteps/Jungle/DirtFootstep8"
    };

    /// <summary>
    /// Fills footstep row 3, the row picked when the main section's environment casts to 3.
    /// </summary>
    private string[] m_BaseFootstepsPath = new string[]
	{
        "Audio/Sounds/Footsteps/Base/MetalFootstep1", 
        "Audio/Sounds/Footsteps/Base/MetalFootstep2", 
        "Audio/Sounds/Footsteps/Base/MetalFootstep3", 
        "Audio/Sounds/Footsteps/Base/MetalFootstep4", 
        "Audio/Sounds/Footsteps/Base/MetalFootstep5", 
        "Audio/Sounds/Footsteps/Base/MetalFootstep6", 
        "Audio/Sounds/Footsteps/Base/MetalFootstep7", 
        "Audio/Sounds/Footsteps/Base/MetalFootstep8"
    };

    /// <summary>
    /// Fills footstep row 1.
    /// </summary>
    private string[] m_TownFootstepsPath = new string[]
	{
        "Audio/Sounds/Footsteps/Town/ConcreteFootstep1", 
        "Audio/Sounds/Footsteps/Town/ConcreteFootstep2", 
        "Audio/Sounds/Footsteps/Town/ConcreteFootstep3", 
        "Audio/Sounds/Footsteps/Town/ConcreteFootstep4", 
        "Audio/Sounds/Footsteps/Town/ConcreteFootstep5", 
        "Audio/Sounds/Footsteps/Town/ConcreteFootstep6", 
        "Audio/Sounds/Footsteps/Town/ConcreteFootstep7", 
        "Audio/Sounds/Footsteps/Town/ConcreteFootstep8"
    };

    /// <summary>
    /// Fills footstep row 2.
    /// </summary>
    private string[] m_SnowFootstepsPath = new string[]
	{
        "Audio/Sounds/Footsteps/Snow/Footstep_Snow_1", 
        "Audio/Sounds/Footsteps/Snow/Footstep_Snow_2", 
        "Audio/Sounds/Footsteps/Snow/Footstep_Snow_3", 
        "Audio/Sounds/Footsteps/Snow/Footstep_Snow_4", 
        "Audio/Sounds/Footsteps/Snow/Footstep_Snow_5", 
        "Audio/Sounds/Footsteps/Snow/Footstep_Snow_6", 
        "Audio/Sounds/Footsteps/Snow/Footstep_Snow_7", 
        "Audio/Sounds/Footsteps/Snow/Footstep_Snow_8"
    };

    /// <summary>
    /// Paired index by index with m_SoundsCharacterFemale, 22 entries. The VB paths are loaded for
    /// the _BASE enum members.
    /// </summary>
    private string[] m_CharacterSoundsFemalePath = new string[]
	{
        "Audio/Sounds/Characters/Ingame/Female/FemaleDeathFall1", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleDeathFall2", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleDeathFallVB1", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleDeathFallVB2", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleDeathImpact1", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleDeathImpact2", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleDeathImpactVB1", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleDeathImpactVB2", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleDrowning1", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleDrowning2", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleJump1", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleJump2", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleJump3", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleJumpVB1", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleJumpVB2", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleJumpVB3", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleLand1", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleLand2", 
        "Audio/Sounds/Characters/Ingame/Female/FemaleLand3",
        "Audio/Sounds/Characters/Ingame/Female/FemaleLandVB1",
        "Audio/Sounds/Characters/Ingame/Female/FemaleLandVB2",
        "Audio/Sounds/Characters/Ingame/Female/FemaleLandVB3"
    };
    /// <summary>
    /// Paired index by index with m_SoundsCharacterMale, 20 entries, with one impact path per
    /// environment.
    /// </summary>
    private string[] m_CharacterSoundsMalePath = new string[]{
        "Audio/Sounds/Characters/Ingame/Male/MaleDeathFall1", 
        "Audio/Sounds/Characters/Ingame/Male/MaleDeathFall2",
        "Audio/Sounds/Characters/Ingame/Male/MaleDeathFallVB1",
        "Audio/Sounds/Characters/Ingame/Male/MaleDeathFallVB2",
        "Audio/Sounds/Characters/Ingame/Male/MaleDeathImpact",
        "Audio/Sounds/Characters/Ingame/Male/MaleDeathImpactVB",
        "Audio/Sounds/Characters/Ingame/Male/MaleDrowning1",
        "Audio/Sounds/Characters/Ingame/Male/MaleDrowning2",
        "Audio/Sounds/Characters/Ingame/Male/MaleJump1",
        "Audio/Sounds/Characters/Ingame/Male/MaleJump2",
        "Audio/Sounds/Characters/Ingame/Male/MaleJump3",
        "Audio/Sounds/Characters/Ingame/Male/MaleJumpVB1", 
        "Audio/Sounds/Characters/Ingame/Male/MaleJumpVB2",
        "Audio/Sounds/Characters/Ingame/Male/MaleJumpVB3",
        "Audio/Sounds/Characters/Ingame/Male/MaleLand1",
        "Audio/Sounds/Characters/Ingame/Male/MaleLand2",
        "Audio/Sounds/Characters/Ingame/Male/MaleLand3",
        "Audio/Sounds/Characters/Ingame/Male/MaleLandVB1",
        "Audio/Sounds/Characters/Ingame/Male/MaleLandVB2",
        "Audio/Sounds/Characters/Ingame/Male/MaleLandVB3"
    };
    /// <summary>
    /// Paired index by index with m_SoundsCharacterQueen, 12 entries in the order crash, drowning,
    /// falling, jump.
    /// </summary>
    private string[] m_CharacterSoundsQueenPath = new string[]
	{
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Crash_1", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Crash_2", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Crash_3", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Drowning_1", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Drowning_2", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Drowning_3", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Falling_1", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Falling_2", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Falling_3", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Jump_1", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Jump_2", 
        "Audio/Sounds/Characters/Ingame/Queen/Queen_Jump_3"
    };
    /// <summary>
    /// Paired index by index with m_SoundsCharacterDashJr, 14 entries. The jump and land paths load
    /// into the enum members named DEATH_JUMP and DEATH_LAND.
    /// </summary>
    private string[] m_CharacterSoundsDashJrPath = new string[]
	{
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Death_Fall_1", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Death_Fall_2", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Death_Fall_3", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Death_Impact_1", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Death_Impact_2", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Death_Impact_3", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Jump_1", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Jump_2", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Jump_3", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Jump_4", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Land_1", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Land_2", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Land_3", 
        "Audio/Sounds/Characters/Ingame/DashJr/DashJr_Land_4"
    };
    /// <summary>
    /// Paired index by index with m_SoundsCharacterRiley, with the same 14-entry layout as the
    /// m_CharacterSoundsDashJrPath paths.
    /// </summary>
    private string[] m_CharacterSoundsRileyPath = new string[]
	{
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Death_Fall_1", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Death_Fall_2", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Death_Fall_3", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Death_Impact_1", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Death_Impact_2", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Death_Impact_3", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Jump_1", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Jump_2", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Jump_3", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Jump_4", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Land_1", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Land_2", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Land_3", 
        "Audio/Sounds/Characters/Ingame/Riley/Riley_Land_4"
    };
}
