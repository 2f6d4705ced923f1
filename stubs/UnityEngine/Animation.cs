// Stands in for Unity's animation types (Animation, AnimationState, AnimationClip, Animator, AnimatorStateInfo, AnimationCurve, Keyframe): nothing is posed; what is played is recorded and timed by the game clock, bool and trigger parameters are kept, curves are evaluated for real.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    #region Legacy animation

    public class AnimationClip : Object
    {
        /// <summary>Length in seconds (set by whoever builds the clip; no curve data is loaded).</summary>
        public float length { get; set; }

        /// <summary>Would pose the object as the clip has it at the given time; no curve data is loaded, so nothing moves.</summary>
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }

    public class AnimationState
    {
        internal float m_StartTime;
        [CoreNotCloned] internal bool m_Playing;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; private set; }
        internal float Length { get { return clip != null ? clip.length : 0f; } }

        /// <summary>The game-clock time at which a play ends.</summary>
        internal float EndTime { get { return m_StartTime + Length; } }
    }

    /// <summary>
    /// Plays named clips on the game clock: a clip plays from Play until Stop or until its length has passed;
    /// PlayQueued starts the next clip where the previous one ends. A name with no clip plays nothing.
    /// </summary>
    public sealed class Animation : Behaviour
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        [CoreNotCloned] readonly List<AnimationState> m_Queue = new List<AnimationState>();

        public AnimationClip clip { get; set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState existing = this[newName];
            if (existing != null) m_States.Remove(existing);
            m_States.Add(new AnimationState(clip, newName));
        }

        public AnimationState this[string name]
        {
            get
            {
                for (int i = 0; i < m_States.Count; i++) if (m_States[i].name == name) return m_States[i];
                return null;
            }
        }

        public bool Play()
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            if (!isActiveAndEnabled) return false;
            StopAll();
            Start(state, Time.time);
            return true;
        }

        public AnimationState PlayQueued(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return null;
            Refresh();
            if (!AnyPlaying()) Start(state, Time.time);
            else m_Queue.Add(state);
            return state;
        }

        public void Stop()
        {
            StopAll();
        }

        public bool IsPlaying(string name)
        {
            Refresh();
            AnimationState state = this[name];
            return state != null && state.m_Playing;
        }

        public bool isPlaying
        {
            get { Refresh(); return AnyPlaying(); }
        }

        void StopAll()
        {
            for (int i = 0; i < m_States.Count; i++) m_States[i].m_Playing = false;
            m_Queue.Clear();
        }

        static void Start(AnimationState state, float startTime)
        {
            state.m_Playing = true;
            state.m_StartTime = startTime;
        }

        bool AnyPlaying()
        {
            for (int i = 0; i < m_States.Count; i++) if (m_States[i].m_Playing) return true;
            return false;
        }

        /// <summary>Ends the plays whose time is up and starts queued ones where they end.</summary>
        void Refresh()
        {
            float now = Time.time;
            bool changed = true;
            while (changed)
            {
                changed = false;
                float lastEnd = float.NegativeInfinity;
                for (int i = 0; i < m_States.Count; i++)
                {
                    AnimationState s = m_States[i];
                    if (!s.m_Playing) continue;
                    float end = s.EndTime;
                    if (end <= now)
                    {
                        s.m_Playing = false;
                        if (end > lastEnd) lastEnd = end;
                    }
                }
                if (!AnyPlaying() && m_Queue.Count > 0 && lastEnd > float.NegativeInfinity)
                {
                    AnimationState next = m_Queue[0];
                    m_Queue.RemoveAt(0);
                    Start(next, lastEnd);
                    changed = true;
                }
            }
        }
    }

    #endregion

    #region Animator

    public struct AnimatorStateInfo
    {
        internal int m_FullPath;
        internal int m_ShortName;
        internal float m_NormalizedTime;

        public float normalizedTime { get { return m_NormalizedTime; } }

        /// <summary>True for the state's own name or its full path ("Base Layer.name").</summary>
        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return m_ShortName != 0 && (hash == m_FullPath || hash == m_ShortName);
        }
    }

    /// <summary>
    /// No state machine runs: bools and triggers are kept and read back (a trigger stays set until reset), and the state last
    /// started with Play on a layer is that layer's current state, its time running on the game clock (one second long).
    /// </summary>
    public class Animator : Behaviour
    {
        class LayerState
        {
            public string m_Name;
            public float m_StartTime;
            public float m_StartNormalized;
        }

        // a copy made by Instantiate starts from defaults, as in Unity
        [CoreNotCloned] readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        [CoreNotCloned] readonly Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();

        public float speed { get; set; } = 1f;

        #region Parameters

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { m_Bools[id] = true; }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { m_Bools[id] = false; }

        public void SetBool(int id, bool value) { m_Bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }

        /// <summary>No state machine runs and nothing reads a float back, so it is not kept.</summary>
        public void SetFloat(int id, float value) { }

        #endregion

        #region States

        /// <summary>Makes the state current on the layer (-1: the base layer), from the given normalized time (default: the start).</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (layer < 0) layer = 0;
            LayerState s = new LayerState();
            s.m_Name = stateName;
            s.m_StartTime = Time.time;
            s.m_StartNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            m_Layers[layer] = s;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            LayerState s;
            if (!m_Layers.TryGetValue(layerIndex, out s)) return info;
            string layerName = layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex;
            info.m_ShortName = StringToHash(s.m_Name);
            info.m_FullPath = StringToHash(layerName + "." + s.m_Name);
            info.m_NormalizedTime = s.m_StartNormalized + (Time.time - s.m_StartTime) * speed;
            return info;
        }

        /// <summary>No transitions run, so there is never a next state.</summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        #endregion

        /// <summary>Unity's name hash: the CRC-32 of the UTF-8 name.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }
    }

    #endregion

    #region Curves

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    /// <summary>Keys in time order; Evaluate is the cubic Hermite between the two keys around t, using their tangents, and the end value outside the keys.</summary>
    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys != null ? (Keyframe[])keys.Clone() : new Keyframe[0];
            Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float t)
        {
            int n = m_Keys.Length;
            if (n == 0) return 0f;
            if (t <= m_Keys[0].time) return m_Keys[0].value;
            if (t >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 0;
            while (i < n - 2 && t >= m_Keys[i + 1].time) i++;
            Keyframe k0 = m_Keys[i], k1 = m_Keys[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            // an infinite tangent makes a step
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float s = (t - k0.time) / dt;
            float s2 = s * s, s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }

    #endregion
}
