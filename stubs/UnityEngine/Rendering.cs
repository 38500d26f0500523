// Stand-in for Unity's rendering objects: nothing is drawn; they hold the values the game sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        // Shaders are art: any name gives the same placeholder shader object for that name.
        public static Shader Find(string name)
        {
            Shader s;
            if (!shaders.TryGetValue(name, out s) || s == null)
            {
                s = new Shader();
                s.name = name;
                shaders[name] = s;
            }
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }

        internal static string IdToName(int id)
        {
            foreach (KeyValuePair<string, int> kv in ids)
            {
                if (kv.Value == id)
                {
                    return kv.Key;
                }
            }
            return "#" + id;
        }

        public static void SetGlobalFloat(string name, float value)
        {
        }

        public static void SetGlobalColor(string name, Color value)
        {
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = 2000;
        private Dictionary<string, object> properties = new Dictionary<string, object>();
        private HashSet<string> keywords = new HashSet<string>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? "" : shader.name;
        }

        public Material(Material source)
        {
            CopyPropertiesFromMaterial(source);
            name = source.name;
        }

        internal Material()
        {
        }

        internal override void OnCloned(Object source, Dictionary<Object, Object> map)
        {
            CopyPropertiesFromMaterial((Material)source);
        }

        public void CopyPropertiesFromMaterial(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            properties = new Dictionary<string, object>(source.properties);
            keywords = new HashSet<string>(source.keywords);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetValue("_MainTex_ST_offset", Vector2.zero); }
            set { properties["_MainTex_ST_offset"] = value; }
        }

        public Vector2 mainTextureScale
        {
            get { return GetValue("_MainTex_ST_scale", Vector2.one); }
            set { properties["_MainTex_ST_scale"] = value; }
        }

        private T GetValue<T>(string key, T fallback)
        {
            object v;
            return properties.TryGetValue(key, out v) && v is T ? (T)v : fallback;
        }

        public bool HasProperty(string name) => properties.ContainsKey(name);
        public bool HasProperty(int id) => HasProperty(Shader.IdToName(id));
        public void SetFloat(string name, float value) => properties[name] = value;
        public void SetFloat(int id, float value) => SetFloat(Shader.IdToName(id), value);
        public float GetFloat(string name) => GetValue(name, 0f);
        public float GetFloat(int id) => GetFloat(Shader.IdToName(id));
        public void SetInt(string name, int value) => properties[name] = (float)value;
        public int GetInt(string name) => (int)GetValue(name, 0f);
        public void SetColor(string name, Color value) => properties[name] = value;
        public void SetColor(int id, Color value) => SetColor(Shader.IdToName(id), value);
        public Color GetColor(string name) => GetValue(name, Color.white);
        public Color GetColor(int id) => GetColor(Shader.IdToName(id));
        public void SetVector(string name, Vector4 value) => properties[name] = value;
        public Vector4 GetVector(string name) => GetValue(name, Vector4.zero);
        public void SetTexture(string name, Texture value) => properties[name] = value;
        public Texture GetTexture(string name) => GetValue<Texture>(name, null);
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public class Texture : Object
    {
        public int width;
        public int height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[Math.Max(0, width * height)];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        internal Texture2D() : this(4, 4)
        {
        }

        public static Texture2D whiteTexture
        {
            get
            {
                Texture2D t = new Texture2D(4, 4);
                for (int i = 0; i < t.pixels.Length; i++)
                {
                    t.pixels[i] = Color.white;
                }
                return t;
            }
        }

        public Color GetPixel(int x, int y)
        {
            if (pixels == null || pixels.Length == 0)
            {
                return Color.clear;
            }
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                pixels[y * width + x] = color;
            }
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        }

        public void Apply()
        {
        }

        public void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }

        public byte[] EncodeToPNG()
        {
            return new byte[0];
        }

        public bool LoadImage(byte[] data)
        {
            return data != null && data.Length > 0;
        }

        internal override void OnCloned(Object source, Dictionary<Object, Object> map)
        {
            Texture2D s = (Texture2D)source;
            pixels = s.pixels == null ? null : (Color[])s.pixels.Clone();
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }

        public bool Create()
        {
            return true;
        }

        public void Release()
        {
        }
    }

    public sealed class Sprite : Object
    {
        [SerializeField]
        private Texture2D m_Texture;
        [SerializeField]
        private Rect m_Rect;
        [SerializeField]
        private Vector2 m_Pivot;
        [SerializeField]
        private float m_PixelsPerUnit = 100f;

        internal Sprite()
        {
        }

        public Texture2D texture => m_Texture;
        public Rect rect => m_Rect;
        public Rect textureRect => m_Rect;
        public Vector2 pivot => m_Pivot;
        public float pixelsPerUnit => m_PixelsPerUnit;

        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0f)); }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = pivot;
            s.m_PixelsPerUnit = pixelsPerUnit;
            s.name = texture == null ? "" : texture.name;
            return s;
        }
    }

    public class Font : Object
    {
        public Material material;

        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public bool dynamic
        {
            get { return true; }
        }

        public int fontSize
        {
            get { return 14; }
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo();
            info.index = ch;
            info.size = size;
            info.advance = size / 2;
            info.glyphWidth = size / 2;
            info.glyphHeight = size;
            return true;
        }

        public void RequestCharactersInTexture(string characters, int size)
        {
        }

        public static Font CreateDynamicFontFromOSFont(string fontname, int size)
        {
            return new Font(fontname);
        }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    // A font glyph's metrics.
    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance;
        public int glyphWidth;
        public int glyphHeight;
        public int bearing;
        public int minX;
        public int maxX;
        public int minY;
        public int maxY;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];
        public Color32[] colors32 = new Color32[0];
        public Bounds bounds;

        public Mesh()
        {
        }

        public int vertexCount
        {
            get { return vertices == null ? 0 : vertices.Length; }
        }

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
            colors = new Color[0];
            colors32 = new Color32[0];
        }

        public void RecalculateBounds()
        {
            if (vertexCount == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }

        public void RecalculateNormals()
        {
            normals = new Vector3[vertexCount];
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField]
        private Mesh m_Mesh;
        private bool instanced;

        // Reading mesh gives this filter its own copy of the shared mesh, as Unity does.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                    instanced = true;
                }
                else if (!instanced)
                {
                    m_Mesh = Object.Instantiate(m_Mesh);
                    instanced = true;
                }
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
                instanced = true;
            }
        }

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; instanced = false; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        [SerializeField]
        private Material[] m_Materials = new Material[0];
        private bool instanced;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool receiveShadows = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isVisible
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.lossyScale); }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
                instanced = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
        }

        // Reading material gives this renderer its own copies of the shared materials, as Unity does.
        public Material material
        {
            get
            {
                Instance();
                return m_Materials.Length > 0 ? m_Materials[0] : null;
            }
            set
            {
                sharedMaterial = value;
                instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])m_Materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                instanced = true;
            }
        }

        private void Instance()
        {
            if (instanced)
            {
                return;
            }
            instanced = true;
            if (m_Materials.Length == 0)
            {
                m_Materials = new Material[] { new Material(Shader.Find("Standard")) };
                return;
            }
            for (int i = 0; i < m_Materials.Length; i++)
            {
                if (m_Materials[i] != null)
                {
                    Material copy = new Material(m_Materials[i]);
                    copy.name = m_Materials[i].name + " (Instance)";
                    m_Materials[i] = copy;
                }
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
        public float spotAngle = 30f;
        public LightShadows shadows;
        public float shadowStrength = 1f;
        public int cullingMask = -1;
    }

}
