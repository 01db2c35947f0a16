// Stand-in for UnityEngine.Renderer (Unity engine): sorting and a material of its own, draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Material;

        public Material material
        {
            get
            {
                if (m_Material == null)
                    m_Material = new Material { name = name + " (Instance)" };
                return m_Material;
            }
        }

        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }
}
