// Stand-in for UnityEngine.Material and Shader: named property values kept and given back; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        private Shader(string shaderName) { name = shaderName; }

        // Every shader name is known here: Find gives the one Shader object of that name.
        public static Shader Find(string name)
        {
            // Unity returns null for a shader name it has not loaded, while here only a null name
            // gives null.
            if (name == null) return null;
            lock (s_Shaders)
            {
                Shader shader;
                if (!s_Shaders.TryGetValue(name, out shader) || shader == null)
                {
                    shader = new Shader(name);
                    s_Shaders[name] = shader;
                }
                return shader;
            }
        }

        /// <summary>
        /// Fixed at 2000 for every shader, where Unity reports the queue the shader declares (3000
        /// for transparent shaders, for example). A material whose renderQueue was never set
        /// therefore reads 2000.
        /// </summary>
        public int renderQueue { get { return 2000; } }
    }

    public class Material : Object
    {
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
        private HashSet<string> m_Keywords = new HashSet<string>();
        private int m_RenderQueue = -1;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            CopyPropertiesFromMaterial(source);
            m_RenderQueue = source.m_RenderQueue;
        }

        public Shader shader { get; set; }

        // -1 means "the shader's queue".
        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (shader != null ? shader.renderQueue : 2000); }
            set { m_RenderQueue = value; }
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
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        // The shader's property list is unknown here: a material has the main colour and texture every
        // built-in shader has, and whatever was set on it.
        public bool HasProperty(string name)
        {
            if (name == "_Color" || name == "_MainTex") return true;
            return m_Colors.ContainsKey(name) || m_Floats.ContainsKey(name) || m_Vectors.ContainsKey(name) || m_Textures.ContainsKey(name);
        }

        public void SetColor(string name, Color value) { m_Colors = With(m_Colors, name, value); }
        public Color GetColor(string name)
        {
            Color c;
            if (m_Colors.TryGetValue(name, out c)) return c;
            Vector4 v;
            if (m_Vectors.TryGetValue(name, out v)) return v;
            return name == "_Color" ? Color.white : new Color(0f, 0f, 0f, 0f);
        }

        public void SetTexture(string name, Texture value) { m_Textures = With(m_Textures, name, value); }
        public Texture GetTexture(string name)
        {
            Texture t;
            return m_Textures.TryGetValue(name, out t) ? t : null;
        }

        public void SetTextureOffset(string name, Vector2 value) { m_Offsets = With(m_Offsets, name, value); }
        public Vector2 GetTextureOffset(string name)
        {
            Vector2 v;
            return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero;
        }

        public void SetTextureScale(string name, Vector2 value) { m_Scales = With(m_Scales, name, value); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) return;
            m_Colors = new Dictionary<string, Color>(mat.m_Colors);
            m_Floats = new Dictionary<string, float>(mat.m_Floats);
            m_Vectors = new Dictionary<string, Vector4>(mat.m_Vectors);
            m_Textures = new Dictionary<string, Texture>(mat.m_Textures);
            m_Offsets = new Dictionary<string, Vector2>(mat.m_Offsets);
            m_Scales = new Dictionary<string, Vector2>(mat.m_Scales);
            m_Keywords = new HashSet<string>(mat.m_Keywords);
        }

        // Property tables are replaced, never changed in place, so a copy made by Instantiate keeps its own.
        private static Dictionary<string, T> With<T>(Dictionary<string, T> from, string name, T value)
        {
            Dictionary<string, T> d = new Dictionary<string, T>(from);
            d[name] = value;
            return d;
        }
    }

    public sealed class RenderSettings : Object
    {
        public static Material skybox { get; set; }
    }
}
