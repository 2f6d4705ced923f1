// Stands in for UnityEngine.Object: identity, name, Unity's null rules (destroyed == null), Instantiate (deep copy), Destroy, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextInstanceId = 1;
        readonly int m_InstanceId;
        string m_Name = "";
        internal bool m_Destroyed;

        public Object()
        {
            m_InstanceId = s_NextInstanceId++;
        }

        /// <summary>
        /// A destroyed object still gives and takes its name here; Unity throws a
        /// MissingReferenceException for it.
        /// </summary>
        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public int GetInstanceID() { return m_InstanceId; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return m_InstanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        #region Instantiate

        /// <summary>
        /// Unity also has Instantiate overloads that take a parent Transform, and a generic one
        /// with position and rotation; none exists here.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return CoreCloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return CoreCloner.Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        #endregion

        #region Destroy

        /// <summary>At the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only the undelayed form exists here; Unity also has Destroy(obj, t), which waits t
            // seconds before destroying.
            if (IsNull(obj)) return;
            PlayerLoopStandIn.ScheduleDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }

        /// <summary>Tears the object down now (GameObject: its components and children; Component: itself).</summary>
        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component c = target as Component;
            if (c != null) go = c.gameObject;
            // For a child object, or a component on one, the stub marks its root; Unity applies
            // DontDestroyOnLoad only to root objects and logs a warning for the others.
            if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        #endregion

        #region Find

        public static T FindObjectOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            return all.Length > 0 ? (T)all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        /// <summary>Every live object of the type in the scene whose GameObject is active (Unity skips inactive ones).</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in PlayerLoopStandIn.SceneObjectsSnapshot())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (Component c in go.m_Components)
                    if (!IsNull(c) && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result.ToArray();
        }

        #endregion
    }

    /// <summary>Instantiate's copy: the GameObject, its children and its components' fields, with references inside the copy remapped.</summary>
    internal static class CoreCloner
    {
        public static Object Clone(Object original, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcComp != null) srcGo = srcComp.gameObject;
            if (srcGo == null) return CloneAsset(original);

            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            Transform t = copy.transform;
            if (setPose) { t.position = position; t.rotation = rotation; }

            // fields of every copied component, references into the copied tree remapped
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                Component src = pair.Key as Component;
                if (src == null) continue;
                CopyFields(src, (Component)pair.Value, map, 0);
                Behaviour b = src as Behaviour;
                if (b != null) ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
            }

            copy.m_IsTemplate = false;
            copy.RefreshActivation();
            return srcComp != null ? (Object)map[srcComp] : copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(src.name, true);
            copy.m_ActiveSelf = src.m_ActiveSelf;
            copy.tag = src.tag;
            copy.layer = src.layer;
            map[src] = copy;
            Transform st = src.transform;
            if (st.GetType() != typeof(Transform)) copy.ReplaceTransform(st.GetType());
            Transform ct = copy.transform;
            ct.m_LocalPosition = st.m_LocalPosition;
            ct.m_LocalRotation = st.m_LocalRotation;
            ct.m_LocalScale = st.m_LocalScale;
            map[st] = ct;
            foreach (Component c in src.m_Components)
            {
                if (Object.IsNull(c) || c is Transform) continue;
                Component cc = copy.CreateComponentRaw(c.GetType());
                map[c] = cc;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CopyTree(st.GetChild(i).gameObject, map);
                child.transform.SetParentNoActivation(ct, false);
                child.m_IsTemplate = false;
            }
            return copy;
        }

        static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<object, object>(), 0);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Copies what Unity serializes: public or [SerializeField] fields of serializable types (other fields keep
        /// the fresh object's initial values, as in Unity); the stand-ins' own types (engine components) copy all fields.</summary>
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type type = src.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Transform) || type == typeof(GameObject)) continue;
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(CoreNotClonedAttribute), false)) continue;
                    if (!engineType)
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                        if (!IsSerializable(f.FieldType)) continue;
                    }
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth + 1));
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            // Here a list is accepted whatever its element type, so lists of lists, lists of
            // arrays and arrays of lists are copied; Unity's serializer skips such nested
            // collections, which would leave the copy's field at its fresh value.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsAbstract || t.IsInterface || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Assembly == typeof(Object).Assembly) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            // A null field of a [Serializable] class type stays null in the copy here; Unity's
            // serializer cannot keep null for such fields and gives the copy a new instance.
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || depth > 10 || value is Delegate) return value;
            Array arr = value as Array;
            if (arr != null)
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object o in (IList)value) copy.Add(CopyValue(o, map, depth + 1));
                return copy;
            }
            IDictionary dict = value as IDictionary;
            if (dict != null && t.IsGenericType && t.GetConstructor(Type.EmptyTypes) != null)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) copy[CopyValue(e.Key, map, depth + 1)] = CopyValue(e.Value, map, depth + 1);
                return copy;
            }
            if (t.Assembly == typeof(object).Assembly || !IsSerializable(t)) return value;
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return value;
            object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null) clone = ctor.Invoke(null);
            CopyFields(value, clone, map, depth);
            return clone;
        }
    }

    /// <summary>Marks a stand-in's own bookkeeping field that Instantiate does not copy (the copy keeps its fresh value).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class CoreNotClonedAttribute : Attribute { }
}
