/*
 * Turns a one-finger drag into camera rotation. When the touch begins it records the finger
 * position and the current angles. On each move it adds the drag distance to those saved angles
 * and writes the rotation. A drag across the full screen width adds 180 degrees of yaw, and one
 * across the full screen height adds 90 degrees of pitch.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    private Vector3 firstpoint;
    private Vector3 secondpoint;
    public float xAngle = 0.0f; //angle for axes x for rotation 
    public float yAngle = 0.0f;
    private float xAngTemp = 0.0f; //temp variable for angle
    private float yAngTemp = 0.0f;




    void Start()
    {
        xAngle = 0.0f;
        yAngle = 0.0f;
    }
    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began) // Check touch start
            {
                // update firstpoint
                firstpoint = Input.GetTouch(0).position;

                // The angles are saved at touch start so each move is measured from where the drag
                // began, not added on every frame.
                xAngTemp = xAngle;
                yAngTemp = yAngle;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // update secondpoint
                secondpoint = Input.GetTouch(0).position;
             

                // get angle
                xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 180.0f / Screen.width;
                // Dragging up lowers yAngle, which as the Euler x angle tilts the camera upward;
                // for example, a drag of half the screen height upward subtracts 45 degrees.
                yAngle = yAngTemp - (secondpoint.y - firstpoint.y) * 90.0f / Screen.height;


                // rotate camera
                transform.rotation = Quaternion.Euler(yAngle, xAngle, 0.0f);
            }
        }
    }


}
