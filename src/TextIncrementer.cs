using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The head shot counter: a number on this object's Text that counts up from 0 to TargetValue in
/// Duration seconds. Reset starts the count again; SoundEffectsHelper calls it on every head shot.
/// </summary>
public class TextIncrementer : MonoBehaviour
{
    public static TextIncrementer Instance;

    public int TargetValue = 25;
    public float Duration = 0.5f;

    Text text;
    float elapsed;

    void Awake()
    {
        Instance = this;
        text = GetComponent<Text>();
        // Nothing to count until the first head shot.
        elapsed = Duration;
    }

    public void Reset()
    {
        elapsed = 0;
        Show(0);
    }

    void Update()
    {
        if (elapsed >= Duration)
            return;

        // Unscaled, so the count runs at the same pace during slow motion.
        elapsed += Time.unscaledDeltaTime;
        float t = Mathf.Clamp01(elapsed / Duration);
        Show(Mathf.RoundToInt(TargetValue * t));
    }

    void Show(int value)
    {
        if (text)
        {
            text.text = value.ToString();
        }
    }
}
