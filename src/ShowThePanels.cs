using UnityEngine;

/// <summary>
/// Shared menu state: when showPanels is set, leaving the stage grid goes to the car selection
/// scene instead of straight into the level.
/// </summary>
public class ShowThePanels : MonoBehaviour
{
    public static bool showPanels;
}
