/*
 * Marks a cover spot for the player. At start it caches the length of the Bezier curve found on
 * this object or on one of its children.
 */
using UnityEngine;

public class CoverPositionPlayer : MonoBehaviour
{

    public BezierCurve curvePath;
    public bool blockPos1;
    public bool blockPos2;

    public bool Front;

     public float length;
    public enum CoverType
    {
        full,
        half,

    }
    public CoverType coverType;
    // Start is called before the first frame update
    void Start()
    {
        curvePath = GetComponentInChildren<BezierCurve>();
        length = curvePath.length;
    }
   
}
