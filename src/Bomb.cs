/*
 * Runs a countdown bomb. Start shows the timer panel owned by ButtonController and starts a
 * decrement that runs once per second. Update copies the value into that panel's text each frame,
 * and when the value reaches exactly 0 it hides the panel and detonates. The blast kills layer-15
 * characters within 20 units and detaches each one from the auto-target sight, the dog's targets,
 * the enemy count and its EnemyAI manager lists. It then deals with the player, other characters,
 * destructible models, tanks and ragdolls within 5 units. Last, it deactivates itself, activates
 * the next collision point if PointCollision has one, and plays the explosion effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour 
{
    /// <summary>
    /// Counted down one whole second at a time. Update fires only on an exact 0, so keep this a
    /// whole number: 60 reaches 0 after 60 ticks.
    /// </summary>
    public float timeRemaining = 60;
    bool OnlyOnce = true;
    public GameObject TickObj;


    private void Start()
    {
        ButtonController.Instance.BombRemainingTime.transform.parent.gameObject.SetActive(true);
        // The first decrement comes one second after Start, then one every second.
        InvokeRepeating("decreaseTimeRemaining", 1f, 1f);
    }


    void BombBlast()
    {
        // Only colliders with CharacterStats on layer 15 are killed in this pass. Such objects
        // must also carry MinimapItem and EnemyAI, because those components are used without a
        // null check.
        Collider[] colliders = Physics.OverlapSphere(this.transform.position, 20f);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<CharacterStats>() && colliders[i].transform.gameObject.layer == 15)
            {
                //If player is using auto target sight
                if(PlayerAutoTargetSight.Instance.gameObject.activeInHierarchy && PlayerAutoTargetSight.Instance.AutoTargetObj == colliders[i].transform.gameObject)
                {
                    // Drops the auto-target lock if it points at this victim, so the sight does
                    // not stay on a dead character.
                    PlayerAutoTargetSight.Instance.DisableAutoTarget();
                }

                RemoveFromDogSigth(colliders[i].transform.gameObject);

                if (colliders[i].GetComponent<AlliesBehavior>())
                {
                    // A dying ally first alerts others within 20 units, passing the player's
                    // CharacterStats.
                    colliders[i].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20f, PlayerControl.Instance.GetComponent<CharacterStats>());
                }

                colliders[i].GetComponent<CharacterStats>().health = -1;
                colliders[i].GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
                if (EnemyCount.Instance != null)
                {
                    // The kill is counted only when the level goal is to kill all enemies. When
                    // Counter goes from 1 to 0 the objective panel opens.
                    if(EnemyCount.Instance.KillAllEnemies == true)
                    {
                        EnemyCount.Instance.Counter--;
                        if (EnemyCount.Instance.EnemyLeft)
                        {
                            EnemyCount.Instance.EnemyLeft.text =
                              EnemyCount.Instance.Counter.ToString();
                        }

                        if (EnemyCount.Instance.Counter <= 0)
                        {
                            EnemyCount.Instance.ActiveObjectivePanel();
                        }
                    }

                }
                // Takes the enemy out of its manager's overrideUpdateOrder and toTick lists when
                // it is there, and out of AllEnemies, before KillCharacter runs.
                if (colliders[i].transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(colliders[i].transform.GetComponent<EnemyAI>()))
                {
                    colliders[i].transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(colliders[i].transform.GetComponent<EnemyAI>());
                }
                if (colliders[i].transform.GetComponent<EnemyAI>().enManager.toTick.Contains(colliders[i].transform.GetComponent<EnemyAI>()))
                {
                    colliders[i].transform.GetComponent<EnemyAI>().enManager.toTick.Remove(colliders[i].transform.GetComponent<EnemyAI>());
                }
                colliders[i].transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(colliders[i].transform.GetComponent<EnemyAI>());
                colliders[i].transform.GetComponent<CharacterStats>().KillCharacter();
            }
        }

        // In this 5-unit pass the first matching branch wins, so an object with PlayerHealth never
        // reaches the CharacterStats branch. Characters here may already have been handled by the
        // 20-unit pass.
        Collider[] colliders2 = Physics.OverlapSphere(this.transform.position, 5f);
        for (int i = 0; i < colliders2.Length; i++)
        {
            if (colliders2[i].GetComponent<PlayerHealth>())
            {
                // Empties the health bar display before Died runs.
                colliders2[i].GetComponent<PlayerHealth>().HealthBar.fillAmount = 0;
                colliders2[i].GetComponent<PlayerHealth>().Died();
            }
            else if (colliders2[i].GetComponent<CharacterStats>())
            {
                if (colliders2[i].GetComponent<AlliesBehavior>())
                {
                    // Near the blast the ally alert reaches 40 units instead of 20.
                    colliders2[i].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(40f, PlayerControl.Instance.GetComponent<CharacterStats>());
                }

                colliders2[i].GetComponent<CharacterStats>().health = -1;
            }
            else if (colliders2[i].GetComponent<ModelDestroy>())
            {
                colliders2[i].GetComponent<ModelDestroy>().DestroyModel();
            }
            else if (colliders2[i].GetComponent<DestroyTank>())
            {
                colliders2[i].GetComponent<DestroyTank>().DestroyedTank();
                // A tank also ragdolls a child that has RagdollEnable, if it has one.
                if (colliders2[i].GetComponentInChildren<RagdollEnable>())
                {
                    colliders2[i].GetComponentInChildren<RagdollEnable>().EnableRagdoll();
                }
            }
            else if (colliders2[i].GetComponent<RagdollEnable>())
            {
                colliders2[i].GetComponent<RagdollEnable>().EnableRagdoll();
            }
        }

        // Deactivating the bomb stops its Update, so the blast happens only once.
        gameObject.SetActive(false);

        if (PointCollision.NextObj)
        {
            // Activates the next point before giving it to PointsCollection.
            PointCollision.NextObj.gameObject.SetActive(true);
            PointsCollection.Object = PointCollision.NextObj;
        }

        // The transform can still be read after deactivation, so the effect appears where the bomb
        // was.
        WeaponEffects.Instance.ExplosionEffect(this.transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        if (timeRemaining == 0)
        {
            print("BeforeIncrement Index: " + PointsCollection.Index);
            ButtonController.Instance.BombRemainingTime.transform.parent.gameObject.SetActive(false);
            BombBlast();
        }

        // Runs every frame, so the panel shows each whole-second step.
        ButtonController.Instance.BombRemainingTime.text = timeRemaining.ToString();
    }

    void decreaseTimeRemaining()
    {
        timeRemaining -= 1;
    }
    /// <summary>
    /// Clears the dog's Target and DogSigth's DogTarget if either is this object, and removes its
    /// CharacterStats from the static trackingTargets list. obj must have CharacterStats.
    /// </summary>
    public void RemoveFromDogSigth(GameObject obj)
    {
        var deadEnemy = obj.transform.GetComponent<CharacterStats>().gameObject;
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
    }
}
