using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Combat state of one character (player, soldier, dog, hostage): health, side and the alert and
/// stance flags that the AI behaviours and the player's weapons read and write. A character with
/// health 0 or below is dead. Killers count the kill and take the enemy out of EnemiesManager
/// themselves before they call KillCharacter, so nothing here touches a counter.
/// </summary>
public class CharacterStats : MonoBehaviour
{
    public float health = 100;
    public Team team;

    public bool alert;
    public float alertLevel;
    public bool run;
    public bool crouch;
    public bool hasCover;
    /// <summary>
    /// Set by KillCharacter and MeeleDeath. Stealth raises it early to freeze the enemy while the
    /// kill animation runs, so it does not mean the death has been carried out.
    /// </summary>
    public bool dead;
    /// <summary>
    /// True while the dog holds this character; bullets then leave it alone.
    /// </summary>
    public bool DogAttacking;
    /// <summary>
    /// The character is the level's objective target (PointCollision is told when it dies).
    /// </summary>
    public bool MainObjective;
    /// <summary>
    /// True until a kill-all counter has counted this character, so it is counted once.
    /// </summary>
    public bool EnemyNotDied = true;
    /// <summary>
    /// The point the character aims and looks at.
    /// </summary>
    public Vector3 lookPosition;

    Animator anim;
    NavMeshAgent agent;
    EnemyAI enemyAI;
    bool killed;

    /// <summary>
    /// Called by EnemyAI in Start, before its behaviours are set up, and on death.
    /// </summary>
    public void Init()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        enemyAI = GetComponent<EnemyAI>();
    }

    /// <summary>
    /// Called by EnemyAI on every AI tick. Some hits (head shots, blasts) only drop health to 0 or
    /// below; the death is carried out here on the next tick.
    /// </summary>
    public void Tick()
    {
        if (health <= 0)
        {
            KillCharacter();
        }
    }

    /// <summary>
    /// Death by a weapon, a blast, the dog or a stealth kill. The AI and the agent stop; a character
    /// with a RagdollEnable goes limp, any other plays its death through the Animator's "Dead" bool
    /// (a stealth kill has already chosen the animation with "Stealth" and "AnimNum"). Only the
    /// first call has an effect.
    /// </summary>
    public void KillCharacter()
    {
        if (killed)
            return;

        StopCharacter();

        RagdollEnable ragdoll = GetComponent<RagdollEnable>();
        if (ragdoll)
        {
            ragdoll.EnableRagdoll();
        }
        else if (anim)
        {
            anim.SetBool("Dead", true);
        }
    }

    /// <summary>
    /// Death by the player's melee takedown. The paired takedown animation that MeleeAttack starts
    /// right after plays the fall, so the Animator is left to it.
    /// </summary>
    public void MeeleDeath()
    {
        if (killed)
            return;

        StopCharacter();
    }

    void StopCharacter()
    {
        killed = true;
        dead = true;
        // Off the enemy layer, as the player's death does, so blasts no longer find and count the body.
        gameObject.layer = 0;
        if (health > 0)
            health = 0;
        run = false;
        crouch = false;
        hasCover = false;

        // Only EnemyAI calls Init, so the player, the dog and the hostages get their parts here.
        Init();

        if (enemyAI)
        {
            // The dead state has no behaviour, and a disabled EnemyAI no longer updates an ally.
            enemyAI.aiStates = EnemyAI.AIstates.dead;
            enemyAI.enabled = false;
        }
        if (agent)
        {
            agent.enabled = false;
        }
    }
}
