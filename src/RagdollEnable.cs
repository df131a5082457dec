using UnityEngine;

/// <summary>
/// Makes a body go limp: a turret gunner or tank crewman when he is shot or blown up, or a
/// character whose KillCharacter finds this component. The bones' Rigidbodies, kinematic while the
/// Animator drives them, are handed to physics.
/// </summary>
public class RagdollEnable : MonoBehaviour
{
    bool ragdollOn;

    public void EnableRagdoll()
    {
        if (ragdollOn)
            return;
        ragdollOn = true;

        Animator anim = GetComponent<Animator>();
        if (anim)
        {
            anim.enabled = false;
        }

        // The bones are children of this object; a Rigidbody on this object itself belongs to the
        // character as a whole and is left as it is.
        Rigidbody[] bones = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < bones.Length; i++)
        {
            if (bones[i].gameObject == gameObject)
                continue;

            bones[i].isKinematic = false;
            bones[i].useGravity = true;

            Collider boneCollider = bones[i].GetComponent<Collider>();
            if (boneCollider)
            {
                boneCollider.enabled = true;
            }
        }
    }
}
