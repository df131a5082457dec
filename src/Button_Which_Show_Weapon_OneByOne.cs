using UnityEngine;

/// <summary>
/// Weapon selection screen: CounterForWeapon is the index of the weapon shown, whose stat bars
/// WeaponInfo draws.
/// </summary>
public class Button_Which_Show_Weapon_OneByOne : MonoBehaviour
{
    public static int CounterForWeapon;
}
