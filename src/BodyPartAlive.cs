/*
 * Tracks a body part's velocity each physics step from its change in position, and holds its
 * damage value and owning ragdoll.
 */
using UnityEngine;

public class BodyPartAlive : MonoBehaviour {
    
    public float damage;
    public CharacterRagdollController ragdoll;

    [HideInInspector]
    public Vector3 velocity;
    private Vector3 newpos;
    private Vector3 oldpos;

    private void FixedUpdate () {
        newpos = transform.position;
        var move = newpos - oldpos;
        velocity = move / Time.deltaTime;
        oldpos = newpos;
    }
}
