/*
 * Trigger zone that spawns enemies once. The first time a PlayerControl object enters, it
 * registers itself on the InstantiatingEnemies singleton and asks it to spawn enemies.
 */
using UnityEngine;

public class CollissionEnemyInstantiation : MonoBehaviour
{
    [System.Serializable]
    public struct EnemiesInstantiation2
    {
        public bool InstantiateEnemy;
        public GameObject[] PositionsOfInstantiation;
        public float DelayBetweenInstantation;
    };
    public EnemiesInstantiation2 enemiesInstantiation;

    bool OnlyOnce = true;


    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PlayerControl>())
        {
            if (OnlyOnce)
            {
                InstantiatingEnemies.Instance.colEnemyInstantiation = this;
                InstantiatingEnemies.Instance.ColInstantiateEnemiesFunc();
                // This is cleared after the first entry, so later entries by the player spawn
                // nothing.
                OnlyOnce = false;
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<PlayerControl>())
        {
        }
    }
}
