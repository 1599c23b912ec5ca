// Stand-in for Unity's UnityEngine.UI.Graphic (engine), written from the game's calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        private Material m_Material;

        /// <summary>The material set, else one default material for this graphic.</summary>
        public virtual Material material
        {
            get { return m_Material ?? (m_Material = new Material(Shader.Find("UI/Default"))); }
            set { m_Material = value; }
        }
    }
}
