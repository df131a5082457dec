/*
 * Has no observable effect, because Start reads an activity flag and then discards it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OffSound : MonoBehaviour
{



    void Start()
    {

        _ = gameObject.activeInHierarchy;
    }
    void Update()
    {
    }
}
