using UnityEngine;

/// <summary>
/// Moves the player from InputHandler's joystick axes, relative to the camera, at speed (0.33 run,
/// 0.15 walk, 0 to hold still). Each frame it tells the Animator whether the player stands on the
/// ground ("OnGround") and StateManager whether the player is moving. In cover the sideways axis
/// slides the player along the cover's curve instead.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl Instance;

    public float speed = 0.15f;
    [HideInInspector]
    public CapsuleCollider capCol;
    /// <summary>
    /// The right hand; objectives place the planted bomb by it.
    /// </summary>
    public Transform RightHandPos;

    /// <summary>
    /// World units per second for each unit of speed: running at 0.33 covers about 6.6 units a
    /// second, walking at 0.15 covers 3.
    /// </summary>
    const float UnitsPerSecond = 20f;
    /// <summary>
    /// How quickly the player turns toward where he is going.
    /// </summary>
    const float TurnSpeed = 10f;
    /// <summary>
    /// The ground must lie within this distance below the feet.
    /// </summary>
    const float GroundDistance = 0.3f;

    Animator anim;
    StateManager state;
    InputHandler input;
    bool grounded;

    void Awake()
    {
        // Set here so that other scripts' Start can use it.
        Instance = this;
    }

    public void Init()
    {
        capCol = GetComponent<CapsuleCollider>();
        anim = GetComponent<Animator>();
        state = GetComponent<StateManager>();
        input = GetComponent<InputHandler>();
    }

    public void Tick()
    {
        // The ray starts inside the body so it is not fooled by uneven feet; the player's own layer
        // is ignored.
        RaycastHit hit;
        grounded = !state.OnGround && Physics.Raycast(transform.position + Vector3.up * 0.5f, Vector3.down, out hit, 0.5f + GroundDistance, ~(1 << gameObject.layer));
        anim.SetBool("OnGround", grounded);

        state.Moving = state.canMove && grounded && speed > 0 && new Vector2(input.Horizontal, input.Vertical).sqrMagnitude > 0.01f;
    }

    public void FixedTick()
    {
        if (state.inCover)
        {
            MoveAlongCover();
            return;
        }
        if (!state.canMove || !grounded || state.vaulting || state.prepareToJump)
        {
            return;
        }

        Vector3 camForward, camRight;
        CameraAxes(out camForward, out camRight);
        Vector3 move = camForward * input.Vertical + camRight * input.Horizontal;
        if (move.sqrMagnitude > 1)
        {
            move.Normalize();
        }

        transform.position += move * speed * UnitsPerSecond * Time.deltaTime;

        // With the weapon raised the player faces where the camera looks, otherwise where he goes.
        Vector3 face = state.Aim ? camForward : move;
        if (face.sqrMagnitude > 0.01f)
        {
            Quaternion target = Quaternion.LookRotation(face);
            transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * TurnSpeed);
        }
    }

    /// <summary>
    /// Moves coverPercentage along the cover curve with the sideways axis (right on the joystick is
    /// right on screen) and keeps the height the player had on taking cover. InputHandler takes
    /// cover only at a cover with a curve of some length.
    /// </summary>
    void MoveAlongCover()
    {
        CoverPositionPlayer cover = state.coverPos;
        if (Mathf.Abs(input.Horizontal) < 0.1f)
        {
            return;
        }
        Vector3 camForward, camRight;
        CameraAxes(out camForward, out camRight);

        // Which way along the curve is screen right here.
        float t = state.coverPercentage;
        Vector3 along = cover.curvePath.GetPointAt(Mathf.Min(t + 0.01f, 1)) - cover.curvePath.GetPointAt(Mathf.Max(t - 0.01f, 0));
        float sign = Vector3.Dot(along, camRight) >= 0 ? 1 : -1;

        state.coverDirection = input.Horizontal > 0 ? 1 : -1;
        float step = input.Horizontal * sign * speed * UnitsPerSecond * Time.deltaTime / cover.length;
        state.coverPercentage = Mathf.Clamp01(t + step);

        Vector3 pos = cover.curvePath.GetPointAt(state.coverPercentage);
        pos.y = state.PlayerYPos;
        transform.position = pos;
    }

    /// <summary>
    /// The camera's forward and right laid flat on the ground; the player's own when there is no
    /// camera.
    /// </summary>
    void CameraAxes(out Vector3 forward, out Vector3 right)
    {
        Transform view = Camera.main != null ? Camera.main.transform : transform;
        forward = view.forward;
        forward.y = 0;
        forward = forward.sqrMagnitude > 0.0001f ? forward.normalized : transform.forward;
        right = Vector3.Cross(Vector3.up, forward);
    }
}
