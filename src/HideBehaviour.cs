using UnityEngine;

/// <summary>
/// Finds whether a character can take cover where it stands: a solid collider that is not a
/// damageable object and not part of the character lies right in front of its chest.
/// </summary>
public class HideBehaviour
{
    public enum PossibleHiding
    {
        Not,
        Possible
    }

    public float coverDistance = 1f;
    public float chestHeight = 1f;

    private RaycastHit[] cachedHits = new RaycastHit[16];

    public PossibleHiding FindHiding(Transform _character)
    {
        Ray ray = new Ray(_character.position + Vector3.up * chestHeight, _character.forward);
        int hitCount = Physics.RaycastNonAlloc(ray, cachedHits, coverDistance, -5, QueryTriggerInteraction.Ignore);

        for (int i = 0; i < hitCount; i++)
        {
            GameObject root = cachedHits[i].transform.root.gameObject;
            if (root == _character.root.gameObject)
                continue;
            if (MainInGameLogic.GetInstance().mainvariables.destroyableObjects.ContainsKey(root))
                continue;
            return PossibleHiding.Possible;
        }
        return PossibleHiding.Not;
    }
}
