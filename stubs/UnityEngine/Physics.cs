// Stands in for Unity's physics (Collider, BoxCollider, SphereCollider, CapsuleCollider, Rigidbody, Physics, Ray, RaycastHit): once a frame, colliders on objects with a Rigidbody are tested against the others by their world boxes (trigger enter/exit sent to both objects); a raycast answers against the same boxes. No forces, no sweeps.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CollisionDetectionMode { Continuous = 1 }

    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public float distance { get; set; }
    }

    public class Collider : Component
    {
        internal bool m_Enabled = true;
        [CoreNotCloned] internal bool m_InPass;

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

        /// <summary>In the physics pass while enabled on an active object (kept in its list as that changes).</summary>
        internal override void SyncState()
        {
            bool on = m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
            if (on == m_InPass) return;
            m_InPass = on;
            Physics.Track(this, on);
        }

        internal override void DestroyComponent()
        {
            if (m_InPass) { m_InPass = false; Physics.Track(this, false); }
            base.DestroyComponent();
        }

        /// <summary>The local box the shape fills (centre and size before the transform); a plain collider is a point.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
        }

        /// <summary>The world-space box around the shape: its local box's corners through the transform (position, rotation, scale).</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 c, s;
                LocalBox(out c, out s);
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = c + Vector3.Scale(s * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
                    Vector3 p = transform.TransformPoint(corner);
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        /// <summary>The point of the bounds nearest the given point (the point itself when inside).</summary>
        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            return bounds.ClosestPoint(position);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (radius * 2f); }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        /// <summary>Along the Y axis, Unity's default direction.</summary>
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f); }
    }

    public class Rigidbody : Component
    {
        public CollisionDetectionMode collisionDetectionMode { get; set; }
    }

    public static class Physics
    {
        static readonly List<Collider> s_Colliders = new List<Collider>();
        static Dictionary<long, Collider[]> s_Contacts = new Dictionary<long, Collider[]>();

        /// <summary>Unity's switch for the physics pass of each frame (a test that sends contacts itself turns it off).</summary>
        public static bool autoSimulation { get; set; } = true;

        internal static void Track(Collider c, bool on)
        {
            if (on) s_Colliders.Add(c);
            else s_Colliders.Remove(c);
        }

        internal static void ResetStandIn()
        {
            s_Colliders.Clear();
            s_Contacts.Clear();
        }

        /// <summary>
        /// The pass of one frame: each collider on an object with a Rigidbody against the other colliders (not those
        /// of its own object tree) by world boxes. A new overlap sends OnTriggerEnter(other) to both objects'
        /// behaviours, a pair that parted OnTriggerExit; a pair whose collider left the pass is dropped unreported.
        /// </summary>
        internal static void Simulate()
        {
            if (!autoSimulation) return;
            Collider[] all = s_Colliders.ToArray();
            Bounds[] boxes = new Bounds[all.Length];
            for (int i = 0; i < all.Length; i++) boxes[i] = all[i].bounds;
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            List<Collider[]> entered = new List<Collider[]>();
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].GetComponent<Rigidbody>() == null) continue;
                Transform root = all[i].transform.root;
                for (int j = 0; j < all.Length; j++)
                {
                    if (j == i || all[j].transform.root == root || !Overlap(boxes[i], boxes[j])) continue;
                    long key = Key(all[i], all[j]);
                    if (now.ContainsKey(key)) continue;
                    Collider[] pair = new Collider[] { all[i], all[j] };
                    now[key] = pair;
                    if (!s_Contacts.ContainsKey(key)) entered.Add(pair);
                }
            }
            List<Collider[]> parted = new List<Collider[]>();
            foreach (KeyValuePair<long, Collider[]> old in s_Contacts)
                if (!now.ContainsKey(old.Key) && old.Value[0].m_InPass && old.Value[1].m_InPass) parted.Add(old.Value);
            s_Contacts = now;
            foreach (Collider[] pair in entered) Send(pair, "OnTriggerEnter");
            foreach (Collider[] pair in parted) Send(pair, "OnTriggerExit");
        }

        static long Key(Collider a, Collider b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x << 32) ^ (y & 0xffffffffL) : (y << 32) ^ (x & 0xffffffffL);
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        /// <summary>The message to each behaviour of both objects, naming the other collider.</summary>
        static void Send(Collider[] pair, string message)
        {
            for (int side = 0; side < 2; side++)
            {
                Collider self = pair[side], other = pair[1 - side];
                if (Object.IsNull(self) || Object.IsNull(other)) return;
                foreach (Component c in self.gameObject.m_Components.ToArray())
                    if (c is MonoBehaviour && !Object.IsNull(c)) CoreMessages.Send(c, message, other, true);
            }
        }

        /// <summary>The nearest collider of the layers in the mask whose world box the ray enters within the distance (a box the ray starts in is not hit).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in s_Colliders)
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float[] o3 = { origin.x, origin.y, origin.z }, d3 = { d.x, d.y, d.z };
                float[] lo3 = { b.min.x, b.min.y, b.min.z }, hi3 = { b.max.x, b.max.y, b.max.z };
                float enter = 0f, exit = maxDistance;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = o3[axis], v = d3[axis], lo = lo3[axis], hi = hi3[axis];
                    if (Mathf.Abs(v) < 1e-6f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                    exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                    miss = enter > exit;
                }
                if (miss || enter <= 0f || enter > best) continue;
                best = enter;
                hitInfo.collider = c;
                hitInfo.distance = enter;
            }
            return hitInfo.collider != null;
        }
    }
}
