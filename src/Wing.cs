/*
 * Each physics step pushes the nearest Rigidbody on this object or a parent along this transform's
 * up axis, at its position, with force liftCoefficient times squared speed.
 */
using UnityEngine;

public class Wing : MonoBehaviour {

    private Rigidbody body;

    public float liftCoefficient;

    void Awake () {
        var tmp = transform;
        while (tmp != null && tmp.GetComponent<Rigidbody>() == null) {
            tmp = tmp.parent;
        }
        if (tmp != null) {
            body = tmp.GetComponent<Rigidbody>();
        }
    }

    void FixedUpdate () {
        if (body != null) {
            var lift = liftCoefficient * body.velocity.sqrMagnitude;
            body.AddForceAtPosition (lift * transform.up, transform.position);
        }
    }

}
