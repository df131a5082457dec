// Replacement for the character kit's CharacterRagdollController (not the kit itself): health and ragdoll switch.
using System.Linq;
using UnityEngine;

/// <summary>
/// Health of a character and its ragdoll, on the character's root. The character is alive while
/// health is above 0. At the end of each frame the ragdoll follows that: when it dies the body
/// parts' rigidbodies stop being kinematic and their colliders turn solid, the root's own rigidbody
/// turns kinematic and its collider off, and the model's Animator stops; reviving undoes it.
/// Body parts found in the children without a ragdoll get this one.
/// </summary>
public class CharacterRagdollController : MonoBehaviour
{
    public float health = 100;
    public BodyPartAlive shootTargetBodyPart;

    Animator animator;
    Rigidbody[] bodyRigidbodies;
    Collider[] bodyColliders;
    bool isRagdoll;

    public bool isAlive => health > 0;

    void Awake()
    {
        var parts = GetComponentsInChildren<BodyPartAlive>(true);
        foreach (var part in parts)
            if (!part.ragdoll) part.ragdoll = this;
        if (!shootTargetBodyPart && parts.Length > 0) shootTargetBodyPart = parts[0];
        bodyRigidbodies = GetComponentsInChildren<Rigidbody>(true).Where(r => r.gameObject != gameObject).ToArray();
        bodyColliders = GetComponentsInChildren<Collider>(true).Where(c => c.gameObject != gameObject).ToArray();
        animator = GetComponentInChildren<Animator>(true);
        SetRagdoll(!isAlive);
    }

    void LateUpdate()
    {
        if (isRagdoll == isAlive) SetRagdoll(!isAlive);
    }

    /// <summary>Turns the ragdoll on (the body falls loose) or off (the animation drives it).</summary>
    void SetRagdoll(bool on)
    {
        isRagdoll = on;
        foreach (var body in bodyRigidbodies)
            if (body) body.isKinematic = !on;
        foreach (var col in bodyColliders)
            if (col) col.isTrigger = !on;
        var root = GetComponent<Rigidbody>();
        if (root) root.isKinematic = on;
        var rootCollider = GetComponent<Collider>();
        if (rootCollider) rootCollider.enabled = !on;
        if (animator) animator.enabled = !on;
        var character = GetComponent<Character>();
        if (character && on) character.canControl = false;
    }
}
