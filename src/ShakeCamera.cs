using UnityEngine;

/// <summary>
/// Sways this object (a camera pivot's parent) around its starting local position while
/// positionShakeSpeed is above 0. HandleShooting sets the speed every frame: about 0.1 standing,
/// 0.3 walking, 0.5 under recoil; higher is faster and wider.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public float positionShakeSpeed;

    /// <summary>
    /// Largest offset from the rest position, in world units, at speed 1.
    /// </summary>
    const float Amount = 0.05f;
    /// <summary>
    /// Sway cycles per second at speed 1.
    /// </summary>
    const float Frequency = 20f;

    Vector3 restPosition;
    float phase;

    void Awake()
    {
        restPosition = transform.localPosition;
    }

    void Update()
    {
        if (positionShakeSpeed > 0)
        {
            phase += Time.deltaTime * positionShakeSpeed * Frequency;
            // Two unrelated rates on x and y keep the sway from tracing a plain line.
            Vector3 offset = new Vector3(Mathf.Sin(phase * 1.3f), Mathf.Sin(phase * 1.7f + 1f), 0) * (Amount * positionShakeSpeed);
            transform.localPosition = restPosition + offset;
        }
        else
        {
            transform.localPosition = restPosition;
        }
    }
}
