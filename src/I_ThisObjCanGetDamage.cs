/*
 * Contract for damageable objects, exposing physics, fraction, script and character state.
 */
using UnityEngine;

public interface I_ThisObjCanGetDamage
{
    Vector3 GetCenterOfMass();
    Rigidbody GetActualRigidBody();
    /// <summary>
    /// isHeadshot and isCrit default to false when omitted.
    /// </summary>
    void GetDamage(float _damage, GameObject Sender, bool isHeadshot = false, bool isCrit = false);
    Fraction GetMyFraction();
    MonoBehaviour GetScript();
    void OnEnable();
    void OnDisable();
    void OnDestroy();
    CharacterStates GetCurrentCharacterState();
}
