/*
 * Runs the player's melee takedown of a nearby enemy. Trigger contacts store one enemy in Target
 * and show the attack button. Pressing it, through MeeleAttackButtonFunc, kills the target,
 * switches to the stealth camera, moves the player beside the target and strips the enemy from the
 * manager lists in DisableEnemy. DisableEnemy then schedules ActiveWeapon and DeactiveMeeleAttack
 * four seconds later, which restore buttons, firing, IK, the weapon model and the default camera,
 * and clear Target. StealthAnimationStart and DisableEnemy use Target without a check, so they
 * rely on MeeleAttackButtonFunc having validated it.
 */
using UnityEngine;

public class MeleeAttack : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several instances exist the last one to wake is the one other scripts
    /// reach.
    /// </summary>
    public static MeleeAttack Instance;
    public GameObject MeleeAttackButton;           
    public GameObject Target;
    /// <summary>
    /// Set true when a takedown begins; RotateTowardsTarget turns the player only while this is
    /// true and Target is set.
    /// </summary>
    bool StartMeele;
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Adopts the first entering character whose team is not 0 and whose EnemyAI has a target;
    /// while Target is held, later arrivals are ignored.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<CharacterStats>() != null )
        {
            if (col.GetComponent<CharacterStats>().team != 0)
            {
                if(Target == null)
                {
                    if (col.GetComponent<EnemyAI>().target)
                    {
                        Target = col.gameObject;
                        MeleeAttackButton.gameObject.SetActive(true);
                    }                    
                }
            }
        }
    }
    /// <summary>
    /// Any leaving character whose team is not 0 hides the button and clears Target, whether or not
    /// it is the stored one.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (col.GetComponent<CharacterStats>() != null )
        {           
            if(col.GetComponent<CharacterStats>().team != 0)
            {
                MeleeAttackButton.gameObject.SetActive(false);
                Target = null;
            }
        }
    }
    public void StealthAnimationStart()
    {
        // CameraCollision is turned off so it cannot move the stealth camera away from the fixed
        // local pose written next; StealthAnimationEnd turns it back on.
        Stealth.Instance.StealthCam.transform.GetComponent<CameraCollision>().enabled = false;
        Stealth.Instance.StealthCam.transform.localPosition = new Vector3(1.974f, 1.780117f, -0.743f);
        Stealth.Instance.StealthCam.transform.localEulerAngles = new Vector3(18.839f, -70.99001f, 0);
        Stealth.Instance.StealthCam.GetComponent<Animator>().enabled = false;
        // Only the default Camera component is disabled, so its object keeps running while the
        // stealth camera renders.
        Stealth.Instance.DefaultCam.GetComponent<Camera>().enabled = false;

        // The player and target animators are flagged in the same call, so both sides of the
        // takedown start on the same frame.
        AnimationControl.Instance.anim.SetBool("Melee", true);
        Target.GetComponent<Animator>().SetInteger("MeeleHitNum", 1);
        Target.GetComponent<Animator>().SetBool("MeeleHits", true);
        Stealth.Instance.StealthCam.gameObject.SetActive(true);        
    }

    public void StealthAnimationEnd()
    {
        // Undoes the component switches from StealthAnimationStart; the stealth camera keeps the
        // local position and angles set there.
        Stealth.Instance.StealthCam.transform.GetComponent<CameraCollision>().enabled = true;
        Stealth.Instance.StealthCam.GetComponent<Animator>().enabled = true;
        Stealth.Instance.DefaultCam.GetComponent<Camera>().enabled = true;
        Stealth.Instance.StealthCam.gameObject.SetActive(false);
    }
    /// <summary>
    /// Turns only around the vertical axis, because the target point is moved to the player's
    /// height before LookRotation. The Slerp fraction is deltaTime times 25: a 0.016 s frame covers
    /// 0.4 of the remaining angle, and from 0.04 s up the fraction reaches 1 and the player snaps
    /// to face the target.
    /// </summary>
    public void RotateTowardsTarget()
    {
        if (StartMeele && Target)
        {
            Vector3 playerPos = PlayerControl.Instance.transform.position;
            var rotation = Quaternion.LookRotation(new Vector3(Target.transform.position.x, playerPos.y, Target.transform.position.z) - playerPos, Vector3.up);
            PlayerControl.Instance.transform.rotation = Quaternion.Slerp(PlayerControl.Instance.transform.rotation, rotation, Time.deltaTime * 25f);
        }
    }
    /// <summary>
    /// All four checks must pass (Target set, has CharacterStats, team not 0, health above 0); any
    /// failure only hides the button.
    /// </summary>
    public void MeeleAttackButtonFunc()
    {
        if (Target != null)
        {
            if (Target.GetComponent<CharacterStats>())
            {
                if (Target.GetComponent<CharacterStats>().team != 0)
                {
                    if (Target.GetComponent<CharacterStats>().health > 0)
                    {
                        AnimationControl.Instance.anim.GetLayerWeight(2);
                        AnimationControl.Instance.anim.SetLayerWeight(2, 0);
                        // Firing stays off until DeactiveMeeleAttack sets FireEnabled back to
                        // true.
                        HandleShooting.Instance.FireEnabled = false;
                        SoundEffectsHelper.Instance.PunchingSoundEffect();
                        Stealth.Instance.RemoveFromDogSigth(Target.transform.gameObject);
                        MeleeAttackButton.gameObject.SetActive(false);
                        StartMeele = true;
                        if (Target.GetComponentInChildren<ActivePlayerStealth>())
                        {
                            Target.GetComponentInChildren<ActivePlayerStealth>().transform.gameObject.SetActive(false);
                        }

                        // The target is killed first. Its NavMeshAgent and its body and head
                        // capsule colliders are then disabled, so it stops moving and no longer
                        // collides while the animation plays.
                        Target.GetComponent<CharacterStats>().MeeleDeath();                        
                        Target.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                        Target.GetComponent<CapsuleCollider>().enabled = false;
                        if (Target.GetComponent<EnemyAI>().Head)
                        {
                            Target.GetComponent<EnemyAI>().Head.GetComponent<CapsuleCollider>().enabled = false;
                        }                        
                        // StealthAnimationStart reads Target, which is still set at this point.
                        StealthAnimationStart();
                        // The held weapon model stays hidden until ActiveWeapon or
                        // DeactiveMeeleAttack shows it again.
                        transform.parent.GetComponent<WeaponManager>().ReturnCurrentWeapon().weaponModel.gameObject.SetActive(false);
                        for(int i = 0; i < Stealth.Instance.DisableButtonsDuringStealthKill.Length; i++)
                        {
                            Stealth.Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(false);
                        }
                        PlayerControl.Instance.GetComponent<Rigidbody>().isKinematic = true;
                        // The offset is rotated into the target's facing and added to its
                        // position, which places the player 1 unit in front of the target and 0.2
                        // to its right. For example, a target at (5,0,5) facing world +X turns
                        // (0.2,0,1) into (1,0,-0.2), which gives (6,0,4.8).
                        Vector3 TargetPos = Target.transform.TransformDirection(new Vector3(0.2f, 0f, 1f));
                        TargetPos = TargetPos + Target.transform.position;

                        AnimationControl.Instance.GetComponent<Rigidbody>().position = TargetPos;
                        PlayerControl.Instance.GetComponent<Rigidbody>().isKinematic = false;
                        // Both animators switch to root motion, Normal update mode and
                        // CullUpdateTransforms; DeactiveMeeleAttack restores only the player's
                        // animator.
                        Target.transform.GetComponent<Animator>().applyRootMotion = true;
                        Target.transform.GetComponent<Animator>().updateMode = AnimatorUpdateMode.Normal;
                        Target.transform.GetComponent<Animator>().cullingMode = AnimatorCullingMode.CullUpdateTransforms;

                        AnimationControl.Instance.anim.applyRootMotion = true;
                        AnimationControl.Instance.anim.updateMode = AnimatorUpdateMode.Normal;
                        AnimationControl.Instance.anim.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
                        IK_Handler_Player.Instance.ActiveIK = false;
                        DisableEnemy();
                    }
                    else
                    {
                        MeleeAttackButton.gameObject.SetActive(false);
                    }
                }
                else
                {
                    MeleeAttackButton.gameObject.SetActive(false);
                }
            }
            else
            {
                MeleeAttackButton.gameObject.SetActive(false);
            }
        }
        else
        {
            MeleeAttackButton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Uses the same placement as the takedown start but further out, 1.4 units in front of the
    /// target and 0.4 to its right, in the target's own orientation. It does nothing once Target is
    /// cleared.
    /// </summary>
    public void KickAdjusPos()
    {
        if (Target)
        {            
            Vector3 TargetPos = Target.transform.TransformDirection(new Vector3(0.4f, 0f, 1.4f));
            TargetPos = TargetPos + Target.transform.position;
            AnimationControl.Instance.GetComponent<Rigidbody>().position = TargetPos;
        }
    }
    /// <summary>
    /// Detaches the dead target from the enemy systems: it is hidden from camera visibility, its
    /// minimap item is destroyed, it is removed from the manager's update lists and AllEnemies, and
    /// it is barred from further stealth kills. It then schedules the end of the takedown.
    /// </summary>
    void DisableEnemy()
    {
        Target.GetComponent<AI.IKHandler>().SeenByCamera.Visible = false;

        if (Target.transform.GetComponent<MinimapRadar.MinimapItem>())
        {
            Target.transform.GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
        }


        if (Target.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(Target.transform.GetComponent<EnemyAI>()))
        {
            Target.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(Target.transform.GetComponent<EnemyAI>());
        }
        if (Target.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(Target.transform.GetComponent<EnemyAI>()))
        {
            Target.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(Target.transform.GetComponent<EnemyAI>());
        }
        Target.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(Target.transform.GetComponent<EnemyAI>());
        Target.GetComponent<EnemyAI>().EnemyCanStealth = false;
        if (Target.transform.GetComponent<Animator>())
        {
            Target.transform.GetComponent<Animator>().enabled = true;
        }        
        // Both calls fall due four seconds after the button press; DeactiveMeeleAttack cancels any
        // ActiveWeapon call still pending.
        Invoke("ActiveWeapon", 4f);
        Invoke("DeactiveMeeleAttack", 4f);
    }
    void EnemyMeeleAnimation()
    {
        Target.GetComponent<EnemyAI>().EnemyCanStealth = false;

        if (Target.transform.GetComponent<MinimapRadar.MinimapItem>())
        {
            Target.transform.GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
        }

        if (Target.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(Target.transform.GetComponent<EnemyAI>()))
        {
            Target.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(Target.transform.GetComponent<EnemyAI>());
        }
        if (Target.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(Target.transform.GetComponent<EnemyAI>()))
        {
            Target.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(Target.transform.GetComponent<EnemyAI>());
        }
        Target.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(Target.transform.GetComponent<EnemyAI>());
        if (Target.transform.GetComponent<Animator>())
        {
            Target.transform.GetComponent<Animator>().enabled = true;
        }
        Target.transform.GetComponent<CharacterStats>().KillCharacter();
    }
    /// <summary>
    /// Aims the free camera at a point five units behind the target, for example (0,0,-5) for a
    /// target at the origin facing +Z. Clearing Target here means a repeated call only shows the
    /// weapon model.
    /// </summary>
    void ActiveWeapon()
    {
        if (Target != null)
        {
            FreeCameraLook.Instance.CameraLook(Target.transform.position - Target.transform.forward * 5f);
            for (int i = 0; i < Stealth.Instance.DisableButtonsDuringStealthKill.Length; i++)
            {
                Stealth.Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(true);
            }
            Target = null;            
        }
        transform.parent.GetComponent<WeaponManager>().ReturnCurrentWeapon().weaponModel.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Restores the player after a takedown and drops any pending takedown invokes. It runs either
    /// on its own or from the four-second Invoke.
    /// </summary>
    public void DeactiveMeeleAttack()
    {        
        // If the tutorial is waiting on its melee step, it advances to the cover step.
        if(TutorialHandling.Instance != null)
        {
            if (TutorialHandling.Instance.MeeleAttack)
            {
                TutorialHandling.Instance.MeeleAttack = false;
                TutorialHandling.Instance.GoToCover = true;
                TutorialHandling.Instance.OnlyOnceTrue();
            }
        }
        HandleShooting.Instance.FireEnabled = true;
        IK_Handler_Player.Instance.ActiveIK = true;
        IK_Handler_Player.Instance.ZeroIKValues();
        // Puts the player's animator back to no root motion, UnscaledTime and AlwaysAnimate,
        // undoing MeeleAttackButtonFunc.
        AnimationControl.Instance.anim.applyRootMotion = false;
        AnimationControl.Instance.anim.updateMode = AnimatorUpdateMode.UnscaledTime;
        AnimationControl.Instance.anim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        StealthAnimationEnd();
        AnimationControl.Instance.anim.SetBool("Melee", false);
        CancelInvoke("EnemyMeeleAnimation");
        // The calls DisableEnemy scheduled are dropped, so they cannot end a later takedown.
        CancelInvoke("ActiveWeapon");
        CancelInvoke("DeactiveMeeleAttack");
        for (int i = 0; i < Stealth.Instance.DisableButtonsDuringStealthKill.Length; i++)
        {
            Stealth.Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(true);
        }
        transform.parent.GetComponent<WeaponManager>().ReturnCurrentWeapon().weaponModel.gameObject.SetActive(true);
        // Target is cleared before ActiveWeapon is called, so that call skips the camera aim and
        // the button loop and only shows the weapon model again.
        Target = null;
        ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
        ActiveWeapon();
    }
}
