using UnityEngine;

/// <summary>
/// The chase state. An enemy runs at its target (alerted soldiers know where the player is) or,
/// without one, to lastKnownPosition; EnemyAI.TargetAvailable moves it on to hastarget as soon as
/// its sight rays find the target. With nothing left to chase it searches for searchTime seconds
/// and goes back to patrol. An allied soldier without a target follows the player instead
/// (GoTowardsPlayer).
/// </summary>
public class ChaseBehavior : MonoBehaviour
{
    public float searchTime = 5f;
    /// <summary>
    /// How close an allied soldier keeps to the player.
    /// </summary>
    public float followDistance = 3f;

    private EnemyAI enemyAI;
    private CharacterStats charStats;
    private CommonBehavior common;
    private Animator anim;
    private float searchUntil;

    public void Init()
    {
        enemyAI = GetComponent<EnemyAI>();
        charStats = GetComponent<CharacterStats>();
        common = GetComponent<CommonBehavior>();
        anim = GetComponent<Animator>();
    }

    public void ChaseBehaviour()
    {
        if (common.Halted())
            return;

        if (!common._initCheck)
        {
            enemyAI.onPatrol = false;
            charStats.alert = true;
            if (anim)
                anim.SetBool("Alert", true);
            searchUntil = 0;
            common._initCheck = true;
        }

        // A dead target is dropped; the soldier searches where it last saw it.
        if (!AttackBehavior.IsAlive(enemyAI.target))
            enemyAI.target = null;

        if (enemyAI.target)
        {
            searchUntil = 0;
            common.MoveTo(enemyAI.target.transform.position, common.runSpeed);
            return;
        }

        if (enemyAI.lastKnownPosition != Vector3.zero &&
            CommonBehavior.FlatDistance(transform.position, enemyAI.lastKnownPosition) > common.arriveDistance + 1f)
        {
            common.MoveTo(enemyAI.lastKnownPosition, common.runSpeed);
            return;
        }

        // Nothing to chase: look around for a while, then give up.
        common.StandStill();
        if (searchUntil == 0)
            searchUntil = Time.time + searchTime;

        if (Time.time >= searchUntil)
        {
            searchUntil = 0;
            enemyAI.lastKnownPosition = Vector3.zero;
            enemyAI.ChangeAIBehaviour("AI_State_Normal", 0);
        }
    }

    /// <summary>
    /// Allied soldier with no target: run after the player and stop close to him.
    /// </summary>
    public void GoTowardsPlayer()
    {
        if (common.Halted() || PlayerControl.Instance == null)
            return;

        Vector3 playerPos = PlayerControl.Instance.transform.position;

        if (CommonBehavior.FlatDistance(transform.position, playerPos) > followDistance)
        {
            common.MoveTo(playerPos, common.runSpeed);
        }
        else
        {
            common.StandStill();
        }
    }
}
