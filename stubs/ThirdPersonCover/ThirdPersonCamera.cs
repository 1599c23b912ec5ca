// Stand-in for the cover-shooter asset's ThirdPersonCover.ThirdPersonCamera, written from the game's calls.
using UnityEngine;

namespace ThirdPersonCover
{
    /// <summary>
    /// Follows its Target motor and turns by the drags handed to SetRotateCamera. The protected
    /// fields are the ones BotViewController reads and writes.
    /// </summary>
    public class ThirdPersonCamera : MonoBehaviour
    {
        public CharacterMotor Target;
        public float Horizontal;
        public float Vertical;
        public float HorizontalRotateSpeed = 5f;
        public float VerticalRotateSpeed = 5f;
        public CameraStates States;

        protected Vector2 controllerRotateValue;
        protected float _motorPivotSpeed;
        protected bool _wasInCover;
        protected Vector3 _motorPosition;
        protected Quaternion _motorRotation = Quaternion.identity;
        protected Vector3 _pivot;
        protected Vector3 _offset;
        protected Vector3 _orientation;
        protected float _lastTargetDistance;

        protected CharacterMotor motor { get { return Target; } }

        /// <summary>
        /// Adds a drag, in fractions of the screen, to the turn the next LateUpdate makes.
        /// </summary>
        public void SetRotateCamera(Vector2 value)
        {
            controllerRotateValue += value;
        }

        /// <summary>
        /// A drag across the whole screen turns half a turn sideways or a quarter turn up/down.
        /// The camera then sits at the motor's pivot plus the Default state's pivot and offset,
        /// and the motor looks and fires where the camera looks.
        /// </summary>
        protected virtual void LateUpdate()
        {
            Horizontal += controllerRotateValue.x * 180f;
            Vertical = Mathf.Clamp(Vertical - controllerRotateValue.y * 90f, -45, 70);
            controllerRotateValue = Vector2.zero;
            transform.rotation = Quaternion.Euler(Vertical, Horizontal, 0);
            if (motor == null)
                return;
            transform.position = motor.GetPivotPosition() + motor.GetPivotRotation() * States.Default.Pivot + transform.rotation * States.Default.Offset;
            var target = transform.position + transform.forward * 1000f;
            motor.SetLookTarget(target);
            motor.SetFireTarget(target);
            motor.FireFrom(transform.position);
        }
    }
}
