// Stand-in for the MaterialUI plug-in's MaterialUI.MaterialButton, written from the game's calls.
using UnityEngine;
using UnityEngine.UI;

namespace MaterialUI
{
    /// <summary>Sits on a Button; its interactable is the Button's.</summary>
    public class MaterialButton : MonoBehaviour
    {
        public bool interactable
        {
            get { return GetComponent<Button>().interactable; }
            set { GetComponent<Button>().interactable = value; }
        }
    }
}
