/*
 * Picks an enemy for aim assist and marks it with a cursor. Trigger enter and exit keep a list of
 * nearby characters on another team, with the nearest moved to the front. On each frame with no
 * target, Update scans that list for one inside the view angle that a ray from the camera reaches.
 * It then keeps re-checking the current target, parenting a cursor to it while it is visible and
 * dropping it when it is blocked or behind the camera. Visibility checks also record the last seen
 * position and feed the owner's look position.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAutoTargetSight : MonoBehaviour
{
    [HideInInspector]
    public List<CharacterStats> trackingTargets = new List<CharacterStats>();
    public CharacterStats charStats;

    public GameObject target;
    public GameObject AutoTargetObj;
    public float viewAngleLimit = 100f;   //Widest viewing angle
    public float sightDistance = 20f;
    public Vector3 lastKnownPosition;
    public LayerMask excludeLayers;

    public GameObject TargetCursor;
    public GameObject CursorObj;


    public static PlayerAutoTargetSight Instance;


    Vector3 raycastStartOffset = new Vector3(0,1.6f,0);

    void Start()
    {
        Instance = this;
        // The object starts inactive, so Update and the trigger callbacks do nothing until
        // something reactivates it; Instance is set first so that caller can find it.
        transform.gameObject.SetActive(false);
    }

    public void Update()
    {
         //Get Angle From Player to Found Target
        if(target == null)
        {
            SortingList();
            for (int i = 0; i < trackingTargets.Count ; i++)
            {
                Vector3 toTarget = trackingTargets[i].transform.position - transform.position;
                // Measured from the parent's forward, so this object needs a parent. Vector3.Angle
                // returns 0 to 180, so a limit of 100 accepts targets up to 100 degrees to either
                // side.
                float toTargetAngle = Vector3.Angle(transform.parent.forward,toTarget.normalized);
                //If Angle Between Target is less than viewing angle Limit, then Execute raycast
                if(toTargetAngle < viewAngleLimit)
                {
                    // target is set before the ray test, so if no candidate is visible it holds
                    // the last in-angle one tried, and the block below tests it again and clears
                    // it.
                    target = trackingTargets[i].gameObject;
                    if(sightRaycasts())
                    {
                        AutoTargetObj = target ;
                        break;
                    }
                }
            }
        }
        //raycast
        if(target)
        {
            if(sightRaycasts())   //只要能看到就
            {   //enable AutoTarget Cursor
                CursorObj.gameObject.SetActive(false);
                AutoTargetObj = target ;
                TargetCursor.gameObject.SetActive(true);
                TargetCursor.transform.position = AutoTargetObj.transform.position + new Vector3(0,1f,0);
                // Parenting makes the cursor follow the target between frames; its rotation is
                // copied again from the camera on every visible frame.
                TargetCursor.transform.parent = AutoTargetObj.transform ;
                TargetCursor.transform.rotation = FreeCameraLook.Instance.transform.rotation ;
            }
            else
            {
                // An occluded target stays tracked, but the cursor goes back to the crosshair.
                TargetCursor.transform.parent = null ;
                EnableCursor();
                target = null;
                AutoTargetObj = null;
            }
        }
        //如果处于camera背后则直接disable
        if(AutoTargetObj)
        {
            Vector3 Camera_VectorForward = FreeCameraLook.Instance.transform.TransformDirection(Vector3.forward);
            Vector3 Camera_VectorToTarget = AutoTargetObj.transform.position - FreeCameraLook.Instance.transform.position ; 
            // A negative dot product means the target is behind the camera's plane. OutOfSight
            // then also drops it from the list, so it is only found again after it re-enters the
            // trigger.
            if(Vector3.Dot(Camera_VectorForward,Camera_VectorToTarget) <0)
            {
                OutOfSight();
            }
        }
    }

    public void SortingList()
    {
        if(trackingTargets.Count > 0)
        {
            // A single pass that only brings the nearest to index 0, not a full sort: distances 5,
            // 3, 4 become 3, 5, 4.
            float distanceMin = Vector3.Distance(trackingTargets[0].transform.position,PlayerControl.Instance.transform.position) ;
            for (int i = 1; i < trackingTargets.Count ; i++)
            {
                float next = Vector3.Distance(trackingTargets[i].transform.position,PlayerControl.Instance.transform.position);
                if(distanceMin > next)
                {
                    CharacterStats tmp = trackingTargets[0];
                    trackingTargets[0] = trackingTargets[i];
                    trackingTargets[i] = tmp ;
                    distanceMin = next;
                }
            }
        }
    }


    //远离视线范围
    public void OutOfSight()
    {
        if(target != null)
        {
            trackingTargets.Remove(target.GetComponent<CharacterStats>());
            CursorObj.gameObject.SetActive(true);
            TargetCursor.transform.parent = null ;
            TargetCursor.gameObject.SetActive(false);
            target = null;
            AutoTargetObj = null;
        }
    }


    //补足视线脱离的代码
    public void DisableAutoTarget()
    {
        if(AutoTargetObj)
        {
            // The camera is turned to face the locked target before the lock is cleared.
            FreeCameraLook.Instance.DisableCam();

            FreeCameraLook.Instance.transform.LookAt(AutoTargetObj.transform.position);

            TargetCursor.transform.parent = null ;
            if(AutoTargetObj.GetComponent<CharacterStats>().health <= 0)
            {
                AutoTargetObj.transform.gameObject.layer = 0 ;   //layer 0 is default layer
            }
            CursorObj.gameObject.SetActive(true);
            TargetCursor.gameObject.SetActive(false);
            target = null;
            if(AutoTargetObj.GetComponent<CharacterStats>())
            {
                CharacterStats targetStats = AutoTargetObj.GetComponent<CharacterStats>();
                if(trackingTargets.Contains(targetStats))
                {
                    trackingTargets.Remove(targetStats);
                }
            }
            AutoTargetObj = null;
        }
    }

    public void EnableCursor()
    {
        CursorObj.gameObject.SetActive(true);
        TargetCursor.gameObject.SetActive(false);
    }


    private void OnTriggerEnter(Collider other) 
    {
        if(other.GetComponent<CharacterStats>())   //防止报错 
        {
            CharacterStats charStatsOther = other.GetComponent<CharacterStats>();
            if(charStats !=null && charStatsOther.team != charStats.team)
            {
                if(trackingTargets != null && !trackingTargets.Contains(charStatsOther))
                {

                    trackingTargets.Add(charStatsOther);
                    SortingList();
                }
            }
        }
    }

    private void OnTriggerExit(Collider other) 
    {
        if(other.GetComponent<CharacterStats>())
        {
            CharacterStats charStatsOther = other.GetComponent<CharacterStats>();
            if(trackingTargets != null && trackingTargets.Contains(charStatsOther))
            {
                trackingTargets.Remove(charStatsOther);
            }
        }
    }

    public bool sightRaycasts()
    {
        bool receiveSightRay = false;
        RaycastHit raysMainHit;
        Vector3 rayDestination = lastKnownPosition;
        // lookPosition is set from the previous sighting, before this call can update
        // lastKnownPosition.
        charStats.lookPosition = rayDestination + Vector3.up;
        if(target)
            rayDestination = target.transform.position ;
        Vector3 rayOrigin = FreeCameraLook.Instance.transform.position;
        Vector3 direction = rayDestination - rayOrigin;
        // The layer mask selects which layers the ray can hit, and adding Vector3.up to the
        // direction tilts the ray upward. The hit counts only if the first object struck carries
        // the target's CharacterStats.
        if(Physics.Raycast(rayOrigin,direction + Vector3.up, out raysMainHit,Mathf.Infinity,excludeLayers))
        {
            if(raysMainHit.transform.GetComponent<CharacterStats>() && target && raysMainHit.transform.GetComponent<CharacterStats>() == target.GetComponent<CharacterStats>())
            {
                Debug.DrawRay(rayOrigin,direction + Vector3.up , Color.yellow, 3f);
                receiveSightRay = true;
            }
        }
        if(receiveSightRay)     //更新最新的位置
        {
            lastKnownPosition = target.transform.position;
        }
        return receiveSightRay;
    }

}
