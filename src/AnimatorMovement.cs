/*
 * Drives a character's animated body from its Animator and links it to a separate physics body.
 * Root motion becomes either rigidbody velocity or a direct transform move, depending on
 * character.followPhysics. SetPositionRotation turns the physics body toward
 * character.horizontalForward and, when following physics, snaps this transform onto it. During
 * the IK pass it fades head look-at weight, pins the left hand to a target and plants each foot on
 * ground found by a downward raycast. The remaining small methods pass animation-timed actions
 * such as reloading, holstering, item handling and melee hits on to the character's components.
 */
using System.Collections;
using UnityEngine;

public class AnimatorMovement : MonoBehaviour {
    [HideInInspector]
    public Character character;
    [HideInInspector]
    public Rigidbody physicsRigidbody;
    [HideInInspector]
    public Transform physicsTransform;

    private Animator animator;
    /// <summary>
    /// Divisor for the Slerp rate in SetPositionRotation; smaller values turn faster.
    /// </summary>
    private float rotateSmoothness = 1;

    /// <summary>
    /// Head look-at IK weight; after Awake only ChangeLookAtWeight changes it.
    /// </summary>
    private float lookAtWeight;
    /// <summary>
    /// One-shot requests that LateUpdate consumes to fade lookAtWeight up to 1 or down to 0.
    /// </summary>
    [HideInInspector]
    public bool lookAtUpTrigger;
    [HideInInspector]
    public bool lookAtDownTrigger;
    [HideInInspector]
    public float leftHandWeight;

    protected Vector3 footPosL, footPosR;
    private AvatarIKGoal leftFoot, rightFoot;

    [HideInInspector]
    public float leftFootWeight;
    [HideInInspector]
    public float rightFootWeight;

    void Awake () {
        animator = GetComponent<Animator>();
        
        lookAtWeight = 1;
        lookAtUpTrigger = false;
        lookAtDownTrigger = false;
        leftHandWeight = 0;
    }

    void OnAnimatorMove () {
        if (character.followPhysics) {
            // Root motion is turned into a velocity so the rigidbody moves with collisions;
            // keeping the rigidbody's own vertical velocity lets gravity and falls continue
            // instead of being overwritten by the animation.
            var vel = animator.deltaPosition / Time.deltaTime;
            vel.y = physicsRigidbody.velocity.y;
            physicsRigidbody.velocity = vel;
        } else {
            // Without physics following, root motion is applied straight to the transform.
            transform.position += animator.deltaPosition;
            transform.rotation *= animator.deltaRotation;
        }
    }

    public void SetPositionRotation () {
        // Flattening the heading first keeps the angle, the cross product and the target
        // orientation in the horizontal plane.
        character.horizontalForward.y = 0;

        var cross = Vector3.Cross(physicsTransform.forward.normalized, character.horizontalForward.normalized);
        // Signed turn angle from current facing to desired heading, positive when cross.y is
        // negative, then clamped to ±30 degrees so the lean below stays bounded.
        var angleDif = Vector3.Angle(physicsTransform.forward.normalized, character.horizontalForward.normalized) * (cross.y < 0 ? 1 : -1);
        angleDif = Mathf.Clamp(angleDif, -30, 30);

        if (character.isAim || !character.canControl) {
            rotateSmoothness = character.rotateSmoothnessAim;
        } else {
            // Maps the dot product range -1..1 to 0.2..1. Facing the heading gives 1 and facing
            // away gives 0.2, so the Slerp rate deltaTime*3/rotateSmoothness rises from 3 to 15
            // times deltaTime the further the body must turn.
            rotateSmoothness =
                (Vector3.Dot(physicsTransform.forward.normalized, character.horizontalForward.normalized) + 1.5f) / 2.5f;
        }

        if (character.isAim || character.isMove) {
            // While moving or aiming, the target faces the heading and is rolled around the body's
            // forward axis in proportion to turn angle and vertical input, leaning the body into
            // turns.
            character.targetTransform.forward = character.horizontalForward;
            character.targetTransform.RotateAround(physicsTransform.position,
                physicsTransform.forward,
                angleDif * 0.5f * character.input.vertical / 5.204679f);
            physicsTransform.rotation = Quaternion.Slerp(physicsTransform.rotation,
                character.targetTransform.rotation,
                Time.deltaTime * 3 / rotateSmoothness);
        } else {
            // When idle, the target keeps the current flattened facing, so the Slerp only removes
            // tilt.
            character.targetTransform.forward =
                new Vector3(physicsTransform.forward.x, 0, physicsTransform.forward.z);
            physicsTransform.rotation = Quaternion.Slerp(physicsTransform.rotation,
                character.targetTransform.rotation,
                Time.deltaTime * 1 / character.rotateSmoothnessAim);
        }

        if (character.followPhysics) {
            // The visible transform is snapped to the physics body so the two stay together.
            transform.position = physicsTransform.position;
            transform.rotation = physicsTransform.rotation;
        }
    }

    void LateUpdate () {
        // Each trigger is cleared before its coroutine starts, so one request starts exactly one
        // fade.
        if (lookAtUpTrigger) {
            lookAtUpTrigger = false;
            StartCoroutine(ChangeLookAtWeight(1, 1));
        }

        if (lookAtDownTrigger) {
            lookAtDownTrigger = false;
            StartCoroutine(ChangeLookAtWeight(0, 1));
        }
    }

    void OnAnimatorIK() {
        character.animator.SetLookAtWeight(lookAtWeight);
        character.animator.SetLookAtPosition(character.lookAtTarget.position);

        character.animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, leftHandWeight);
        character.animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, leftHandWeight);
        character.animator.SetIKPosition(AvatarIKGoal.LeftHand, character.leftHandTarget.position);
        character.animator.SetIKRotation(AvatarIKGoal.LeftHand, character.leftHandTarget.rotation);

        // Foot weights come from animator float parameters, so the playing animation decides how
        // strongly each foot is planted.
        leftFootWeight = character.animator.GetFloat("leftFootWeight");
        rightFootWeight = character.animator.GetFloat("rightFootWeight");

        FootPlacement();
    }

    IEnumerator ChangeLookAtWeight (float target, float time) {
        var i = 0.0f;
        // i grows by deltaTime/time, so the fade ends after about time seconds. Lerping from the
        // current weight with a growing factor eases toward the target and reaches it exactly when
        // i hits 1, because Lerp clamps its factor.
        var rate = 1 / time;
        while (i < 1) {
            i += Time.deltaTime * rate;
            lookAtWeight = Mathf.Lerp(lookAtWeight, target, i);
            yield return null;
        }
    }

    void FootPlacement () {
        leftFoot = AvatarIKGoal.LeftFoot;
        rightFoot = AvatarIKGoal.RightFoot;

        PlaceFoot(footPosL, leftFoot, leftFootWeight);
        PlaceFoot(footPosR, rightFoot, rightFootWeight);
    }

    void PlaceFoot (Vector3 footPos, AvatarIKGoal goal, float weight) {
        character.animator.SetIKPositionWeight(goal, weight);
        character.animator.SetIKRotationWeight(goal, weight);
        footPos = character.animator.GetIKPosition(goal);
        RaycastHit hit;
        // The cast starts 1 unit above the animated foot and runs 2 units down, so ground up to 1
        // unit above or below the foot is found; with no hit, the IK position and rotation are
        // left unset.
        if (Physics.Raycast(footPos + Vector3.up, Vector3.down, out hit, 2f, character.footPlacementLayer)) {
            character.animator.SetIKPosition(goal, hit.point + character.footOffset);

            Vector3 footForward = character.animator.GetIKRotation(goal) * Vector3.forward;
            // Keeps the foot's heading projected onto the surface and uses the hit normal as up,
            // so the foot tilts with slopes.
            character.animator.SetIKRotation(goal, Quaternion.LookRotation(Vector3.ProjectOnPlane(footForward, hit.normal), hit.normal));
            footPos = hit.point;
        }
    }

    void StartInteraction () {
        character.interaction.StartInteraction();
    }

    void RetrieveControlToCharacter () {
        character.interaction.RetrieveControlToCharacter();
    }

    void EngageArmPose () {
        character.EngageArmPose();
    }

    void TakeNext () {
        if (character.takeNext) character.WeaponSlot(character.nextIndex);
    }

    /// <summary>
    /// Reparents the firearm at weaponIndex to the hand slot with the same index and zeroes its
    /// local pose so it sits on the slot's pivot; HolsterWeapon does the same with the spine slot.
    /// The index must be valid in both arrays.
    /// </summary>
    void UnholsterWeapon (int weaponIndex) {
        var weaponTransform = character.weaponsController.firearms[weaponIndex].transform;
        weaponTransform.parent = character.weaponsController.slotsHand[weaponIndex];
        weaponTransform.localPosition = Vector3.zero;
        weaponTransform.localRotation = Quaternion.identity;
    }

    void HolsterWeapon (int weaponIndex) {
        var weaponTransform = character.weaponsController.firearms[weaponIndex].transform;
        weaponTransform.parent = character.weaponsController.slotsSpine[weaponIndex];
        weaponTransform.localPosition = Vector3.zero;
        weaponTransform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Weapon 0 always gets left-hand IK back. Weapon 1 gets it only when the reload ended while
    /// aiming. A reload that ended without aiming re-engages the arm pose instead.
    /// </summary>
    void ReloadFinish () {
        character.isReloadWeapon = false;
        if (character.isAim) {
            character.isAim = false;

            if (character.weaponsController.weaponIndex == 1) {
                character.animatorMovement.leftHandWeight = 1;
            }
        } else {
            character.EngageArmPose();
        }
        if (character.weaponsController.weaponIndex == 0) {
            character.animatorMovement.leftHandWeight = 1;
        }
    }

    void ReloadClipDraw () {
        // Shows the clip model in hand and takes one magazine from the current weapon's count.
        character.weaponsController.clipsInHand[character.weaponsController.weaponIndex].SetActive(true);
        character.weaponsController.magazinesCount[character.weaponsController.weaponIndex]--;
    }

    void ReloadClipOut () {
        character.weaponsController.ReloadClipOut();
    }

    void ReloadClipIn () {
        character.weaponsController.ReloadClipIn();
    }

    void ReloadBreechMechanism () {
        character.weaponsController.ReloadBreechMechanism();
    }

    void PlayFootStepAudio () {
        character.footSteps.PlayFootStepAudio();
    }

    void UseItemFinished () {
        // Raising the trigger makes the next LateUpdate fade head look-at back to full weight.
        character.animatorMovement.lookAtUpTrigger = true;

        character.inventory.UseSelectedItem();
    }

    void ShowItem () {
        // Only the item at the inventory's selected visual index is shown; HideItem turns all of
        // them off.
        character.ItemsInHand[character.inventory.selectedItemVisualIndex].SetActive(true);
    }

    void HideItem () {
        for (var i = 0; i < character.ItemsInHand.Count; i++) {
            character.ItemsInHand[i].SetActive(false);
        }
    }

    void SetMeleeTrue () {
        // Sets the controller flag and the animator's IsMelee parameter together, so code state
        // and animation state match.
        character.weaponsController.isMelee = true;
        character.animator.SetBool(Animator.StringToHash("IsMelee"), true);
    }

    void SetMeleeFalse () {
        character.weaponsController.isMelee = false;
        character.animator.SetBool(Animator.StringToHash("IsMelee"), false);
    }

    void PlayMeleeSound () {
        character.weaponsController.PlayMeleeSound();
        // Each call subtracts the current melee weapon's damage once from every character in its
        // availableCharacters list other than this one.
        foreach (var other in character.weaponsController.currentFirearm.meleeWeapon.availableCharacters) {
            if (other != character) {
                other.ragdoll.health -= character.weaponsController.currentFirearm.meleeWeapon.damage;
            }
        }
    }

    void PlayInteractionAudio () {
        character.interaction.PlayInteractionAudio();
    }
}
