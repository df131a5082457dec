// Replacement for the CameraPath package (not the package itself): moves a camera along points.
using System.Collections;
using UnityEngine;

/// <summary>
/// When its object becomes active, a coroutine moves the main camera through this object's children
/// in order, easing position and rotation to each one over timePerPoint seconds. StopAllCoroutines
/// leaves the camera where it is.
/// </summary>
public class CameraPath : MonoBehaviour
{
    public float timePerPoint = 1;

    void OnEnable()
    {
        StartCoroutine(FollowPath());
    }

    IEnumerator FollowPath()
    {
        GameObject cam = GameObject.FindWithTag("MainCamera");
        if (!cam) yield break;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform point = transform.GetChild(i);
            Vector3 fromPos = cam.transform.position;
            Quaternion fromRot = cam.transform.rotation;
            float t = 0;
            while (t < timePerPoint)
            {
                t += Time.deltaTime;
                float k = Mathf.Clamp01(t / timePerPoint);
                cam.transform.position = Vector3.Lerp(fromPos, point.position, k);
                cam.transform.rotation = Quaternion.Slerp(fromRot, point.rotation, k);
                yield return null;
            }
            cam.transform.position = point.position;
            cam.transform.rotation = point.rotation;
        }
    }
}
