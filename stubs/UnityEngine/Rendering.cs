// Stand-in for Unity's rendering pieces: lights, renderers, particles, materials, shaders, textures and
// sprites hold the settings the game reads back; nothing is drawn (Graphics.Blit does nothing).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Renderer : Component
    {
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
        private Shader()
        {
        }

        public bool isSupported
        {
            // Always true here, while Unity reports whether the shader can run on the current
            // graphics hardware.
            get { return true; }
        }

        /// <summary>
        /// Unlike Unity, which returns null for a shader name it cannot find, this stub always
        /// returns a new shader carrying the given name.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            name = shader == null ? "" : shader.name;
        }

        // Nothing is drawn, so no float setting is read back.
        public void SetFloat(string name, float value)
        {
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
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }
}
