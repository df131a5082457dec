using UnityEngine;

/// <summary>
/// Marks a soldier as a unit for EnemyAI, which keeps it in plControl. Nothing in the game reads
/// it; the behaviours move the soldier through its NavMeshAgent themselves.
/// </summary>
public class UnitControl : MonoBehaviour
{
}
