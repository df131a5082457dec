/*
 * Init caches the EnemyAI on the same GameObject for use by the POIBehavior methods.
 */
using UnityEngine;

public class PointsOfInterestBehavior : MonoBehaviour {

    private EnemyAI enAI_main;
    public void Init()
    {
        enAI_main = GetComponent<EnemyAI>();
    }

    public void POIBehavior() 
    {

    }

    void POIBehavior(POI_Base.POIType type, POI_Base poi) 
    {

    }
}
