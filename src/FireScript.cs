/*
 * Awake caches the turret's Rigidbody and the starting cooldown and recoil values; Update then
 * either fires or counts the cooldown down, and always advances the barrel's two-stage recoil
 * animation. A shot spawns the shell at bulletSpawnPosition, or at the aim camera when
 * TankButtonHandler reports aiming, and pushes it along its own forward axis. The animation tilts
 * Body to an x angle of 10 and then back to 0, driven by the recoil and originalPos flags.
 */
using UnityEngine.UI;
using System;
using UnityEngine;

/// <summary>
/// Player cannon. It fires on LeftControl or when Fire is set, spawns the projectile and smoke,
/// applies recoil, plays a sound, and cools down for cooldownCounter seconds.
/// </summary>
public class FireScript : MonoBehaviour
{

    public GameObject projectile;
    public GameObject bulletSpawnPosition;

    public GameObject Turret;

    /// <summary>
    /// Seconds between shots; Update counts it down while coolingdown and restores it from
    /// originalCounter.
    /// </summary>
    public float cooldownCounter = 1;
    public float force;

    public float RecoilForce;

    private float originalCounter;
    [HideInInspector]
    public bool coolingdown;

    public GameObject Body;

    bool recoil = false;

    bool originalPos;

    HingeJoint joint;

    JointLimits jointRotationLimit;

    float inputSteer;

    public GameObject groundSmoke;
    public GameObject fireSmoke;

    public int maximumRotationLimit = 160;

    public bool useLimitsForRotation = true;

    public float thrust = 100000;

    /// <summary>
    /// Set by other code to request one shot; Update clears it when it fires, and a request made
    /// during cooldown waits until cooldown ends.
    /// </summary>
    [HideInInspector]
    public bool Fire;

    Rigidbody rigid;

    public static FireScript Instance;

    public HingeJointProperties hingeJointProperties;

    /*
     * Add Rigidbody to your Turret else recoil will not work
     */

    void Awake()
    {
        // Instance is set only for an active object, so with several the last active one to wake
        // is kept.
        if (gameObject.activeInHierarchy)
        {
            Instance = this;
        }
        // TempRecoilForce keeps the configured recoil so it can be restored after RecoilForce is
        // zeroed.
        TempRecoilForce = RecoilForce;

        if (this.Turret.GetComponent<Rigidbody>())
            rigid = this.Turret.GetComponent<Rigidbody>();


        originalCounter = cooldownCounter;

    }

    [HideInInspector]
    public float TempRecoilForce;

    public void EnableHingeJoint()
    {
    }

    public void DisableHingeJoint()
    {
    }

    void Update()
    {
        if (!coolingdown)
        {
            if (Input.GetKeyDown(KeyCode.LeftControl) || Fire)
            {
                Fire = false;
                GameObject shell;

                if (!TankButtonHandler.Instance.aimButtoninfo.Aim)
                {
                    print("No Aim");
                    shell = Instantiate(projectile, bulletSpawnPosition.transform.position, bulletSpawnPosition.transform.rotation);
                    
                }
                else
                {
                    print("Aim");
                    shell = Instantiate(projectile, TankButtonHandler.Instance.aimButtoninfo.CameraObj.transform.position, TankButtonHandler.Instance.aimButtoninfo.CameraObj.transform.rotation);

                }

                // An impulse changes the shell's velocity by force divided by its mass.
                shell.GetComponent<Rigidbody>().AddForce(shell.transform.forward * force, ForceMode.Impulse);

                coolingdown = true;
                recoil = true;
                // Clearing originalPos stops any return to rest in progress, so the back tilt
                // starts over.
                originalPos = false;

                Instantiate(groundSmoke, transform.position, transform.rotation);

                if (fireSmoke)
                {
                    fireSmoke.GetComponent<ParticleSystem>().Emit(5);
                }

                if (rigid)
                    rigid.AddForce(-Turret.transform.forward * RecoilForce, ForceMode.VelocityChange);

                GetComponent<AudioHandlingScript>().ShootSound();
            }
        }
        else
        {
            // With cooldownCounter 1 at 60 frames per second this lasts about 60 frames.
            cooldownCounter -= Time.deltaTime;
            if (cooldownCounter <= 0)
            {
                cooldownCounter = originalCounter;
                coolingdown = false;
            }
        }
        TurretBackRecoil();
        TurretForwardRecoil();
    }


    void TurretBackRecoil()
    {
        if (recoil)
        {
            Vector3 newRot = new Vector3(10, 0, 0);
            // Each frame covers deltaTime × 5 of the remaining Euler distance, 0.1 in a 0.02 s
            // frame, and snaps to the target within 0.01, which hands over to TurretForwardRecoil
            // in the same Update.
            if (Vector3.Distance(Body.transform.localEulerAngles, newRot) > 0.01f)
            {
                Body.transform.localEulerAngles = Vector3.Lerp(Body.transform.localEulerAngles, newRot, Time.deltaTime * 5);
            }
            else
            {
                Body.transform.localEulerAngles = newRot;
                recoil = false;
                originalPos = true;
            }
        }
    }
    void TurretForwardRecoil()
    {
        if (originalPos)
        {
            Vector3 newRot = new Vector3(0, 0, 0);
            if (Vector3.Distance(Body.transform.localEulerAngles, newRot) > 0.01f)
            {
                Body.transform.localEulerAngles = Vector3.Lerp(Body.transform.localEulerAngles, newRot, Time.deltaTime * 5);
            }
            else
            {
                Body.transform.localEulerAngles = newRot;
                originalPos = false;
            }
        }
    }
}

/// <summary>
/// Serializable so the field shows as a nested group in the Inspector.
/// </summary>
[System.Serializable]
public class HingeJointProperties
{
    public Rigidbody rigid;

    public Vector3 Anchor, Axis, ConnectedAnchor;

    public bool Spring;

    public float SpringDamper;
}
