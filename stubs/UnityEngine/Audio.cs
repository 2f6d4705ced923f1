// Stands in for Unity's audio (AudioSource, AudioClip, AudioListener): nothing is heard; a source knows whether it is playing and where in its clip it is, by the real clock.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        /// <summary>The clip's length in seconds (a placeholder clip with no sound data has length 0).</summary>
        public float length { get; internal set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>
    /// Playback runs on the unscaled clock (a paused game does not pause sound, as in Unity). A non-looping clip stops
    /// once its length has passed; a looping one wraps round.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        [CoreNotCloned] bool m_Playing;
        [CoreNotCloned] bool m_Paused;
        float m_StartClock;   // clock value at which the clip position was 0
        float m_PausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerVolume { get; set; }

        static float Clock { get { return Time.unscaledTime; } }

        float Elapsed { get { return m_Paused ? m_PausedAt : Clock - m_StartClock; } }

        /// <summary>Playing from Play until Stop, a pause, or (not looping) the end of the clip.</summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused || clip == null) return false;
                if (!loop && Elapsed >= clip.length) { m_Playing = false; return false; }
                return true;
            }
        }

        /// <summary>The position in the clip, in seconds.</summary>
        public float time
        {
            get
            {
                if (clip == null || !(m_Playing || m_Paused)) return 0f;
                float e = Elapsed;
                if (clip.length <= 0f) return 0f;
                if (loop) return e % clip.length;
                return e < clip.length ? e : 0f;
            }
            set
            {
                if (m_Paused) m_PausedAt = value;
                else m_StartClock = Clock - value;
            }
        }

        /// <summary>Starts the clip from the beginning; an inactive or disabled source does not play, as in Unity.</summary>
        public void Play()
        {
            if (!isActiveAndEnabled || clip == null) return;
            m_Playing = true;
            m_Paused = false;
            m_StartClock = Clock;
        }

        // Unity plays a playOnAwake source when it becomes active and enabled, and silences it when it stops being so.
        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable()
        {
            Stop();
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        public void Pause()
        {
            if (!m_Playing || m_Paused) return;
            m_PausedAt = Clock - m_StartClock;
            m_Paused = true;
        }
    }
}
