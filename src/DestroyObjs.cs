/*
 * On Start, destroys every object in Objs, then activates every object in EnableObjs, in that
 * order.
 */
using UnityEngine;

public class DestroyObjs : MonoBehaviour {
public GameObject [] Objs,EnableObjs;
	// Use this for initialization
	void Start () {
		
		for (int i = 0; i < Objs.Length; i++)
		{
			Destroy(Objs[i].gameObject);
		}
		for (int i = 0; i < EnableObjs.Length; i++)
		{
			EnableObjs[i].gameObject.SetActive(true);
		}
		
	}
	

	
}
