// Stand-in for Unity Standard Assets' UnityStandardAssets.ImageEffects.BloomAndFlares (image effect), written from the game's calls.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BloomAndFlares : MonoBehaviour
    {
    }
}
