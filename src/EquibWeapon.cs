/*
 * Weapon pickup: an object on layer 11 entering the trigger adds Weapons[WeaponIndex] to the
 * available weapons, switches to it as the last entry, then removes the minimap item and the
 * pickup.
 */
using UnityEngine;
using MinimapRadar;
public class EquibWeapon : MonoBehaviour {

    public int WeaponIndex;

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.layer == 11)
        {

            SoundEffectsHelper.Instance.AmmoPickupSoundEffect();
            WeaponManager.Instance.AvailableWeapons.Add(WeaponManager.Instance.Weapons[WeaponIndex]);
            WeaponManager.Instance.SwitchWeapon(WeaponManager.Instance.AvailableWeapons.Count - 1);
            GetComponent<MinimapItem>().DestroyItem();

           Destroy(this.gameObject);
        }
    }
}
