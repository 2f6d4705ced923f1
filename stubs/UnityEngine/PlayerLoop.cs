// Stands in for the Unity engine's player loop (the part the engine runs between the scripts). Host-facing, the only member Unity lacks:
//   PlayerLoopStandIn.Step(float deltaSeconds) - one frame: Start, the physics pass (trigger messages), Update, coroutines, Invoke, LateUpdate, WaitForEndOfFrame, destroys, scene load.
//   PlayerLoopStandIn.Reset()                  - destroys every object and clears time, input, scenes' state (for tests booting afresh).
//   PlayerLoopStandIn.MarkAsPrefab(go)          - takes an object out of the scene as a prefab template (no messages; Instantiate gives live copies).
//   PlayerLoopStandIn.SendToAll(name, arg)      - a message to every live MonoBehaviour (OnApplicationPause(bool), OnApplicationFocus(bool), OnApplicationQuit).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoopStandIn
    {
        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<CoreInvoke> s_Invokes = new List<CoreInvoke>();
        static readonly List<Object> s_Destroys = new List<Object>();

        #region Host entries

        /// <summary>Runs one frame of the given length (scaled by Time.timeScale for the game's time).</summary>
        public static void Step(float deltaSeconds)
        {
            try
            {
                Time.Advance(deltaSeconds);
                RunStarts();
                Physics.Simulate();
                foreach (Behaviour b in s_Behaviours.ToArray())
                {
                    if (!b.m_Live || IsObjectDestroyed(b)) continue;
                    if (!b.m_Started) { b.m_Started = true; CoreMessages.Send(b, "Start", null, false); if (!b.m_Live) continue; }
                    CoreMessages.Send(b, "Update", null, false);
                }
                RunStarts();
                RunCoroutines(false);
                RunInvokes();
                foreach (Behaviour b in s_Behaviours.ToArray())
                    if (b.m_Live && b.m_Started && !IsObjectDestroyed(b)) CoreMessages.Send(b, "LateUpdate", null, false);
                RunCoroutines(true);
                RunDestroys();
                s_Behaviours.RemoveAll(IsObjectDestroyed);
                Application.RunPendingSceneLoad();
            }
            finally
            {
                Input.EndFrame();
            }
        }

        /// <summary>Destroys every object (OnDisable/OnDestroy are sent) and clears time, input, pending work and the loaded scene.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!Object.IsNull(go) && go.transform.parent == null) go.DestroyNow();
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            Physics.ResetStandIn();
            Time.ResetStandIn();
            Input.ResetStandIn();
            Application.ResetStandIn();
            Resources.ResetStandIn();
        }

        /// <summary>Takes the object (with its children) out of the scene as a prefab: it gets no messages and is not found; Instantiate copies it into the scene.</summary>
        public static void MarkAsPrefab(GameObject go)
        {
            bool wasActive = go.activeInHierarchy;
            if (go.transform.parent != null) go.transform.SetParentNoActivation(null, false);
            go.m_IsTemplate = true;
            if (wasActive) go.RefreshActivation();
        }

        /// <summary>Sends a message (e.g. "OnApplicationPause" with true) to every live MonoBehaviour.</summary>
        public static void SendToAll(string methodName, object arg)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
                if (b is MonoBehaviour && b.m_Awoken && !IsObjectDestroyed(b) && b.gameObject.activeInHierarchy)
                    CoreMessages.Send(b, methodName, arg, arg != null);
        }

        #endregion

        #region Registry

        internal static void RegisterGameObject(GameObject go) { s_GameObjects.Add(go); }

        internal static void UnregisterGameObject(GameObject go) { s_GameObjects.Remove(go); }

        internal static void RegisterBehaviour(Behaviour b) { s_Behaviours.Add(b); }

        internal static void RegisterCoroutine(Coroutine c) { s_Coroutines.Add(c); }

        /// <summary>The live objects in the scene (prefab templates left out), in creation order.</summary>
        internal static List<GameObject> SceneObjectsSnapshot()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in s_GameObjects)
                if (!Object.IsNull(go) && !go.IsTemplate) result.Add(go);
            return result;
        }

        /// <summary>Roots of the scene (for scene changes).</summary>
        internal static List<GameObject> SceneRoots()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in SceneObjectsSnapshot())
                if (go.transform.parent == null) result.Add(go);
            return result;
        }

        static bool IsObjectDestroyed(Behaviour b) { return Object.IsNull(b) || Object.IsNull(b.gameObject); }

        #endregion

        #region Frame phases

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (Behaviour b in s_Behaviours.ToArray())
                {
                    if (b.m_Started || !b.m_Live || IsObjectDestroyed(b)) continue;
                    b.m_Started = true;
                    any = true;
                    CoreMessages.Send(b, "Start", null, false);
                }
                if (!any) return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            // a coroutine waiting for another one goes on in the same frame as that one ends
            bool progress = true;
            for (int pass = 0; progress && pass < 10; pass++)
            {
                progress = false;
                foreach (Coroutine c in s_Coroutines.ToArray())
                {
                    if (c.m_Done || Object.IsNull(c.m_Owner)) { c.m_Done = true; continue; }
                    if (pass > 0 && c.m_Wait != Coroutine.eWait.Routine) continue;
                    if (c.Ready(endOfFrame)) { c.Advance(); progress = true; }
                }
            }
            s_Coroutines.RemoveAll(delegate (Coroutine c) { return c.m_Done; });
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            CoreInvoke inv = new CoreInvoke();
            inv.m_Owner = owner;
            inv.m_MethodName = methodName;
            inv.m_Time = Time.time + time;
            inv.m_Repeat = repeatRate;
            s_Invokes.Add(inv);
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            foreach (CoreInvoke inv in s_Invokes)
                if (inv.m_Owner == (object)owner) inv.m_Cancelled = true;
            s_Invokes.RemoveAll(delegate (CoreInvoke i) { return i.m_Cancelled; });
        }

        static void RunInvokes()
        {
            foreach (CoreInvoke inv in s_Invokes.ToArray())
            {
                if (inv.m_Cancelled) continue;
                if (Object.IsNull(inv.m_Owner)) { inv.m_Cancelled = true; continue; }
                if (Time.time < inv.m_Time) continue;
                inv.m_Time += inv.m_Repeat;
                if (CoreMessages.FindMethod(inv.m_Owner.GetType(), inv.m_MethodName, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + inv.m_Owner.GetType().Name + "." + inv.m_MethodName + " couldn't be called.");
                else
                    CoreMessages.Send(inv.m_Owner, inv.m_MethodName, null, false);
            }
            s_Invokes.RemoveAll(delegate (CoreInvoke i) { return i.m_Cancelled; });
        }

        internal static void ScheduleDestroy(Object obj)
        {
            s_Destroys.Add(obj);
        }

        /// <summary>What was destroyed before this point; a Destroy called from OnDestroy waits for the next frame.</summary>
        static void RunDestroys()
        {
            Object[] due = s_Destroys.ToArray();
            s_Destroys.Clear();
            foreach (Object d in due)
                if (!Object.IsNull(d)) d.DestroyNow();
        }

        #endregion
    }
}
