/*
 * Stores this object's child count in a shared static at Start.
 */
using UnityEngine;

public class TankerCount : MonoBehaviour {

    public static int Count;

    void Start () {
        Count = transform.childCount;
    }
}
