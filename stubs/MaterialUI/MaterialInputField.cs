// Stand-in for the MaterialUI plug-in's MaterialUI.MaterialInputField, written from the game's calls.
using UnityEngine;

namespace MaterialUI
{
    public class MaterialInputField : MonoBehaviour
    {
    }
}
