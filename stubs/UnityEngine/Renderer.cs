// Stand-in for UnityEngine's Renderer, Material, Texture, GUIText, GUITexture and Skybox (Unity 4):
// they only hold the values scripts set and read; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] Material m_material;

        /// <summary>As Unity: the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if ((object)m_material == null)
                {
                    m_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                }
                return m_material;
            }
            set
            {
                sharedMaterial = value;
                m_material = value;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            m_colors = new Dictionary<string, Color>(source.m_colors);
        }

        /// <summary>White for a colour never set.</summary>
        public Color GetColor(string propertyName)
        {
            Color c;
            return m_colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }
    }

    public class Texture : Object
    {
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }
}
