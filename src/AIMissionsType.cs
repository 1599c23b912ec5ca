/// <summary>
/// Names AI tasks such as finding cover, moving, shooting, waiting, and NotAllowed.
/// </summary>
public enum AIMissionsType
{
    SearchForHide,
    MoveToTarget,
    TargetShoot,
    AimFromHide,
    Wait,
    Idle,
    NotAllowed
}
