using UnityEngine;

public class NextButtonIsPressed : MonoBehaviour {

	public GameObject MainCanvas;
	public GameObject LevelSelection;
	
	private bool Once = true;
		
	// Use this for initialization
	void Start () {
				
	}

	// Update is called once per frame
	void Update () {

		// Once limits the menu swap to a single time, even if the flag is set again later.
		if(Once && MenuButtons.NextButtonIsPressed) {

			MainCanvas.SetActive(false);
			LevelSelection.SetActive(true);

			Once = false;

			// Clears the shared flag so the press counts only once.
			MenuButtons.NextButtonIsPressed = false;

		}

	}
}
