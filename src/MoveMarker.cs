using System;
using UnityEngine;

/// <summary>
/// A cylinder on the ground the player has to walk into. After SetupCylinderEnter the watched
/// transform is checked every frame; when it comes within radius of the marker's axis the action
/// runs once.
/// </summary>
public class MoveMarker : MonoBehaviour
{
    public float radius = 1f;

    private Action onEnter;
    private Transform watched;

    public void SetupCylinderEnter(Action _onEnter, Transform _watched)
    {
        onEnter = _onEnter;
        watched = _watched;
    }

    void Update()
    {
        if (watched == null || onEnter == null)
        {
            return;
        }
        Vector3 delta = watched.position - transform.position;
        delta.y = 0f;
        if (delta.magnitude < radius)
        {
            Action action = onEnter;
            onEnter = null;
            action();
        }
    }
}
