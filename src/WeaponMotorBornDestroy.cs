/*
 * Swaps the weapon model parented to one weapon bone and wires it to the character found at that
 * bone's root. SetActiveWeapon decides between unarming, keeping the current weapon or replacing
 * it; a replacement is loaded by BornNewWeapon, which caches its Gun and calls SetupWeapon to
 * attach abilities and, for the main hero, the ammo display.
 */
using System;
using ThirdPersonCover;
using UnityEngine;

public class WeaponMotorBornDestroy
{
    private GameObject currentObject = null;
    
    private ThirdPersonCover.Gun cachedGunComponent;
    private Transform weaponBone;
    
    private string currentWeaponName = string.Empty;

    public WeaponMotorBornDestroy(Transform _weaponBone)
    {
        weaponBone = _weaponBone;
    }
    
    public Gun SetActiveWeapon(WeaponDescription[] weaponSet, int _index, CharacterMain characterMain)
    {
        // _index is 1-based: 0 or less means unarmed, and _index 1 selects weaponSet[0].
        int index = _index - 1;

        if (index < 0)
        {
            currentWeaponName = string.Empty;
            if (currentObject != null)
            {
                GameObject.Destroy(currentObject);
            }
            if (characterMain.myType == CharacterType.MainHero)
            {
                MainController.instance.SetAmmoVisible(false);
            }

            Character().currentWeapon = null;
            return null;
        }

        // Names are compared lowercased, so the same weapon in different case keeps the existing
        // instance and cached Gun instead of being rebuilt.
        if (currentWeaponName.ToLower() == weaponSet[index].inGameWeaponName.ToLower())
        {
            return cachedGunComponent;
        }

        if (currentObject != null)
        {
            GameObject.Destroy(currentObject);
        }

        weaponSet[index].Item = BornNewWeapon(weaponSet[index].inGameWeaponName.ToLower(), characterMain);
        
        currentWeaponName = weaponSet[index].inGameWeaponName;
        
        if (characterMain.myType == CharacterType.MainHero)
        {
            MainController.instance.SetAmmoVisible(true);
        }
        // Aiming is switched off after every swap, not when the same weapon is kept.
        characterMain.GetComponent<RootCharacterController>().Aim(false);
        
        return cachedGunComponent;
    }

    GameObject BornNewWeapon(string _weaponName, CharacterMain _characterMain)
    {
        string customizeId = string.Empty;
        if (_characterMain.myType == CharacterType.MainHero)
        {
            int cid = MainProcessLogic.instance.postBox.gameData.weapons[_weaponName].customization;

            if (cid > 0)
            {
                customizeId = cid.ToString();
            }
        }
        
        // For example, weapon rifle with customization 2 loads weaponprefabs/rifle2; customization
        // 0, or any character other than the main hero, loads weaponprefabs/rifle. The name
        // arrives lowercased from SetActiveWeapon.
        string weaponPrefabName = "weaponprefabs/" + _weaponName + customizeId;
        
        var w = ResourceManager.instance.GetResourceItemAsObject(weaponPrefabName) as GameObject;
        currentObject = UnityEngine.Object.Instantiate(w, weaponBone);
        
        cachedGunComponent = currentObject.GetComponent<Gun>();
        SetupWeapon(currentObject);
        
        return currentObject;
    }

    private void SetupWeapon(GameObject _weapon)
    {
        // The owning character is taken from the root of the weapon bone's hierarchy, so the bone
        // must sit under the object carrying CharacterMain.
        GameObject _mainObject = weaponBone.root.gameObject;
        
        var _currentWeaponComponent = _weapon.GetComponent<WeaponBase>();
        var _characterMainComponent = _mainObject.GetComponent<CharacterMain>();
        _characterMainComponent.currentWeapon = _currentWeaponComponent;
        
        ReloadController _reloadController =
            MainController.instance.GetController("Reload").GetComponent<ReloadController>();
        
        var abilities = MainInGameLogic.GetInstance().mainvariables.
            weaponAbilitiesSet.GetAbilitiesByInGameName(_currentWeaponComponent.weaponName);

        
        Action<int,int> displayAmmoCountCallback = null;
        // Only the main hero gets an ammo display callback and AutoFire abilities; other
        // characters initialize the weapon with a null callback.
        if (_characterMainComponent.myType == CharacterType.MainHero)
        {
            displayAmmoCountCallback = _reloadController.DisplayRounds;

            AutoFire af = _characterMainComponent.GetComponent<AutoFire>();
            if (af != null)
            {
                af.SetNewWeaponAbilities(abilities);
            }
        }

        _currentWeaponComponent.Initialize(_mainObject, abilities, displayAmmoCountCallback);
    }

    private CharacterMain Character()
    {
        GameObject _mainObject = weaponBone.root.gameObject;

        return _mainObject.GetComponent<CharacterMain>();
    }
   
}
