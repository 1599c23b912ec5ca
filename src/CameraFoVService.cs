/*
 * Sits on a camera, destroys queued objects once they leave that camera's view, and offers static
 * view tests through the first instance that woke. A coroutine checks the head of deleteQueue
 * every 0.1 s. Objects are queued with AddTransformToRemove, which needs Start to have created the
 * queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFoVService : MonoBehaviour
{
    static CameraFoVService instance;

    Camera myCamera;
    List<Transform> deleteQueue;

    const float TIMEQUANT = 0.1f;

    /// <summary>
    /// Only the first instance becomes the static one, and a later one logs an error and keeps
    /// running on its own.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
        else
            Debug.LogError("Two Cameras in scene", true);
    }

    void Start()
    {
        deleteQueue = new List<Transform>();
        myCamera = GetComponent<Camera>();
    }

    IEnumerator deleteProc;

    IEnumerator DeleteProc(){

        while (true)
        {
            // Only the head is checked, so a visible object at the front holds back everything
            // queued behind it until it leaves view.
            if(deleteQueue!=null && myCamera!=null && deleteQueue.Count > 0)
            {
                Transform object2Delete = deleteQueue[0];

                // An object that other code has destroyed already leaves the queue.
                if (object2Delete == null)
                    deleteQueue.RemoveAt(0);
                else if(!IsTransformInFov(object2Delete)){
                    deleteQueue.RemoveAt(0); 
                    Destroy(object2Delete.gameObject, 0.3f);
                }
                
            }

            yield return new WaitForSeconds(TIMEQUANT);
        }
    }

    /// <summary>
    /// An object counts as in view if any child collider's bounds touch the frustum. With no
    /// colliders, or with the camera disabled, it counts as out of view, so the queue destroys it.
    /// </summary>
    public bool IsTransformInFov(Transform _object)
    {
        if(!myCamera.enabled){
            return false;
        }

        Collider[] _colliders = _object.GetComponentsInChildren<Collider>();

        Plane[] _planes = GeometryUtility.CalculateFrustumPlanes(myCamera);
        foreach (var _col in _colliders)
        {
            if (GeometryUtility.TestPlanesAABB(_planes, _col.bounds))
            {
                return true;
            }
        }

        return false;
    }

    public static bool IsColliderInFov(Collider _collider)
    {
        if (!instance.myCamera.enabled)
        {
            return false;
        }

        Plane[] _planes = GeometryUtility.CalculateFrustumPlanes(instance.myCamera);
        if (GeometryUtility.TestPlanesAABB(_planes, _collider.bounds))
        {
            return true;
        }

        return false;
    }

    public static float GetCameraAngle(Vector3 _position)
    {
        var _dir = _position - instance.myCamera.transform.position;
        return Vector3.Angle(instance.myCamera.transform.forward, _dir);
    }

    void OnEnable()
    {
        deleteProc = DeleteProc();
        StartCoroutine(deleteProc);
    }
    void OnDisable()
    {
        StopCoroutine(deleteProc);
    }

    public static void AddTransformToRemove(Transform _tr){
        instance.deleteQueue.Add(_tr);
    }

    void OnDestroy(){
        myCamera = null;
    }

}
