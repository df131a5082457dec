// Replacement for the CameraPath package (not the package itself): moves a camera along points.
using System.Collections;
using UnityEngine;

/// <summary>
/// When its object becomes active, a coroutine moves the camera through this object's children in
/// order (or through points when set), easing position and rotation to each one over timePerPoint
/// seconds. StopAllCoroutines leaves the camera where it is.
/// </summary>
public class CameraPath : MonoBehaviour
{
    public GameObject cameraObj;
    public Transform[] points;
    public float timePerPoint = 1;

    void OnEnable()
    {
        StartCoroutine(FollowPath());
    }

    IEnumerator FollowPath()
    {
        GameObject cam = cameraObj ? cameraObj : GameObject.FindWithTag("MainCamera");
        if (!cam) yield break;
        Transform[] path = points;
        if (path == null || path.Length == 0)
        {
            path = new Transform[transform.childCount];
            for (int i = 0; i < path.Length; i++) path[i] = transform.GetChild(i);
        }
        foreach (var point in path)
        {
            if (!point) continue;
            Vector3 fromPos = cam.transform.position;
            Quaternion fromRot = cam.transform.rotation;
            float t = 0;
            while (t < timePerPoint)
            {
                t += Time.deltaTime;
                float k = timePerPoint > 0 ? Mathf.Clamp01(t / timePerPoint) : 1;
                cam.transform.position = Vector3.Lerp(fromPos, point.position, k);
                cam.transform.rotation = Quaternion.Slerp(fromRot, point.rotation, k);
                yield return null;
            }
            cam.transform.position = point.position;
            cam.transform.rotation = point.rotation;
        }
    }
}
