/*
 * A right mouse click cycles through crossHairs, wrapping from the last back to the first, and
 * each frame assigns the current sprite to this object's Image. ChangeColor tints that Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class V_SMC_Handler : MonoBehaviour {
	public Sprite[] crossHairs;
	[HideInInspector]
	public int curCrossHair = 0;
	
	void Start () {
		
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Mouse1)) {
			if (curCrossHair < crossHairs.Length - 1) {
				curCrossHair++;
			}
			else {
				curCrossHair = 0;
			}
		}
		
		GetComponent<Image>().sprite = crossHairs[curCrossHair];
	}

	public void ChangeColor(Color color) {
		GetComponent<Image>().color = color;
	}
}
