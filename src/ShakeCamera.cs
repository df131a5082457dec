using UnityEngine;

/// <summary>
/// Sways this object (a camera pivot's parent) while positionShakeSpeed is above 0. HandleShooting
/// sets the speed every frame: about 0.1 standing, 0.3 walking, 0.5 under recoil; higher is faster
/// and wider. The sway is added on top of wherever other scripts put the object (e.g. the zoom
/// offset), and taken off again when the speed drops to 0.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public float positionShakeSpeed;

    /// <summary>
    /// Largest offset, in local units, at speed 1.
    /// </summary>
    const float Amount = 0.05f;
    /// <summary>
    /// Sway rate at speed 1.
    /// </summary>
    const float Frequency = 20f;

    Vector3 lastOffset;
    float phase;

    void Update()
    {
        Vector3 offset = Vector3.zero;
        if (positionShakeSpeed > 0)
        {
            phase += Time.deltaTime * positionShakeSpeed * Frequency;
            // Two unrelated rates on x and y keep the sway from tracing a plain line.
            offset = new Vector3(Mathf.Sin(phase * 1.3f), Mathf.Sin(phase * 1.7f + 1f), 0) * (Amount * positionShakeSpeed);
        }
        transform.localPosition = transform.localPosition - lastOffset + offset;
        lastOffset = offset;
    }
}
