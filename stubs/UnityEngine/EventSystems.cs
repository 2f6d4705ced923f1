// Stands in for UnityEngine.EventSystems: UIBehaviour, EventSystem.current, PointerEventData and ExecuteEvents (sends the event to the target's handler components).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>Base of the UI components.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        /// <summary>True while the component is enabled and its GameObject is active in the hierarchy.</summary>
        public virtual bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public class EventSystem : UIBehaviour
    {
        /// <summary>The first enabled EventSystem in the scene whose object is active (none: null).</summary>
        public static EventSystem current
        {
            get
            {
                Object[] all = Object.FindObjectsOfType(typeof(EventSystem));
                for (int i = 0; i < all.Length; i++)
                {
                    EventSystem es = (EventSystem)all[i];
                    if (es.enabled) return es;
                }
                return null;
            }
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        static readonly EventFunction<IPointerClickHandler> s_PointerClickHandler =
            delegate (IPointerClickHandler handler, BaseEventData eventData) { handler.OnPointerClick(eventData as PointerEventData); };

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return s_PointerClickHandler; } }

        /// <summary>Calls the functor on every component of the target that implements T and is active and enabled; true if any did.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            List<T> handlers = new List<T>();
            foreach (Component c in target.GetComponents<Component>())
            {
                if (c == null || !(c is T)) continue;
                Behaviour b = c as Behaviour;
                if (b != null && !b.enabled) continue;
                handlers.Add((T)(object)c);
            }
            for (int i = 0; i < handlers.Count; i++) functor(handlers[i], eventData);
            return handlers.Count > 0;
        }
    }
}
