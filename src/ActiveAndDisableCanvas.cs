/*
 * At start, hides the canvas and shows the snow or hill object, with its root, when that
 * preference flag is 1, deactivating the other.
 */
using UnityEngine;

public class ActiveAndDisableCanvas : MonoBehaviour {

	public GameObject CanvasObj;
	public GameObject SnowObj;
	public GameObject HillObj;

	// Use this for initialization
	void Start () {

		if(PlayerPrefs.GetInt ("Snow") == 1) {
						CanvasObj.SetActive (false);
						SnowObj.transform.root.gameObject.SetActive (true);
						SnowObj.gameObject.SetActive (true);
						HillObj.gameObject.SetActive (false);
				}

		// Checked after Snow, so when both flags are 1 the Hill setup wins.
		if(PlayerPrefs.GetInt ("Hill") == 1) {
						CanvasObj.SetActive (false);
						HillObj.transform.root.gameObject.SetActive (true);
						SnowObj.gameObject.SetActive (false);
						HillObj.gameObject.SetActive (true);
				}
	}
}
