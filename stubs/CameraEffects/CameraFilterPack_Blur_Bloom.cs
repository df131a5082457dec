// Replacement for the camera filter pack's Blur_Bloom effect (not the package itself): switched on and off, nothing drawn.
using UnityEngine;

/// <summary>A bloom on the camera it sits on, applied while enabled. No image is drawn here.</summary>
public class CameraFilterPack_Blur_Bloom : MonoBehaviour
{
}
