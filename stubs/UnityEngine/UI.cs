// Stands in for UnityEngine.UI (Graphic, Image, RawImage, Text, Selectable, Button, Slider, ScrollRect, Mask, layout groups, GraphicRaycaster, BaseVertexEffect): they keep their values; nothing is drawn. Button.onClick runs on a pointer click.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    #region Graphics

    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultGraphicMaterial;

        Color m_Color = Color.white;
        Material m_Material;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>The material set on the graphic, or Unity's shared default UI material when none is.</summary>
        public virtual Material material
        {
            get
            {
                if (m_Material != null) return m_Material;
                // This default material has no shader, whereas Unity's default UI material uses
                // its built-in UI shader.
                if (s_DefaultGraphicMaterial == null) s_DefaultGraphicMaterial = new Material((Shader)null) { name = "Default UI Material" };
                return s_DefaultGraphicMaterial;
            }
            set { m_Material = value; }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        /// <summary>
        /// Only Simple and Filled exist here; Unity also has Sliced and Tiled.
        /// </summary>
        public enum Type { Simple = 0, Filled = 3 }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginRadial360 { Top = 2 }

        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }

        /// <summary>Clamped to 0..1 as Unity does.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>Sizes the rect to the sprite's own pixel size.</summary>
        public virtual void SetNativeSize()
        {
            if (sprite == null || rectTransform == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            // Uses the sprite rect's pixel size unchanged, where Unity divides it by the image's
            // pixels-per-unit ratio.
            rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    /// <summary>Unity 5.1's vertex effect base: ModifyVertices gets the graphic's vertices (nothing is drawn here, so only callers run it).</summary>
    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract void ModifyVertices(List<UIVertex> verts);
    }

    #endregion

    #region Selectables

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public float colorMultiplier { get; set; }

        public static ColorBlock defaultColorBlock
        {
            get
            {
                ColorBlock c = new ColorBlock();
                c.normalColor = new Color32(255, 255, 255, 255);
                c.highlightedColor = new Color32(245, 245, 245, 255);
                c.pressedColor = new Color32(200, 200, 200, 255);
                c.colorMultiplier = 1f;
                return c;
            }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

        /// <summary>Interactable itself, and no enabled CanvasGroup on it or above it forbids interaction.</summary>
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            // Walks every ancestor; Unity stops at a CanvasGroup with ignoreParentGroups set,
            // which this stub lacks.
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group == null || !group.enabled) continue;
                if (!group.interactable) return false;
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>A click on an active, interactable button runs its onClick listeners.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // eventData is ignored, so a click with any pointer button counts; Unity's Button
            // reacts only to the left button.
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        float m_MinValue;
        float m_MaxValue = 1f;
        float m_Value;

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; this.value = m_Value; }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; this.value = m_Value; }
        }

        /// <summary>Kept between minValue and maxValue, as Unity does.</summary>
        public virtual float value
        {
            get { return m_Value; }
            set
            {
                // Nothing is notified here: this stub has no onValueChanged, which Unity's Slider
                // fires on a change.
                m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public Vector2 velocity { get; set; }
        /// <summary>
        /// Both normalized positions are stored as set rather than derived from content and
        /// viewport, and nothing scrolls.
        /// </summary>
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }

    public class Mask : UIBehaviour
    {
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }

    public class GraphicRaycaster : BaseRaycaster
    {
    }

    #endregion

    #region Layout

    public abstract class LayoutGroup : UIBehaviour
    {
        RectOffset m_Padding = new RectOffset();

        public RectOffset padding
        {
            get { return m_Padding; }
            set { m_Padding = value; }
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    #endregion
}
