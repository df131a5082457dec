/*
 * Spawns a wave of enemies at InstantiatePoint once something sets InstantiateEnemy, for example
 * SurvalanceCamera.Alert. Each spawn picks a prefab at random, enables its NavMeshAgent and clears
 * the flag. While spawns remain, the flag is set again after WaitToInstantiateOtherEnemy seconds,
 * so enemies arrive one at a time. One second after each spawn, AlertEnemy puts that enemy into
 * search. A finished wave refills its count for the next trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstantiateEnemies : MonoBehaviour {

    public GameObject Enemy1;
    public GameObject Enemy2;
    public GameObject Enemy3;

    public bool InstantiateEnemy;
    public GameObject InstantiatePoint;
    public int HowManyEnemiesToInstantiate;
    int DefaultEnemyInstantiate;

    public float WaitToInstantiateOtherEnemy;

    GameObject enemy;
    Queue<GameObject> toAlert = new Queue<GameObject>();

    void Start()
    {
        // Keeps the Inspector count so each finished wave can be refilled.
        DefaultEnemyInstantiate = HowManyEnemiesToInstantiate;
    }

    void Update()
    {
        if (InstantiateEnemy && HowManyEnemiesToInstantiate > 0)
        {
            InstantiateEnemyFunc();
        }
        else
        {
            // Example: a count of 3 with a wait of 2 spawns at 0, 2 and 4 seconds. The count then
            // hits 0, this branch restores it to 3, and the flag stays false until the next
            // trigger.
            if (HowManyEnemiesToInstantiate <= 0)
            {
                HowManyEnemiesToInstantiate = DefaultEnemyInstantiate;
            }
        }
    }

    void InstantiateEnemyFunc()
    {

        // The int overload leaves out the upper bound, so rand is 0, 1 or 2.
        int rand = Random.RandomRange(0, 3);

        if(rand == 0)
        {
            enemy= Instantiate(Enemy1, InstantiatePoint.transform.position, Quaternion.identity);
            enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            // Alerts after one second. Each spawn waits in toAlert, and AlertEnemy takes the
            // oldest, the one its call was queued with.
            Invoke("AlertEnemy", 1f);
        }
        else if(rand == 1)
        {
			enemy = Instantiate(Enemy2, InstantiatePoint.transform.position, Quaternion.identity);
            enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            Invoke("AlertEnemy", 1f);
		}
        else if (rand == 2)
        {
			enemy = Instantiate(Enemy3, InstantiatePoint.transform.position, Quaternion.identity);
            enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            Invoke("AlertEnemy", 1f);
		}
        else if (rand == 3)
        {
			enemy = Instantiate(Enemy1, InstantiatePoint.transform.position, Quaternion.identity);
            enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            Invoke("AlertEnemy", 1f);
		}

        toAlert.Enqueue(enemy);
        HowManyEnemiesToInstantiate -= 1;
        InstantiateEnemy = false;
        if(HowManyEnemiesToInstantiate > 0)
        {
            Invoke("InstantiateOtherEnemy", WaitToInstantiateOtherEnemy);
        }

    }
    void AlertEnemy()
    {
        // Each spawned prefab must carry CharacterStats and EnemyAI.
        GameObject enemy = toAlert.Dequeue();
        enemy.transform.GetComponent<CharacterStats>().alert = true;
        enemy.transform.GetComponent<CharacterStats>().alertLevel = 100;
        enemy.transform.GetComponent<EnemyAI>().AI_State_Search();
    }

    void InstantiateOtherEnemy()
    {
        InstantiateEnemy = true;
    }
}
