using UnityEngine;

/// <summary>
/// Spawns the visual effects of weapons: explosions and bullet impacts. It sits on the player root
/// and is reached through Instance.
/// </summary>
public class WeaponEffects : MonoBehaviour
{
    public static WeaponEffects Instance;

    public GameObject Explosion;
    /// <summary>
    /// Spawned where a bullet hits a character (a collider with CharacterStats above it, or tagged
    /// Flesh).
    /// </summary>
    public GameObject BloodImpact;
    /// <summary>
    /// Spawned where a bullet hits anything else.
    /// </summary>
    public GameObject SurfaceImpact;
    /// <summary>
    /// Hole left on a surface; it sticks to the object that was hit.
    /// </summary>
    public GameObject BulletHole;
    /// <summary>
    /// Seconds before a spawned explosion or impact is removed. Bullet holes stay twice as long.
    /// </summary>
    public float EffectLifetime = 5f;

    void Awake()
    {
        Instance = this;
    }

    public void ExplosionEffect(Vector3 position)
    {
        if (Explosion)
        {
            GameObject effect = Instantiate(Explosion, position, Quaternion.identity);
            Destroy(effect, EffectLifetime);
        }
    }

    /// <summary>
    /// Effect of one bullet at point on hitCollider, facing away from the surface along normal.
    /// noImpact skips the particles, noHole the bullet hole; characters never get a hole.
    /// </summary>
    public void ImpactEffects(Collider hitCollider, Vector3 point, bool noImpact, bool noHole, Vector3 normal)
    {
        if (hitCollider == null)
            return;

        bool flesh = hitCollider.tag == "Flesh" || hitCollider.GetComponentInParent<CharacterStats>();
        Quaternion facing = normal == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(normal);

        if (!noImpact)
        {
            GameObject impact = flesh ? BloodImpact : SurfaceImpact;
            if (impact)
            {
                GameObject effect = Instantiate(impact, point, facing);
                Destroy(effect, EffectLifetime);
            }
        }

        if (!noHole && !flesh && BulletHole)
        {
            // Lifted a little off the surface so it is not hidden inside it.
            GameObject hole = Instantiate(BulletHole, point + normal * 0.01f, facing);
            hole.transform.parent = hitCollider.transform;
            Destroy(hole, EffectLifetime * 2);
        }
    }
}
