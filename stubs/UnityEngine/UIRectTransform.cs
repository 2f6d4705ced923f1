// Stands in for the UI layout types of UnityEngine: RectTransform (rect from size, anchors and pivot), RectTransformUtility, Canvas, CanvasGroup, RectOffset, UIVertex. Nothing is drawn.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        RectTransform() { }

        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

        /// <summary>The position in the parent's plane (the local position's x and y; the anchors are taken as meeting at the parent's pivot).</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>The rect in local space: its size is sizeDelta plus the anchors' share of the parent's size; (0,0) is the pivot.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta;
                RectTransform p = parent as RectTransform;
                if (p != null)
                {
                    Rect pr = p.rect;
                    size.x += (m_AnchorMax.x - m_AnchorMin.x) * pr.width;
                    size.y += (m_AnchorMax.y - m_AnchorMin.y) * pr.height;
                }
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        /// <summary>The lower-left corner relative to the anchors.</summary>
        public Vector2 offsetMin
        {
            get { return anchoredPosition - new Vector2(m_SizeDelta.x * m_Pivot.x, m_SizeDelta.y * m_Pivot.y); }
            set
            {
                Vector2 offset = value - offsetMin;
                m_SizeDelta -= offset;
                anchoredPosition += new Vector2(offset.x * (1f - m_Pivot.x), offset.y * (1f - m_Pivot.y));
            }
        }

        /// <summary>The upper-right corner relative to the anchors.</summary>
        public Vector2 offsetMax
        {
            get { return anchoredPosition + new Vector2(m_SizeDelta.x * (1f - m_Pivot.x), m_SizeDelta.y * (1f - m_Pivot.y)); }
            set
            {
                Vector2 offset = value - offsetMax;
                m_SizeDelta += offset;
                anchoredPosition += new Vector2(offset.x * m_Pivot.x, offset.y * m_Pivot.y);
            }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Whether the screen point, seen through the camera (none: the screen itself), falls inside the rect.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null) return false;
            Ray ray = cam != null ? cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0f))
                                  : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
            Vector3 normal = rect.rotation * Vector3.back;
            float denom = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(denom) < 1E-06f) return false;
            float distance = Vector3.Dot(rect.position - ray.origin, normal) / denom;
            if (distance < 0f) return false;
            Vector3 local = rect.InverseTransformPoint(ray.GetPoint(distance));
            Rect r = rect.rect;
            return local.x >= r.x && local.x < r.x + r.width && local.y >= r.y && local.y < r.y + r.height;
        }

        /// <summary>The rect as drawn; without pixel snapping it is the rect itself.</summary>
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas)
        {
            return rectTransform != null ? rectTransform.rect : new Rect();
        }
    }

    public sealed class Canvas : Behaviour
    {
        /// <summary>The screen area the canvas covers.</summary>
        public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }

        public float scaleFactor { get; set; } = 1f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
