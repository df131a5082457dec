/*
 * Runs the player's stealth takedown of a single enemy. Once other code sets EnemyPosition and
 * Stealthkill, Update freezes the enemy, hides buttons and the held weapon, and walks the player
 * forward until within 1.5 units. It then snaps the player behind the enemy, switches to the
 * stealth camera and starts one of three variants chosen by
 * ButtonController.RandomNumberFor_Stealth. Invoke timers then play blood and a death sound, kill
 * the enemy and drop it from enemy-manager lists, the minimap and dog targeting. ActiveWeapon and
 * DeactiveStealth later restore cameras, buttons and weapon; OnlyOnce and OnlyOnce2 gate
 * per-takedown setup and are re-armed on reset.
 */
using System.Collections.Generic;
using UnityEngine;
using MinimapRadar;
using UnityEngine.AI;
public class Stealth : MonoBehaviour
{
    /// <summary>
    /// Set in Start; the button loops below go through this reference, so they act on whichever
    /// instance started last.
    /// </summary>
    public static Stealth Instance;
    private InputHandler inputHandler;
    [HideInInspector]
    public bool Stealthkill;
    [HideInInspector]
    public bool CameraRot;

    public float PlayerSight = 30f;
    /// <summary>
    /// True while the player is still approaching and on the first frame within range; the block
    /// that positions the player behind the enemy runs only while it is true.
    /// </summary>
    bool BeforeStealth;
    public GameObject EnemyPosition;
    [HideInInspector]
    public bool ActiveStealthButton = true;
    [HideInInspector]
    public bool RunUpdate;
    Vector3 direction;
    LayerMask layerMask;
    [HideInInspector]
    public bool InputHandling;
    /// <summary>
    /// Hidden while the takedown runs; on restore, an entry named "SecondGun" is shown only if the
    /// current weapon has a two-handed model.
    /// </summary>
    public GameObject[] DisableButtonsDuringStealthKill;
    public GameObject[] EnableWireGrip;
    public GameObject EnableKnife, Knife2;
    float far;
    public GameObject DefaultCam;
    public GameObject StealthCam;
    public GameObject LockTargetObj;
    /// <summary>
    /// Limits DisableEnemyGun to one death sound per second; EnableStealthSound re-arms it.
    /// </summary>
    bool StealthSoundOnce = true;
    /// <summary>
    /// Gates the one-time freeze of the enemy for each takedown; DeactiveStealth sets it back to
    /// true.
    /// </summary>
    bool OnlyOnce = true;
    /// <summary>
    /// Re-armed during that one-time setup so the stealth walk is started once on the first frame
    /// within range.
    /// </summary>
    bool OnlyOnce2 = true;
    /// <summary>
    /// Set one second into variant 1 and cleared by DeactiveStealth.
    /// </summary>
    public bool EnableLeftHandIkForKnifeAttack1;
    /// <summary>
    /// Variant 1 plays BloodParticle at the stab; variant 2 plays BloodParticle2 0.8 s after its
    /// stab.
    /// </summary>
    public ParticleSystem[] BloodParticle;
    public ParticleSystem[] BloodParticle2;
    void Start()
    {
        Instance = this;
        // Needs a parent with an InputHandler; Update writes its Vertical and Horizontal to move
        // the player.
        inputHandler = transform.parent.GetComponent<InputHandler>();
        far = 90f;


    }
    /// <summary>
    /// Only the default Camera component is disabled and its object stays active.
    /// StealthAnimationEnd reverses the cameras but leaves "StartStealth" set, which
    /// DeactiveStealth clears.
    /// </summary>
    public void StealthAnimationStart()
    {
        DefaultCam.GetComponent<Camera>().enabled = false;
        AnimationControl.Instance.anim.SetBool("StartStealth", true);
        StealthCam.gameObject.SetActive(true);
    }
    public void StealthAnimationEnd()
    {
        DefaultCam.GetComponent<Camera>().enabled = true;
        StealthCam.gameObject.SetActive(false);
    }
    void Update()
    {
        // Without a target the stealth-kill button is hidden again on every frame.
        if (EnemyPosition != null)
        {
            RunUpdate = true;

        }
        else
        {
            ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
        }
        if (RunUpdate && EnemyPosition != null && Stealthkill)
        {
            // The enemy freeze runs once per takedown: the slow-time effect ends, movement and the
            // NavMeshAgent stop, and the enemy is marked dead. The enemy must have a NavMeshAgent,
            // CharacterStats and an Animator, while CommonBehavior is optional.
            if (OnlyOnce)
            {
                ButtonController.Instance.StealthSlowTimeEnd();
                if (EnemyPosition.GetComponent<CommonBehavior>())
                {
                    EnemyPosition.GetComponent<CommonBehavior>().Stop = true;
                }
                EnemyPosition.GetComponent<NavMeshAgent>().enabled = false;
                EnemyPosition.GetComponent<CharacterStats>().dead = true;
                EnemyPosition.GetComponent<Animator>().SetFloat("Forward", 0);

                for (int i = 0; i < Instance.DisableButtonsDuringStealthKill.Length; i++)
                {
                    Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(false);
                }
              
                OnlyOnce2 = true;
                OnlyOnce = false;
            }
            // The weapon is hidden again on every frame of the takedown; ActiveWeapon and
            // DeactiveStealth show it again.
            transform.parent.GetComponent<WeaponManager>().ReturnCurrentWeapon().weaponModel.gameObject.SetActive(false);
            // A running player is slowed to 0.15 with the run blend at 0; DeactiveStealth sets
            // back 0.25 and 1.
            if (StateManager.Instance.Run)
            {
                PlayerControl.Instance.speed = 0.15f;
                AnimationControl.Instance.anim.SetFloat("Run", 0);
            }
            // StopEnemy is called again on any frame where Stop has become false.
            if (EnemyPosition.GetComponent<CommonBehavior>() != null && !EnemyPosition.GetComponent<CommonBehavior>().Stop)
            {
                EnemyPosition.GetComponent<CommonBehavior>().StopEnemy();
            }
            // Farther than 1.5 units, the player is driven forward by forcing Vertical to 1, and
            // the method returns before inputs are zeroed. At 3 units this branch runs each frame;
            // at 1.4 units control falls through.
            if (Vector3.Distance(transform.position, EnemyPosition.transform.position) > 1.5f)
            {
                BeforeStealth = true;
                StateManager.Instance.canMove = true;
                AnimationControl.Instance.anim.SetBool("Stealth", true);
                inputHandler.Vertical = 1;
                return;
            }
            // On the first frame within range the stealth walk settings are applied once more and
            // BeforeStealth is kept true so positioning happens.
            if (OnlyOnce2)
            {
                BeforeStealth = true;
                StateManager.Instance.canMove = true;
                AnimationControl.Instance.anim.SetBool("Stealth", true);
                inputHandler.Vertical = 1;
                OnlyOnce2 = false;
            }
            if (BeforeStealth)
            {
                // The player is turned to the enemy's facing so that the offsets below land
                // directly behind it.
                AnimationControl.Instance.transform.rotation = EnemyPosition.transform.rotation;
                // Detaching the enemy keeps it from being moved by its former parent while the two
                // are aligned.
                EnemyPosition.transform.parent = null;
                EnemyPosition.GetComponent<CapsuleCollider>().enabled = false;
                EnemyPosition.GetComponent<NavMeshAgent>().enabled = false;
                StealthAnimationStart();
                // Value 0 is the strangle, value 1 changes neither the camera clip nor the
                // position, and any other value uses the second knife clip.
                if (ButtonController.RandomNumberFor_Stealth == 0)
                {
                    StealthCam.GetComponent<Animator>().Play("StranglingAnim");
                    // The local offset (0, 0, -1.1) becomes a world vector 1.1 units behind the
                    // enemy; adding the enemy position puts the player's rigidbody there.
                    Vector3 targetPos = EnemyPosition.transform.TransformDirection(new Vector3(0, 0, -1.1f));
                    targetPos += EnemyPosition.transform.position;
                    AnimationControl.Instance.transform.GetComponent<Rigidbody>().position = targetPos;

                }
                else if (ButtonController.RandomNumberFor_Stealth != 1)
                {
                    StealthCam.GetComponent<Animator>().Play("KnifeAnim2");
                    // The enemy takes the player's rotation, which was just copied from the enemy,
                    // and the player is placed 1.4 units behind and 0.07 to its left.
                    EnemyPosition.transform.rotation = AnimationControl.Instance.transform.GetComponent<Rigidbody>().rotation;
                    Vector3 targetPos = EnemyPosition.transform.TransformDirection(new Vector3(-0.07f, 0, -1.4f));
                    targetPos += EnemyPosition.transform.position;
                    AnimationControl.Instance.transform.GetComponent<Rigidbody>().position = targetPos;
                }
                if (EnemyPosition.GetComponentInChildren<ActivePlayerStealth>())
                {
                    EnemyPosition.GetComponentInChildren<ActivePlayerStealth>().gameObject.SetActive(false);
                }
                PlayerAnimationEffect();
            }
            // Clearing BeforeStealth means later frames in range skip the repositioning while
            // inputs stay zeroed.
            BeforeStealth = false;
            InputHandling = true;
            inputHandler.Vertical = 0;
            inputHandler.Horizontal = 0;

        }
    }
    public void CameraRotateFunc()
    {
        if (EnemyPosition)
        {
            if (BeforeStealth)
            {

            }

        }
    }
    /// <summary>
    /// Chooses the player animation and schedules the enemy's death by variant. Variant 0 uses
    /// AnimNum 2 with EnemyAnimation at 3.5 s and shows the wire grip. Variant 1 uses AnimNum 3, IK
    /// at 1 s and EnemyStabedAnimation at 2.5 s. Variant 2 uses AnimNum 0 with
    /// EnemyStabedAnimation2 at 0.45 s. Other values schedule nothing.
    /// </summary>
    void PlayerAnimationEffect()
    {
        if (ButtonController.RandomNumberFor_Stealth == 0)
        {
            AnimationControl.Instance.anim.SetInteger("AnimNum", 2);
            Invoke("EnemyAnimation", 3.5f);
            for (int i = 0; i < Instance.DisableButtonsDuringStealthKill.Length; i++)
            {
                Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < EnableWireGrip.Length; i++)
            {
                EnableWireGrip[i].gameObject.SetActive(true);
            }

        }
        else if (ButtonController.RandomNumberFor_Stealth == 1)
        {
            AnimationControl.Instance.anim.SetInteger("AnimNum", 3);
            Invoke("SetIKForEnemyStabedAnimation", 1);
            Invoke("EnemyStabedAnimation", 2.5f);
            EnableKnife.gameObject.SetActive(true);
        }
        else if (ButtonController.RandomNumberFor_Stealth == 2)
        {
            AnimationControl.Instance.anim.SetInteger("AnimNum", 0);
            Invoke("EnemyStabedAnimation2", 0.45f);
            Knife2.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Kill step for variant 2. Blood plays 0.8 s later, the enemy's death clip is chosen with
    /// AnimNum 0.0 and its head collider is turned off. Restore runs 4 s later, so about 4.45 s
    /// after the animation starts.
    /// </summary>
    private void EnemyStabedAnimation2()
    {
        Invoke("BloodParticlesEffect2", 0.8f);
        // Only the sound is tied to this check; the steps that follow also read EnemyAI from the
        // enemy.
        if (EnemyPosition.GetComponent<EnemyAI>())
        {
            Invoke("DisableEnemyGun", 0.3f);
        }
        EnemyPosition.GetComponent<EnemyAI>().EnemyCanStealth = false;
        if (EnemyPosition.transform.GetComponent<MinimapItem>())
        {
            EnemyPosition.transform.GetComponent<MinimapItem>().DestroyItem();
        }
        // Taking the enemy out of the manager's overrideUpdateOrder, toTick and AllEnemies lists
        // stops the manager from updating it.
        if (EnemyPosition.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(EnemyPosition.transform.GetComponent<EnemyAI>()))
        {
            EnemyPosition.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(EnemyPosition.transform.GetComponent<EnemyAI>());

        }
        if (EnemyPosition.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(EnemyPosition.transform.GetComponent<EnemyAI>()))
        {
            EnemyPosition.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(EnemyPosition.transform.GetComponent<EnemyAI>());
        }
        EnemyPosition.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(EnemyPosition.transform.GetComponent<EnemyAI>());
        // The Animator is turned back on so that the "Stealth" flag and the AnimNum value can
        // drive the death clip.
        if (EnemyPosition.transform.GetComponent<Animator>())
        {
            EnemyPosition.transform.GetComponent<Animator>().enabled = true;
        }
        EnemyPosition.GetComponent<Animator>().SetBool("Stealth", true);
        EnemyPosition.GetComponent<Animator>().SetFloat("AnimNum", 0.0f);
        EnemyPosition.transform.GetComponent<CharacterStats>().KillCharacter();
        EnemyPosition.GetComponent<EnemyAI>().Head.GetComponent<CapsuleCollider>().enabled = false;
        RemoveFromDogSigth(EnemyPosition.transform.gameObject);
        Invoke("ActiveWeapon", 4);
        Invoke("DeactiveStealth", 4);
    }
    void BloodParticlesEffect()
    {
        for (int i = 0; i < BloodParticle.Length; i++)
        {
            BloodParticle[i].Play();
        }
    }
    void BloodParticlesEffect2()
    {
        for (int i = 0; i < BloodParticle2.Length; i++)
        {
            BloodParticle2[i].Play();
        }
    }
    void SetIKForEnemyStabedAnimation()
    {
        EnableLeftHandIkForKnifeAttack1 = true;
    }
    /// <summary>
    /// Kill step for variant 1. Blood plays at once, the sound follows 0.1 s later and the death
    /// clip uses AnimNum 0.9. Restore comes after one second, about 3.5 s after the animation
    /// starts.
    /// </summary>
    void EnemyStabedAnimation()
    {
        for (int i = 0; i < BloodParticle.Length; i++)
        {
            BloodParticle[i].Play();
        }
        if (EnemyPosition.GetComponent<EnemyAI>())
        {
            Invoke("DisableEnemyGun", 0.1f);
        }
        EnemyPosition.GetComponent<EnemyAI>().EnemyCanStealth = false;
        if (EnemyPosition.transform.GetComponent<MinimapItem>())
        {
            EnemyPosition.transform.GetComponent<MinimapItem>().DestroyItem();
        }
        if (EnemyPosition.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(EnemyPosition.transform.GetComponent<EnemyAI>()))
        {
            EnemyPosition.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(EnemyPosition.transform.GetComponent<EnemyAI>());

        }
        if (EnemyPosition.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(EnemyPosition.transform.GetComponent<EnemyAI>()))
        {
            EnemyPosition.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(EnemyPosition.transform.GetComponent<EnemyAI>());
        }
        EnemyPosition.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(EnemyPosition.transform.GetComponent<EnemyAI>());
        if (EnemyPosition.transform.GetComponent<Animator>())
        {
            EnemyPosition.transform.GetComponent<Animator>().enabled = true;
        }
        EnemyPosition.GetComponent<Animator>().SetBool("Stealth", true);
        EnemyPosition.GetComponent<Animator>().SetFloat("AnimNum", 0.9f);
        EnemyPosition.transform.GetComponent<CharacterStats>().KillCharacter();
        RemoveFromDogSigth(EnemyPosition.transform.gameObject);
        Invoke("ActiveWeapon", 1);
        Invoke("DeactiveStealth", 1);
    }
    /// <summary>
    /// Kill step for variant 0. The enemy's first weapon model is hidden if it has an
    /// AI.weaponmanager, and the death clip uses AnimNum 0.6. Restore comes 6 s later, about 9.5 s
    /// after the animation starts.
    /// </summary>
    void EnemyAnimation()
    {
        if (EnemyPosition.GetComponentInChildren<AI.weaponmanager>())
        {
            EnemyPosition.GetComponentInChildren<AI.weaponmanager>().Weapons[0].weaponModel.gameObject.SetActive(false);
        }
        if (EnemyPosition.GetComponent<EnemyAI>())
        {
            Invoke("DisableEnemyGun", 0.3f);
        }
        EnemyPosition.GetComponent<EnemyAI>().EnemyCanStealth = false;
        if (EnemyPosition.transform.GetComponent<MinimapItem>())
        {
            EnemyPosition.transform.GetComponent<MinimapItem>().DestroyItem();
        }
        if (EnemyPosition.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(EnemyPosition.transform.GetComponent<EnemyAI>()))
        {
            EnemyPosition.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(EnemyPosition.transform.GetComponent<EnemyAI>());

        }
        if (EnemyPosition.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(EnemyPosition.transform.GetComponent<EnemyAI>()))
        {
            EnemyPosition.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(EnemyPosition.transform.GetComponent<EnemyAI>());
        }
        EnemyPosition.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(EnemyPosition.transform.GetComponent<EnemyAI>());
        if (EnemyPosition.transform.GetComponent<Animator>())
        {
            EnemyPosition.transform.GetComponent<Animator>().enabled = true;
        }
        EnemyPosition.GetComponent<Animator>().SetBool("Stealth", true);
        EnemyPosition.GetComponent<Animator>().SetFloat("AnimNum", 0.6f);
        EnemyPosition.transform.GetComponent<CharacterStats>().KillCharacter();
        RemoveFromDogSigth(EnemyPosition.transform.gameObject);

        Invoke("ActiveWeapon", 6);
        Invoke("DeactiveStealth", 6);
    }
    /// <summary>
    /// The camera and button restore runs only while an enemy is still assigned, so it is skipped
    /// if DeactiveStealth has already cleared EnemyPosition. The input flag, the stealth-kill
    /// button and the weapon model are reset in every case.
    /// </summary>
    void ActiveWeapon()
    {
        ActiveStealthButton = true;
        CameraRot = false;
        if (EnemyPosition != null)
        {
            // The free camera looks at a point 5 units ahead of the enemy's facing.
            FreeCameraLook.Instance.CameraLook(EnemyPosition.transform.position + (EnemyPosition.transform.forward * 5));

            for (int i = 0; i < Instance.DisableButtonsDuringStealthKill.Length; i++)
            {
                if (Instance.DisableButtonsDuringStealthKill[i].name == "SecondGun")
                {
                    if (WeaponManager.Instance.ReturnCurrentWeapon().twoHandedWeapon.weaponModel != null)
                    {
                        Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(true);
                }
            }
            AnimationControl.Instance.anim.SetBool("Stealth", false);
            EnemyPosition = null;
            Stealthkill = false;
            RunUpdate = false;

        }
        InputHandling = false;
        ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
        transform.parent.GetComponent<WeaponManager>().ReturnCurrentWeapon().weaponModel.gameObject.SetActive(true);
    }
    /// <summary>
    /// Full reset after a takedown, called on a timer from each kill step. It re-arms OnlyOnce so
    /// the next target gets the one-time setup. It also cancels pending EnemyAnimation and
    /// EnemyStabedAnimation calls so the enemy is not killed after a reset.
    /// </summary>
    public void DeactiveStealth()
    {
        StealthAnimationEnd();
        EnableLeftHandIkForKnifeAttack1 = false;
        AnimationControl.Instance.anim.SetBool("Stealth", false);
        AnimationControl.Instance.anim.SetBool("StartStealth", false);
        AnimationControl.Instance.anim.SetInteger("AnimNum", 4);
        OnlyOnce = true;
        ActiveStealthButton = true;
        CancelInvoke("EnemyAnimation");
        CancelInvoke("EnemyStabedAnimation");
        for (int i = 0; i < Instance.DisableButtonsDuringStealthKill.Length; i++)
        {
            if (Instance.DisableButtonsDuringStealthKill[i].name == "SecondGun")
            {
                if (WeaponManager.Instance.ReturnCurrentWeapon().twoHandedWeapon.weaponModel != null)
                {
                    Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(true);
                }
                else
                {
                    Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(false);
                }
            }
            else
            {
                Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < EnableWireGrip.Length; i++)
        {
            EnableWireGrip[i].gameObject.SetActive(false);

        }
        EnableKnife.gameObject.SetActive(false);
        Invoke("DeactiveKnife2", 0);
        ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
        transform.parent.GetComponent<WeaponManager>().ReturnCurrentWeapon().weaponModel.gameObject.SetActive(true);
        RunUpdate = false;
        CameraRot = false;
        EnemyPosition = null;
        ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
        AnimationControl.Instance.anim.SetBool("Stealth", false);
        ActiveStealthButton = true;
        Stealthkill = false;
        // Sets back the running speed and blend that Update lowered while approaching.
        if (StateManager.Instance.Run)
        {
            PlayerControl.Instance.speed = 0.25f;
            AnimationControl.Instance.anim.SetFloat("Run", 1f);
        }
        // During the tutorial's stealth step, finishing the takedown moves the tutorial on to the
        // melee step.
        if (TutorialHandling.Instance != null && TutorialHandling.Instance.StealthAttack)
        {
            TutorialHandling.Instance.StealthAttack = false;
            TutorialHandling.Instance.MeeleAttack = true;
            TutorialHandling.Instance.OnlyOnceTrue();
        }
    }
    void DeactiveKnife2()
    {
        Knife2.gameObject.SetActive(false);
    }
    /// <summary>
    /// Removes a dead enemy from the dog's target and sight target, from the dog's static tracking
    /// list and from the player soldier's sight sphere. When a player soldier exists, its target is
    /// cleared even if it was another enemy, and the enemy is moved to the "Default" layer.
    /// </summary>
    public void RemoveFromDogSigth(GameObject obj)
    {
        // The object must have CharacterStats; the object found is obj itself.
        GameObject deadEnemy = obj.transform.GetComponent<CharacterStats>().gameObject;
        if (deadEnemy.gameObject == DogScript.Instance.Target)
        {
            DogScript.Instance.Target = null;
        }

        if (deadEnemy.gameObject == DogSigth.Instance.DogTarget)
        {
            DogSigth.Instance.DogTarget = null;
        }

        if (DogSigth.trackingTargets.Contains(deadEnemy.GetComponent<CharacterStats>()))
        {
            DogSigth.trackingTargets.Remove(deadEnemy.GetComponent<CharacterStats>());
        }

        if (EnemyAI.PlayerSoldr)
        {
            EnemyAI.PlayerSoldr.GetComponentInChildren<EnemySightSphere>().RemoveFromPlayerSoldier(deadEnemy.transform.gameObject);
            EnemyAI.PlayerSoldr.GetComponent<EnemyAI>().target = null;
            print("NULLING THE TARGET");
            deadEnemy.gameObject.layer = LayerMask.NameToLayer("Default");
        }
    }
    /// <summary>
    /// Plays the victim's death sound for the current variant: the strangle sound for 0, Die3 at
    /// once for 1, and Die3 after 0.4 s for others.
    /// </summary>
    void DisableEnemyGun()
    {
        if (StealthSoundOnce)
        {
            if (ButtonController.RandomNumberFor_Stealth == 0)
            {
                SoundEffectsHelper.Instance.StrangledSoundEffect();
            }
            else if (ButtonController.RandomNumberFor_Stealth == 1)
            {
                SoundEffectsHelper.Instance.Die3Effect();
            }
            else
            {
                Invoke("DieSoundEffect", 0.4f);
            }
            StealthSoundOnce = false;
            Invoke("EnableStealthSound", 1);
        }
    }
    void DieSoundEffect()
    {
        SoundEffectsHelper.Instance.Die3Effect();
    }
    void EnableStealthSound()
    {
        StealthSoundOnce = true;
    }
    /// <summary>
    /// Clearing Stealthkill stops the takedown block in Update from running on the next frame.
    /// </summary>
    void StealthFunc()
    {
        Stealthkill = false;
    }
}
