/*
 * Drives a tracked enemy tank from two inputs, accel and steer, that other components write.
 * Update passes them to CarMove for wheel-collider motor and brake torque, with a small
 * forward/reverse state machine that brakes to a near stop before changing direction. UpdateWheels
 * then places wheel meshes and track bones from ground contact and scrolls the track textures from
 * wheel rpm. FixedUpdate measures Speed and clears steer each physics step, and Start must run
 * first to build the wheels array that UpdateWheels reads. Sibling EnemyFireScript,
 * EnemyTankTurret and AudioHandlingScript components are fetched with GetComponent at each use
 * rather than cached.
 */
using UnityEngine;

public class EnemyTankController : MonoBehaviour
{

    /// <summary>
    /// Drop below the recorded start height for a wheel whose collider has no ground contact.
    /// </summary>
    public float wheelOffset = 0.1f;
    /// <summary>
    /// Gap kept between a grounded wheel's centre and its contact point, measured along the tank's
    /// up axis.
    /// </summary>
    public float wheelRadius = 0.13f;

    /// <summary>
    /// One entry per wheel collider, left side first; Start builds it and UpdateWheels reads it
    /// every frame, skipping null slots.
    /// </summary>
    protected WheelData[] wheels;
    /// <summary>
    /// The collider, wheel and bone arrays of each side pair by index, so entry i of each describes
    /// the same wheel and the wheel and bone arrays need at least as many entries as the collider
    /// array.
    /// </summary>
    public WheelCollider[] LeftChainCollider;
    public WheelCollider[] rightChainCollider;
    public Transform[] LeftChainWheel;
    public Transform[] leftTrackBones;
    public Transform[] RightChainWheel;
    public Transform[] rightTrackBones;
    public Transform[] DummyWheels;

    /// <summary>
    /// Start copies its localPosition into Rigidbody.centerOfMass, which is read in the body's
    /// local space.
    /// </summary>
    public Transform COM;


    public float maxSteer = 30;
    /// <summary>
    /// Torque level the torque field ramps toward once the tank moves in the requested direction;
    /// the sign comes from accel.
    /// </summary>
    public float maxAccel = 25;
    /// <summary>
    /// Brake torque set on every collider while idle or while switching direction.
    /// </summary>
    public float maxBrake = 50;

    /// <summary>
    /// Ground speed in km/h, refreshed in FixedUpdate and compared with MaxSpeed and the 1 km/h
    /// stop threshold.
    /// </summary>
    float Speed;
    public float MaxSpeed;


    /// <summary>
    /// Rate of the torque ramp; the per-frame Lerp fraction is Time.deltaTime × AccelerationSpeed,
    /// clamped to 1.
    /// </summary>
    public float AccelerationSpeed;

    /// <summary>
    /// Current motor torque magnitude; it ramps up while driving, and ZeroTorque resets it after a
    /// stop so the next start ramps from zero.
    /// </summary>
    float torque;

    float t;

    /// <summary>
    /// Throttle input: positive drives forward, negative reverse, and zero brakes when steer is
    /// also zero; EnemyTankMovement writes 0.7 and EnemyTankTurret writes 0.
    /// </summary>
    [HideInInspector]
    public float accel;
    /// <summary>
    /// This class only tests whether steer is zero, and FixedUpdate resets it to zero every physics
    /// step.
    /// </summary>
    [HideInInspector]
    public float steer;

    /// <summary>
    /// Forword or Reverse becomes true only once Speed drops below 1 while that direction is
    /// requested; Brake is set by both brake methods, cleared only when driving in a settled
    /// direction, and while true CarMove leaves the brake torque in place.
    /// </summary>
    bool Reverse;
    bool Forword;
    bool Brake;
    float rpm;

    int val;

    public GameObject[] WheelDustParticles;

    public GameObject[] exhaustSmoke;

    public GameObject rightTrack;
    public GameObject leftTrack;


    /// <summary>
    /// Track texture scroll positions, kept in [0, 1) and advanced by each wheel's rpm share in
    /// UpdateWheels.
    /// </summary>
    protected float leftTrackTextureOffset = 0.0f;
    protected float rightTrackTextureOffset = 0.0f;

    public float trackTextureSpeed;

    Rigidbody rigid;

    /// <summary>
    /// Static, so one value is shared by every instance; each wheel overwrites it, leaving the
    /// state of the last wheel processed.
    /// </summary>
    public static bool OnGround = false;
    bool Once = true;

    public float rotateOnStandTorque = 3500;

    void Start()
    {
        rigid = GetComponent<Rigidbody>();
        GetComponent<Rigidbody>().centerOfMass = COM.localPosition;

        // Sized for both sides; left wheels fill slots 0 up to the left count minus one, and the
        // right side starts at idx.
        wheels = new WheelData[LeftChainCollider.Length + rightChainCollider.Length];

        int idx = 0;
        for (int i = 0; i < LeftChainCollider.Length; i++)
            wheels[i + idx] = SetupWheels(LeftChainWheel[i], LeftChainCollider[i], leftTrackBones[i]);


        // The right side's start index comes from the object's name first, then its tag: 7 for the
        // object named Tank, 5 for the Russian tags and 6 for the American ones. When idx equals
        // the left count the halves fill the array exactly; a smaller idx lets right wheels
        // overwrite left ones, a larger one leaves null slots, and running past the end throws
        // IndexOutOfRangeException. An object matching none of these gets no right-side entries.
        if (gameObject.name == "Tank")
        {
            idx = 7;
            for (int i = 0; i < rightChainCollider.Length; i++)
                wheels[i + idx] = SetupWheels(RightChainWheel[i], rightChainCollider[i], rightTrackBones[i]);
        }
        else if (gameObject.tag == "EnemyRussianTank")
        {
            idx = 5;
            for (int i = 0; i < rightChainCollider.Length; i++)
                wheels[i + idx] = SetupWheels(RightChainWheel[i], rightChainCollider[i], rightTrackBones[i]);
        }
        else if (gameObject.tag == "EnemyRussianTank2")
        {
            idx = 5;
            for (int i = 0; i < rightChainCollider.Length; i++)
                wheels[i + idx] = SetupWheels(RightChainWheel[i], rightChainCollider[i], rightTrackBones[i]);
        }
        else if (gameObject.tag == "EnemyAmericanTank")
        {
            idx = 6;
            for (int i = 0; i < rightChainCollider.Length; i++)
                wheels[i + idx] = SetupWheels(RightChainWheel[i], rightChainCollider[i], rightTrackBones[i]);
        }
        else if (gameObject.tag == "EnemyAmericanTank2")
        {
            idx = 6;
            for (int i = 0; i < rightChainCollider.Length; i++)
                wheels[i + idx] = SetupWheels(RightChainWheel[i], rightChainCollider[i], rightTrackBones[i]);
        }
    }


    /// <summary>
    /// Records the wheel's starting localPosition, which UpdateWheels uses as the airborne rest
    /// height.
    /// </summary>
    WheelData SetupWheels(Transform wheel, WheelCollider col, Transform bone)
    {
        return new WheelData
        {
            wheelTransform = wheel,
            col = col,
            wheelStartPos = wheel.transform.localPosition,
            bones = bone
        };
    }

    void FixedUpdate()
    {
        // Converts m/s to km/h: 10 m/s gives 36.
        Speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;

        // Because steer is cleared every physics step, a writer has to set it again each frame to
        // keep it nonzero.
        steer = 0;
    }

    void CalculateWheelPosition()
    {
        for (int i = 0; i < LeftChainCollider.Length; i++)
        {
            Vector3 startPos = LeftChainCollider[i].transform.localPosition;
            LeftChainWheel[i].transform.localPosition = startPos;
            leftTrackBones[i].transform.localPosition = new Vector3(startPos.x, startPos.y - 0.8f, startPos.z);
            rigid.AddRelativeTorque(Vector3.up * 1 * 2.0f, ForceMode.Acceleration);
        }

        for (int i = 0; i < rightChainCollider.Length; i++)
        {
            Vector3 startPos = rightChainCollider[i].transform.localPosition;
            RightChainWheel[i].transform.localPosition = startPos;
            rightTrackBones[i].transform.localPosition = new Vector3(startPos.x, startPos.y - 0.8f, startPos.z);
        }
    }

    /// <summary>
    /// CarMove runs before the direction logic below, so it uses the torque and Brake values left
    /// from the previous frame.
    /// </summary>
    void Update()
    {

        //moves vehicle
        CarMove(accel, steer);

        //rotates car wheels
        UpdateWheels();
        Smoke();


        // While Forword is false the tank brakes and plays the brake sound; only when Speed falls
        // below 1 km/h does Forword become true, so later frames ramp torque instead. Clearing
        // Reverse means switching back needs another stop.
        if (accel > 0)
        {

            if (!Forword)
            {
                BrakeSound();

                if (Speed < 1)
                {
                    Forword = true;
                }
                Reverse = false;
                // Cancels every ZeroTorque queued by ApplyBrake, so torque is not zeroed a second
                // after the tank starts moving again.
                CancelInvoke("ZeroTorque");
                ApplyBrake_WhenForwordAndBackSwitch();
            }
            else
            {

                Once = true;
                Brake = false;
                CancelInvoke("ZeroTorque");
                OffBrakeSound();
                // With torque 0, maxAccel 25, deltaTime 0.02 and AccelerationSpeed 5 the fraction
                // is 0.1, so torque becomes 2.5, then 4.75 the next frame.
                torque = Mathf.Lerp(torque, maxAccel, Time.deltaTime * AccelerationSpeed);
            }
        }


        // Mirror of the forward case; torque still ramps toward the positive maxAccel because
        // CarMove multiplies it by the negative accel.
        if (accel < 0)
        {
            if (!Reverse)
            {
                BrakeSound();

                if (Speed < 1)
                {
                    Reverse = true;
                }
                Forword = false;
                CancelInvoke("ZeroTorque");
                ApplyBrake_WhenForwordAndBackSwitch();
            }

            else
            {
                OffBrakeSound();
                Once = true;
                Brake = false;
                CancelInvoke("ZeroTorque");
                torque = Mathf.Lerp(torque, maxAccel, Time.deltaTime * AccelerationSpeed);
            }

        }


        // When idle, EnemyFireScript gets its recoil back from TempRecoilForce and its hinge
        // enabled if the turret rotator has no Rigidbody; while moving, recoil is zeroed.
        if (accel == 0 && steer == 0)
        {
            if (GetComponent<EnemyTankTurret>().rotator.GetComponent<Rigidbody>() == null)
            {
                GetComponent<EnemyFireScript>().EnableHingeJoint();
            }

            GetComponent<EnemyFireScript>().RecoilForce = GetComponent<EnemyFireScript>().TempRecoilForce;
        }

        else
        {
            // GetComponentInChildren also searches this GameObject, so the tank's own Rigidbody
            // satisfies this test.
            if (GetComponentInChildren<Rigidbody>())
            {
                GetComponent<EnemyFireScript>().DisableHingeJoint();
            }

            GetComponent<EnemyFireScript>().RecoilForce = 0.0f;
        }

    }


    void UpdateWheels()
    {
        float delta = Time.deltaTime;

        foreach (WheelData w in wheels)
        {

            // Null entries come from right-side start indexes that leave gaps.
            if (w != null)
            {
                //calculate wheel position when in air and ground
                WheelHit hit;
                // pos starts from where the wheel mesh was left last frame, so the correction
                // below is relative to that position.
                Vector3 pos = w.wheelTransform.localPosition;
                if (w.col.GetGroundHit(out hit))
                {
                    // Moves pos.y by how far the wheel centre sits above the contact point along
                    // the tank's up axis beyond wheelRadius: a centre 0.5 above the hit with
                    // radius 0.13 lowers pos.y by 0.37, and a centre nearer than the radius raises
                    // it.
                    pos.y -= Vector3.Dot(w.wheelTransform.position - hit.point, transform.up) - wheelRadius;

                    // Per-model vertical offsets for the track bone and wheel mesh relative to the
                    // corrected height; an object matching none of these names or tags leaves both
                    // unmoved.
                    if (gameObject.name == "Tank")
                    {
                        w.bones.localPosition = new Vector3(pos.x, pos.y - 0.3f, pos.z);
                        w.wheelTransform.localPosition = new Vector3(pos.x, pos.y + 0.6f, pos.z);
                    }
                    else if (gameObject.tag == "EnemyRussianTank")
                    {
                        w.bones.localPosition = new Vector3(pos.x, pos.y - 0.7f, pos.z);
                        w.wheelTransform.localPosition = new Vector3(pos.x, pos.y - 0.3f, pos.z);
                    }
                    else if (gameObject.tag == "EnemyRussianTank2")
                    {
                        w.bones.localPosition = new Vector3(pos.x, pos.y - 0.8f, pos.z);
                        w.wheelTransform.localPosition = new Vector3(pos.x, pos.y - 0.4f, pos.z);
                    }
                    else if (gameObject.tag == "EnemyAmericanTank")
                    {
                        w.bones.localPosition = new Vector3(pos.x, pos.y - 2.32f, pos.z);
                        w.wheelTransform.localPosition = new Vector3(pos.x, pos.y - 2.1f, pos.z);
                    }
                    else if (gameObject.tag == "EnemyAmericanTank2")
                    {
                        w.bones.localPosition = new Vector3(pos.x, pos.y - 0.18f, pos.z);
                        w.wheelTransform.localPosition = new Vector3(pos.x, pos.y + 0.05f, pos.z);
                    }

                    OnGround = true;
                }

                else
                {
                    // Airborne wheels hang at their start height minus wheelOffset: a start y of
                    // 0.5 with offset 0.1 gives 0.4, before the per-model offsets below.
                    pos.y = w.wheelStartPos.y - wheelOffset;

                    if (gameObject.name == "Tank")
                    {
                        w.bones.localPosition = new Vector3(pos.x, pos.y - 0.8f, pos.z);
                        w.wheelTransform.localPosition = new Vector3(pos.x, pos.y + 0.03f, pos.z);
                    }
                    else if (gameObject.tag == "EnemyRussianTank")
                    {
                        w.bones.localPosition = new Vector3(pos.x, pos.y - 0.25f, pos.z);
                        w.wheelTransform.localPosition = new Vector3(pos.x, pos.y + 0.04f, pos.z);
                    }
                    else if (gameObject.tag == "EnemyRussianTank2")
                    {
                        w.bones.localPosition = new Vector3(pos.x, pos.y - 0.35f, pos.z);
                        w.wheelTransform.localPosition = new Vector3(pos.x, pos.y + 0.03f, pos.z);
                    }
                    else if (gameObject.tag == "EnemyAmericanTank")
                    {
                        w.bones.localPosition = new Vector3(pos.x, pos.y - 0.21f, pos.z);
                        // Subtracting -0.01 raises the wheel by 0.01.
                        w.wheelTransform.localPosition = new Vector3(pos.x, pos.y - -0.01f, pos.z);
                    }
                    else if (gameObject.tag == "EnemyAmericanTank2")
                    {
                        w.bones.localPosition = new Vector3(pos.x, pos.y - 0.25f, pos.z);
                        w.wheelTransform.localPosition = new Vector3(pos.x, pos.y - 0.02f, pos.z);
                    }


                    OnGround = false;
                }

                //works out direction of wheel turn
                w.rotation = Mathf.Repeat(
                    w.rotation + delta * w.col.rpm * 360.0f / 60.0f, 360.0f
                );
                // w.rotation now holds the spin angle in [0, 360), advancing rpm × 360 / 60
                // degrees per second. For example, 60 rpm over a 0.02 s frame adds 7.2°.
                w.wheelTransform.localRotation = Quaternion.Euler(
                     w.rotation,
                     w.col.steerAngle,
                     90);

                // Every dummy wheel copies the rotation of the wheel being processed, so after the
                // loop they match the last non-null wheel.
                for (int i = 0; i < DummyWheels.Length; i++)
                    DummyWheels[i].transform.localRotation = (w.wheelTransform.localRotation);


                // Each wheel scrolls only its own side's track, by its share of that side's rpm,
                // so over the loop a track advances once by its wheels' mean rpm.
                bool leftWheel = System.Array.IndexOf(LeftChainCollider, w.col) >= 0;
                // Example: five left wheels at 100 rpm give 20 each, so with trackTextureSpeed 1
                // and a 0.02 s frame the left offset grows by 0.02 × 20 / 60 ≈ 0.0067 per wheel,
                // about 0.033 per frame.
                rpm = w.col.rpm / (leftWheel ? LeftChainCollider.Length : rightChainCollider.Length);

                // These two tags scroll along U, the x offset, while every other tank scrolls
                // along V; offsets are negated, so positive rpm moves the texture toward negative
                // coordinates.
                if (gameObject.tag == "EnemyRussianTank" || gameObject.tag == "EnemyAmericanTank")
                {
                    // The offsets wrap into [0, 1).
                    leftTrackTextureOffset = Mathf.Repeat(leftTrackTextureOffset + delta * (leftWheel ? rpm : 0) * trackTextureSpeed / 60.0f, 1.0f);
                    // Renderer.material gives this renderer its own material instance, so each
                    // tank's track scrolls independently.
                    leftTrack.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(-leftTrackTextureOffset, 0.0f));


                    rightTrackTextureOffset = Mathf.Repeat(rightTrackTextureOffset + delta * (leftWheel ? 0 : rpm) * trackTextureSpeed / 60.0f, 1.0f);
                    rightTrack.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(-rightTrackTextureOffset, 0.0f));
                }
                else
                {
                    leftTrackTextureOffset = Mathf.Repeat(leftTrackTextureOffset + delta * (leftWheel ? rpm : 0) * trackTextureSpeed / 60.0f, 1.0f);
                    leftTrack.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, -leftTrackTextureOffset));


                    rightTrackTextureOffset = Mathf.Repeat(rightTrackTextureOffset + delta * (leftWheel ? 0 : rpm) * trackTextureSpeed / 60.0f, 1.0f);
                    rightTrack.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, -rightTrackTextureOffset));
                }

            }

        }




    }

    /// <summary>
    /// Turns the hull toward the turret's target by moving the target into tank space; while the
    /// yaw rate is under 1 rad/s it adds a yaw acceleration of 2, left when x &lt; -1 and right
    /// when x &gt; 1, with none inside that 2-unit band.
    /// </summary>
    public virtual void Aim()
    {
        var localEnemyPosition = transform.InverseTransformPoint(GetComponent<EnemyTankTurret>().Target.transform.position);


        if (Mathf.Abs(rigid.angularVelocity.y) < 1)
        {
            if (localEnemyPosition.x < -1)
                rigid.AddRelativeTorque(Vector3.up * -1 * 2, ForceMode.Acceleration);
            else if (localEnemyPosition.x > 1)
                rigid.AddRelativeTorque(Vector3.up * 1 * 2, ForceMode.Acceleration);
        }
    }

    /// <summary>
    /// The parameters shadow the accel and steer fields; with both zero the tank brakes, otherwise
    /// drive torque is applied only while Brake is false.
    /// </summary>
    void CarMove(float accel, float steer)
    {


        if (accel == 0 && steer == 0)
        {
            ApplyBrake();
        }

        else
        {
            if (!Brake)
            {
                // Below MaxSpeed both sides get the same motor torque, for example accel 0.7 ×
                // torque 25 = 17.5; at or above it motor torque is zero and the tank coasts with
                // brakes released.
                if (Speed < MaxSpeed)
                {
                    for (int i = 0; i < rightChainCollider.Length; i++)
                    {
                        rightChainCollider[i].brakeTorque = 0;
                        rightChainCollider[i].motorTorque = accel * torque;

                    }
                    for (int i = 0; i < LeftChainCollider.Length; i++)
                    {
                        LeftChainCollider[i].brakeTorque = 0;
                        LeftChainCollider[i].motorTorque = accel * torque;

                    }
                }
                else
                {
                    for (int i = 0; i < rightChainCollider.Length; i++)
                    {
                        rightChainCollider[i].brakeTorque = 0;
                        rightChainCollider[i].motorTorque = accel * 0;

                    }
                    for (int i = 0; i < LeftChainCollider.Length; i++)
                    {
                        LeftChainCollider[i].brakeTorque = 0;
                        LeftChainCollider[i].motorTorque = accel * 0;

                    }
                }
            }
        }
    }

    void HandleRotation(Vector3 h, Vector3 v)
    {

        Vector3 targetDir = transform.position + h + v - transform.position;
        targetDir.y = 0;

        if (accel != 0.0f || steer != 0.0f)
        {


            if (Vector3.Angle(transform.forward, targetDir) != 0.0f && Quaternion.Angle(transform.rotation, Quaternion.LookRotation(targetDir)) != 0.0f)
            {
                rigid.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDir), 0.5f * Time.deltaTime);
                transform.GetComponentInChildren<Rigidbody>().rotation = rigid.rotation;
            }
        }
    }

    void ApplyBrake()
    {
        // Every idle frame below 1 km/h queues another ZeroTorque one second later; the
        // CancelInvoke calls in Update drop them all once input returns.
        if (Speed < 1)
        {
            Invoke("ZeroTorque", 1);
        }
        Brake = true;

        for (int i = 0; i < LeftChainCollider.Length; i++)
            LeftChainCollider[i].brakeTorque = maxBrake;

        for (int i = 0; i < rightChainCollider.Length; i++)
            rightChainCollider[i].brakeTorque = maxBrake;


    }

    /// <summary>
    /// Same brake as ApplyBrake without queuing ZeroTorque, so torque built up before the switch is
    /// kept.
    /// </summary>
    void ApplyBrake_WhenForwordAndBackSwitch()
    {

        Brake = true;

        for (int i = 0; i < LeftChainCollider.Length; i++)
            LeftChainCollider[i].brakeTorque = maxBrake;

        for (int i = 0; i < rightChainCollider.Length; i++)
            rightChainCollider[i].brakeTorque = maxBrake;

    }

    void ZeroTorque()
    {
        torque = 0;
    }



    void Smoke()
    {
    }

    /// <summary>
    /// Called each frame by Update while the tank brakes to change direction; OffBrakeSound is its
    /// counterpart once driving.
    /// </summary>
    public void BrakeSound()
    {
        GetComponent<AudioHandlingScript>().StopIdleEngineSound();
        GetComponent<AudioHandlingScript>().BrakeSound();
        GetComponent<AudioHandlingScript>().StopRunningEngineSound();
    }

    public void OffBrakeSound()
    {
        GetComponent<AudioHandlingScript>().StopIdleEngineSound();
        GetComponent<AudioHandlingScript>().StopBrakeSound();
        GetComponent<AudioHandlingScript>().RunningEngineSound();
    }

    public void IdleEngineSound()
    {
        GetComponent<AudioHandlingScript>().IdleEngineSound();
        GetComponent<AudioHandlingScript>().StopRunningEngineSound();
        GetComponent<AudioHandlingScript>().StopBrakeSound();
    }

    public void StopIdleEngineSound()
    {
        GetComponent<AudioHandlingScript>().StopIdleEngineSound();
        GetComponent<AudioHandlingScript>().StopRunningEngineSound();
        GetComponent<AudioHandlingScript>().StopBrakeSound();

    }

    /// <summary>
    /// Per-wheel state; rotation carries the spin angle in degrees from one frame to the next.
    /// </summary>
    public class WheelData
    {
        public Transform wheelTransform;
        public WheelCollider col;
        public Transform bones;
        public Vector3 wheelStartPos;
        public float rotation;
    }
}
