/*
 * Tints this object's MeshRenderer material once at start, with red winning when both boxes are
 * ticked. If neither is ticked, the color stays unchanged.
 */
using UnityEngine;

public class ChangingMeshBackLight_Color : MonoBehaviour {

    public bool Red;
    public bool Yellow;

    void Start ()
    {
		if(Red)
        {
            GetComponent<MeshRenderer>().material.color = Color.red;
        }
        else if(Yellow)
        {
            GetComponent<MeshRenderer>().material.color = Color.yellow;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
