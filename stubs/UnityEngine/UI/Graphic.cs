// Stand-in for Unity's UnityEngine.UI.Graphic (engine), written from the game's calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        private Material m_Material;

        /// <summary>One default material for this graphic.</summary>
        public Material material { get { return m_Material ?? (m_Material = new Material()); } }
    }
}
