// Stand-in for the cover-shooter asset's ThirdPersonCover.CameraState, written from the game's calls.
using UnityEngine;

namespace ThirdPersonCover
{
    public struct CameraState
    {
        public Vector3 Pivot;
        public Vector3 Offset;
        public Vector3 Orientation;
    }
}
