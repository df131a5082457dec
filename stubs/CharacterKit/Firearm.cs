// Replacement for the character kit's firearm (not the kit itself): a gun's rounds and its melee part.
using UnityEngine;

/// <summary>A firearm: rounds in the clip, clip size, and the melee weapon on it (its butt or bayonet).</summary>
public class Firearm : MonoBehaviour
{
    public int roundsCount = 30;
    public int magazineCapacity = 30;
    public MeleeWeapon meleeWeapon;

    void Awake()
    {
        if (!meleeWeapon) meleeWeapon = GetComponentInChildren<MeleeWeapon>(true);
    }
}
