using UnityEngine;

/// <summary>
/// An enemy's request for reinforcements (EnemyAI.enemiesInstantiation): when InstantiateEnemy is
/// set, the first sighting of its target makes InstantiatingEnemies spawn one alerted enemy at each
/// of PositionsOfInstantiation, DelayBetweenInstantation seconds apart. The request fires once.
/// </summary>
[System.Serializable]
public class EnemiesInstantiation
{
    public bool InstantiateEnemy;
    public GameObject[] PositionsOfInstantiation;
    public float DelayBetweenInstantation;
}
