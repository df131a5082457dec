using UnityEngine;

public class EnableStagesScript : MonoBehaviour {

	public GameObject EnableScript;
	public GameObject EnableScript2;

	// Update is called once per frame
	void Update () {

		// Runs every frame, so disabling StagesEnables1 elsewhere only lasts until the next
		// Update. Both objects need that component.
		EnableScript.GetComponent<StagesEnables1>().enabled = true;
		EnableScript2.GetComponent<StagesEnables1>().enabled = true;
	}
}
