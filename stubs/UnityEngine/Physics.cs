// Stands in for Unity's physics (Collider, BoxCollider, SphereCollider, CapsuleCollider, Rigidbody, Physics, Ray, RaycastHit): shapes keep their values and give their bounds; nothing is simulated and a raycast hits nothing.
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
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>The local box the shape fills (centre and size before the transform); a plain collider is a point.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
        }

        /// <summary>The world-space box around the shape (rotation is not applied).</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 c, s;
                LocalBox(out c, out s);
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.TransformPoint(c), new Vector3(Mathf.Abs(s.x * scale.x), Mathf.Abs(s.y * scale.y), Mathf.Abs(s.z * scale.z)));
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
        /// <summary>Unity's switch for the physics pass of each frame (a test that sends contacts itself turns it off).</summary>
        public static bool autoSimulation { get; set; } = true;

        /// <summary>Nothing is simulated, so no ray ever hits.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
