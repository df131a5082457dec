/*
 * Swaps scene objects on load. Awake hides each non-null DeactiveObjs entry and shows every
 * ActiveObjs entry, setting CanvasGroup alpha to 1 and enabling TurretTester where present. Start
 * calls Run one second later if PlayerWithoutWeapon is set or a PlayerControl instance exists.
 */
using UnityEngine;

public class DeactiveObjWhenMountedMachineGun : MonoBehaviour {

    public GameObject[] DeactiveObjs;
    public GameObject[] ActiveObjs;
    public bool PlayerWithoutWeapon;
    public GameObject TargetForMinimap;

    void Awake()
    {
        for(int i = 0; i < DeactiveObjs.Length;i++)
        {
            if(DeactiveObjs[i] != null)
            {
                DeactiveObjs[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < ActiveObjs.Length; i++)
        {
            // ActiveObjs entries have no null check, so each one must be assigned.
            ActiveObjs[i].gameObject.SetActive(true);
            if (ActiveObjs[i].GetComponent<CanvasGroup>())
            {
                ActiveObjs[i].GetComponent<CanvasGroup>().alpha = 1;

            }

            if (ActiveObjs[i].GetComponent<TurretDemo.TurretTester>())
            {
                ActiveObjs[i].GetComponent<TurretDemo.TurretTester>().enabled = true;
             }
        }
    }

    void Start()
    {
        if(PlayerWithoutWeapon || PlayerControl.Instance)
        {
            Invoke("Run", 1f);
        }
    }

    void Run()
    {
    }
}
