// Stands in for UnityEngine.Component and UnityEngine.Behaviour: the link to the GameObject, GetComponent* mirrors, enabled and the Awake/OnEnable/OnDisable/OnDestroy lifecycle.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
        }

        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }

        /// <summary>Hook for the player loop: brings the component in line with its object's active state. Plain components have no lifecycle.</summary>
        internal virtual void SyncState() { }

        /// <summary>Hook for destruction: OnDisable/OnDestroy where due, then the component is gone.</summary>
        internal virtual void DestroyComponent()
        {
            m_Destroyed = true;
            if (m_GameObject != null) m_GameObject.m_Components.Remove(this);
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            // Destroying a Transform here takes its whole GameObject down with it. Unity instead
            // refuses to destroy a Transform component and logs an error.
            if (this is Transform) { m_GameObject.DestroyNow(); return; }
            DestroyComponent();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken;
        internal bool m_Live;
        internal bool m_Started;
        bool m_Dying;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                SyncState();
            }
        }

        public bool isActiveAndEnabled { get { return m_Live; } }

        internal override void SyncState()
        {
            if (m_Destroyed || m_GameObject == null) return;
            bool goActive = m_GameObject.activeInHierarchy;
            if (goActive && !m_Awoken)
            {
                m_Awoken = true;
                PlayerLoopStandIn.RegisterBehaviour(this);
                CoreMessages.Send(this, "Awake", null, false);
                if (m_Destroyed) return;
                goActive = m_GameObject.activeInHierarchy;
            }
            bool live = goActive && m_Enabled;
            if (live && !m_Live)
            {
                m_Live = true;
                CoreMessages.Send(this, "OnEnable", null, false);
            }
            else if (!live && m_Live)
            {
                m_Live = false;
                CoreMessages.Send(this, "OnDisable", null, false);
            }
            if (!goActive) OnObjectInactive();
        }

        /// <summary>Called while the object is inactive (MonoBehaviour stops its coroutines).</summary>
        internal virtual void OnObjectInactive() { }

        internal override void DestroyComponent()
        {
            if (m_Destroyed || m_Dying) return;
            m_Dying = true;
            if (m_Live)
            {
                m_Live = false;
                CoreMessages.Send(this, "OnDisable", null, false);
            }
            OnObjectInactive();
            if (m_Awoken) CoreMessages.Send(this, "OnDestroy", null, false);
            base.DestroyComponent();
        }
    }
}
