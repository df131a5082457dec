using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns reinforcements that come already alerted and chasing the player, the way
/// KillAllEnemies_EnemiesInstantiatingMission spawns its waves: one InstantiateEnemyObj at each
/// position, the given delay apart. InstantiateEnemiesFunc serves the enemy in EnemyRef (its
/// enemiesInstantiation, on first sighting the player); ColInstantiateEnemiesFunc serves the
/// trigger in colEnemyInstantiation (the player walking into it).
/// </summary>
public class InstantiatingEnemies : MonoBehaviour
{
    public static InstantiatingEnemies Instance;
    public GameObject InstantiateEnemyObj;

    [HideInInspector]
    public EnemyAI EnemyRef;
    [HideInInspector]
    public CollissionEnemyInstantiation colEnemyInstantiation;

    void Awake()
    {
        Instance = this;
    }

    public void InstantiateEnemiesFunc()
    {
        StartCoroutine(Spawn(EnemyRef.enemiesInstantiation.PositionsOfInstantiation,
                             EnemyRef.enemiesInstantiation.DelayBetweenInstantation));
    }

    public void ColInstantiateEnemiesFunc()
    {
        if (!colEnemyInstantiation.enemiesInstantiation.InstantiateEnemy)
            return;

        StartCoroutine(Spawn(colEnemyInstantiation.enemiesInstantiation.PositionsOfInstantiation,
                             colEnemyInstantiation.enemiesInstantiation.DelayBetweenInstantation));
    }

    IEnumerator Spawn(GameObject[] positions, float delay)
    {
        if (positions == null || InstantiateEnemyObj == null)
            yield break;

        for (int i = 0; i < positions.Length; i++)
        {
            if (positions[i] == null)
                continue;

            GameObject enemyObj = Instantiate(InstantiateEnemyObj, positions[i].transform.position, Quaternion.identity);
            EnemyAI enemy = enemyObj.GetComponent<EnemyAI>();
            CharacterStats stats = enemyObj.GetComponent<CharacterStats>();

            // A clone keeps the alert it is given here; it asks for no reinforcements itself.
            enemy.Clone = true;
            enemy.enemiesInstantiation = new EnemiesInstantiation();

            if (PlayerControl.Instance != null)
            {
                enemy.target = PlayerControl.Instance.GetComponent<CharacterStats>();
            }
            else if (KillAllEnemies_EnemiesInstantiatingMission.Instance != null)
            {
                enemy.target = KillAllEnemies_EnemiesInstantiatingMission.Instance.ifMachineGunner.GetComponent<CharacterStats>();
            }

            enemy.ChangeAIBehaviour("AI_State_Chase", 0.0f);
            stats.alert = true;
            stats.alertLevel = 100;
            stats.run = true;
            enemyObj.GetComponent<Animator>().SetBool("Alert", true);

            yield return new WaitForSeconds(delay);
        }
    }
}
