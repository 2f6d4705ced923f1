// Stands in for UnityEngine.MonoBehaviour, Coroutine and the yield instructions: coroutines, InvokeRepeating/CancelInvoke by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity also has WaitForFixedUpdate, WaitUntil, WaitWhile and WaitForSecondsRealtime, but none
    /// exists here; Advance waits one frame on any yielded value that is not an IEnumerator or one
    /// of the types below.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine: a stack of enumerators (a yielded IEnumerator runs to its end first) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum eWait { NextFrame, Seconds, EndOfFrame, Routine, Operation }

        internal readonly MonoBehaviour m_Owner;
        internal readonly string m_MethodName;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal eWait m_Wait;
        internal int m_YieldFrame;
        internal float m_ResumeTime;
        internal Coroutine m_WaitRoutine;
        internal AsyncOperation m_WaitOperation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (m_Done) return false;
            switch (m_Wait)
            {
                case eWait.NextFrame: return !endOfFrame && m_YieldFrame < Time.frameCount;
                case eWait.Seconds: return !endOfFrame && Time.time >= m_ResumeTime;
                case eWait.EndOfFrame: return endOfFrame;
                case eWait.Routine: return !endOfFrame && (m_WaitRoutine == null || m_WaitRoutine.m_Done);
                default: return !endOfFrame && (m_WaitOperation == null || m_WaitOperation.isDone);
            }
        }

        /// <summary>Runs the routine until it yields something to wait for, or ends.</summary>
        internal void Advance()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { m_Stack.Push((IEnumerator)y); continue; }
                m_YieldFrame = Time.frameCount;
                m_WaitRoutine = null;
                m_WaitOperation = null;
                if (y is WaitForSeconds) { m_Wait = eWait.Seconds; m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds; }
                else if (y is WaitForEndOfFrame) m_Wait = eWait.EndOfFrame;
                else if (y is Coroutine) { m_Wait = eWait.Routine; m_WaitRoutine = (Coroutine)y; }
                else if (y is AsyncOperation) { m_Wait = eWait.Operation; m_WaitOperation = (AsyncOperation)y; }
                else m_Wait = eWait.NextFrame;
                return;
            }
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }
    }

    internal sealed class CoreInvoke
    {
        public MonoBehaviour m_Owner;
        public string m_MethodName;
        public float m_Time;
        public float m_Repeat;
        public bool m_Cancelled;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        #region Coroutines

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = CoreMessages.FindMethod(GetType(), methodName, value != null ? 1 : 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null);
            return StartCoroutine(routine, methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            m_Coroutines.Add(c);
            PlayerLoopStandIn.RegisterCoroutine(c);
            c.Advance();
            return c;
        }

        /// <summary>
        /// Here StopCoroutine takes a Coroutine or a method name; Unity also has an overload taking
        /// the IEnumerator itself.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this) routine.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_MethodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop();
        }

        internal override void OnObjectInactive() { StopAllCoroutines(); }

        #endregion

        #region Invoke

        /// <summary>
        /// Only InvokeRepeating and the parameterless CancelInvoke exist here; Unity also has
        /// Invoke, IsInvoking and CancelInvoke by method name.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoopStandIn.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { PlayerLoopStandIn.CancelInvokes(this); }

        #endregion

        internal override void DestroyComponent()
        {
            base.DestroyComponent();
            PlayerLoopStandIn.CancelInvokes(this);
        }
    }

    /// <summary>Message methods found by name through reflection (any visibility, inherited ones too), called with Unity's error handling.</summary>
    internal static class CoreMessages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        public static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            Dictionary<string, MethodInfo> forType;
            if (!s_Cache.TryGetValue(type, out forType)) { forType = new Dictionary<string, MethodInfo>(); s_Cache[type] = forType; }
            string key = argCount == 0 ? name : name + "/" + argCount;
            MethodInfo found;
            if (forType.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == argCount) { found = m; break; }
                    if (n == 0 && found == null) found = m;
                }
            }
            forType[key] = found;
            return found;
        }

        /// <summary>Calls the method if the target has it; returns whether it had one. A returned IEnumerator is started as a coroutine.</summary>
        public static bool Send(object target, string name, object arg, bool hasArg)
        {
            MethodInfo m = FindMethod(target.GetType(), name, hasArg ? 1 : 0);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) return false;
            object result = null;
            try
            {
                result = m.Invoke(target, ps.Length == 1 ? new object[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = target as MonoBehaviour;
            if (routine != null && mb != null && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            return true;
        }
    }
}
