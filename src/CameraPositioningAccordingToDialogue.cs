/*
 * Drives a dialogue camera by switching on position objects. Start schedules repeated activations
 * of the first position, and NextPosition then steps through the array, cancelling any
 * first-position calls still pending.
 */
using UnityEngine;

public class CameraPositioningAccordingToDialogue : MonoBehaviour
{
   
    int counter=0;
    public GameObject[] DialoguePositions;
    int firstPositionCount = 0;
    void Start()
    {
        // Skipped when the saved LevelSelected value is 1; counter then stays 0, so NextPosition
        // starts at index 0.
        if (PlayerPrefs.GetInt("LevelSelected") != 1)
        {
            CameraObj.SetActive(true);

            // One scheduled call per child of the first position: with three children they fire at
            // 0, 2.3 and 3.3 seconds.
            for (int i = 0; i < DialoguePositions[0].transform.childCount; i++)
            {
                if (i > 0)
                {
                    Invoke("FirstPosition", i + 1.3f);
                }
                else
                    Invoke("FirstPosition", i);
            }

            // Index 0 is already covered by FirstPosition, so NextPosition begins at index 1.
            counter++;
        }


    }
    public GameObject CameraObj;
    public void FirstPosition()
    {
        if (CameraObj)
        {

            DialoguePositions[0].gameObject.SetActive(true);
            firstPositionCount++;
        }

    }
     
    public void NextPosition()
    {
        if (CameraObj)
        {
            DialoguePositions[counter].gameObject.SetActive(true);
            counter++;

            CancelInvoke("FirstPosition");
        }


    }
 public void StopOBj()
    {
        DialogueHandling.Instance.MainCameraObj.GetComponent<CameraCollision>().enabled = false;
        DialoguePositions[0].GetComponent<CameraPath>().StopAllCoroutines();
    }
}
