// Replacement for the character kit's camera controller (not the kit itself): what the character's view aims at.
using UnityEngine;

/// <summary>
/// The character's view (a camera, or an AI's eyes). cameraTarget is the point it looks at; after
/// each frame aimBodyPart is the body part its centre ray hits first within aimRange, if any.
/// </summary>
public class CameraController : MonoBehaviour
{
    public Transform cameraTarget;
    public float aimRange = 100;

    [HideInInspector] public BodyPartAlive aimBodyPart;

    void Awake()
    {
        if (!cameraTarget) cameraTarget = new GameObject(name + " Camera Target").transform;
    }

    void LateUpdate()
    {
        RaycastHit hit;
        aimBodyPart = Physics.Raycast(transform.position, transform.forward, out hit, aimRange)
            ? hit.collider.GetComponent<BodyPartAlive>() : null;
    }
}
