/*
 * Overrides the Animator's root motion by moving the object along world Z at 10 units per second,
 * for example 0.2 units in a 0.02 s frame.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]

public class RootMotionScript : MonoBehaviour
{
    void OnAnimatorMove()
    {
        if (GetComponent<Animator>())
        {
            Vector3 position = transform.position;
            position.z += 10 * Time.deltaTime;
            transform.position = position;

        }
    }
}
