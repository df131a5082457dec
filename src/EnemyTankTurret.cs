/*
 * Aims an enemy turret at Target and signals when to fire. Each Update with Target within 70
 * units, it can halt the tank by disabling EnemyTankMovement and zeroing accel, casts a ray along
 * the elevator's forward axis, sets EnemyFireScript.Fire by whether the hit is on layer 11, and
 * steps the rotator and elevator toward the target. Out of range, with StopWhenEnemySpotted set,
 * it re-enables movement and the controller.
 */
using UnityEngine;

public class EnemyTankTurret : MonoBehaviour {

    public Transform Target;
    public Transform elevator;
    public float minElevation;
    public float maxElevation;
    public Transform rotator;
    public float minRotation;
    public float maxRotation;
    public float accuracy;
    public float turnSpeed;

    public LayerMask TargetMask;

    public GameObject RaycastPosition;

    public bool StopWhenEnemySpotted;


    float AimRotateValue;
    float ElvRotateValue;

    void Update() {

        if (Target != null) {

            if (Vector3.Distance(transform.position, Target.transform.position) < 70 ) {

                if (StopWhenEnemySpotted)
                {
                    if (GetComponent<EnemyTankMovement>())
                    {
                        GetComponent<EnemyTankMovement>().enabled = false;
                    }

                    GetComponent<EnemyTankController>().accel = 0;
                }

                RaycastHit hit;

                Vector3 rayDir = elevator.transform.forward * 1000;

                // With no hit Fire keeps its previous value; rayDir's length is irrelevant because
                // the distance is unlimited.
                if (Physics.Raycast(elevator.transform.position, rayDir, out hit, Mathf.Infinity))
                {
                    Debug.DrawLine(elevator.transform.position, hit.point, Color.blue, 1.0f);

                    if (hit.transform.gameObject.layer == 11)
                    {
                        GetComponent<EnemyFireScript>().Fire = true;
                    }
                    else
                    {
                        GetComponent<EnemyFireScript>().Fire = false;
                    }
                }
                    AimRotater(Target.position);
                AimElevator(Target.position);
            }

            else
            {
                if (StopWhenEnemySpotted)
                {
                    if (GetComponent<EnemyTankMovement>())
                    {
                        GetComponent<EnemyTankMovement>().enabled = true;
                    }

                    if (GetComponent<EnemyTankController>())
                    {
                        GetComponent<EnemyTankController>().enabled = true;
                    }
                }
            }

        }

    }

    public virtual void AimRotater(Vector3 target) {
        // The plane's normal is the rotator's right axis, so the signed distance measures how far
        // the target lies to the side of the barrel: beyond 1 unit the turn runs at 1.0, between
        // 0.1 and 1 at 0.2, and within 0.1 it stops. A target 3 units to the right gives
        // Rotate(1.0).
        Plane pl = new Plane(rotator.right, rotator.position);        

        if (Mathf.Abs(pl.GetDistanceToPoint(target)) > 1)
        {
            AimRotateValue = 1.0f;
        }
        else
        {
            AimRotateValue = 0.2f;
        }

        if (Mathf.Abs(pl.GetDistanceToPoint(target)) > 0.1f)
        {
            if (pl.GetSide(target))
            {
                Rotate(AimRotateValue);
            }
            else
            {
                Rotate(-AimRotateValue);
            }
        }
    }

    public virtual void AimElevator(Vector3 target) {
        // Same test on the elevator's up axis, but with no dead band, so the barrel keeps stepping
        // by ±0.2 around the target.
        Plane pl = new Plane(elevator.up, elevator.position);


        if (Mathf.Abs(pl.GetDistanceToPoint(target)) > 1)
        {
            ElvRotateValue = 0.3f;
        }
        else
        {
            ElvRotateValue = 0.2f;
        }


        if (pl.GetSide(target))
        {
            Elevate(ElvRotateValue);
        }
        else
        {
            Elevate(-ElvRotateValue);
        }
    }

    public virtual void Elevate(float direction) {
        // The direction is negated because a negative local x angle pitches the barrel up; a
        // target above gives Elevate(0.3), so x decreases.
        direction = Mathf.Clamp(-direction, -1, 1);

        float angle = elevator.localEulerAngles.x + direction * turnSpeed * Time.deltaTime;

        // localEulerAngles runs from 0 to 360, so 350 becomes -10 before clamping; with
        // maxElevation 20 and minElevation 5 the x angle stays in [-20, -5].
        if (angle > 180)
            angle -= 360;

        angle = Mathf.Clamp(
            angle, -maxElevation, -minElevation
        );
        elevator.localEulerAngles = new Vector3(
            angle, elevator.localEulerAngles.y, elevator.localEulerAngles.z
        );
    }


    public virtual void Rotate(float direction) {
        direction = Mathf.Clamp(direction, -1, 1);

        // turnSpeed is in degrees per second and is scaled by the frame length.
        float angle = rotator.localEulerAngles.y + direction * turnSpeed * Time.deltaTime;

        // Same unwrap: y 350 plus 1 × 30 × 0.02 gives 350.6, which becomes -9.4 before any clamp.
        if (angle > 180)
            angle -= 360;

        // if min & max rotation is 0, don't clamp rotation
        if (Mathf.Abs(minRotation) + Mathf.Abs(maxRotation) > 0)
            angle = Mathf.Clamp(
                angle, minRotation, maxRotation
            );
        rotator.localEulerAngles = new Vector3(
            rotator.localEulerAngles.x, angle, rotator.localEulerAngles.z
        );
    }
}
