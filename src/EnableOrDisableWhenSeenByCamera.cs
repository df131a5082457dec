/*
 * Keeps Visible true while this object's renderer is seen by any camera.
 */
using UnityEngine;

public class EnableOrDisableWhenSeenByCamera : MonoBehaviour {
	public bool Visible;
	void OnBecameInvisible() {
        Visible =false;
    }
	void OnBecameVisible() {
        Visible =true;
    }
	
}
