/*
 * Each frame shows the name of the crosshair sprite selected by the V_SMC_Handler on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class V_Text : MonoBehaviour {
	public Text crosshairNameText;

	V_SMC_Handler handler;

	void Start () {
		handler = GetComponent<V_SMC_Handler>();
	}
	
	void Update () {
		crosshairNameText.text = handler.crossHairs[handler.curCrossHair].name;
	}
}
