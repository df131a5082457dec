/*
 * Runs one AI soldier as a state machine. Enemies register with EnemiesManager in Start and are
 * stepped through the public Tick, which freezes far-away living ones and otherwise calls
 * LessUpdate; units flagged PlayerSoldier run LessUpdate every frame from Update instead.
 * LessUpdate advances sight and stats, then dispatches on aiStates to the patrol, chase, attack
 * and cover components required on the same object. The AI_State_* methods switch states, and
 * TargetAvailable reaches them by name through ChangeAIBehaviour. sightRaycasts decides
 * visibility, refreshes lastKnownPosition and may start a one-time spawn of more enemies.
 */
using AI;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;

/// <summary>
/// These attributes make Unity add the four behaviour components, so the GetComponent calls in
/// Start find them before their Init methods are called.
/// </summary>
[RequireComponent(typeof(CommonBehavior))]
[RequireComponent(typeof(AttackBehavior))]
[RequireComponent(typeof(ChaseBehavior))]
[RequireComponent(typeof(AlliesBehavior))]

public class EnemyAI : MonoBehaviour
{
    #region AIstates

    /// <summary>
    /// In LessUpdate the onAlertBehaviours and dead states have no switch case, so for them only
    /// the sight sphere, stat ticking and cover release run.
    /// </summary>
    public enum AIstates
    {
        //Basic behaviors
        patrol,
        chase,
        alert,
        onAlertBehaviours,
        hastarget,
        deciding,

        //Attack states
        cover,
        attack,

        //Death state
        dead
    }

    #endregion

    #region Variables

    #region Public

    public CharacterStats target;
    public List<EnemyAI> AlliesNear = new List<EnemyAI>();
    public bool PistolEnemy;
    public bool DeativePistolAtStart;
    public bool goToPos;

    [HideInInspector]
    public bool EnemyCanStealth;

    /// <summary>
    /// Static and shared, so if several PlayerSoldier units start, the last one to run Start is the
    /// one kept.
    /// </summary>
    public static GameObject PlayerSoldr;
    public Vector3 lastKnownPosition;
    public Vector3 pointOfInterest;
    public float alertTimer;
    public int alertTimerIncrement;
    public float alertMultiplier; //how many times faster will the Enemy alert others (increased by POI)
    public bool onPatrol;
    public bool canChase;
    /// <summary>
    /// Shared by every enemy; sightRaycasts casts to 1.5 times this, so the default 20 gives a 30
    /// unit ray.
    /// </summary>
    public static float sightDistance = 20;
    public List<POI_Base> PointsOfInterestList = new List<POI_Base>();
    /// <summary>
    /// Static; every Start sets it back to 60, and Tick compares each enemy's Dist against it.
    /// </summary>
    public static float ActiveRange;
    [HideInInspector]
    public float Dist;
    public GameObject Head;
    private bool updateAllies;
    public GameObject WeaponPickup;

    public EnemyAI.AIstates aiStates;

    public bool PlayerSoldier;
    public bool AlarmEnemies;
    public bool Clone;

    public GameObject[] AfterDeadCollider;

    public UnitControl plControl;
    public CharacterStats charStats;
    [HideInInspector]
    public EnemiesManager enManager;
    [HideInInspector]
    public CommonBehavior commonBehaviors;
    [HideInInspector]
    public ChaseBehavior chaseBehavior;
    [HideInInspector]
    public AttackBehavior attackBehavior;
    [HideInInspector]
    public AlliesBehavior alliesBehavior;
    [HideInInspector]
    public EnemySightSphere sightSphere;
    public LayerMask excludeLayers;
    public AI.weaponmanager Weaponmanager;
    public AI.IKHandler ikHandler;
    public EnemiesInstantiation enemiesInstantiation;

    [HideInInspector]
    public bool EnemyInRange;
    #endregion

    #region Private

    private bool incover;
    /// <summary>
    /// Static, so it holds whatever value the last enemy to enter chase or hastarget with OnlyOnce
    /// set wrote.
    /// </summary>
    public static float distance;

    private Quaternion targetRot; //rotation to look at while following cover points
    private bool rotateToFaceTarget; //flag to force rotation onto target before doing anything else
    /// <summary>
    /// Eye height above the pivot, used as the start point of every sight ray.
    /// </summary>
    private Vector3 raycastStartOffset = new Vector3(0, 1.6f, 0);
    /// <summary>
    /// Per enemy and shared by the chase and hastarget cases; whichever case clears it first keeps
    /// the other's one-time block from running. Hastarget clears it even with no target.
    /// </summary>
    public bool OnlyOnce = true;
    /// <summary>
    /// Static gate for the spot sound together with OnlyOnce2; every Start and every non-player
    /// entry into hastarget sets it back to true.
    /// </summary>
    public static bool AttackingSound = true;
    /// <summary>
    /// Static, so the spot sound plays once across all enemies, not once per enemy. The first enemy
    /// to register with the scene's manager (in a new level, or once every enemy is gone) sets it
    /// back to true.
    /// </summary>
    private static bool OnlyOnce2 = true;

    #endregion

    #endregion

    void Start()
    {
        OnlyOnce = true;
        AttackingSound = true;
        ActiveRange = 60;
        plControl = GetComponent<UnitControl>();
        charStats = GetComponent<CharacterStats>();
        ikHandler = GetComponent<AI.IKHandler>();

        // Clones keep the alert state they were created with; others start unalerted.
        if (!Clone)
        {
            charStats.alert = false;
        }

        charStats.Init();

        if (!PlayerSoldier)
        {
            enManager = EnemiesManager.GetInstance();
            if (enManager.AllEnemies.Count == 0)
                OnlyOnce2 = true;
            enManager.AllEnemies.Add(this);

            // Set on every registration, so the manager resumes updating once any enemy exists.
            EnemiesManager.RunUpdate = true;
        }
        else
        {
            PlayerSoldr = this.gameObject;
        }

        commonBehaviors = GetComponent<CommonBehavior>();
        chaseBehavior = GetComponent<ChaseBehavior>();
        attackBehavior = GetComponent<AttackBehavior>();
        alliesBehavior = GetComponent<AlliesBehavior>();
        sightSphere = GetComponentInChildren<EnemySightSphere>();

        // Init runs only after all components are cached, so each behaviour can use the references
        // on this EnemyAI.
        commonBehaviors.Init();
        chaseBehavior.Init();
        attackBehavior.Init();
        alliesBehavior.Init();
        sightSphere.Init();

        canChase = true;

        if (Weaponmanager != null)
        {
            // The 0.2 second delay puts the call after Start has finished.
            if (PistolEnemy && DeativePistolAtStart)
            {
                Invoke("DeativeWeaponMesh", 0.2f);
            }
        }
    }

    void DeativeWeaponMesh()
    {
    }

    void LessUpdate()
    {
        if (PlayerSoldier && target)
        {
            // For a PlayerSoldier, a dead target, a target that is the player's own object, or a
            // target it can no longer see sends it back into hastarget.
            if (target.GetComponent<CharacterStats>().health <= 0 || target.gameObject == PlayerControl.Instance.gameObject || !sightRaycasts())
            {
                if (target)
                {
                    AI_State_HasTarget();
                }
            }
        }

        if (PistolEnemy)
        {
            if (target)
            {
                GetComponent<Animator>().SetBool("DisableIK", false);
            }
        }

        // Tick disables the Animator and NavMeshAgent while a living enemy is out of range; this
        // turns both back on on the first step it is in range again.
        if (!GetComponent<Animator>().enabled)
        {
            GetComponent<Animator>().enabled = true;
            GetComponent<NavMeshAgent>().enabled = true;
        }

        if (sightSphere != null)
            sightSphere.Tick();

        charStats.Tick();

        switch (aiStates)
        {
            case AIstates.patrol:
                // Patrolling always returns the alert speed-up to its base value of 1.
                alertMultiplier = 1;
                commonBehaviors.PatrolBehaviour();
                TargetAvailable();
                break;
            case AIstates.alert:
                TargetAvailable();                
                break;
            case AIstates.chase:
                if (!PlayerSoldier)
                {
                    // Runs on the first chase step with a target: the enemy no longer allows
                    // stealth and records its distance to the player, or to the machine gunner
                    // when no player exists.
                    if(OnlyOnce && target)
                    {
                        EnemyCanStealth = false;

                        if (PlayerControl.Instance != null)
                        {
                            distance = Vector3.Distance(this.transform.position, PlayerControl.Instance.transform.position);
                        }
                        else
                        {
                            distance = Vector3.Distance(this.transform.position, KillAllEnemies_EnemiesInstantiatingMission.Instance.ifMachineGunner.transform.position);
                        }

                        OnlyOnce = false;
                    }                 

                    TargetAvailable();
                    chaseBehavior.ChaseBehaviour();
                }
                else
                {
                    TargetAvailable();

                    // A PlayerSoldier with no target still in chase keeps walking toward the
                    // player.
                    if (!target)
                    {
                        chaseBehavior.GoTowardsPlayer();
                    }
                }
                
                break;
            case AIstates.hastarget:

                if (OnlyOnce)
                {
                    if (target)
                    {
                        if (!PlayerSoldier)
                        {
                            AttackingSound = true;
                            // Falls back to the machine gunner as chase does.
                            distance = Vector3.Distance(this.transform.position, PlayerControl.Instance != null
                                ? PlayerControl.Instance.transform.position
                                : KillAllEnemies_EnemiesInstantiatingMission.Instance.ifMachineGunner.transform.position);
                        }
                    }

                    OnlyOnce = false;
                }              

                attackBehavior.HasTargetBehaviour();                
                break;
            case AIstates.cover:
                attackBehavior.CoverBehavior();
                break;
            case AIstates.deciding:
                attackBehavior.DecideAttackBehaviorByStats();                                
                break;
            case AIstates.attack:

                // The attack case splits on charStats.hasCover: without cover it attacks in the
                // open and turns IK back on, with cover it fires from cover.
                if (!charStats.hasCover)
                {
                    if (target)
                    {
                        if (!PlayerSoldier)
                        {
                            // Both flags must be true; clearing the static OnlyOnce2 silences the
                            // spot sound for every enemy until the manager's list empties and a
                            // new enemy registers.
                            if(OnlyOnce2 && AttackingSound)
                            {
                                SoundEffectsHelper.Instance.EnemySpotPlayer();
                                OnlyOnce2 = false;
                            }

                            attackBehavior.AttackBehaviour();

                            if (ikHandler.disableIK)
                                ikHandler.disableIK = false;
                        }
                    }
                }
                else
                {
                    if (target)
                    {
                        if (!PlayerSoldier)
                        {
                            if (OnlyOnce2 && AttackingSound)
                            {
                                SoundEffectsHelper.Instance.EnemySpotPlayer();
                                OnlyOnce2 = false;
                            }

                            attackBehavior.AttackFromCover();
                        }
                    }
                }

                break;
        }

        //Arrived at cover point or AI changed behavior without arriving to a cover point
        if (aiStates != AIstates.cover && aiStates != AIstates.attack && attackBehavior.currentCoverPosition != null && attackBehavior.currentCoverPosition.occupied)
        {
            attackBehavior.currentCoverPosition.occupied = false;
        }
    }

    public void Tick()
    {

        // PlayerSoldier units return at once here, because Update already steps them every frame.
        if (!PlayerSoldier)
        {
            if (PlayerControl.Instance)
            {
                Dist = Vector3.Distance(this.transform.position, PlayerControl.Instance.transform.position);
            }
            else if (KillAllEnemies_EnemiesInstantiatingMission.Instance)
            {
                Dist = Vector3.Distance(this.transform.position, KillAllEnemies_EnemiesInstantiatingMission.Instance.ifMachineGunner.transform.position);
               
            }

            // Until TempGameManager.CutsceneOver is true every enemy runs whatever its range.
            // Afterwards, with the default ActiveRange of 60, an enemy at Dist 45 runs LessUpdate
            // and one at Dist 75 does not.
            if (Dist < ActiveRange || !TempGameManager.CutsceneOver)
            {

                    EnemyInRange = true;
                    LessUpdate();
            }
            else
            {
                EnemyInRange = false;

                // A dead enemy out of range keeps its Animator and NavMeshAgent on and still ticks
                // its stats; a living one has both turned off until it comes back in range.
                if (this.GetComponent<CharacterStats>().health <= 0)
                {
                    GetComponent<Animator>().enabled = true;
                    GetComponent<NavMeshAgent>().enabled = true;

                    charStats.Tick();
                }
                else
                {
                    this.GetComponent<Animator>().enabled = false;
                    this.GetComponent<NavMeshAgent>().enabled = false;
                }                
            }
        }
    }

    void Update()
    {
        if (PlayerSoldier)
        {
            LessUpdate();
        }
    }

    public void ChangeAIBehaviour(string behaviour, float delay)
    {
        // MonoBehaviour.Invoke looks the method up by name, so the string must exactly match a
        // method on this component such as AI_State_HasTarget.
        Invoke(behaviour, 0);
    }

    public void AI_State_Normal()
    {
        // Clones keep their target and alert flag when going back to patrol; every other flag here
        // is reset as in the other transitions.
        aiStates = AIstates.patrol;

        if (!Clone)
        {
            target = null;
            charStats.alert = false;
        }

        goToPos = false;
        commonBehaviors._initCheck = false;
        charStats.hasCover = false;
    }

    public void AI_State_Chase()
    {
        // Non-player units always enter chase; the null checks on charStats and commonBehaviors
        // guard against those references not being cached yet.
        if (!PlayerSoldier)
        {
            aiStates = AIstates.chase;
            if (charStats)
            {
                charStats.hasCover = false;
            }
            goToPos = false;
            if (commonBehaviors)
            {
                commonBehaviors._initCheck = false;
            }
        }
        else
        {
            // A PlayerSoldier resumes its agent, then either chases when it has no target or goes
            // straight to hastarget when it has one.
            GetComponent<NavMeshAgent>().Resume();
            if (target == null)
            {
                aiStates = AIstates.chase;
                charStats.hasCover = false;
                goToPos = false;
                commonBehaviors._initCheck = false;
            }
            else
            {
                AI_State_HasTarget();
            }
        }
    }

    public void AI_State_Search()
    {
        // PlayerControl.Instance must exist here. If the player has no CharacterStats, the state
        // and target stay as they are, but the cover and movement flags are still reset.
        if (PlayerControl.Instance.GetComponent<CharacterStats>())
        {
            target = PlayerControl.Instance.GetComponent<CharacterStats>();
            aiStates = AIstates.chase;
        }

        charStats.hasCover = false;
        goToPos = false;
        commonBehaviors._initCheck = false;
    }

    public void AI_State_HasTarget()
    {
        aiStates = AIstates.hastarget;
        // Entering hastarget is what sets charStats.alert to true.
        charStats.alert = true;
        goToPos = false;
        commonBehaviors._initCheck = false;
        charStats.hasCover = false;
    }

    public void AI_State_Attack()
    {
        // Allies are alerted before the state changes. Cover and movement flags are left
        // untouched, so an enemy already in cover attacks from it.
        alliesBehavior.AlertAllies();
        aiStates = AIstates.attack;
    }
    
    public void AI_State_OnAlert_RunListOfBehaviours()
    {
        aiStates = AIstates.onAlertBehaviours;
        // Makes the enemy run and drops any cover.
        charStats.run = true;
        goToPos = false;
        commonBehaviors._initCheck = false;
        charStats.hasCover = false;
    }

    public void AI_State_Cover()
    {
        // Unlike the other transitions, this leaves charStats.hasCover as it is and clears
        // attackBehavior.findCoverPositions instead.
        aiStates = AIstates.cover;
        charStats.run = true;
        goToPos = false;
        commonBehaviors._initCheck = false;
        attackBehavior.findCoverPositions = false;
    }

    public void AI_State_DecideByStats()
    {
        aiStates = AIstates.deciding;

        // Clones keep their current run setting; other enemies slow to a walk while deciding.
        if (!Clone)
            charStats.run = false;

        goToPos = false;
        commonBehaviors._initCheck = false;
        charStats.hasCover = false;
    }

    public void GoOnAlert(Vector3 poi)
    {
        // Only stores the point and the state; the alert case then does nothing but look for a
        // visible target.
        pointOfInterest = poi;
        aiStates = AIstates.alert;
    }

    //Used to check for potential target while AI is patrolling
    void TargetAvailable()
    {
        // Both branches do the same thing: a visible target moves the enemy into hastarget.
        // Patrol, alert and chase call this on every LessUpdate step.
        if (target)
        {
            if (!PlayerSoldier)
            {
                if (sightRaycasts())
                {
                    ChangeAIBehaviour("AI_State_HasTarget", 0f);
                }
            }
            else
            {
                if (sightRaycasts())
                {
                    ChangeAIBehaviour("AI_State_HasTarget", 0f);
                }
            }
        }
    }

    public void LookAtTarget(Vector3 positionToLook)
    {
        //calculate direction
        Vector3 lookDir = (positionToLook - transform.position);
        // Flattening to the horizontal keeps the body from pitching. A target exactly at the pivot
        // would give a zero vector, so the current forward is used instead.
        lookDir.y = 0;

        if (lookDir == Vector3.zero)
        {
            lookDir = transform.forward;
        }

        //if we're not all the way around
        if (Vector3.Angle(transform.forward, lookDir) > 0.1f)
        {
            //rotate towards target direction
            targetRot = Quaternion.LookRotation(lookDir);
            // Moves a fraction of Time.deltaTime * 3 of the remaining turn each call, for example
            // 0.05 at 60 frames per second, easing in instead of snapping.
            transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRot,
                               Time.deltaTime * 3);
        }
    }

    public void LookAtTargetIK(Vector3 positionToLook)
    {
        // Turns IK aiming back on, both in the animator and in the handler, before aiming.
        if (GetComponent<Animator>().GetBool("DisableIK"))
        {
            GetComponent<Animator>().SetBool("DisableIK", false);
            ikHandler.disableIK = false;
        }

        Vector3 lookDir = (positionToLook - transform.position);
        lookDir.y = 0;

        if (lookDir == Vector3.zero)
        {
            lookDir = transform.forward;
        }

        float ang = 0;

        ang = Vector3.Angle(transform.forward, lookDir);

        // The angle is taken before this frame's turn. Above 45 degrees a non-player enemy is
        // added to enManager.overrideUpdateOrder and keeps turning on later calls until it is
        // within 1 degree, when it is removed. For example, a target at 90 degrees adds it, and it
        // stays listed until the gap falls below 1.
        if (ang > 45)
        {
            if (!PlayerSoldier)
                if (!enManager.overrideUpdateOrder.Contains(this))
                    enManager.overrideUpdateOrder.Add(this);

            rotateToFaceTarget = true;
        }

        if (rotateToFaceTarget)
        {
            targetRot = Quaternion.LookRotation(lookDir);
            transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRot, Time.deltaTime * 3);

            if (ang < 1)
            {
                if (!PlayerSoldier)
                    if (enManager.overrideUpdateOrder.Contains(this))
                        enManager.overrideUpdateOrder.Remove(this);

                rotateToFaceTarget = false;
            }
        }

        // An enemy in cover is kept in overrideUpdateOrder whatever the angle.
        if (charStats.hasCover)
        {
            if (!enManager.overrideUpdateOrder.Contains(this))
            {
                enManager.overrideUpdateOrder.Add(this);
            }
        }
    }    

    //Calculate if the AI can attack the target with his eyes (raycasts)
    public bool sightRaycasts()
    {
        bool canSeeTarget = false;

        RaycastHit hit;

        // With the default sightDistance of 20 this is 20 + 10 = 30.
        float sightRange = sightDistance + sightDistance * 0.5f;

        Vector3 endLastKnow = lastKnownPosition + new Vector3(0, -0.5f, 0);
        // lookPosition comes from the last known position even when a target exists, since the
        // target override below comes after this.
        charStats.lookPosition = endLastKnow + Vector3.up;

        if (target)
        {
            endLastKnow = target.transform.position;
        }

        Vector3 startPos = transform.position + raycastStartOffset;
        Vector3 dirToTargetStartPos = endLastKnow - startPos;

        // Non-player units cast one ray aimed 1 unit above the target's pivot. It counts only if
        // the first hit carries the target's own CharacterStats and is on layer 11.
        if (!PlayerSoldier)
        {
            //enemy see target
            if (Physics.Raycast(startPos, dirToTargetStartPos + Vector3.up, out hit, sightRange, excludeLayers))
            {
                if (hit.transform.GetComponent<CharacterStats>() && target)
                {
                    if (hit.transform.GetComponent<CharacterStats>() == target)
                    {
                        if (hit.transform.gameObject.layer == 11)
                        {
                            canSeeTarget = true;
                        }
                    }
                }
            }
        }
        else
        {
            #region Player_AI

            //player enemy see target body
            if (Physics.Raycast(startPos, dirToTargetStartPos + new Vector3(0, 1.8f, 0), out hit, sightRange, excludeLayers))
            {
                Debug.DrawRay(startPos, dirToTargetStartPos + new Vector3(0, 1.8f, 0), Color.red, Mathf.Infinity);

                // A hit on a collider named Head counts only when the object seven parents above
                // it holds the target's CharacterStats and sits on layer 15.
                if (hit.transform.gameObject.name == "Head")
                {
                    if (target)
                    {
                        if (hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<CharacterStats>() == target)
                        {
                            if (hit.transform.parent.parent.parent.parent.parent.parent.parent.gameObject.layer == 15)
                            {
                                canSeeTarget = true;
                            }
                        }
                    }
                }
            }

            //player enemy see target head
            if (Physics.Raycast(startPos, dirToTargetStartPos + Vector3.up, out hit, sightRange, excludeLayers))
            {
                // A second ray aimed 1 unit up is always cast as well, and either ray can set the
                // result. It accepts a Head hit, an ActivePlayerStealth object whose parent holds
                // the target's stats, or a direct hit on the target, each only on layer 15.
                Debug.DrawRay(startPos, dirToTargetStartPos + Vector3.up, Color.red, Mathf.Infinity);

                if (hit.transform.gameObject.name == "Head")
                {
                    if (target)
                    {

                        if (hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<CharacterStats>() == target)
                        {
                            if (hit.transform.parent.parent.parent.parent.parent.parent.parent.gameObject.layer == 15)
                            {
                                canSeeTarget = true;
                            }
                        }
                    }
                }
                else if (hit.transform.GetComponent<ActivePlayerStealth>())
                {
                    if (target)
                    {
                        if (hit.transform.parent.GetComponent<CharacterStats>() == target)
                        {
                            if (hit.transform.gameObject.layer == 15)
                            {
                                canSeeTarget = true;
                            }
                        }
                    }
                }
                else
                {

                    if (target)
                    {
                        if (hit.transform.GetComponent<CharacterStats>() == target)
                        {
                            if (hit.transform.gameObject.layer == 15)
                            {
                                canSeeTarget = true;
                            }
                        }
                    }
                }
            }

            #endregion

            // A dead target is never reported as seen, whatever the rays hit.
            if (target != null)
                if (target.GetComponent<CharacterStats>().dead)
                    canSeeTarget = false;
        }

        if (canSeeTarget)
        {
            // On each successful sighting the remembered position moves to 1 unit above the
            // target's pivot. enemiesInstantiation must be assigned, and the reinforcement spawn
            // fires only once because the flag is cleared right after it.
            lastKnownPosition = target.transform.position + new Vector3(0, 1f, 0);

            if (enemiesInstantiation.InstantiateEnemy)
            {
                InstantiatingEnemies.Instance.EnemyRef = this;
                InstantiatingEnemies.Instance.InstantiateEnemiesFunc();
                enemiesInstantiation.InstantiateEnemy = false;
            }
        }

        return canSeeTarget;
    }
}
