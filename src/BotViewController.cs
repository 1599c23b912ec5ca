using UnityEngine;


public class BotViewController : ThirdPersonCover.ThirdPersonCamera
{
    public static GameObject botViewGroup; //для объединения баты камеры
    MobAI _mobAI;
    MobAI mobAI
    {
        get
        {
            if (_mobAI == null) { _mobAI = GetComponent<MobAI>(); }
            return _mobAI;
        }
    }

    public void Init() //перенести объект
    {
        if(botViewGroup == null)
        {
            botViewGroup = new GameObject();
            botViewGroup.name = "_service_BotViewGroup";
        }
        transform.SetParent(botViewGroup.transform);

        Transform anchor = transform.Find("Anchor");
        if(anchor != null)
        {
            anchor.gameObject.SetActive(false);
        }
    }

    public void SetBotViewDirection(Vector3 _rotationAngles)
    {
        controllerRotateValue = new Vector2(_rotationAngles.x, _rotationAngles.y);
    }

    protected override void LateUpdate()
    {
        if (Target == null)
            return;	// don't do anything if we don't have a target
        var hor = controllerRotateValue.y;
        var ver = controllerRotateValue.x;

        Horizontal = Mathf.LerpAngle(Horizontal, hor, HorizontalRotateSpeed * Time.deltaTime);
        Vertical = Mathf.LerpAngle(Vertical, ver, VerticalRotateSpeed * Time.deltaTime);
        Horizontal = Horizontal > 360 ? Horizontal - 360 : Horizontal;
        Horizontal = Horizontal < -360 ? Horizontal + 360 : Horizontal;
        Vertical = Vertical > 360 ? Vertical - 360 : Vertical;
        Vertical = Vertical < -360 ? Vertical + 360 : Vertical;
        controllerRotateValue = Vector2.zero;

        Vertical = Mathf.Clamp(Vertical, -45, 70);
        if (motor != null)
        {
            var mPivPos = motor.GetPivotPosition();
            var mPivRot = motor.GetPivotRotation();

            _motorPivotSpeed = Mathf.Lerp(_motorPivotSpeed, 1f, Time.deltaTime * 5);
            if (motor.IsInCover != _wasInCover)
                _motorPivotSpeed = 0f;

            _motorPosition = Vector3.Lerp(_motorPosition, mPivPos,
                Mathf.Lerp(Time.deltaTime * 5f, 1f, _motorPivotSpeed));
            _motorRotation = Quaternion.Slerp(_motorRotation, mPivRot,
                Mathf.Lerp(Time.deltaTime * 3f, 1f, _motorPivotSpeed));

            var rotation = Quaternion.Euler(Vertical, Horizontal, 0);

            var pivot = _motorRotation * _pivot + _motorPosition;

            var projectedCamPos = pivot + rotation * _offset;

            var oldTarget = _motorPosition + _pivot + rotation * Vector3.forward * 100;
            var newTarget = projectedCamPos;
            var offset = Quaternion.Euler(_orientation) * (oldTarget - newTarget);
            newTarget += offset;

            transform.position = projectedCamPos;

            transform.rotation = Quaternion.Euler(Vertical, Horizontal, 0);

            var shootDir = transform.position + transform.forward * 1000f;

            motor.SetLookTarget(shootDir);

#if UNITY_EDITOR
            UnityEngine.Debug.DrawLine(projectedCamPos, motor.Top, Color.green);
            UnityEngine.Debug.DrawLine(projectedCamPos, newTarget, Color.red);
#endif

            var fireTarget = shootDir;

            _lastTargetDistance = Vector3.Distance(transform.position, fireTarget);

            motor.SetFireTarget(fireTarget);
            motor.FireFrom(transform.position);

            ThirdPersonCover.CameraState targetState;

            if (!motor.IsAlive)
                targetState = States.Dead;
            else if (motor.IsZoomed)
            {
                if (motor.IsCornerAiming)
                {
                    if (motor.IsInTallCover)
                        targetState = (motor.IsStandingLeftInCover ? States.LeftTallCornerZoom : States.RightTallCornerZoom);
                    else
                        targetState = (motor.IsStandingLeftInCover ? States.LeftLowCornerZoom : States.RightLowCornerZoom);
                }
                else if (motor.IsInCover)
                {
                    if (!motor.IsInTallCover && motor.IsAimingBackFromCover)
                        targetState = States.LowCoverBackZoom;
                    else
                        targetState = States.LowCoverZoom;
                }
                else if (motor.IsCrouching)
                    targetState = States.CrouchZoom;
                else
                    targetState = States.Zoom;
            }
            else if (motor.IsClimbing)
                targetState = States.Climb;
            else if (motor.CanPeekLeftCorner || motor.CanPeekRightCorner)
                targetState = (motor.IsStandingLeftInCover ? States.LeftCorner : States.RightCorner);
            else if (motor.IsInCover)
            {
                if (motor.IsInTallCover)
                {
                    if (motor.IsAimingBackFromCover)
                        targetState = States.TallCoverBack;
                    else if (motor.IsStandingLeftInCover)
                        targetState = States.TallCoverLeft;
                    else
                        targetState = States.TallCoverRight;
                }
                else
                    targetState = States.LowCover;
            }
            else if (motor.IsCrouching)
                targetState = States.Crouch;
            else if (motor.IsIntendingToAim)
                targetState = States.Aim;
            else
                targetState = States.Default;

            _pivot = Vector3.Lerp(_pivot, targetState.Pivot, Time.deltaTime * 6);
            _offset = Vector3.Lerp(_offset, targetState.Offset, Time.deltaTime * 6);
            _orientation = Vector3.Lerp(_orientation, targetState.Orientation, Time.deltaTime * 6);

            _wasInCover = motor.IsInCover;
        }
    }


}
