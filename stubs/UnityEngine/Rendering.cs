// Stand-in for Unity's rendering objects: nothing is drawn; they hold the values the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        // Shaders are art: any name gives the same placeholder shader object for that name.
        public static Shader Find(string name)
        {
            Shader s;
            // Unity's Shader.Find returns null for an unknown name; here any name gets a
            // placeholder, cached on first request.
            if (!shaders.TryGetValue(name, out s) || s == null)
            {
                s = new Shader();
                s.name = name;
                shaders[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Shader shader)
        {
            name = shader == null ? "" : shader.name;
        }

        public Material(Material source)
        {
            color = source.color;
            name = source.name;
        }

        // Shader values only change how it is drawn.
        public void SetFloat(string name, float value)
        {
        }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Texture2D has only this internal constructor here, while Unity's has public ones taking
        /// width and height.
        /// </summary>
        internal Texture2D()
        {
        }
    }

    public sealed class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    // A font glyph's metrics.
    public struct CharacterInfo
    {
    }

    public sealed class Mesh : Object
    {
        /// <summary>
        /// These are plain fields, so reading vertices or colors32 gives the stored array itself;
        /// Unity's properties return copies.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Color32[] colors32 = new Color32[0];

        public Mesh()
        {
        }

        public int vertexCount
        {
            get { return vertices == null ? 0 : vertices.Length; }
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
    }

    public class Renderer : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        [SerializeField]
        private Material[] m_Materials = new Material[0];
        private bool instanced;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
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
    }

    public class Light : Behaviour
    {
    }

}
