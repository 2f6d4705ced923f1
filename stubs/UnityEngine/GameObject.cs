// Stands in for UnityEngine.GameObject: components, active state through the hierarchy, tags/layers, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        internal bool m_IsTemplate;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        /// <summary>A template object is outside the scene (a prefab or a copy being built): it gets no messages.</summary>
        internal GameObject(string name, bool template)
        {
            this.name = name;
            m_IsTemplate = template;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            PlayerLoopStandIn.RegisterGameObject(this);
        }

        internal bool IsTemplate { get { return m_Transform.root.gameObject.m_IsTemplate; } }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    GameObject go = t.m_GameObject;
                    if (!go.m_ActiveSelf) return false;
                    if (t.m_Parent == null && go.m_IsTemplate) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Any string is accepted as a tag here, and null becomes Untagged. Unity throws a
        /// UnityException when the tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
        /// <summary>
        /// Any number is stored here, unlike Unity, which logs an error for a layer outside 0 to
        /// 31.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// This is a plain string comparison. Unity logs an error and returns false when the tag is
        /// not defined.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            RefreshActivation();
        }

        /// <summary>Brings every component of this tree in line with its active state (Awake/OnEnable/OnDisable).</summary>
        internal void RefreshActivation()
        {
            if (m_Destroyed) return;
            foreach (Component c in m_Components.ToArray())
                if (!IsNull(c)) c.SyncState();
            foreach (Transform child in m_Transform.m_Children.ToArray())
                if (child.m_Parent == m_Transform) child.m_GameObject.RefreshActivation();
        }

        #region Components

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(m_Transform)) return m_Transform;
                return ReplaceTransform(componentType);
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = CreateComponentRaw(componentType);
            c.SyncState();
            return c;
        }

        internal Component CreateComponentRaw(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        /// <summary>Turns the plain Transform into a derived one (e.g. RectTransform), keeping its place and children.</summary>
        internal Transform ReplaceTransform(Type transformType)
        {
            Transform old = m_Transform;
            Transform t = (Transform)Activator.CreateInstance(transformType, true);
            t.m_GameObject = this;
            t.m_LocalPosition = old.m_LocalPosition;
            t.m_LocalRotation = old.m_LocalRotation;
            t.m_LocalScale = old.m_LocalScale;
            t.m_Parent = old.m_Parent;
            t.m_Children.AddRange(old.m_Children);
            foreach (Transform child in t.m_Children) child.m_Parent = t;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
            m_Components[m_Components.IndexOf(old)] = t;
            m_Transform = t;
            old.m_Destroyed = true;
            return t;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (!IsNull(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>By the type's name (Unity's string form).</summary>
        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                if (!IsNull(c) && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return ToArray<T>(Collect(typeof(T), false, true, false)); }

        public T GetComponentInChildren<T>()
        {
            List<Component> all = Collect(typeof(T), true, false, true);
            return all.Count > 0 ? (T)(object)all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ToArray<T>(Collect(typeof(T), true, includeInactive, false)); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                Component c = t.m_GameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        List<Component> Collect(Type type, bool children, bool includeInactive, bool firstOnly)
        {
            List<Component> result = new List<Component>();
            CollectInto(this, type, children, includeInactive, firstOnly, result);
            return result;
        }

        static void CollectInto(GameObject go, Type type, bool children, bool includeInactive, bool firstOnly, List<Component> result)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
            {
                if (IsNull(c) || !type.IsInstanceOfType(c)) continue;
                result.Add(c);
                if (firstOnly) return;
            }
            if (!children) return;
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                CollectInto(child.m_GameObject, type, true, includeInactive, firstOnly, result);
                if (firstOnly && result.Count > 0) return;
            }
        }

        static T[] ToArray<T>(List<Component> list)
        {
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        #endregion

        #region Find

        /// <summary>An active object by name, or by path "a/b/c" (a leading "/" means from a root).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in PlayerLoopStandIn.SceneObjectsSnapshot())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.m_Transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.m_Parent;
                    match = t != null && t.m_GameObject.name == parts[i];
                }
                if (match && fromRoot && t.m_Parent != null) match = false;
                if (match) return go;
            }
            return null;
        }

        /// <summary>
        /// An undefined tag simply finds nothing and gives null here, whereas Unity throws a
        /// UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in PlayerLoopStandIn.SceneObjectsSnapshot())
                if (go.activeInHierarchy && go.m_Tag == tag) return go;
            return null;
        }

        #endregion

        #region Messages

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour && !IsNull(c) && CoreMessages.Send(c, methodName, value, true)) received = true;
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        #endregion

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            // OnDisable through the tree first, then OnDestroy, then the objects go.
            m_ActiveSelf = false;
            RefreshActivation();
            DestroyTree(this);
            if (m_Transform.m_Parent != null) m_Transform.m_Parent.m_Children.Remove(m_Transform);
            m_Transform.m_Parent = null;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (!IsNull(c)) c.DestroyComponent();
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                DestroyTree(child.m_GameObject);
            go.m_Destroyed = true;
            go.m_Transform.m_Destroyed = true;
            PlayerLoopStandIn.UnregisterGameObject(go);
        }
    }
}
