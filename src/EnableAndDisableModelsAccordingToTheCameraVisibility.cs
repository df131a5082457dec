/*
 * Shows Building's MeshRenderer only while this object's own renderer is within some camera's
 * view, copying the flag onto it every frame.
 */
using UnityEngine;

public class EnableAndDisableModelsAccordingToTheCameraVisibility : MonoBehaviour {
	public bool Visible;
	public GameObject Building;

	void OnBecameInvisible() {
        Visible =false;
    }
	void OnBecameVisible() {
        Visible =true;
    }
    void Update () {
		if(Visible){
			Building.GetComponent<MeshRenderer>().enabled= true;
		}else{
			Building.GetComponent<MeshRenderer>().enabled= false;
		}
	}
}
