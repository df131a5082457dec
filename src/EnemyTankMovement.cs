/*
 * Steers an enemy tank around a looping waypoint path at constant throttle. Start collects every
 * descendant Transform of pathGroup, in hierarchy order, as waypoints; each Update sets the
 * controller's accel to 0.7, turns the Rigidbody toward the current waypoint and advances to the
 * next when close enough, wrapping to the first.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyTankMovement : MonoBehaviour {

    public float maxSteer = 15;
    public Transform pathGroup;
    public int currentPathObj;
    public float distFromPath = 20;

    List<Transform> path;

    void Start() {
        GetPath();
    }

    void Update()
    {
        GetSteer();
    }

    void GetPath() {
        Transform[] potentialPath = pathGroup.GetComponentsInChildren<Transform>();
        path = new List<Transform>();

        foreach (Transform t in potentialPath) {
            if (t != pathGroup) {
                path.Add(t);
            }
        }
    }

    void GetSteer() {

        GetComponent<EnemyTankController>().accel = 0.7f;


        // The waypoint is taken at the tank's own height, so only horizontal distance counts
        // against distFromPath.
        Vector3 targetPos = transform.InverseTransformPoint(new Vector3(path[currentPathObj].position.x, transform.position.y, path[currentPathObj].position.z));

        Vector3 targetDir = path[currentPathObj].transform.position - transform.position;
        targetDir.y = 0;
        // A Slerp fraction of deltaTime turns 2% of the remaining angle in a 0.02 s frame.
        if (Vector3.Angle(transform.forward, targetDir) != 0.0f && Quaternion.Angle(transform.rotation, Quaternion.LookRotation(targetDir)) != 0.0f)
            GetComponent<Rigidbody>().rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDir), 1.0f * Time.deltaTime);

        if (targetPos.magnitude <= distFromPath) {
            currentPathObj++;

            if (currentPathObj >= path.Count)
                currentPathObj = 0;
        }
    }

}
