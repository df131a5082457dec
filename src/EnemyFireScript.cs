using UnityEngine;

/// <summary>
/// An enemy tank's cannon, FireScript without the player's input: EnemyTankTurret sets Fire while
/// its barrel points at the player. Each shot launches the projectile, puffs smoke, kicks the
/// turret back and plays the shot sound; the cannon then cools down for cooldown seconds.
/// </summary>
public class EnemyFireScript : MonoBehaviour
{
    public GameObject projectile;
    public GameObject bulletSpawnPosition;
    /// <summary>
    /// The turret that recoils. Its Rigidbody and HingeJoint exist only while the tank stands
    /// still (EnableHingeJoint / DisableHingeJoint).
    /// </summary>
    public GameObject Turret;
    public float cooldown = 3f;
    public float force;
    public GameObject fireSmoke;
    public HingeJointProperties hingeJointProperties;

    public float RecoilForce;
    /// <summary>
    /// RecoilForce as set in the scene. EnemyTankController zeroes RecoilForce while the tank moves
    /// and restores it from here.
    /// </summary>
    [HideInInspector]
    public float TempRecoilForce;
    [HideInInspector]
    public bool Fire;

    float cooldownTimer;

    void Awake()
    {
        TempRecoilForce = RecoilForce;
    }

    void Update()
    {
        if (cooldownTimer > 0)
        {
            cooldownTimer -= Time.deltaTime;
            return;
        }

        if (Fire)
        {
            // One request, one shot: the turret raises Fire again while it stays on target.
            Fire = false;
            cooldownTimer = cooldown;

            GameObject shell = Instantiate(projectile, bulletSpawnPosition.transform.position, bulletSpawnPosition.transform.rotation);
            if (shell.GetComponent<Rigidbody>())
            {
                shell.GetComponent<Rigidbody>().AddForce(shell.transform.forward * force, ForceMode.Impulse);
            }

            if (fireSmoke)
            {
                fireSmoke.GetComponent<ParticleSystem>().Emit(5);
            }

            if (Turret.GetComponent<Rigidbody>())
            {
                Turret.GetComponent<Rigidbody>().AddForce(-Turret.transform.forward * RecoilForce, ForceMode.VelocityChange);
            }

            if (GetComponent<AudioHandlingScript>())
            {
                GetComponent<AudioHandlingScript>().ShootSound();
            }
        }
    }

    /// <summary>
    /// Hangs the turret on a sprung hinge so a shot can kick it back. Does nothing when the hinge
    /// is already there.
    /// </summary>
    public void EnableHingeJoint()
    {
        if (Turret.GetComponent<HingeJoint>())
            return;

        if (!Turret.GetComponent<Rigidbody>())
        {
            Turret.AddComponent<Rigidbody>();
        }

        HingeJoint joint = Turret.AddComponent<HingeJoint>();
        joint.connectedBody = hingeJointProperties.rigid;
        joint.anchor = hingeJointProperties.Anchor;
        joint.axis = hingeJointProperties.Axis;
        joint.connectedAnchor = hingeJointProperties.ConnectedAnchor;
        joint.useSpring = hingeJointProperties.Spring;
        JointSpring spring = joint.spring;
        spring.damper = hingeJointProperties.SpringDamper;
        joint.spring = spring;
    }

    /// <summary>
    /// Takes the hinge and the turret's Rigidbody off again, so the turret moves rigidly with the
    /// driving tank. Does nothing when there is no hinge.
    /// </summary>
    public void DisableHingeJoint()
    {
        HingeJoint joint = Turret.GetComponent<HingeJoint>();
        if (joint == null)
            return;

        Destroy(joint);
        if (Turret.GetComponent<Rigidbody>())
        {
            Destroy(Turret.GetComponent<Rigidbody>());
        }
    }
}
