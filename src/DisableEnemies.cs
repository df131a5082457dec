using UnityEngine;

/// <summary>
/// Turns off the enemies that only belong to the intro (DialogueHandling calls DisableEnemiesFunc
/// when the intro dialogue ends) and takes them off the enemies manager, which would otherwise go
/// on ticking them.
/// </summary>
public class DisableEnemies : MonoBehaviour
{
    public static DisableEnemies Instance;
    public GameObject[] Enemies;

    void Awake()
    {
        Instance = this;
    }

    public void DisableEnemiesFunc()
    {
        for (int i = 0; i < Enemies.Length; i++)
        {
            if (Enemies[i] == null)
                continue;

            EnemyAI[] ais = Enemies[i].GetComponentsInChildren<EnemyAI>(true);
            for (int a = 0; a < ais.Length; a++)
            {
                if (ais[a].enManager != null)
                {
                    ais[a].enManager.overrideUpdateOrder.Remove(ais[a]);
                    ais[a].enManager.toTick.Remove(ais[a]);
                    ais[a].enManager.AllEnemies.Remove(ais[a]);
                }
            }

            Enemies[i].SetActive(false);
        }
    }
}
