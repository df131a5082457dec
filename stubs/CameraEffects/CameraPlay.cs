// Replacement for the CameraPlay effects package (not the package itself): screen effects started by name, nothing drawn.
using UnityEngine;

/// <summary>Screen effects started by name. No image is drawn here, so starting one changes nothing.</summary>
public class CameraPlay : MonoBehaviour
{
    /// <summary>Fades the screen to the colour and back again, over time seconds.</summary>
    public static void FadeInOut(Color color, float time)
    {
    }

    /// <summary>Plays a shockwave from the viewport point (x, y) lasting time seconds.</summary>
    public static void Shockwave(float x, float y, float time)
    {
    }
}
