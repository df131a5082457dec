// Replacement for the camera filter pack's Blur_Bloom effect (not the package itself): bloom settings, nothing drawn.
using UnityEngine;

/// <summary>A bloom on the camera it sits on, applied while enabled. No image is drawn here.</summary>
public class CameraFilterPack_Blur_Bloom : MonoBehaviour
{
    [Range(0, 10)] public float Amount = 4.5f;
    [Range(0, 1)] public float Glow = 0.5f;
}
