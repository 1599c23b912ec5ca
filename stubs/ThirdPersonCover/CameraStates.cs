// Stand-in for the cover-shooter asset's set of camera states (ThirdPersonCamera.States), written from the game's calls.
namespace ThirdPersonCover
{
    public struct CameraStates
    {
        public CameraState Default;
        public CameraState Aim;
        public CameraState Crouch;
        public CameraState LowCover;
        public CameraState TallCoverLeft;
        public CameraState TallCoverRight;
        public CameraState TallCoverBack;
        public CameraState LeftCorner;
        public CameraState RightCorner;
        public CameraState Climb;
        public CameraState Zoom;
        public CameraState CrouchZoom;
        public CameraState LowCoverZoom;
        public CameraState LowCoverBackZoom;
        public CameraState LeftLowCornerZoom;
        public CameraState RightLowCornerZoom;
        public CameraState LeftTallCornerZoom;
        public CameraState RightTallCornerZoom;
        public CameraState Dead;
    }
}
