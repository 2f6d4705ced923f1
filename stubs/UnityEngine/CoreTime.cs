// Stands in for UnityEngine.Time and UnityEngine.Random: frame time advanced by the player loop stand-in (simulated, not the wall clock); System.Random underneath.
using System;

namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>Stand-in: the sum of the frames' real lengths as given to the player loop.</summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set
            {
                if (value < 0f || value > 100f) { Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); return; }
                s_TimeScale = value;
            }
        }

        static Time() { ResetStandIn(); }

        internal static void Advance(float unscaled)
        {
            frameCount++;
            unscaledTime += unscaled;
            realtimeSinceStartup += unscaled;
            deltaTime = unscaled * s_TimeScale;
            time += deltaTime;
        }

        internal static void ResetStandIn()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledTime = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            s_TimeScale = 1f;
        }
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random();

        /// <summary>min inclusive, max exclusive (min when they are equal or crossed, as Unity).</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return s_Random.Next(min, max);
        }

        /// <summary>min and max both inclusive.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)s_Random.NextDouble() * (max - min);
        }

        public static float value { get { return (float)s_Random.NextDouble(); } }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
