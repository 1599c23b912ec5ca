// Stand-in for Unity Standard Assets' UnityStandardAssets.ImageEffects.ContrastEnhance (image effect), written from the game's calls.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ContrastEnhance : MonoBehaviour
    {
    }
}
