// Stand-in for the cover-shooter asset's ThirdPersonCover.Gun (the gun component on a weapon object), written from the game's calls.
using UnityEngine;

namespace ThirdPersonCover
{
    public class Gun : MonoBehaviour
    {
    }
}
