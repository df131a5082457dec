using UnityEngine;

public class DeativateObjWhichIsNotCloserToPlayer : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // At start, deactivates every child farther than 70 units from the player. PlayerControl.Instance
        // must already exist.
        for (int i = 0; i < transform.childCount; i++)
        {
            if(Vector3.Distance(PlayerControl.Instance.transform.position, transform.GetChild(i).transform.position) > 70)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
	}
    }
