/*
 * Four seconds after start, DisableRace runs and tests whether a GasButton is assigned.
 */
using UnityEngine;

public class CarAttacked : MonoBehaviour
{
    public GameObject GasButton;

    void Start()
    {
        Invoke("DisableRace", 4);
    }
   
    void DisableRace()
    {
        if (GasButton)
        {
        }
    }

}
