// Stand-in for the cover-shooter asset's ThirdPersonCover.IKBone, written from the game's calls.
using UnityEngine;

namespace ThirdPersonCover
{
    public class IKBone
    {
        public Transform Transform;
    }
}
