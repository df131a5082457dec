using UnityEngine;

/// <summary>
/// Keeps the camera out of walls: each frame it looks from the camera rig toward the camera's own
/// place and, if something is in the way, pulls the camera in front of it; the pull is taken off
/// again once the way is clear. Scripts that place the camera themselves (dialogue, stealth and
/// melee cameras) turn this off first.
/// </summary>
public class CameraCollision : MonoBehaviour
{
    /// <summary>
    /// Gap kept between the camera and the surface in the way.
    /// </summary>
    const float Padding = 0.2f;

    /// <summary>
    /// The local move this component made last frame.
    /// </summary>
    Vector3 lastPull;

    void LateUpdate()
    {
        transform.localPosition -= lastPull;
        lastPull = Vector3.zero;
        if (FreeCameraLook.Instance == null)
        {
            return;
        }

        Vector3 origin = FreeCameraLook.Instance.transform.position;
        Vector3 toCamera = transform.position - origin;
        float distance = toCamera.magnitude;
        if (distance < 0.001f)
        {
            return;
        }

        // The player's own colliders do not count.
        int mask = PlayerControl.Instance != null ? ~(1 << PlayerControl.Instance.gameObject.layer) : ~0;
        RaycastHit hit;
        if (Physics.Raycast(origin, toCamera / distance, out hit, distance, mask))
        {
            Vector3 before = transform.localPosition;
            transform.position = origin + toCamera / distance * Mathf.Max(0, hit.distance - Padding);
            lastPull = transform.localPosition - before;
        }
    }

    void OnDisable()
    {
        transform.localPosition -= lastPull;
        lastPull = Vector3.zero;
    }
}
