/*
 * Drives the character's Animator and jump physics from StateManager flags. Init must run before
 * FixedTick because it caches the Animator, Rigidbody, StateManager and main camera. Each
 * FixedTick updates aim-blend floats, runs the jump while State.OnGround is true, then copies
 * StateManager flags into Animator parameters. GoAirborne starts a jump, JumpingLogic applies one
 * impulse and later looks for ground, and NormalPosition clears the jump state for the next one.
 */
using UnityEngine;
 
public class AnimationControl : MonoBehaviour
{
    [HideInInspector]
    public Animator anim;
    /// <summary>
    /// Static, so every instance shares the camera set by the latest Init.
    /// </summary>
    public static Transform cam;
    Rigidbody rigidBody;
    Vector3 targetUpDistance;
    /// <summary>
    /// Guards targetUpDistance so the jump target is fixed once, at the jump's first tick.
    /// </summary>
    bool storeTargetUpDis;
    [HideInInspector]
    public float airTimer;
    [HideInInspector]
    public bool aimingJump;
    [HideInInspector]
    public bool AddJumpForce;
    bool rotateToJump;
    Vector3 jumpDirection;
    public static AnimationControl Instance;
    StateManager State;
    [HideInInspector]
    public float h;
    [HideInInspector]
    public float v;
    public void Init()
    {
        Instance = this;
        anim = GetComponent<Animator>();
        cam = Camera.main.transform;
        rigidBody = GetComponent<Rigidbody>();
        State = GetComponent<StateManager>();
    }
    public void FixedTick()
    {
        FindAngles();
        // GoAirborne sets State.OnGround true and NormalPosition sets it false, so JumpingLogic
        // runs only between those two calls.
        if(State.OnGround == true)
        {
            JumpingLogic();
        }
        State.Aimming = anim.GetBool("Aimming");
        anim.SetBool("onAir", State.OnGround);
        anim.SetBool("Cover", State.inCover);
        anim.SetInteger("CoverDirection", State.coverDirection);
        anim.SetBool("CrouchToUpAim", State.crouchCover);
        anim.SetFloat("Stance", State.stance);
        anim.SetBool("AimAtSides", State.aimAtSides);
    }
    void FindAngles()
    {
		Ray ray = new Ray(transform.position, transform.forward);
		// Aims at a point 200 units ahead of the character, taken relative to the camera;
		// normalised in camera space, z is the forward share and x the sideways share, each within
		// -1..1.
		Vector3 targetPos = ray.GetPoint(200) - cam.position;
		Vector3 direction = cam.InverseTransformDirection(targetPos).normalized;
		if (Instance.anim.GetBool("OnGround") == true)
		{
			// The 0.1 damping eases the parameter toward the new value instead of snapping it.
			anim.SetFloat("AimFront", direction.z, .1F, Time.deltaTime);
			anim.SetFloat("AimSides", direction.x, .1F, Time.deltaTime);
		}
	}
    public void GoAirborne()
    {
        State.OnGround = true;
        aimingJump = true;
    }
    void JumpingLogic()
    {
        airTimer += Time.deltaTime;
        // For the first 0.5 s of airTimer, drag is zero and a single impulse is applied; after
        // that the code only checks for ground.
        if (airTimer < 0.5f)
        {
            rigidBody.drag = 0;
            if (storeTargetUpDis == false)
            {
                // With world-up transform axes the target is 1.5 forward and 1.5 up, so the
                // normalised impulse points 45 degrees up and forward at magnitude 600.
                targetUpDistance = transform.position + transform.forward * 1.5f + new Vector3(0, 1.5f, 0);
                storeTargetUpDis = true;
            }
            if (AddJumpForce == false)
            {

                CancelInvoke("increaseMassfunc");

                rigidBody.AddForce((targetUpDistance - transform.position).normalized * 600f, ForceMode.Impulse);
                AddJumpForce = true;
            }
        }
        else
        {
            // A hit within 0.3 units below counts as landing; until then nothing resets and
            // airTimer keeps growing.
            if (Physics.Raycast(transform.position, -transform.up, out RaycastHit hit, 0.3f))
            {
                PlayerControl.Instance.transform.GetChild(0).transform.localPosition = new Vector3(0.264f, 1.63f, 0f);
                PlayerControl.Instance.transform.GetChild(1).transform.localPosition = new Vector3(0.264f, 1.63f, 0f);
                ButtonController.Instance.DeactiveAutoTarget();
                // Time slow is ended on landing only when its button is not being held.
                if (ButtonController.Instance.TImeSlowButtonPressed == false)
                {
                    ButtonController.Instance.EndTimeSlowFunction();
                }
                NormalPosition();
                ButtonController.Instance.GetUp();
            }
        }
    }
    public void NormalPosition()
    {
        // Clearing these lets the next GoAirborne store a new target and apply a fresh impulse;
        // drag 4 restores ground damping.
        State.OnGround = false;
        State.Aim = true;
        airTimer = 0;
        rigidBody.drag = 4;
        storeTargetUpDis = false;
        AddJumpForce = false;
    }
}
