using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// AI of bots and companions. It runs one AIMissionItem at a time: when the mission's timer ends
/// (or its goal is reached) the next one is chosen from what the bot sees. It walks with the
/// NavMeshAgent, aims through the BotViewController and shoots through MainInGameLogic.Shoot at
/// the nearest live object of the opposing fraction.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class MobAI : MonoBehaviour
{
    /// <summary>
    /// Who the bot follows and defends: the player for companions, a wave's followTargetOnBorn
    /// for spawned bots. With none set, the bot moves toward the enemy it sees.
    /// </summary>
    public Transform globalDefendOrFollowTarget;
    /// <summary>
    /// A move toward the current move target ends this close to it.
    /// </summary>
    public float minDistanceTocloseMoveTarget = 6f;
    /// <summary>
    /// The distance kept from the defended one; CompanionAI copies it into
    /// minDistanceTocloseMoveTarget.
    /// </summary>
    public float minDistanceFromDefendTarget = 3f;
    public float visionDistance = 25f;
    public float fireDistance = 12f;
    public float fireInterval = 0.5f;
    public float hideSearchRadius = 6f;
    /// <summary>
    /// Height above a character's position that is aimed at and looked from.
    /// </summary>
    public float aimHeight = 1.3f;

    private NavMeshAgent agent;
    private CharacterMain characterMain;
    private RootCharacterController controller;
    private BotViewController botView;

    private AIMissionItem currentMission;
    private GameObject currentEnemy;
    private Transform moveTarget;
    private Vector3 hidePoint;
    private bool isInHide;
    private float lastHealth;
    private float nextShotTime;

    RaycastHit[] cachedHits = new RaycastHit[32];

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        characterMain = GetComponent<CharacterMain>();
        controller = GetComponent<RootCharacterController>();
        // The bot's view is a child camera; Init moves it out into the shared group.
        botView = GetComponentInChildren<BotViewController>();
        if (botView != null)
        {
            botView.Init();
        }
        lastHealth = characterMain.characterHealth;
        currentMission = new AIMissionItem(AIMissionsType.Idle);
    }

    void Update()
    {
        if (MainInGameLogic.GetInstance() == null || !MainInGameLogic.GetInstance().Initialized)
        {
            return;
        }

        // A dead or knocked out character stands still until it is active again.
        if (controller.characterState != CharacterStates.Active)
        {
            agent.isStopped = true;
            return;
        }

        currentEnemy = FindEnemy();

        if (currentMission.IsMissionComplete())
        {
            currentMission = new AIMissionItem(ChooseMission());
            currentMission.StartMission();
            controller.Aim(currentMission.GetMissionType() == AIMissionsType.TargetShoot ||
                currentMission.GetMissionType() == AIMissionsType.AimFromHide);
        }

        RunMission();
    }

    void OnDestroy()
    {
        // The view was moved out of this object in Init, so it goes with the bot here.
        if (botView != null)
        {
            Destroy(botView.gameObject);
        }
    }

    private AIMissionsType ChooseMission()
    {
        bool wasHit = characterMain.characterHealth < lastHealth;
        lastHealth = characterMain.characterHealth;

        if (currentEnemy != null && IsInFireDistance(currentEnemy))
        {
            if (isInHide)
            {
                return AIMissionsType.AimFromHide;
            }
            if (wasHit && FindHidePoint(currentEnemy, out hidePoint))
            {
                return AIMissionsType.SearchForHide;
            }
            return AIMissionsType.TargetShoot;
        }

        isInHide = false;
        // The defended one comes first; without it the bot goes for the enemy it sees.
        moveTarget = globalDefendOrFollowTarget != null ? globalDefendOrFollowTarget :
            (currentEnemy != null ? currentEnemy.transform : null);
        if (moveTarget != null && FlatDistance(moveTarget.position) > minDistanceTocloseMoveTarget)
        {
            return AIMissionsType.MoveToTarget;
        }
        return AIMissionsType.Wait;
    }

    private void RunMission()
    {
        switch (currentMission.GetMissionType())
        {
            case AIMissionsType.MoveToTarget:
                if (moveTarget == null || FlatDistance(moveTarget.position) <= minDistanceTocloseMoveTarget ||
                    (currentEnemy != null && IsInFireDistance(currentEnemy)))
                {
                    StopAndComplete();
                    break;
                }
                MoveTo(moveTarget.position);
                break;
            case AIMissionsType.SearchForHide:
                if (FlatDistance(hidePoint) <= 0.5f)
                {
                    isInHide = true;
                    StopAndComplete();
                    break;
                }
                MoveTo(hidePoint);
                break;
            case AIMissionsType.TargetShoot:
            case AIMissionsType.AimFromHide:
                agent.isStopped = true;
                if (currentEnemy == null || !IsInFireDistance(currentEnemy))
                {
                    currentMission.SetMissionComplete();
                    break;
                }
                LookAt(currentEnemy.transform.position + Vector3.up * aimHeight);
                if (Time.time >= nextShotTime && characterMain.currentWeapon != null)
                {
                    nextShotTime = Time.time + fireInterval;
                    MainInGameLogic.GetInstance().Shoot(controller);
                }
                break;
            default:
                agent.isStopped = true;
                // An enemy coming into range ends the wait at once.
                if (currentEnemy != null && IsInFireDistance(currentEnemy))
                {
                    currentMission.SetMissionComplete();
                }
                break;
        }
    }

    private void MoveTo(Vector3 _position)
    {
        agent.isStopped = false;
        agent.SetDestination(_position);
        LookAt(new Vector3(_position.x, transform.position.y + aimHeight, _position.z));
    }

    private void StopAndComplete()
    {
        agent.isStopped = true;
        currentMission.SetMissionComplete();
    }

    /// <summary>
    /// Turns the body toward the point and points the bot's view (and so the motor's fire
    /// target) at it. The view falls back to zero angles every frame, so this runs every frame.
    /// </summary>
    private void LookAt(Vector3 _point)
    {
        Vector3 direction = _point - (transform.position + Vector3.up * aimHeight);
        Vector3 flat = new Vector3(direction.x, 0f, direction.z);
        if (flat.sqrMagnitude > 0.0001f)
        {
            transform.rotation = Quaternion.LookRotation(flat);
        }
        if (botView != null && direction.sqrMagnitude > 0.0001f)
        {
            Vector3 angles = Quaternion.LookRotation(direction).eulerAngles;
            // Pitch up comes as 270..360; the view clamps -45..70, so it is turned negative.
            if (angles.x > 180f)
            {
                angles.x -= 360f;
            }
            botView.SetBotViewDirection(angles);
        }
    }

    /// <summary>
    /// The nearest live damageable object of the opposing fraction within visionDistance.
    /// </summary>
    private GameObject FindEnemy()
    {
        Fraction enemyFraction = GetEnemyFraction(characterMain.GetMyFraction());
        GameObject result = null;
        float closest = visionDistance;
        foreach (KeyValuePair<GameObject, I_ThisObjCanGetDamage> pair in MainInGameLogic.GetInstance().mainvariables.destroyableObjects)
        {
            if (pair.Key == null || pair.Key == gameObject)
                continue;
            if (pair.Value.GetMyFraction() != enemyFraction || pair.Value.GetCurrentCharacterState() != CharacterStates.Active)
                continue;
            float distance = (pair.Key.transform.position - transform.position).magnitude;
            if (distance <= closest)
            {
                closest = distance;
                result = pair.Key;
            }
        }
        return result;
    }

    private Fraction GetEnemyFraction(Fraction _myFraction)
    {
        switch (_myFraction)
        {
            case Fraction.Friendly: return Fraction.Foe;
            case Fraction.Foe: return Fraction.Friendly;
        }
        return Fraction.none;
    }

    private bool IsInFireDistance(GameObject _enemy)
    {
        return (_enemy.transform.position - transform.position).magnitude <= fireDistance;
    }

    private float FlatDistance(Vector3 _position)
    {
        Vector3 delta = _position - transform.position;
        delta.y = 0f;
        return delta.magnitude;
    }

    /// <summary>
    /// Looks at eight points around the bot and takes the nearest one that the enemy cannot see:
    /// a solid collider that belongs to neither of them lies on the line between them.
    /// </summary>
    private bool FindHidePoint(GameObject _enemy, out Vector3 _point)
    {
        _point = transform.position;
        bool found = false;
        float closest = Mathf.Infinity;
        Vector3 enemyEye = _enemy.transform.position + Vector3.up * aimHeight;
        for (int i = 0; i < 8; i++)
        {
            Vector3 candidate = transform.position + Quaternion.Euler(0f, i * 45f, 0f) * Vector3.forward * hideSearchRadius;
            if (!IsCoveredFrom(enemyEye, candidate + Vector3.up * aimHeight, _enemy))
                continue;
            float distance = (candidate - _enemy.transform.position).magnitude;
            // The nearest to the bot that still keeps the enemy within fire distance.
            if (distance <= fireDistance && (candidate - transform.position).magnitude < closest)
            {
                closest = (candidate - transform.position).magnitude;
                _point = candidate;
                found = true;
            }
        }
        return found;
    }

    private bool IsCoveredFrom(Vector3 _from, Vector3 _to, GameObject _enemy)
    {
        Vector3 direction = _to - _from;
        Ray ray = new Ray(_from, direction);
        int hitCount = Physics.RaycastNonAlloc(ray, cachedHits, direction.magnitude, -5, QueryTriggerInteraction.Collide);
        for (int i = 0; i < hitCount; i++)
        {
            if (cachedHits[i].collider == null || cachedHits[i].collider.isTrigger)
                continue;
            GameObject root = cachedHits[i].transform.root.gameObject;
            if (root == gameObject || root == _enemy.transform.root.gameObject)
                continue;
            if (MainInGameLogic.GetInstance().mainvariables.destroyableObjects.ContainsKey(root))
                continue;
            return true;
        }
        return false;
    }
}
