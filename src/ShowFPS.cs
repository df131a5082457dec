/*
 * Measures frame rate over short unscaled-time windows and writes it, rounded to one decimal, into
 * a UI text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
    
    public Text txtFps;
    public string formatedString = "{value} FPS";
    public float updateRateSeconds = 4.0F;
    
    int frameCount = 0;
    float dt = 0.0F;
    float fps = 0.0F;
    
    void Update()
    {
        frameCount++;
        dt += Time.unscaledDeltaTime;
        // The window is 1/updateRateSeconds seconds, so 4 gives 0.25 s; any overshoot stays in dt
        // for the next window.
        if (dt > 1.0 / updateRateSeconds)
        {
            fps = frameCount / dt ;
            frameCount = 0;
            dt -= 1.0f / updateRateSeconds;
        }
        txtFps.text = formatedString.Replace("{value}", System.Math.Round(fps, 1).ToString("0.0"));
    }
}
