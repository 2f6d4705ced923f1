// Stands in for UnityEngine.Events: UnityAction and UnityEvent with a real invocation list (AddListener/Invoke).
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

        /// <summary>Calls the listeners in the order they were added; a listener added during the call takes effect next time.</summary>
        public void Invoke()
        {
            UnityAction[] calls = m_Calls.ToArray();
            for (int i = 0; i < calls.Length; i++) calls[i]();
        }
    }
}
