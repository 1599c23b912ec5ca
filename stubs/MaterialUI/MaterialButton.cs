// Stand-in for the MaterialUI plug-in's MaterialUI.MaterialButton, written from the game's calls.
using UnityEngine;

namespace MaterialUI
{
    public class MaterialButton : MonoBehaviour
    {
        public bool interactable = true;
    }
}
