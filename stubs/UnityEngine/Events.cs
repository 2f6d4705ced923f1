// Stands in for UnityEngine.Events: UnityAction and UnityEvent with a real invocation list (AddListener/RemoveListener/RemoveAllListeners/Invoke).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (call != null) m_Calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            // Unity removes every registration of the same delegate
            m_Calls.RemoveAll(c => c == call);
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        /// <summary>Calls the listeners in the order they were added; a listener added or removed during the call takes effect next time.</summary>
        public void Invoke()
        {
            UnityAction[] calls = m_Calls.ToArray();
            for (int i = 0; i < calls.Length; i++) calls[i]();
        }
    }
}
