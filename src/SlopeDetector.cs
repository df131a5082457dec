using UnityEngine;

/// <summary>
/// Keeps the player on the ground while walking over slopes and steps: each physics tick, when the
/// player is not jumping, vaulting or in cover, it sets the feet on the walkable surface found just
/// below them and stops any vertical drift.
/// </summary>
public class SlopeDetector : MonoBehaviour
{
    /// <summary>
    /// The ray starts this far above the feet and looks this far below them.
    /// </summary>
    const float StepHeight = 0.5f;
    const float SnapDistance = 0.5f;
    /// <summary>
    /// Steeper surfaces are not walked on.
    /// </summary>
    const float MaxSlope = 50f;

    public void FixedTick()
    {
        StateManager state = StateManager.Instance;
        if (state == null || state.OnGround || state.vaulting || state.inCover || state.prepareToJump)
        {
            return;
        }

        RaycastHit hit;
        Vector3 origin = transform.position + Vector3.up * StepHeight;
        if (Physics.Raycast(origin, Vector3.down, out hit, StepHeight + SnapDistance, ~(1 << gameObject.layer)))
        {
            if (Vector3.Angle(hit.normal, Vector3.up) <= MaxSlope)
            {
                Vector3 pos = transform.position;
                pos.y = hit.point.y;
                transform.position = pos;

                Rigidbody rb = GetComponent<Rigidbody>();
                if (rb && !rb.isKinematic)
                {
                    Vector3 v = rb.velocity;
                    v.y = 0;
                    rb.velocity = v;
                }
            }
        }
    }
}
