using UnityEngine;

/// <summary>
/// Spreads an alarm to the soldiers of the same team around this one. Each one alerted gets the
/// target, is fully alert and chases it; with no target to give, it runs to this soldier's
/// position and searches there.
/// </summary>
public class AlliesBehavior : MonoBehaviour
{
    /// <summary>
    /// Radius of AlertAllies, called each time this soldier starts to attack.
    /// </summary>
    public float alertRange = 20f;

    private EnemyAI enemyAI;
    private CharacterStats charStats;

    public void Init()
    {
        enemyAI = GetComponent<EnemyAI>();
        charStats = GetComponent<CharacterStats>();
    }

    /// <summary>
    /// Alerts the allies within alertRange towards this soldier's target and lists them in
    /// AlliesNear.
    /// </summary>
    public void AlertAllies()
    {
        AlertEveryoneInsideRange(alertRange);
    }

    /// <summary>
    /// Alerts the allies within range towards this soldier's own target (for instance the dog
    /// biting it).
    /// </summary>
    public void AlertEveryoneInsideRange(float range)
    {
        if (enemyAI == null)
            Init();

        AlertInsideRange(range, enemyAI.target);
    }

    /// <summary>
    /// Alerts the allies within range towards the player (a shot, a blast).
    /// </summary>
    public void AlertEveryoneInsideRangeTowardsPlayer(float range, CharacterStats player)
    {
        if (enemyAI == null)
            Init();

        AlertInsideRange(range, player);
    }

    void AlertInsideRange(float range, CharacterStats towards)
    {
        if (enemyAI.PlayerSoldier || EnemiesManager.instance == null)
            return;

        enemyAI.AlliesNear.Clear();

        EnemyAI[] enemies = EnemiesManager.instance.AllEnemies.ToArray();
        for (int i = 0; i < enemies.Length; i++)
        {
            EnemyAI ally = enemies[i];
            if (ally == null || ally == enemyAI || ally.charStats == null)
                continue;
            if (ally.charStats.team != charStats.team || !AttackBehavior.IsAlive(ally.charStats))
                continue;
            if (Vector3.Distance(transform.position, ally.transform.position) > range)
                continue;

            enemyAI.AlliesNear.Add(ally);
            Alert(ally, towards);
        }
    }

    void Alert(EnemyAI ally, CharacterStats towards)
    {
        ally.charStats.alert = true;
        ally.charStats.alertLevel = 100;

        Animator anim = ally.GetComponent<Animator>();
        if (anim)
            anim.SetBool("Alert", true);

        // One already fighting keeps its own fight.
        if (ally.aiStates == EnemyAI.AIstates.hastarget || ally.aiStates == EnemyAI.AIstates.deciding ||
            ally.aiStates == EnemyAI.AIstates.cover || ally.aiStates == EnemyAI.AIstates.attack)
            return;

        if (towards != null)
        {
            ally.target = towards;
            ally.lastKnownPosition = towards.transform.position + Vector3.up;
            ally.AI_State_Chase();
        }
        else
        {
            // Nothing to aim at: come and search where this soldier stands.
            ally.pointOfInterest = transform.position;
            ally.lastKnownPosition = transform.position + Vector3.up;
            ally.AI_State_Chase();
        }
    }
}
