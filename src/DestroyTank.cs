using UnityEngine;

/// <summary>
/// Turns a tank or a field gun into its wreck when a rocket or a bomb gets it. The live model is
/// hidden, the wreck and its fire are shown, and the tank's driving, aiming, firing and engine
/// sound stop. This object stays active, so its crew can still be ragdolled afterwards.
/// </summary>
public class DestroyTank : MonoBehaviour
{
    public GameObject TankBody;
    public GameObject DestroyedBody;
    public GameObject Fire;

    bool destroyed;

    public void DestroyedTank()
    {
        if (destroyed)
            return;
        destroyed = true;

        if (TankBody)
        {
            TankBody.SetActive(false);
        }
        // The wreck and the fire are unparented first: a rocket destroys the tank object right
        // after this call, and they must stay.
        if (DestroyedBody)
        {
            DestroyedBody.transform.parent = null;
            DestroyedBody.SetActive(true);
        }
        if (Fire)
        {
            Fire.transform.parent = null;
            Fire.SetActive(true);
        }

        if (GetComponent<EnemyTankMovement>())
        {
            GetComponent<EnemyTankMovement>().enabled = false;
        }
        if (GetComponent<EnemyTankController>())
        {
            GetComponent<EnemyTankController>().enabled = false;
        }
        if (GetComponent<EnemyTankTurret>())
        {
            GetComponent<EnemyTankTurret>().enabled = false;
        }
        if (GetComponent<EnemyFireScript>())
        {
            GetComponent<EnemyFireScript>().enabled = false;
        }
        if (GetComponent<AudioHandlingScript>())
        {
            GetComponent<AudioHandlingScript>().StopIdleEngineSound();
            GetComponent<AudioHandlingScript>().StopRunningEngineSound();
            GetComponent<AudioHandlingScript>().StopBrakeSound();
        }
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}
