// Stand-in for UnityEngine.Material (Unity engine): keeps the textures and floats set on it, no shader behind it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        internal Material()
        {
        }

        public Texture mainTexture
        {
            get
            {
                Texture value;
                return m_Textures.TryGetValue("_MainTex", out value) ? value : null;
            }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }
    }
}
