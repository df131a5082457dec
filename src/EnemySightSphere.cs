using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A trigger sphere on a child of a soldier (a SphereCollider, isTrigger, radius about the sight
/// distance) that keeps the living characters of other teams inside it. An enemy takes the first
/// of them inside its field of view as target; EnemyAI.TargetAvailable then checks it with the
/// sight rays. A target that leaves the view before the enemy is alerted is forgotten. An allied
/// soldier (PlayerSoldier) takes the nearest one its sight rays can see.
/// </summary>
public class EnemySightSphere : MonoBehaviour
{
    /// <summary>
    /// Full angle of view, in degrees, around the soldier's forward.
    /// </summary>
    public float fieldOfView = 120f;
    public List<CharacterStats> trackingTargets = new List<CharacterStats>();

    private EnemyAI enemyAI;
    private CharacterStats charStats;

    public void Init()
    {
        enemyAI = GetComponentInParent<EnemyAI>();
        charStats = enemyAI.GetComponent<CharacterStats>();
    }

    void OnTriggerEnter(Collider other)
    {
        CharacterStats character = other.GetComponent<CharacterStats>();
        if (character == null || charStats == null || character == charStats)
            return;

        if (character.team != charStats.team && !trackingTargets.Contains(character))
            trackingTargets.Add(character);
    }

    void OnTriggerExit(Collider other)
    {
        CharacterStats character = other.GetComponent<CharacterStats>();
        if (character != null)
            trackingTargets.Remove(character);
    }

    public void Tick()
    {
        if (enemyAI.commonBehaviors.Halted())
            return;

        trackingTargets.RemoveAll(c => !AttackBehavior.IsAlive(c));

        if (enemyAI.PlayerSoldier)
        {
            if (enemyAI.target == null)
                PickVisibleTarget();
            return;
        }

        if (enemyAI.target == null)
        {
            // sightRaycasts checks the target that is set, so each candidate in view is tried in
            // turn; it is kept only if the rays see it.
            for (int i = 0; i < trackingTargets.Count; i++)
            {
                if (InView(trackingTargets[i]))
                {
                    enemyAI.target = trackingTargets[i];
                    if (enemyAI.sightRaycasts())
                        break;
                    enemyAI.target = null;
                }
            }
        }
        else if (enemyAI.aiStates == EnemyAI.AIstates.patrol && !charStats.alert && charStats.alertLevel < 100 &&
                 (!trackingTargets.Contains(enemyAI.target) || !InView(enemyAI.target)))
        {
            // Gone from view before the soldier noticed it. A soldier sent after the player at
            // alert level 100 (a spawned wave, whose Start clears alert) keeps him.
            enemyAI.target = null;
        }
    }

    /// <summary>
    /// Forgets a character (one that died). Called on the allied soldier's sphere.
    /// </summary>
    public void RemoveFromPlayerSoldier(GameObject obj)
    {
        trackingTargets.Remove(obj.GetComponent<CharacterStats>());
    }

    bool InView(CharacterStats character)
    {
        Vector3 dir = character.transform.position - enemyAI.transform.position;
        dir.y = 0;
        if (dir == Vector3.zero)
            return true;

        return Vector3.Angle(enemyAI.transform.forward, dir) <= fieldOfView * 0.5f;
    }

    void PickVisibleTarget()
    {
        // Nearest first.
        trackingTargets.Sort((a, b) =>
            Vector3.Distance(enemyAI.transform.position, a.transform.position)
                .CompareTo(Vector3.Distance(enemyAI.transform.position, b.transform.position)));

        for (int i = 0; i < trackingTargets.Count; i++)
        {
            enemyAI.target = trackingTargets[i];
            if (enemyAI.sightRaycasts())
                return;
        }

        enemyAI.target = null;
    }
}
