/*
 * Gives a surveillance camera its sight. Every 0.7 seconds it looks for targetMask colliders
 * within viewRadius and inside the view cone. When an unblocked ray reaches layer 11, it sets
 * EnemySeesThePlayer and switches the sibling SurvalanceCamera from sweeping to tracking. It
 * switches back only after the player is farther than viewRadius, with the alarm sound, the
 * AudioSource and AlarmTimeCompleted deciding when.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FieldOfView : MonoBehaviour
{
    public float viewRadius;
    [Range(0, 360)]
    public float viewAngle;

    public LayerMask targetMask;
    public LayerMask obstacleMask;

    [HideInInspector]
    public List<Transform> visibleTargets = new List<Transform>();

    Transform target;

    Vector3 targetDirection;
    Quaternion targetRotation;

    public bool EnemySeesThePlayer;

    void Start()
    {
        // Starts the coroutine by name with a delay of 0.7. It loops until stopped, or until the
        // object is deactivated or destroyed.
        StartCoroutine("FindTargetsWithDelay", .7f);
    }

    IEnumerator FindTargetsWithDelay(float delay)
    {
        while (true)
        {
            yield return new WaitForSeconds(delay);
            FindVisibleTargets();
        }
    }

    void FindVisibleTargets()
    {
        visibleTargets.Clear();
        Collider[] targetsInViewRadius = Physics.OverlapSphere(transform.position, viewRadius, targetMask);

        for (int i = 0; i < targetsInViewRadius.Length; i++)
        {
            target = targetsInViewRadius[i].transform;

            Vector3 dirToTarget = (target.position - transform.position).normalized;

            // The cone is split evenly around forward: a viewAngle of 90 accepts targets up to 45°
            // off-axis.
            if (Vector3.Angle(transform.forward, dirToTarget) < viewAngle / 2)
            {
                float dstToTarget = Vector3.Distance(transform.position, target.position);
                RaycastHit hit;
                // Casts toward the target, up to its distance, on every layer except obstacleMask.
                // Only the first hit counts, so anything closer blocks the check.
                if (Physics.Raycast(transform.position, dirToTarget, out hit, dstToTarget, ~obstacleMask))
                {
                    if (hit.transform.gameObject.layer == 11)//Player
                    {
                        //Laser detched player
                        EnemySeesThePlayer = true;
                        this.GetComponent<SurvalanceCamera>().rotation = false;
                    }
                }
            }
        }

        // Only distance clears a sighting. A player still within viewRadius but outside the cone
        // keeps the camera tracking.
        if (Vector3.Distance(transform.position, PlayerControl.Instance.transform.position) > viewRadius)
        {
            if (this.GetComponent<SurvalanceCamera>().AlarmSound.enabled)
            {
                // While the alarm sound is enabled, the reset happens if the warning AudioSource
                // is still playing or after DeactiveAlarm has marked the alarm time complete.
                if (GetComponent<AudioSource>().isPlaying)
                {
                    EnemySeesThePlayer = false;
                    this.GetComponent<SurvalanceCamera>().rotation = true;
                }
                else
                {
                    if (this.GetComponent<SurvalanceCamera>().AlarmTimeCompleted)
                    {
                        EnemySeesThePlayer = false;
                        this.GetComponent<SurvalanceCamera>().rotation = true;
                    }
                }

            }
            else
            {
                EnemySeesThePlayer = false;
                this.GetComponent<SurvalanceCamera>().rotation = true;
            }
        }
    }

    /// <summary>
    /// Turns a yaw in degrees into a flat unit vector measured from +Z toward +X. A local angle
    /// adds the object's yaw first: 60° local on an object turned 30° gives 90°, which is (1, 0,
    /// 0).
    /// </summary>
    Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal)
    {
        if (!angleIsGlobal)
        {
            angleInDegrees += transform.eulerAngles.y;
        }
        return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), 0, Mathf.Cos(angleInDegrees * Mathf.Deg2Rad));
    }

}
