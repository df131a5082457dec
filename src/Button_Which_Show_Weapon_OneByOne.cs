using UnityEngine;

/// <summary>
/// Weapon selection screen's buttons: CounterForWeapon is the index of the weapon shown, whose stat bars
/// WeaponInfo draws. Next and previous step through the open panel's weapons; select stores the choice.
/// </summary>
public class Button_Which_Show_Weapon_OneByOne : MonoBehaviour
{
    public static int CounterForWeapon;

    /// <summary>The weapon models of the PrimaryWeapon panel (14) and the SecondaryWeapon panel (7), one per counter.</summary>
    public GameObject[] PrimaryWeapons;
    public GameObject[] SecondaryWeapons;

    /// <summary>CounterForWeapon is static and outlives the scene, so the screen opens on the first weapon.</summary>
    void Start()
    {
        ShowWeapon(0);
    }

    public void NextWeapon()
    {
        // The last counter WeaponInfo handles: 13 on the primary panel, 6 on the secondary one.
        if (CounterForWeapon < (CanvasPanelHandler.Instance.PrimaryWeapon.activeInHierarchy ? 13 : 6))
        {
            ShowWeapon(CounterForWeapon + 1);
        }
    }

    public void PreviousWeapon()
    {
        if (CounterForWeapon > 0)
        {
            ShowWeapon(CounterForWeapon - 1);
        }
    }

    /// <summary>
    /// On the primary panel stores WeaponSelectedIndex and opens the secondary panel on its first weapon;
    /// on the secondary panel stores SWeaponSelectedIndex. Both are CounterForWeapon + 1.
    /// </summary>
    public void SelectWeapon()
    {
        if (CanvasPanelHandler.Instance.PrimaryWeapon.activeInHierarchy)
        {
            PlayerPrefs.SetInt("WeaponSelectedIndex", CounterForWeapon + 1);
            CanvasPanelHandler.Instance.PrimaryWeapon.SetActive(false);
            CanvasPanelHandler.Instance.SecondaryWeapon.SetActive(true);
            ShowWeapon(0);
        }
        else
        {
            PlayerPrefs.SetInt("SWeaponSelectedIndex", CounterForWeapon + 1);
        }
    }

    /// <summary>
    /// Clears WeaponInfo's direction flags so the bars can move either way toward the new weapon. Both
    /// panels' models follow the counter, so the panel BackPrimaryWeapon reopens shows it too.
    /// </summary>
    void ShowWeapon(int counter)
    {
        CounterForWeapon = counter;
        WeaponInfo.Up = false;
        WeaponInfo.Down = false;
        for (int i = 0; i < PrimaryWeapons.Length; i++)
        {
            PrimaryWeapons[i].SetActive(i == counter);
        }
        for (int i = 0; i < SecondaryWeapons.Length; i++)
        {
            SecondaryWeapons[i].SetActive(i == counter);
        }
    }
}
