/*
 * Drives a companion dog on a NavMesh. Each Tick either follows the player, swapping between
 * Player and PlayerBack as follow points, or, in attack mode, runs at an assigned enemy, bites it
 * and, through chained Invoke callbacks, kills it. The kill removes the enemy from the sight list,
 * the enemy manager lists and the objective counters. AwakeInit must run before Tick because it
 * sets Instance and caches the agent along with its default speed and stopping distance.
 * pathComplete refreshes the shared distance field that Tick uses for speed and turning, and
 * KillEnemy returns the dog to the player and re-arms the one-shot sound flags.
 */
using UnityEngine;
public class DogScript : MonoBehaviour
{
    /// <summary>
    /// Cached in AwakeInit and disabled there; the first Tick turns it back on.
    /// </summary>
    private UnityEngine.AI.NavMeshAgent agent;
    public GameObject Target;
    public GameObject Player;
    /// <summary>
    /// Alternate follow point; when the dog arrives in front of the player, Tick retargets here,
    /// and on arriving here it retargets Player.
    /// </summary>
    public GameObject PlayerBack;
    public bool AttackMode;
    /// <summary>
    /// Multiplies Time.deltaTime in InstantlyTurn's slerp, so larger values turn the dog faster.
    /// </summary>
    public float AgentrotSpeed;
    /// <summary>
    /// Captured in AwakeInit; the attack approach sets 1.5 and KillEnemy restores this value.
    /// </summary>
    float DefaultStoppingDistance;
    public static DogScript Instance;
    /// <summary>
    /// Set while attacking so that, once back in follow mode, the dog runs at double speed until it
    /// reaches the player, where it is cleared.
    /// </summary>
    public bool TargetToPlayer;
    public float AttackRunSpeed = 4.5f;
    float DefaultSpeed;
    /// <summary>
    /// Written only by pathComplete, which Tick calls after its turn check, so that check reads the
    /// value from the previous Tick (0 before the first).
    /// </summary>
    float distance;
    private bool OnlyOnceSound = true;
    private bool OnlyOnceSound2 = true;
    /// <summary>
    /// Guards scheduling of AttackFunc; the approach branch sets it true on every call and the bite
    /// branch sets it false once scheduled.
    /// </summary>
    private bool OnlyOnceAttackFunc = true;
    /// <summary>
    /// Never reset, so the death animation plays a single time.
    /// </summary>
    private bool OnlyOnceDieAnimation = true;
    public ParticleSystem BloodEffect;

    /// <summary>
    /// Sets the singleton and starts the dog following Player.
    /// </summary>
    public void AwakeInit()
    {
        Instance = this;
        Target = Player;
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        DefaultSpeed = agent.speed;
        DefaultStoppingDistance = agent.stoppingDistance;
        agent.enabled = false;
    }
    void Start()
    {
        // Detaching makes the dog a root object so it moves in world space on its own.
        this.transform.parent = null;
    }
    /// <summary>
    /// Used by DogSigth.DogAttack to decide whether to teleport the dog before an attack.
    /// </summary>
    public float ReturnDistance()
    {
        return Vector3.Distance(this.transform.position, Target.transform.position);
    }
    public void Tick()
    {
        agent.enabled = true;
        // During a stealth kill the dog only idles with speed 0.
        if (!Stealth.Instance.Stealthkill)
        {
            // The player's health is read from the health bar fill; at 0 the dog plays its death
            // once instead of moving.
            if (PlayerControl.Instance.GetComponent<PlayerHealth>().HealthBar.fillAmount > 0)
            {
                if (Target)
                {
                    // Within 10 units the dog slerps its facing toward the previous destination
                    // before the destination is refreshed.
                    if (distance < 10)
                    {
                        InstantlyTurn(agent.destination);
                    }
                    agent.SetDestination(Target.transform.position);
                }
                if (!AttackMode)
                {
                    // On arrival in follow mode, the dog returns to Player from PlayerBack, or
                    // moves to PlayerBack when it sits in front of the player. Example: the player
                    // faces +z and the dog is 2 units ahead, so the dot product is 2 > 0 and
                    // PlayerBack is chosen.
                    if (pathComplete())
                    {
                        if (Target == PlayerBack)
                        {
                            Target = Player;
                        }
                        else
                        {
                            Vector3 FacingTausi = transform.position - Target.transform.position;
                            if (Vector3.Dot(Target.transform.TransformDirection(Vector3.forward), FacingTausi) > 0)
                            {
                                Target = PlayerBack;
                            }
                        }
                        GetComponent<Animation>().CrossFade("Idled");
                        if (TargetToPlayer)
                        {
                            TargetToPlayer = false;
                        }
                    }
                    else
                    {
                        // Speed table: running uses ×6 at 7 or more units and ×2 nearer;
                        // TargetToPlayer always uses ×2; walking uses ×4 at 7 or more units and ×1
                        // nearer. Example: DefaultSpeed 2, running, distance 8 gives 12.
                        if (StateManager.Instance.Run || TargetToPlayer)
                        {
                            if (!TargetToPlayer)
                            {
                                if (distance >= 7)
                                {
                                    agent.speed = DefaultSpeed * 6;
                                }
                                else
                                {
                                    agent.speed = DefaultSpeed * 2;
                                }
                            }
                            else
                            {
                                agent.speed = DefaultSpeed * 2;
                            }
                            GetComponent<Animation>().CrossFade("Run");
                        }
                        else
                        {
                            if (distance >= 7)
                            {
                                agent.speed = DefaultSpeed * 4;
                            }
                            else
                            {
                                agent.speed = DefaultSpeed;
                            }
                            GetComponent<Animation>().CrossFade("Walk");
                        }
                    }
                }
                else
                {
                    // Arrival at the enemy disables its capsule collider, flags DogAttacking,
                    // alerts its AI and plays the bite on both sides.
                    if (pathComplete())
                    {
                        if (Target != null)
                        {
                            Target.GetComponent<CapsuleCollider>().enabled = false;
                            Target.GetComponent<CharacterStats>().DogAttacking = true;
                            Target.GetComponent<EnemyAI>().aiStates = EnemyAI.AIstates.alert;
                            if (OnlyOnceAttackFunc)
                            {
                                GetComponent<Animation>().CrossFade("Attack");
                                BloodEffect.Play();
                            }
                            // The bite sound plays only on the first arrival; the flag is re-armed
                            // in KillEnemy, and a second blood burst is scheduled 1.8 s later.
                            if (OnlyOnceSound2)
                            {
                                BloodEffect.Play();
                                SoundEffectsHelper.Instance.EnemyDogBiteSoundEffect();
                                OnlyOnceSound2 = false;
                                Invoke("BloodEffectFunc", 1.8f);
                            }
                            Target.GetComponent<Animator>().Play("DogBite");
                            // AttackFunc is scheduled only once the Attack clip is actually
                            // playing, timed to that clip's length.
                            if (GetComponent<Animation>().IsPlaying("Attack") && OnlyOnceAttackFunc)
                    {
                                BloodEffect.Play();
                    
                        Invoke("AttackFunc", GetComponent<Animation>().GetClip("Attack").length);
                                 OnlyOnceAttackFunc = false;
                            }
                        }
                        // Makes the dog run back to the player at double speed after the kill.
                        TargetToPlayer = true;
                    }
                    else
                    {
                        if (Target)
                        {
                            // Removes the target's stealth component and hides the stealth-kill
                            // button, so the player's stealth-kill option for this enemy goes
                            // away.
                            if (Target.GetComponentInChildren<ActivePlayerStealth>())
                            {
                                ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
                                Destroy(Target.GetComponentInChildren<ActivePlayerStealth>());

                            }
                            agent.speed = AttackRunSpeed;
                            TargetToPlayer = true;
                            // Lets the dog close within 1.5 units; KillEnemy restores the default.
                            agent.stoppingDistance = 1.5f;
                            // Within 7 units the dog barks once, becomes the enemy's target, and
                            // the enemy alerts allies within 20 units.
                            if (Vector3.Distance(this.transform.position, Target.transform.position) < 7.0f)
                            {
                                if (OnlyOnceSound)
                                {
                                    Target.GetComponent<CharacterStats>().crouch = false;
                                    SoundEffectsHelper.Instance.DogBarkSoundEffect();
                                    OnlyOnceSound = false;
                                }
                                Target.GetComponent<EnemyAI>().target = transform.GetComponent<CharacterStats>();
                                Target.GetComponent<EnemyAI>().GetComponent<AlliesBehavior>().AlertEveryoneInsideRange(20f);
                            }
                            // Re-arms the attack animation so that the next arrival can schedule
                            // AttackFunc again.
                            OnlyOnceAttackFunc = true;
                            GetComponent<Animation>().CrossFade("Run");
                        }
                        else
                        {
                            // If the target no longer exists, attack mode ends and the dog returns
                            // to the player.
                            TargetToPlayer = true;
                            AttackMode = false;
                            Target = Player;
                        }
                    }
                }
            }
            else
            {
                if (OnlyOnceDieAnimation)
                {
                    GetComponent<Animation>().Play("Death01");
                    // DisableObj runs once the death clip has finished.
                    Invoke("DisableObj", GetComponent<Animation>().GetClip("Death01").length);
                    OnlyOnceDieAnimation = false;
                }
            }
        }
        else
        {
            GetComponent<Animation>().CrossFade("Idled");
            agent.speed = 0;
        }
    }

    void BloodEffectFunc()
    {
        BloodEffect.Play();
    }
    /// <summary>
    /// Removes the Animation and CharacterStats components from the dog after its death clip.
    /// </summary>
    void DisableObj()
    {
        Destroy(GetComponent<Animation>());
        Destroy(GetComponent<CharacterStats>());
    }
    void InstantlyTurn(Vector3 destination)
    {
        Vector3 direction = destination - transform.position;
        // Skips turning when the destination is within 0.1 units, where the look direction would
        // be near zero.
        if (direction.magnitude < 0.1)
        {
            return;
        }
        Quaternion lookRotation = Quaternion.LookRotation(direction.normalized);
        // Moves a fraction deltaTime×AgentrotSpeed of the way per call, e.g. 0.02×5 = 0.1.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * AgentrotSpeed);
    }

    void AttackFunc()
    {
        BloodEffect.Play();
        // Steps 0.4 units back along the dog's local −z before the jump.
        Vector3 backStep = transform.TransformDirection(new Vector3(0, 0, -.4f));
        transform.position += backStep;
        print("Attack Func");
        // Queues Attack Jump after the current clips, then KillEnemy is scheduled after that
        // clip's length.
        GetComponent<Animation>().PlayQueued("Attack Jump", QueueMode.CompleteOthers);
        Invoke("KillEnemy", GetComponent<Animation>().GetClip("Attack Jump").length);
    }
    /// <summary>
    /// Finishes the bite chain only if the target still exists: it clears every system that
    /// references the enemy, then resets the dog to follow the player.
    /// </summary>
    void KillEnemy()
    {
        if (Target)
        {
            if (EnemyAI.PlayerSoldr)
            {
                EnemyAI.PlayerSoldr.GetComponentInChildren<EnemySightSphere>().RemoveFromPlayerSoldier(Target.transform.gameObject);
                EnemyAI.PlayerSoldr.GetComponent<EnemyAI>().target = null;
                print("NULLING THE TARGET");

                // Layer 0 takes the corpse off its previous layer.
                Target.gameObject.layer = 0;
            }
            if (PlayerAutoTargetSight.Instance.gameObject.activeInHierarchy && PlayerAutoTargetSight.Instance.AutoTargetObj == Target.transform.gameObject)
            {
                PlayerAutoTargetSight.Instance.DisableAutoTarget();
            }
            if (Target.transform.GetComponent<CharacterStats>() && Target.transform.GetComponent<CharacterStats>().MainObjective)
            {
                Target.transform.GetComponentInChildren<PointCollision>().BulletHitObjective();
            }
            if (Target.GetComponent<MinimapRadar.MinimapItem>())
            {
                Target.GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
            }

            if (Target.GetComponent<CharacterStats>())
            {
                Target.GetComponent<CharacterStats>().health = 0;
            }
            // Drops the enemy from the shared sight list; once the list is empty the dog attack
            // button is hidden.
            DogSigth.trackingTargets.Remove(Target.GetComponent<CharacterStats>());
            DogSigth.Instance.DogTarget = null;
            if (DogSigth.trackingTargets.Count <= 0)
            {
                DogSigth.Instance.DogAttackButton.gameObject.SetActive(false);
            }

            agent.stoppingDistance = DefaultStoppingDistance;
            if (Target.GetComponent<Animator>())
            {
                Target.GetComponent<Animator>().SetBool("Dead", true);
            }
            if (EnemyCount.Instance != null && EnemyCount.Instance.KillAllEnemies)
            {

                // Example: Counter 1 becomes 0, which opens the objective panel.
                EnemyCount.Instance.Counter -= 1;

                if (EnemyCount.Instance.EnemyLeft)
                {
                    EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                }
                if (EnemyCount.Instance.Counter <= 0)
                {
                    EnemyCount.Instance.ActiveObjectivePanel();
                }

            }
            if (Target.transform.GetComponent<EnemyAI>())
            {
                // Enables every after-death collider listed on the enemy.
                for (int i = 0; i < Target.transform.GetComponent<EnemyAI>().AfterDeadCollider.Length; i++)
                {
                    Target.transform.GetComponent<EnemyAI>().AfterDeadCollider[i].GetComponent<CapsuleCollider>().enabled = true;
                }
                if (Target.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(Target.transform.GetComponent<EnemyAI>()))
                {
                    Target.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(Target.transform.GetComponent<EnemyAI>());
                }
                if (Target.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(Target.transform.GetComponent<EnemyAI>()))
                {
                    Target.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(Target.transform.GetComponent<EnemyAI>());
                }
                // Removes the enemy from the manager's override, tick and all-enemies lists so it
                // is no longer updated.
                Target.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(Target.transform.GetComponent<EnemyAI>());
                Target.transform.GetComponent<CharacterStats>().KillCharacter();
                if (Target.GetComponent<EnemyAI>().Head)
                {
                    Target.GetComponent<EnemyAI>().Head.GetComponent<CapsuleCollider>().enabled = false;
                }
                ButtonController.Instance.RemoveFromDogSigth(Target);
            }

            // Return to follow mode and re-arm both bite and bark sounds for the next attack.
            AttackMode = false;
            Target = Player;
            OnlyOnceSound = true;
            OnlyOnceSound2 = true;
        }
    }
    /// <summary>
    /// Also refreshes distance. Returns true only when a target exists, the agent is within
    /// stopping distance of its destination, and it either has no path or has stopped.
    /// </summary>
    private bool pathComplete()
    {
        if (Target)
        {
            distance = Vector3.Distance(this.transform.position, Target.transform.position);
            if (Vector3.Distance(agent.destination, agent.transform.position) <= agent.stoppingDistance)
            {
                if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
