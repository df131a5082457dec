using UnityEngine;

/// <summary>
/// The third-person camera rig. Dragging ("Mouse X"/"Mouse Y", which the touch look zone feeds)
/// turns it around the player: yaw freely, pitch within limits, scaled by the "Aim" sensitivity
/// saved by SensitivityScript. The rotation is kept in world space, so the rig can sit under the
/// player without turning with it; it keeps its place from the player as he moves, also once
/// TempGameManager has detached it. A drag ends the tutorial's drag step.
/// </summary>
public class FreeCameraLook : MonoBehaviour
{
    public static FreeCameraLook Instance;

    /// <summary>
    /// Degrees per unit of drag at sensitivity 0.5.
    /// </summary>
    const float TurnSpeed = 3f;
    const float TiltMin = -45f;
    const float TiltMax = 60f;

    float lookAngle;
    float tiltAngle;
    bool takeAnglesFromTransform;
    /// <summary>
    /// The rig's place from the player, as it sits under him in the scene before TempGameManager
    /// detaches it.
    /// </summary>
    Vector3 offset;

    void Awake()
    {
        Instance = this;
        offset = transform.localPosition;
        TakeAngles();
    }

    void LateUpdate()
    {
        // Someone turned the rig directly (DisableCam then LookAt): carry on from there.
        if (takeAnglesFromTransform)
        {
            TakeAngles();
            takeAnglesFromTransform = false;
        }

        float sensitivity = PlayerPrefs.GetFloat("Aim");
        if (sensitivity <= 0)
        {
            sensitivity = 0.5f;
        }
        float turn = TurnSpeed * sensitivity * 2f;
        lookAngle += Input.GetAxis("Mouse X") * turn;
        tiltAngle = Mathf.Clamp(tiltAngle - Input.GetAxis("Mouse Y") * turn, TiltMin, TiltMax);

        transform.rotation = Quaternion.Euler(tiltAngle, lookAngle, 0);
        if (PlayerControl.Instance != null)
        {
            transform.position = PlayerControl.Instance.transform.position + offset;
        }

        // Dragging ends the tutorial's drag step, as the HUD ends the later ones.
        TutorialHandling tutorial = TutorialHandling.Instance;
        if (tutorial != null && tutorial.DragTheFinger && (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0))
        {
            tutorial.DragTheFinger = false;
            tutorial.MoveTheJoystickAndDragTheFinger = true;
            tutorial.OnlyOnceTrue();
        }
    }

    /// <summary>
    /// Turns the camera to look at point and carries on from that view.
    /// </summary>
    public void CameraLook(Vector3 point)
    {
        transform.LookAt(point);
        TakeAngles();
    }

    /// <summary>
    /// Lets the caller turn the rig itself (e.g. LookAt a target): the next frame the rig takes its
    /// angles from the rotation it is given instead of overwriting it.
    /// </summary>
    public void DisableCam()
    {
        takeAnglesFromTransform = true;
    }

    /// <summary>
    /// After a dialogue line: turns the camera toward the current objective when there is one,
    /// otherwise behind the player.
    /// </summary>
    public void TutorialLevelTarget()
    {
        if (PointsCollection.Object != null && PointsCollection.Object.activeInHierarchy)
        {
            CameraLook(PointsCollection.Object.transform.position);
        }
        else if (PlayerControl.Instance != null)
        {
            CameraLook(transform.position + PlayerControl.Instance.transform.forward);
        }
    }

    void TakeAngles()
    {
        Vector3 euler = transform.eulerAngles;
        lookAngle = euler.y;
        tiltAngle = Mathf.Clamp(Mathf.DeltaAngle(0, euler.x), TiltMin, TiltMax);
    }
}
