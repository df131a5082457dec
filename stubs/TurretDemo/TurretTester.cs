// Replacement for the TurretDemo package's TurretTester (not the package itself): the mounted gun's controller.
using UnityEngine;

namespace TurretDemo
{
    /// <summary>
    /// While enabled, turns the gun from the input axes: the base turns about its up axis with the
    /// horizontal axis, the barrel pitches with the vertical axis within the limits.
    /// </summary>
    public class TurretTester : MonoBehaviour
    {
        public Transform turretBase;
        public Transform barrel;
        public float turnSpeed = 60;
        public float minPitch = -30, maxPitch = 30;

        float yaw, pitch;

        void OnEnable()
        {
            if (turretBase) yaw = turretBase.localEulerAngles.y;
            if (barrel) pitch = Mathf.DeltaAngle(0, barrel.localEulerAngles.x);
        }

        void Update()
        {
            yaw += Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime;
            pitch = Mathf.Clamp(pitch - Input.GetAxis("Vertical") * turnSpeed * Time.deltaTime, minPitch, maxPitch);
            if (turretBase) turretBase.localRotation = Quaternion.Euler(0, yaw, 0);
            if (barrel) barrel.localRotation = Quaternion.Euler(pitch, 0, 0);
        }
    }
}
