// Replacement for the tank controller package's RTCCamera (not the package itself): the camera behind the tank.
using UnityEngine;

/// <summary>
/// Keeps its object behind and above the followed tank, looking at it, after each frame. Once
/// Destroyed is set the camera stays where it is.
/// </summary>
public class RTCCamera : MonoBehaviour
{
    public static RTCCamera Instance;

    public Transform target;
    public float distance = 10;
    public float height = 4;
    public bool Destroyed;

    void Awake()
    {
        Instance = this;
    }

    void LateUpdate()
    {
        if (Destroyed || !target) return;
        Vector3 back = -target.forward;
        back.y = 0;
        if (back.sqrMagnitude < 1e-6f) back = Vector3.back;
        transform.position = target.position + back.normalized * distance + Vector3.up * height;
        transform.LookAt(target);
    }
}
