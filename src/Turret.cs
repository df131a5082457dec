using UnityEngine;

/// <summary>
/// A mounted gun manned by an enemy gunner. It idles until target is set (by the player's shots or
/// rocket blasts nearby, or by a security camera that spots him), then turns Gun towards the
/// target and fires every FireRate seconds. A shot that reaches the player takes Damage off his
/// health bar. Killing the gunner or blowing up the gun removes this component, which stops it.
/// </summary>
public class Turret : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// The part that turns to aim; this object when not set.
    /// </summary>
    public Transform Gun;
    /// <summary>
    /// Where the shots start, at the barrel's tip; Gun when not set.
    /// </summary>
    public Transform Muzzle;
    public float TurnSpeed = 60f;
    public float FireRate = 0.3f;
    public float Range = 80f;
    /// <summary>
    /// Part of the player's health bar (0..1) taken by one hit.
    /// </summary>
    public float Damage = 0.02f;
    public ParticleSystem MuzzleFlash;
    public AudioSource GunSound;

    float shotTimer;

    void Update()
    {
        if (target == null)
            return;

        Transform gun = Gun ? Gun : transform;
        // Aims one unit above the target's pivot, at the body rather than the feet.
        Vector3 toTarget = target.position + Vector3.up - gun.position;
        if (toTarget == Vector3.zero)
            return;

        gun.rotation = Quaternion.RotateTowards(gun.rotation, Quaternion.LookRotation(toTarget), TurnSpeed * Time.deltaTime);

        shotTimer -= Time.deltaTime;
        // Fires only once the gun points within 5 degrees of the target and it is in range.
        if (shotTimer <= 0 && toTarget.magnitude <= Range && Vector3.Angle(gun.forward, toTarget) < 5f)
        {
            shotTimer = FireRate;
            Shoot(gun);
        }
    }

    void Shoot(Transform gun)
    {
        if (MuzzleFlash)
        {
            MuzzleFlash.Play();
        }
        if (GunSound)
        {
            GunSound.Play();
        }

        Transform muzzle = Muzzle ? Muzzle : gun;
        RaycastHit hit;
        if (Physics.Raycast(muzzle.position, gun.forward, out hit, Range))
        {
            PlayerHealth player = hit.transform.GetComponentInParent<PlayerHealth>();
            if (player && player.HealthBar.fillAmount > 0)
            {
                player.HealthBar.fillAmount -= Damage;
                if (player.HealthBar.fillAmount <= 0)
                {
                    player.Died();
                }
            }
        }
    }
}
