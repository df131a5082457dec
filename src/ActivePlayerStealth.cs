using UnityEngine;

/// <summary>
/// A trigger on a direct child of an enemy, covering the ground behind it. While the player is
/// inside and the enemy is alive and unaware of him (no target, not alerted), it offers the
/// stealth kill: it shows ButtonController.StealthKillObj and hands the enemy to
/// Stealth.Instance.EnemyPosition, which ButtonController.StealthKillButton then starts on. The
/// offer is withdrawn when the player leaves or the enemy notices him, unless the kill has begun.
/// </summary>
public class ActivePlayerStealth : MonoBehaviour
{
    private EnemyAI enemyAI;
    private CharacterStats charStats;
    private bool playerInside;
    private bool offering;

    void Start()
    {
        enemyAI = GetComponentInParent<EnemyAI>();
        charStats = enemyAI.GetComponent<CharacterStats>();

        // An enemy with this trigger can be taken by stealth until it starts chasing or dies.
        enemyAI.EnemyCanStealth = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PlayerControl>())
            playerInside = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<PlayerControl>())
        {
            playerInside = false;
            Withdraw();
        }
    }

    void Update()
    {
        if (Stealth.Instance == null || ButtonController.Instance == null)
            return;

        if (playerInside && CanBeTaken())
        {
            // Another enemy's offer is not taken over.
            if (Stealth.Instance.EnemyPosition == null || Stealth.Instance.EnemyPosition == enemyAI.gameObject)
            {
                Stealth.Instance.EnemyPosition = enemyAI.gameObject;
                ButtonController.Instance.StealthKillObj.gameObject.SetActive(true);
                offering = true;
            }
        }
        else
        {
            Withdraw();
        }
    }

    void OnDisable()
    {
        // Stealth turns this object off once the kill has begun, and the kill keeps
        // EnemyPosition; a melee takedown or the dog (which removes this component) withdraws it.
        playerInside = false;
        Withdraw();
    }

    bool CanBeTaken()
    {
        return enemyAI.EnemyCanStealth && !enemyAI.target && !charStats.alert &&
               AttackBehavior.IsAlive(charStats) && Stealth.Instance.ActiveStealthButton && !Stealth.Instance.Stealthkill;
    }

    void Withdraw()
    {
        if (!offering)
            return;

        offering = false;

        if (Stealth.Instance == null || Stealth.Instance.Stealthkill)
            return;

        if (Stealth.Instance.EnemyPosition == enemyAI.gameObject)
        {
            Stealth.Instance.EnemyPosition = null;
            if (ButtonController.Instance != null)
                ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
        }
    }
}
