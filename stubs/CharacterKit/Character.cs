// Replacement for the character kit's Character (not the kit itself): a character's state, input and parts.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The physics body of a character, on the object with its Rigidbody and CharacterRagdollController.
/// In Awake it links its parts: the model's AnimatorMovement (which gets this character, this body
/// and its Rigidbody), the ragdoll, the weapons, and an ArtificialIntelligence beside it, which makes
/// the input an AI's. Each frame it turns the input into state: with control it moves on the input's
/// vertical axis and faces where its camera looks; without control it walks to moveTarget. Each fixed step the
/// model turns the body towards horizontalForward.
/// </summary>
public class Character : MonoBehaviour
{
    public CharacterInput input = new CharacterInput();

    public Animator animator;
    public AnimatorMovement animatorMovement;
    public CharacterRagdollController ragdoll;
    public WeaponsController weaponsController;
    public CharacterInteraction interaction;
    public Inventory inventory;
    public FootSteps footSteps;
    public CameraController cameraController;

    public Transform targetTransform;
    public Transform moveTarget;
    public Transform lookAtTarget;
    public Transform leftHandTarget;
    public List<GameObject> ItemsInHand = new List<GameObject>();

    public bool followPhysics = true;
    public float rotateSmoothnessAim = 0.3f;
    public float stopDistance = 0.5f;
    public LayerMask footPlacementLayer;
    public Vector3 footOffset;

    [HideInInspector] public Vector3 horizontalForward;
    [HideInInspector] public bool canControl = true;
    [HideInInspector] public bool isMove;
    [HideInInspector] public bool isAim;
    [HideInInspector] public bool isArmed;
    [HideInInspector] public bool isReloadWeapon;
    [HideInInspector] public bool takeNext;
    [HideInInspector] public int nextIndex;

    void Awake()
    {
        if (!ragdoll) ragdoll = GetComponentInChildren<CharacterRagdollController>(true);
        if (!animatorMovement) animatorMovement = GetComponentInChildren<AnimatorMovement>(true);
        if (!animator) animator = animatorMovement ? animatorMovement.GetComponent<Animator>() : GetComponentInChildren<Animator>(true);
        if (!weaponsController) weaponsController = GetComponentInChildren<WeaponsController>(true);
        if (!interaction) interaction = GetComponentInChildren<CharacterInteraction>(true);
        if (!inventory) inventory = GetComponentInChildren<Inventory>(true);
        if (!footSteps) footSteps = GetComponentInChildren<FootSteps>(true);
        if (!cameraController) cameraController = GetComponentInChildren<CameraController>(true);

        if (animatorMovement)
        {
            animatorMovement.character = this;
            animatorMovement.physicsTransform = transform;
            animatorMovement.physicsRigidbody = GetComponent<Rigidbody>();
        }
        var ai = GetComponent<ArtificialIntelligence>();
        if (ai)
        {
            ai.character = this;
            input.isAI = true;
        }

        if (!targetTransform) targetTransform = new GameObject(name + " Heading").transform;
        targetTransform.rotation = transform.rotation;
        if (!moveTarget) moveTarget = new GameObject(name + " Move Target").transform;
        moveTarget.position = transform.position;
        horizontalForward = transform.forward;
    }

    void Start()
    {
        isArmed = weaponsController && weaponsController.currentFirearm;
    }

    void Update()
    {
        if (ragdoll && !ragdoll.isAlive)
        {
            canControl = false;
            isMove = false;
            isAim = false;
            return;
        }

        if (canControl)
        {
            isMove = Mathf.Abs(input.vertical) > 0.1f;
            if (cameraController) horizontalForward = cameraController.transform.forward;
        }
        else
        {
            Vector3 toTarget = moveTarget.position - transform.position;
            toTarget.y = 0;
            isMove = toTarget.magnitude > stopDistance;
            if (isMove) horizontalForward = toTarget;
            else if (interaction && interaction.target && !interaction.isInteracting) interaction.StartInteraction();
        }
        isAim = input.isAim && isArmed && !isReloadWeapon;

        if (animator)
        {
            animator.SetBool("IsMove", isMove);
            animator.SetBool("IsAim", isAim);
            animator.SetFloat("Vertical", canControl ? input.vertical : (isMove ? 1 : 0));
        }
    }

    void FixedUpdate()
    {
        if (animatorMovement && (!ragdoll || ragdoll.isAlive)) animatorMovement.SetPositionRotation();
    }

    /// <summary>Takes the armed pose when a firearm is in hand.</summary>
    public void EngageArmPose()
    {
        isArmed = weaponsController && weaponsController.currentFirearm;
        if (animator) animator.SetBool("IsArmed", isArmed);
    }

    /// <summary>Draws the weapon of the slot; the model's UnholsterWeapon event puts it in the hand.</summary>
    public void WeaponSlot(int index)
    {
        takeNext = false;
        var w = weaponsController;
        if (!w || w.firearms == null || index < 0 || index >= w.firearms.Length) return;
        w.weaponIndex = index;
        w.currentFirearm = w.firearms[index];
        if (animator)
        {
            animator.SetInteger("WeaponIndex", index);
            animator.SetTrigger("Unholster");
        }
    }

    /// <summary>Starts a reload when a magazine is left for the weapon in hand; the model's events carry it out.</summary>
    public void ReloadWeapon()
    {
        var w = weaponsController;
        if (isReloadWeapon || !w || !w.currentFirearm) return;
        if (w.magazinesCount == null || w.weaponIndex >= w.magazinesCount.Length || w.magazinesCount[w.weaponIndex] < 1) return;
        isReloadWeapon = true;
        if (animator) animator.SetTrigger("Reload");
    }

    /// <summary>Walks to the object without player control; the interaction starts on arrival.</summary>
    public void StartGoToInteraction(InteractiveObject target)
    {
        if (!target || !interaction) return;
        interaction.target = target;
        canControl = false;
        moveTarget.position = target.transform.position;
    }
}
