using UnityEngine;

/// <summary>
/// A point of interest in the scene, of one POIType, that soldiers can list in
/// EnemyAI.PointsOfInterestList. PointsOfInterestBehavior takes the type with the point.
/// </summary>
public class POI_Base : MonoBehaviour
{
    public enum POIType
    {
        noise,
        deadBody,
        alarm
    }

    public POIType poiType;
}
