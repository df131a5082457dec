// Replacement for the CameraPlay effects package (not the package itself): screen effects as state, nothing drawn.
using UnityEngine;

/// <summary>
/// Screen effects started by name. Each effect is kept as the state a renderer would draw, worked out
/// from the game time since it started: a fade that rises to full and falls back over its time, and
/// a shockwave ring that grows from a viewport point over its time.
/// </summary>
public class CameraPlay : MonoBehaviour
{
    public static Color FadeColor = Color.black;
    public static Vector2 ShockwaveCenter;

    static float fadeStart = -1, fadeTime, shockStart = -1, shockTime;

    /// <summary>Fades the screen to the colour and back again, over time seconds.</summary>
    public static void FadeInOut(Color color, float time)
    {
        FadeColor = color;
        fadeStart = Time.time;
        fadeTime = time;
    }

    /// <summary>Plays a shockwave from the viewport point (x, y) lasting time seconds.</summary>
    public static void Shockwave(float x, float y, float time)
    {
        ShockwaveCenter = new Vector2(x, y);
        shockStart = Time.time;
        shockTime = time;
    }

    static float Progress(float start, float time)
    {
        if (start < 0 || time <= 0) return -1;
        float t = (Time.time - start) / time;
        return t < 0 || t >= 1 ? -1 : t;
    }

    /// <summary>How much of the fade colour covers the screen now (0 to 1).</summary>
    public static float FadeAmount { get { float t = Progress(fadeStart, fadeTime); return t < 0 ? 0 : 1 - Mathf.Abs(2 * t - 1); } }

    /// <summary>The shockwave ring's radius in viewport units now (0 when none plays).</summary>
    public static float ShockwaveRadius { get { float t = Progress(shockStart, shockTime); return t < 0 ? 0 : t; } }
}
