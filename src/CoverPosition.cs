using UnityEngine;

/// <summary>
/// A spot a soldier can take cover at, placed in the scene. AttackBehavior claims a free one
/// (occupied) while it goes to it and fights from it; EnemyAI frees it when the soldier leaves the
/// cover and attack states.
/// </summary>
public class CoverPosition : MonoBehaviour
{
    public bool occupied;
}
