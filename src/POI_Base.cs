using UnityEngine;

/// <summary>
/// A point of interest in the scene that soldiers can list in EnemyAI.PointsOfInterestList;
/// POIType names its kinds.
/// </summary>
public class POI_Base : MonoBehaviour
{
    public enum POIType
    {
        noise,
        deadBody,
        alarm
    }
}
