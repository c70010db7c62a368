// Stand-in for Unity's rendering pieces: lights, renderers, particles, materials, shaders, textures and
// sprites hold their settings; nothing is drawn (Graphics.Blit does nothing).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class ParticleSystem : Component
    {
    }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name = "")
        {
            this.name = name;
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        private Shader()
        {
        }

        public bool isSupported
        {
            get { return true; }
        }

        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_Shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                s_Shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? "" : shader.name;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return m_Floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return m_Textures.TryGetValue(name, out value) ? value : null;
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }
}
