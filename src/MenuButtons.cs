using UnityEngine;

/// <summary>
/// Menu state shared between scenes. Setting NextButtonIsPressed asks the NextButtonIsPressed
/// component to swap the main canvas for the level selection; it clears the flag once done.
/// </summary>
public class MenuButtons : MonoBehaviour
{
    public static bool NextButtonIsPressed;
}
