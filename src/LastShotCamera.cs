/*
 * Shows the last kill in slow motion. Activate sets timeScale to 0.3 and turns off controls. If a
 * ray was recorded, it also places this camera 3 units along the ray, looking back at its origin,
 * in place of the player camera. After 2 seconds it restores time, cameras and controls, then
 * destroys itself.
 */
using UnityEngine;

public class LastShotCamera : MonoBehaviour
{
    public Ray lastKillRay;

    /// <summary>
    /// A ray that was never set keeps default zero vectors, and then only the slow motion runs,
    /// without switching cameras.
    /// </summary>
    bool isLastKillRayZero {
        get {
            return lastKillRay.origin == Vector3.zero && lastKillRay.direction == Vector3.zero;
        }
    }

    void Start () {
        GetComponent<Camera>().enabled = false;
    }

    public void Activate(){
        Time.timeScale = 0.3f;
        MainController.instance.TurnOffControlls();

        if (!isLastKillRayZero) { 
            Debug.DrawRay(lastKillRay.origin, lastKillRay.direction, Color.cyan, 2);
            transform.position = lastKillRay.origin + (lastKillRay.direction.normalized * 3);
            transform.LookAt(lastKillRay.origin);

            MainController.instance.GetPlayerCamera_camera().enabled = false;
            MainController.instance.GetPlayerCameraObject().GetComponent<CameraFoVService>().enabled = false;
            GetComponent<Camera>().enabled = true;
        }
        

        this.WaitTimeSimple(2f, ()=> {
            Time.timeScale = 1f;
            Destroy(gameObject);
            MainController.instance.GetPlayerCamera_camera().enabled = true;
            MainController.instance.GetPlayerCameraObject().GetComponent<CameraFoVService>().enabled = true;
            MainController.instance.TurnOnControlls();
        }, TimeType.RealTime);
    }

    public void SetLastAttackRay(Vector3 _impactPoint, Vector3 _direction){
        lastKillRay = new Ray (_impactPoint, -_direction);
    }
	
}
