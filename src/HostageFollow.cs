/*
 * Steers a NavMeshAgent toward the player while the player's health bar is above zero, and picks
 * speed and Walk, Run or Idled animations from distance and run state. Update does this each
 * frame, but only when PlayerSoldier is false; FollowPlayer runs the same logic without that gate,
 * so soldier units move only when it is called. pathComplete refreshes the shared distance field,
 * and the turn check reads it before that refresh, so it sees the previous call's value. At zero
 * health a death clip plays once, and the Animation and CharacterStats components are removed when
 * it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class HostageFollow : MonoBehaviour
{
    /// <summary>
    /// Makes the death branch start the clip and its delayed cleanup only once, even though the
    /// branch is reached on every call.
    /// </summary>
    private bool OnlyOnceDieAnimation=true;
    /// <summary>
    /// When true, no animations are played and Update skips movement entirely.
    /// </summary>
    public bool PlayerSoldier;
   
    private UnityEngine.AI.NavMeshAgent agent;
    public GameObject Target;
    public GameObject Player,PlayerBack;
    public float AgentrotSpeed;
    private float DefaultStoppingDistance, DefaultSpeed;
    public float AttackRunSpeed = 4.5f;
    /// <summary>
    /// Straight-line distance to Target, written only by pathComplete; it starts at 0, so the first
    /// turn check passes.
    /// </summary>
    private float distance;
    /// <summary>
    /// Cleared on arrival; while set, speed is fixed at twice the default whatever the distance.
    /// </summary>
    public bool TargetToPlayer;/// Move to player 
    private Animation anim;
    public void Awake()
    {
        anim = GetComponentInChildren<Animation>();
        Target = Player;
         agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        DefaultSpeed = agent.speed;
        DefaultStoppingDistance = agent.stoppingDistance;
        // The agent stays off until the first Update or FollowPlayer call turns it on.
        agent.enabled = false;
    }
    private void Start()
    {
        // Detaching keeps the world position, so moving the former parent no longer drags this
        // object along.
        this.gameObject.transform.parent = null;
    }
    /// <summary>
    /// Unlike pathComplete, this does not check Target for null first.
    /// </summary>
    public float ReturnDistance()
    {
       return Vector3.Distance(this.transform.position, Target.transform.position);
    }
    public void FollowPlayer()
    {
        agent.enabled = true;
      
        // A health bar fill above zero counts as alive; at zero only the death branch runs.
        if (PlayerControl.Instance.GetComponent<PlayerHealth>().HealthBar.fillAmount > 0)
        {
            if (Target)
            {
                if (distance < 10)
                {
                    // Turns toward the destination set on the previous call, before it is replaced
                    // below.
                    InstantlyTurn(agent.destination);
                } 
                
                agent.SetDestination(Target.transform.position);
            }
            // Arrival check; it also updates distance for the speed choices further down.
            if (pathComplete())
            {   
                // On arrival at the back point, follow the player again; otherwise, if this object
                // stands in front of the Target, head for PlayerBack. Example: Target at the
                // origin facing +z and this at (0,0,2) gives a dot of 2 > 0, so PlayerBack is
                // chosen.
                if (Target==PlayerBack)
                    Target = Player;
                else 
                {
                    Vector3 fromTarget = transform.position - Target.transform.position;
                    if (Vector3.Dot(Target.transform.TransformDirection(Vector3.forward), fromTarget) > 0)
                    {
                        Target = PlayerBack;
                    }
                }
                if(!PlayerSoldier)
                    anim.CrossFade("Idled");

                if (TargetToPlayer)
                {
                    TargetToPlayer = false ;
                    return;
                }
            }
            else
            {
             
               // Example with DefaultSpeed 2: running at distance 8 gives 12, at distance 5 gives
               // 4, and a TargetToPlayer order always gives 4.
               if (StateManager.Instance.Run|| TargetToPlayer)
                {

                    if (!TargetToPlayer)
                    {

                        if (distance >= 7f)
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
                    

                    if (!PlayerSoldier)
                        anim.CrossFade("Run");

                    return;
                }

                // Walking pace: from 7 units away the agent moves at four times the default to
                // catch up, and closer it uses the default.
                if (distance >= 7f)
                {
                    agent.speed = DefaultSpeed * 4;
                }
                else
                {
                    agent.speed = DefaultSpeed;
                }

                if (!PlayerSoldier)
                    anim.CrossFade("Walk");
            }
        }
        else
        {
            if (OnlyOnceDieAnimation)
            {
                if (!PlayerSoldier)
                {
                    anim.Play("Death01");
                    // DisableObj is called by name once the clip's length in seconds has passed.
                    Invoke("DisableObj", anim.GetClip("Death01").length);
                }

                // Cleared even for soldiers, who play no clip.
                OnlyOnceDieAnimation = false;
            }
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Inside this block PlayerSoldier is false, so the animation calls below always run.
        if (!PlayerSoldier) 
        { 
             agent.enabled = true;

            if (PlayerControl.Instance.GetComponent<PlayerHealth>().HealthBar.fillAmount > 0)
            {
                if (Target)
                {
                    if (distance < 10)
                    {
                        InstantlyTurn(agent.destination);
                    }

                    agent.SetDestination(Target.transform.position);
                }
                if (pathComplete())
                {
                    if (Target == PlayerBack)
                        Target = Player;
                    else
                    {
                        Vector3 fromTarget = transform.position - Target.transform.position;
                        if (Vector3.Dot(Target.transform.TransformDirection(Vector3.forward), fromTarget) > 0)
                        {
                            Target = PlayerBack;
                        }
                    }

                    if (!PlayerSoldier)
                        anim.CrossFade("Idled");

                    if (TargetToPlayer)
                    {
                        TargetToPlayer = false;
                        return;
                    }
                }
                else
                {
                    if (StateManager.Instance.Run || TargetToPlayer)
                    {

                        if (!TargetToPlayer)
                        {

                            if (distance >= 7f)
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


                        if (!PlayerSoldier)
                            anim.CrossFade("Run");

                        return;
                    }

                    if (distance >= 7f)
                    {
                        agent.speed = DefaultSpeed * 4;
                    }
                    else
                    {
                        agent.speed = DefaultSpeed;
                    }

                    if (!PlayerSoldier)
                        anim.CrossFade("Walk");
                }
            }
            else
            {
                if (OnlyOnceDieAnimation)
                {
                    if (!PlayerSoldier)
                    {
                        anim.Play("Death01");
                        Invoke("DisableObj", anim.GetClip("Death01").length);
                    }

                    
                    OnlyOnceDieAnimation = false;
                }
            }
        }

    }

    void DisableObj()
    {
        Destroy(GetComponent<Animation>());
        Destroy(GetComponent<CharacterStats>());
    }
    /// <summary>
    /// Skips targets within 0.1 units, where the direction would be near zero. Each call moves only
    /// part of the way: with deltaTime 0.02 and AgentrotSpeed 5, the rotation covers 10% of the
    /// remaining angle.
    /// </summary>
    void InstantlyTurn(Vector3 destination)
    {
        if ((destination - transform.position).magnitude < 0.1f)
            return;
        Quaternion lookRotation = Quaternion.LookRotation((destination - transform.position).normalized);
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * AgentrotSpeed);

    }
    /// <summary>
    /// True only when Target exists, the agent's destination lies within stoppingDistance and the
    /// agent has no path or has stopped; distance is updated whenever Target exists, even when this
    /// returns false.
    /// </summary>
    bool pathComplete()
    {
        if (Target)
        {
            distance  = Vector3.Distance(this.transform.position, Target.transform.position);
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
