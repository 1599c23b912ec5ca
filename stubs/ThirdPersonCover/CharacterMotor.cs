// Stand-in for the cover-shooter asset's ThirdPersonCover.CharacterMotor, written from the game's calls.
using UnityEngine;

namespace ThirdPersonCover
{
    /// <summary>
    /// Keeps the movement, aim and zoom inputs and the fire target it is given as plain state. Each frame a living
    /// motor moves its transform by the movement at Speed units per second.
    /// </summary>
    public class CharacterMotor : MonoBehaviour
    {
        public IKSettings IK = new IKSettings();
        public float Speed = 5f;

        public Vector3 Movement;
        public bool IsAiming;
        public bool _wantsToZoom;
        public Vector3 FireTarget;

        public bool IsAlive = true;
        public bool IsInCover;
        public bool IsInTallCover;
        public bool IsStandingLeftInCover;
        public bool IsAimingBackFromCover;
        public bool IsCornerAiming;
        public bool IsCrouching;
        public bool IsClimbing;
        public bool CanPeekLeftCorner;
        public bool CanPeekRightCorner;

        public bool IsZoomed { get { return _wantsToZoom; } }
        public bool IsIntendingToAim { get { return IsAiming || _wantsToZoom; } }

        public void InputMovement(Vector3 movement) { Movement = movement; }
        public void InputAim(bool value) { IsAiming = value; }
        public void InputZoom(bool value) { _wantsToZoom = value; }
        public void InputWeapon(int index, bool value) { }

        public void SetLookTarget(Vector3 target) { }
        public void SetFireTarget(Vector3 target) { FireTarget = target; }
        public void FireFrom(Vector3 origin) { }

        public Vector3 GetPivotPosition() { return transform.position; }
        public Quaternion GetPivotRotation() { return transform.rotation; }

        void Update()
        {
            if (IsAlive)
                transform.position += Movement * Speed * UnityEngine.Time.deltaTime;
        }
    }
}
