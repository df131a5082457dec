using UnityEngine;

/// <summary>
/// The player's arm and head IK. Every physics tick it finds targetLookPos (where the camera looks),
/// turns the active aim holder toward it, eases curAimWeight toward targetAimWeight and moves the
/// hand goals toward the current shoulder handlers' targets at slerpSpeed. OnAnimatorIK hands the
/// result to the Animator. Init runs from OptimizeCode before WeaponManager.Init.
/// </summary>
public class IK_Handler_Player : MonoBehaviour
{
    public static IK_Handler_Player Instance;

    /// <summary>
    /// Aim weight change per second: 2 for pistols, 3 for rifles (set by WeaponManager).
    /// </summary>
    public static float CurAimWeightSpeed = 3;
    /// <summary>
    /// Both hands on the weapon (rifles, or a pistol in each hand); otherwise only the right hand.
    /// </summary>
    public static bool TwoHandedWeapon;
    /// <summary>
    /// Set while the arms are raised into the current holder's pose; cleared when they are lowered.
    /// </summary>
    public static bool TargetWieghtInverse;

    /// <summary>
    /// Off while an animation owns the body (vault, melee, stealth, hacking); firing waits for it.
    /// </summary>
    public bool ActiveIK = true;
    public GameObject RightShoulderIkHandler;
    public GameObject LeftShoulderIkHandler;
    public float targetAimWeight;
    public float curAimWeight;
    /// <summary>
    /// How fast the hand goals follow the targets: 500 snaps for a shot, 1 eases down, 2 after a jump.
    /// </summary>
    public float slerpSpeed = 1;
    /// <summary>
    /// Weight of the left hand on the current weapon's CoverLeftHand point while in cover.
    /// </summary>
    public float inCovreLeftHand;
    public Vector3 targetLookPos;

    Animator anim;
    StateManager state;
    IK_ShoulderHandler rightHandler;
    IK_ShoulderHandler leftHandler;
    Vector3 rightHandPos, leftHandPos, rightElbowPos, leftElbowPos;
    Quaternion rightHandRot = Quaternion.identity, leftHandRot = Quaternion.identity;

    /// <summary>
    /// Distance of the look point when the camera ray hits nothing.
    /// </summary>
    const float LookDistance = 100f;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        anim = GetComponent<Animator>();
        state = GetComponent<StateManager>();
        init();
    }

    /// <summary>
    /// Picks up the shoulder handlers after RightShoulderIkHandler/LeftShoulderIkHandler change.
    /// </summary>
    public void init()
    {
        rightHandler = RightShoulderIkHandler ? RightShoulderIkHandler.GetComponent<IK_ShoulderHandler>() : null;
        leftHandler = LeftShoulderIkHandler ? LeftShoulderIkHandler.GetComponent<IK_ShoulderHandler>() : null;
    }

    public void FixedTick()
    {
        FindLookPosition();
        AimHolder();

        bool ikOn = ActiveIK && !state.DisableIK && !state.Reloading && !state.vaulting;
        targetAimWeight = (ikOn && TargetWieghtInverse) ? 1 : 0;
        curAimWeight = Mathf.MoveTowards(curAimWeight, targetAimWeight, Time.deltaTime * CurAimWeightSpeed);

        float coverHand = (ikOn && state.inCover && CoverLeftHand() != null) ? 1 : 0;
        inCovreLeftHand = Mathf.MoveTowards(inCovreLeftHand, coverHand, Time.deltaTime * CurAimWeightSpeed);

        float follow = Mathf.Clamp01(Time.deltaTime * slerpSpeed);
        if (rightHandler && rightHandler.HandTarget)
        {
            rightHandPos = Vector3.Lerp(rightHandPos, rightHandler.HandTarget.position, follow);
            rightHandRot = Quaternion.Slerp(rightHandRot, rightHandler.HandTarget.rotation, follow);
            if (rightHandler.ElbowTarget)
                rightElbowPos = Vector3.Lerp(rightElbowPos, rightHandler.ElbowTarget.position, follow);
        }
        if (leftHandler && leftHandler.HandTarget)
        {
            leftHandPos = Vector3.Lerp(leftHandPos, leftHandler.HandTarget.position, follow);
            leftHandRot = Quaternion.Slerp(leftHandRot, leftHandler.HandTarget.rotation, follow);
            if (leftHandler.ElbowTarget)
                leftElbowPos = Vector3.Lerp(leftElbowPos, leftHandler.ElbowTarget.position, follow);
        }
    }

    /// <summary>
    /// Drops all IK weights at once, e.g. when a melee takedown ends.
    /// </summary>
    public void ZeroIKValues()
    {
        targetAimWeight = 0;
        curAimWeight = 0;
        inCovreLeftHand = 0;
    }

    /// <summary>
    /// The point at the centre of the main camera's view: the first solid thing hit (ignoring the
    /// player's own layer and trigger zones such as sight spheres) or a point far ahead.
    /// </summary>
    void FindLookPosition()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return;
        }
        Ray ray = new Ray(cam.transform.position, cam.transform.forward);
        RaycastHit hit;
        if (Physics.Raycast(ray.origin, ray.direction, out hit, LookDistance, ~(1 << gameObject.layer), QueryTriggerInteraction.Ignore))
        {
            targetLookPos = hit.point;
        }
        else
        {
            targetLookPos = ray.GetPoint(LookDistance);
        }
    }

    /// <summary>
    /// The weapon's aiming holder (parent of the shoulder handlers) points at targetLookPos, so the
    /// raised hands follow the aim. The relaxed holder is left as it is.
    /// </summary>
    void AimHolder()
    {
        if (RightShoulderIkHandler == null || WeaponManager.Instance == null || WeaponManager.Instance.newWeapon == null)
        {
            return;
        }
        GameObject aimHolder = WeaponManager.Instance.newWeapon.ikHolder;
        Transform holder = RightShoulderIkHandler.transform.parent;
        if (aimHolder == null || holder == null || holder != aimHolder.transform)
        {
            return;
        }
        Vector3 dir = targetLookPos - holder.position;
        if (dir.sqrMagnitude > 0.0001f)
        {
            holder.rotation = Quaternion.LookRotation(dir);
        }
    }

    GameObject CoverLeftHand()
    {
        if (WeaponManager.Instance == null || WeaponManager.Instance.ReturnCurrentWeapon() == null)
        {
            return null;
        }
        return WeaponManager.Instance.ReturnCurrentWeapon().CoverLeftHand;
    }

    void OnAnimatorIK(int layerIndex)
    {
        // Init has not run yet.
        if (anim == null)
        {
            return;
        }

        anim.SetLookAtWeight(curAimWeight);
        anim.SetLookAtPosition(targetLookPos);

        anim.SetIKPositionWeight(AvatarIKGoal.RightHand, curAimWeight);
        anim.SetIKRotationWeight(AvatarIKGoal.RightHand, curAimWeight);
        anim.SetIKPosition(AvatarIKGoal.RightHand, rightHandPos);
        anim.SetIKRotation(AvatarIKGoal.RightHand, rightHandRot);
        anim.SetIKHintPositionWeight(AvatarIKHint.RightElbow, curAimWeight);
        anim.SetIKHintPosition(AvatarIKHint.RightElbow, rightElbowPos);

        // The left hand holds the weapon only when it is two-handed; in cover it may rest on the
        // weapon's CoverLeftHand point instead.
        float leftWeight = TwoHandedWeapon ? curAimWeight : 0;
        Vector3 leftPos = leftHandPos;
        Quaternion leftRot = leftHandRot;
        GameObject coverHand = CoverLeftHand();
        if (inCovreLeftHand > 0 && coverHand != null)
        {
            leftPos = Vector3.Lerp(leftHandPos, coverHand.transform.position, inCovreLeftHand);
            leftRot = Quaternion.Slerp(leftHandRot, coverHand.transform.rotation, inCovreLeftHand);
            leftWeight = Mathf.Max(leftWeight, inCovreLeftHand);
        }
        anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, leftWeight);
        anim.SetIKRotationWeight(AvatarIKGoal.LeftHand, leftWeight);
        anim.SetIKPosition(AvatarIKGoal.LeftHand, leftPos);
        anim.SetIKRotation(AvatarIKGoal.LeftHand, leftRot);
        anim.SetIKHintPositionWeight(AvatarIKHint.LeftElbow, TwoHandedWeapon ? curAimWeight : 0);
        anim.SetIKHintPosition(AvatarIKHint.LeftElbow, leftElbowPos);
    }
}
