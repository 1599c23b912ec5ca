using UnityEngine;

/// <summary>
/// A place where a wave's bots are born. ScenarioManager picks points out of the player's view.
/// </summary>
public class SpawnPointScript : MonoBehaviour
{
    /// <summary>
    /// Creates the bot at this point, turned as the point is. Returns null when the prefab has no
    /// CharacterMain.
    /// </summary>
    public CharacterMain BornMob(GameObject _prefab)
    {
        GameObject mob = Instantiate(_prefab, transform.position, transform.rotation);
        return mob.GetComponent<CharacterMain>();
    }

    /// <summary>
    /// Loads the prefab from Resources by path, e.g. "Prefabs/Character/foe1", and creates it here.
    /// </summary>
    public CharacterMain BornMob(string _resourcePath)
    {
        GameObject prefab = Resources.Load(_resourcePath) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("No mob prefab " + _resourcePath, false);
            return null;
        }
        return BornMob(prefab);
    }

    /// <summary>
    /// True when the point lies within the player's camera view: inside the cone of the camera's
    /// field of view angle around its forward axis, which is wider than the vertical view and
    /// covers the screen's width. With no player nobody sees the point.
    /// </summary>
    public bool IsThisPointInFov(PlayerCharacterController _player)
    {
        if (_player == null)
        {
            return false;
        }
        Camera camera = MainController.instance.GetPlayerCamera_camera();
        Vector3 direction = transform.position - camera.transform.position;
        return Vector3.Angle(camera.transform.forward, direction) < camera.fieldOfView;
    }
}
