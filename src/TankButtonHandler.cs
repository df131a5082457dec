using UnityEngine;

/// <summary>
/// The tank's aim button state. While Aim is set, the cannon's shell leaves from the aim camera's
/// (CameraObj) pose, so it flies along the view.
/// </summary>
public class TankButtonHandler : MonoBehaviour
{
    [System.Serializable]
    public class AimButtonInfo
    {
        public bool Aim;
        public GameObject CameraObj;
    }

    public static TankButtonHandler Instance;
    public AimButtonInfo aimButtoninfo;

    void Awake()
    {
        Instance = this;
    }
}
