// Replacement for the tank controller package's RTCCamera (not the package itself): the camera behind the tank.
using UnityEngine;

/// <summary>The tank camera. Destroyed is set once the tank is destroyed.</summary>
public class RTCCamera : MonoBehaviour
{
    public static RTCCamera Instance;

    public bool Destroyed;

    void Awake()
    {
        Instance = this;
    }
}
