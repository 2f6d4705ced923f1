// Stands in for Unity's rendering types (Camera, Renderer, MeshRenderer, MeshFilter, Mesh, Material, Shader, Texture, Texture2D, Sprite, Light, lightmaps, RenderSettings, QualitySettings, ParticleSystem, Projector): they keep the values set on them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    #region Camera

    public sealed class Camera : Behaviour
    {
        Rect m_PixelRect;
        bool m_PixelRectSet;

        public int cullingMask { get; set; } = -1;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The screen area the camera draws into; the whole screen until set.</summary>
        public Rect pixelRect
        {
            get { return m_PixelRectSet ? m_PixelRect : new Rect(0f, 0f, Screen.width, Screen.height); }
            set { m_PixelRect = value; m_PixelRectSet = true; }
        }

        public float aspect
        {
            get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; }
        }

        /// <summary>The first enabled camera tagged "MainCamera" whose GameObject is active; null if there is none.</summary>
        public static Camera main
        {
            get
            {
                Object[] cameras = FindObjectsOfType(typeof(Camera));
                for (int i = 0; i < cameras.Length; i++)
                {
                    Camera c = (Camera)cameras[i];
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>The ray from the camera through a screen point (pixels), on the near plane.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Rect r = pixelRect;
            float nx = r.width > 0f ? (position.x - r.x) / r.width * 2f - 1f : 0f;
            float ny = r.height > 0f ? (position.y - r.y) / r.height * 2f - 1f : 0f;
            Transform t = transform;
            if (orthographic)
            {
                Vector3 origin = t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize) + t.forward * nearClipPlane;
                return new Ray(origin, t.forward);
            }
            float tanHalf = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 dir = t.forward + t.right * (nx * tanHalf * aspect) + t.up * (ny * tanHalf);
            return new Ray(t.position + dir * nearClipPlane, dir);
        }
    }

    #endregion

    #region Renderers and meshes

    public class Renderer : Component
    {
        Material[] m_SharedMaterials = new Material[0];
        [CoreNotCloned] bool m_MaterialsInstanced;

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set
            {
                if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1];
                m_SharedMaterials[0] = value;
                m_MaterialsInstanced = false;
            }
        }

        /// <summary>A copy of the array; the materials themselves are shared with other renderers.</summary>
        public Material[] sharedMaterials
        {
            get { return (Material[])m_SharedMaterials.Clone(); }
            set { m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0]; m_MaterialsInstanced = false; }
        }

        /// <summary>This renderer's own copy of its first material, made on first use as Unity does.</summary>
        public Material material
        {
            get { InstanceMaterials(); return sharedMaterial; }
            set { sharedMaterial = value; m_MaterialsInstanced = true; }
        }

        /// <summary>This renderer's own copies of its materials (a copy of the array).</summary>
        public Material[] materials
        {
            get { InstanceMaterials(); return sharedMaterials; }
            set { sharedMaterials = value; m_MaterialsInstanced = true; }
        }

        void InstanceMaterials()
        {
            if (m_MaterialsInstanced) return;
            for (int i = 0; i < m_SharedMaterials.Length; i++)
            {
                if (m_SharedMaterials[i] == null) continue;
                Material copy = new Material(m_SharedMaterials[i]);
                copy.name = m_SharedMaterials[i].name + " (Instance)";
                m_SharedMaterials[i] = copy;
            }
            m_MaterialsInstanced = true;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    #endregion

    #region Materials, shaders and textures

    public class Shader : Object
    {
        Shader() { }
    }

    public class Material : Object
    {
        // Replaced, never changed in place, so a copy made by Instantiate keeps its own values.
        Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        /// <summary>A copy of the material: same shader and property values.</summary>
        public Material(Material source)
        {
            shader = source.shader;
            m_Properties = source.m_Properties;
            name = source.name;
        }

        public Shader shader { get; set; }

        /// <summary>Draw order; 2000 (Unity's geometry queue) until set.</summary>
        public int renderQueue { get; set; } = 2000;

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return Get("_MainTex", (Texture)null); }
            set { Set("_MainTex", value); }
        }

        /// <summary>Whether the property has been given a value on this material (no shader source is loaded to ask).</summary>
        public bool HasProperty(string propertyName)
        {
            return m_Properties.ContainsKey(propertyName);
        }

        public void SetFloat(string name, float value) { Set(name, value); }
        void SetColor(string name, Color value) { Set(name, value); }
        Color GetColor(string name) { return Get(name, Color.white); }

        void Set(string name, object value)
        {
            Dictionary<string, object> props = new Dictionary<string, object>(m_Properties);
            props[name] = value;
            m_Properties = props;
        }

        T Get<T>(string name, T fallback)
        {
            object value;
            return m_Properties.TryGetValue(name, out value) && value is T ? (T)value : fallback;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        Texture2D() { }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>A sprite showing the given area of the texture.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            return s;
        }
    }

    #endregion

    #region Lights and settings

    public sealed class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
    }

    public static class LightmapSettings
    {
        static LightmapData[] s_Lightmaps = new LightmapData[0];

        public static LightmapData[] lightmaps
        {
            get { return (LightmapData[])s_Lightmaps.Clone(); }
            set { s_Lightmaps = value != null ? (LightmapData[])value.Clone() : new LightmapData[0]; }
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class QualitySettings
    {
        // Unity's default quality levels; the project's own list is in its (absent) project settings.
        static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

        public static string[] names { get { return (string[])s_Names.Clone(); } }
        public static int antiAliasing { get; set; }
        public static int masterTextureLimit { get; set; }

        /// <summary>Nothing is drawn and nothing reads the level back, so it is not kept.</summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
        }
    }

    #endregion

    #region Effects

    /// <summary>Nothing is simulated or drawn, and the game reads nothing back.</summary>
    public sealed class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
        }
    }

    public sealed class Projector : Behaviour
    {
    }

    #endregion
}
