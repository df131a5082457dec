using UnityEngine;

/// <summary>
/// Keeps the camera out of walls: each frame it looks from the camera rig toward the camera's
/// resting place and, if something is in the way, pulls the camera in front of it. Scripts that
/// place the camera themselves (dialogue, stealth and melee cameras) turn this off first.
/// </summary>
public class CameraCollision : MonoBehaviour
{
    /// <summary>
    /// Gap kept between the camera and the surface in the way.
    /// </summary>
    const float Padding = 0.2f;

    Vector3 restLocalPosition;

    void Awake()
    {
        restLocalPosition = transform.localPosition;
    }

    void LateUpdate()
    {
        if (transform.parent == null)
        {
            return;
        }
        Vector3 rest = transform.parent.TransformPoint(restLocalPosition);
        Vector3 origin = FreeCameraLook.Instance != null ? FreeCameraLook.Instance.transform.position : transform.parent.position;
        Vector3 toCamera = rest - origin;
        float distance = toCamera.magnitude;

        transform.localPosition = restLocalPosition;
        if (distance < 0.001f)
        {
            return;
        }

        // The player's own colliders do not count.
        int mask = PlayerControl.Instance != null ? ~(1 << PlayerControl.Instance.gameObject.layer) : ~0;
        RaycastHit hit;
        if (Physics.Raycast(origin, toCamera / distance, out hit, distance, mask))
        {
            transform.position = origin + toCamera / distance * Mathf.Max(0, hit.distance - Padding);
        }
    }
}
