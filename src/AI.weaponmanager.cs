using UnityEngine;
using System.Collections.Generic;

namespace AI
{
    /// <summary>
    /// A soldier's guns. Weapons[0] is the gun it carries; a stealth kill hides its weaponModel.
    /// AttackBehavior flashes the muzzle and plays the sound of the current weapon on each shot.
    /// </summary>
    public class weaponmanager : MonoBehaviour
    {
        [System.Serializable]
        public class Weapon
        {
            public GameObject weaponModel;
            public ParticleSystem muzzleFlash;
            public AudioSource gunSound;
        }

        public List<Weapon> Weapons = new List<Weapon>();
        public int currentWeapon;

        public Weapon ReturnCurrentWeapon()
        {
            if (currentWeapon < 0 || currentWeapon >= Weapons.Count)
                return null;

            return Weapons[currentWeapon];
        }
    }
}
