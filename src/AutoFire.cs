/*
 * Fires the player's weapon automatically when the camera's centre ray rests on an active foe
 * within range. Each Update, while the game logic is initialized and auto-fire is on,
 * CheckAndUpDate asks GetEnemyOnSight for a target, tracks how long that same target has stayed in
 * sight, and sets _needTofire. LateUpdate then sends one ShootWeapon request per frame while the
 * flag holds. GetEnemyOnSight also drives the aim marker and the distance hint; the last hint
 * state is cached so the shared UI changes only on transitions. SetNewWeaponAbilities swaps the
 * ranges per weapon, and SetAutofire pauses the behaviour and resets the UI.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using ThirdPersonCover;

using CC = PlayerCharacterController;

public class AutoFire : MonoBehaviour
{
    // Поля

    private float threshold = 0f;

    private float frequencyCapTimer;
    /// <summary>
    /// Time.time at which currentEnemyToAim was first seen; CheckAndUpDate measures the threshold
    /// from it.
    /// </summary>
    private float timerSinceObjectInAim;
    private GameObject currentEnemyToAim;    // Объект, на котором сейчас таймер

    /// <summary>
    /// When false, Update clears _needTofire and skips all targeting. It is set through
    /// SetAutofire.
    /// </summary>
    private bool isActive = true;

    private CharacterMotor characterMotor;
    private CC controller;
    private Transform cameraTransform;
    private CharacterMain characterMain;
    private Image imageComponent;

    public float normalFireDistance = 3f;
    public float aimedFireDistance = 14f;
    /// <summary>
    /// Range for the current frame: aimedFireDistance while the motor wants to zoom, otherwise
    /// normalFireDistance. With the defaults that is 14 versus 3.
    /// </summary>
    public float currentAutofireDistance { get { return characterMotor._wantsToZoom ? aimedFireDistance : normalFireDistance; } }

    /// <summary>
    /// Written in Update and read in LateUpdate, so each frame's targeting decides that frame's
    /// shot.
    /// </summary>
    private bool _needTofire = false;

    /// <summary>
    /// Period that matches maxUpdateFrequency; for example, 10 per second gives 0.1 seconds.
    /// </summary>
    private float maxDeltatime { get { return 1 / maxUpdateFrequency; } }

    public float maxUpdateFrequency = 10f;
    private float checkTimer = 0f;

    

    /// <summary>
    /// Reused buffer for RaycastNonAlloc. Any hits beyond 32 in one cast are not returned.
    /// </summary>
    RaycastHit[] cachedHits = new RaycastHit[32];

    // Расстояние до текущей цели
    private DistanceHintState cachedDistanceHintState = DistanceHintState.none;

    /// <summary>
    /// Hint states, in order: no target, target in current range, target within aimed range only,
    /// and target beyond aimed range.
    /// </summary>
    private enum DistanceHintState
    {
        none,
        onFire,
        far,
        tooFar
    }

    // Функции

    void Start () {
        InitComponents();
	}

	void Update () {

        // Clearing the flag here stops LateUpdate from firing while paused or before the game
        // logic is ready.
        if (MainInGameLogic.GetInstance() == null || !MainInGameLogic.GetInstance().Initialized || !isActive)
        {
            _needTofire = false;
            return;
        }

        CheckAndUpDate();
	}

    private void DrawProgress()
    {
        _needTofire = false;

        if (currentEnemyToAim != null)
        {
            _needTofire = true;
        }
        else
        {
            timerSinceObjectInAim = Time.time;
        }
    }

    private void CheckAndUpDate()
    {
        // Reset every frame, so each shot needs a fresh confirmation from this frame's raycast.
        _needTofire = false;

        var enemyOnSight = GetEnemyOnSight();

        if (enemyOnSight != null)
        {
            // A new target restarts the timer instead of firing at once.
            if (enemyOnSight != currentEnemyToAim)
            {
                currentEnemyToAim = enemyOnSight;
                timerSinceObjectInAim = Time.time;
            }
            else
            {
                if (Time.time - timerSinceObjectInAim > threshold)
                {
                    _needTofire = true;
                }
            }
        }
        else
        {
            // Losing sight forgets the target, so returning to it restarts the timer.
            currentEnemyToAim = null;
        }
    }

    void LateUpdate()
    {
        // Runs after every Update, so one shoot request goes out per frame for as long as the flag
        // stays set.
        if (_needTofire)
            MainController.instance.ControllerValueChange(MainController.ControllerType.ShootWeapon, null);
    }

    // Получение компонентов
    private void InitComponents()
    {
        controller = GetComponent<CC>();
        characterMotor = GetComponent<CharacterMotor>();
        // Requires MainController.instance to exist by Start. The camera is the origin of every
        // targeting ray.
        cameraTransform = MainController.instance.GetPlayerCameraObject().transform;
    }

    /// <summary>
    /// Casts from the camera along its forward axis up to 260 units and keeps the nearest hit whose
    /// root is not the player's own. Trigger colliders count only when their root is registered as
    /// destroyable. The pick is returned only if it is a registered, active foe within
    /// currentAutofireDistance. Along the way the method sets the aim marker and the distance hint,
    /// and it returns null in every rejected case.
    /// </summary>
    private GameObject GetEnemyOnSight()
    {
        GameObject hittedObj = null;

        Ray ray = new Ray(cameraTransform.position, cameraTransform.forward * 260);
        Debug.DrawRay(ray.origin, ray.direction * 100, Color.white);

        // -5 has every bit set except bit 2, so all layers but layer 2 are tested. Triggers are
        // included here and filtered in the loop.
        int hitCount = Physics.RaycastNonAlloc(ray, cachedHits, 260, -5, QueryTriggerInteraction.Collide);
        float closestHittingDistance = Mathf.Infinity;

        for (int i = 0; i < hitCount; i++)
        {
            if (cachedHits[i].collider == null)
            {
                continue;
            }

            // Skips the player's own colliders, which share this object's root.
            if (transform.root == cachedHits[i].transform.root)
            {
                continue;
            }

            // Hits arrive unordered, so the loop keeps whichever is nearest to the camera.
            float distance = (cameraTransform.position - cachedHits[i].point).magnitude;

            if (closestHittingDistance > distance)
            {
                var tempHittedObj = cachedHits[i].transform.root.gameObject;

                // Solid non-destroyable objects still win the nearest slot. For example, a wall at
                // 5 and a foe at 8 give the wall, which is then rejected below, so the foe is not
                // shot through it.
                if (MainInGameLogic.GetInstance().mainvariables.destroyableObjects.ContainsKey(tempHittedObj))
                {
                    closestHittingDistance = distance;
                    hittedObj = tempHittedObj;
                }
                else
                {
                    if (!cachedHits[i].collider.isTrigger)
                    {
                        closestHittingDistance = distance;
                        hittedObj = tempHittedObj;
                    }
                }
            }

        }

        // A nearest hit that is not registered as destroyable, such as a wall, means no target.
        if (hittedObj == null || !MainInGameLogic.GetInstance().mainvariables.destroyableObjects.ContainsKey(hittedObj))
        {
            hittedObj = null;
        }
        else
        {
            I_ThisObjCanGetDamage currentTarget = MainInGameLogic.GetInstance().mainvariables.destroyableObjects[hittedObj];
            // The target must pass both checks: it must be a Foe and it must be in the Active
            // state.
            if (currentTarget.GetMyFraction() != Fraction.Foe)
                hittedObj = null;
            if (currentTarget.GetCurrentCharacterState() != CharacterStates.Active)
                hittedObj = null;
        }
                
        if (hittedObj == null)
        {
            AimMarker.SetMarker(AimMarker.MarkerType.normal);
            SetDistanceHint(DistanceHintState.none);
            return null;
        }

        // Example: with ranges 3 and 14 and no zoom, a foe at 10 shows the far marker and the far
        // hint, while one at 20 gets the tooFar hint. Both return null.
        if (closestHittingDistance > currentAutofireDistance)
        {
            AimMarker.SetMarker(AimMarker.MarkerType.far);
            if (closestHittingDistance > aimedFireDistance)
            {
                SetDistanceHint(DistanceHintState.tooFar);
            } else
            {
                SetDistanceHint(DistanceHintState.far);
            }
            return null;
        }

        SetDistanceHint(DistanceHintState.onFire);
        AimMarker.SetMarker(AimMarker.MarkerType.active);
        return hittedObj;
    }

    public void SetNewWeaponAbilities(Weapon.Abilities _abilities)
    {
        // A negative normal distance leaves the current ranges and threshold untouched.
        if (_abilities.GetNormalAutoFireDistance() < 0)
            return;

        threshold = 0f;
        normalFireDistance = _abilities.GetNormalAutoFireDistance();
        aimedFireDistance = _abilities.GetAimedAutoFireDistance();
    }

    private void SetDistanceHint(float _distance)
    {
        if (MainController.instance == null)
            return;

        DistanceHintState newState = DistanceHintState.tooFar;

        if (_distance <= aimedFireDistance)
            newState = DistanceHintState.far;

        if (_distance <= normalFireDistance)
            newState = DistanceHintState.onFire;

        SetDistanceHint(newState);
    }

    /// <summary>
    /// Applies a hint state to the shared UI. None and onFire hide the far label and stop the aim
    /// animation. Far shows both only when not zooming. TooFar shows the label without the
    /// animation.
    /// </summary>
    private void SetDistanceHint(DistanceHintState state)
    {
        // Если равно, можно не трогать
        if (state == cachedDistanceHintState)
            return;

        cachedDistanceHintState = state;

        switch (state)
        {
            case DistanceHintState.none:
            case DistanceHintState.onFire:
                MainController.instance.miscContainer.distanceFarLabel.SetActive(false);
                TurnAimControllAnimation(false);
                break;
            case DistanceHintState.far:
                // While zoomed, the aimed range is already the active range, so no prompt is
                // shown.
                if (characterMotor._wantsToZoom)
                {
                    MainController.instance.miscContainer.distanceFarLabel.SetActive(false);
                    TurnAimControllAnimation(false);
                }
                else
                {
                    MainController.instance.miscContainer.distanceFarLabel.SetActive(true);
                    TurnAimControllAnimation(true);
                }
                break;
            case DistanceHintState.tooFar:
                MainController.instance.miscContainer.distanceFarLabel.SetActive(true);
                TurnAimControllAnimation(false);
                break;
        }

    }

    /// <summary>
    /// Turning auto-fire off restores the normal marker and hides the far label immediately, rather
    /// than waiting for the next raycast.
    /// </summary>
    public void SetAutofire(bool _state)
    {
        isActive = _state;
        if (!_state)
        {
            AimMarker.SetMarker(AimMarker.MarkerType.normal);
            MainController.instance.miscContainer.distanceFarLabel.SetActive(false);
            // The hint is shown again when auto-fire comes back on.
            cachedDistanceHintState = DistanceHintState.none;
        }
    }

    private void TurnAimControllAnimation(bool _state)
    {
        // Enabling plays the aim animation; disabling stops it and resets the animated object's
        // scale to 1, so it does not freeze at a partial scale.
        MainController.instance.miscContainer.aimControllerAnimator.enabled = _state;

        if (!_state)
        {
            MainController.instance.miscContainer.aimControllerAnimator.Stop();
            MainController.instance.miscContainer.aimControllerAnimator.gameObject.transform.localScale = Vector3.one;
        }
        else
        {
            MainController.instance.miscContainer.aimControllerAnimator.Play();
        }
    }
}
