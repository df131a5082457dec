using UnityEngine;

public class TyreRotation1 : MonoBehaviour {

	public GameObject Tyre;

	// Use this for initialization
	void Start () {
				
	}
	
	// Update is called once per frame
	void Update () {

		// Copies the tyre's world rotation every frame, so this model always faces the same way as
		// Tyre; Tyre must be assigned.
		transform.rotation = Tyre.transform.rotation;

	}
}
