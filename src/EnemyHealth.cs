using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health of an enemy vehicle, held by its bar: a rocket empties HealthBar.fillAmount, and a tank
/// whose bar is empty is destroyed.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public Image HealthBar;
}
