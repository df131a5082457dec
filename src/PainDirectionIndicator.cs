/*
 * Turns an on-screen arrow toward whoever last hurt the player, and hides it two seconds after
 * each hit.
 */
using UnityEngine;

public class PainDirectionIndicator : MonoBehaviour
{
    public Transform arrow;
    public Transform Player;
    public GameObject Target;
    public static PainDirectionIndicator Instance;

    void Start()
    {
       Instance = this ;
    }
    void Update()
    {
        if(Target != null)
        {
            Vector3 relative = Player.InverseTransformPoint(Target.transform.position);
            // Atan2 of the target's player-local x and z is its bearing from the player's forward:
            // local (1,0,0) gives 90, then 270 after the offset.
            float angle = Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg;
            angle  += 180 ; 
            arrow.transform.localEulerAngles = new Vector3(0, 180, angle);
        }
    }

    public void DeactiveArrow()
    {
        // The hide is scheduled by method name, so renaming deactiveArrow breaks it.
        Invoke("deactiveArrow",2f);
    }

    public void CancelInvokeArrow()
    {
        CancelInvoke("deactiveArrow");
    }

    void deactiveArrow()
    {
        arrow.gameObject.SetActive(false);
    }

    public void PointArrow(GameObject attacker) 
    {
        arrow.gameObject.SetActive(true);
        Target = attacker;
        DeactiveArrow();
    }
}
