using UnityEngine;

/// <summary>
/// The tank's aim button. While aiming, the aim camera (CameraObj) is on and the cannon's shell
/// leaves from that camera's pose, so it flies along the view.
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

    /// <summary>
    /// Called by the aim button: each press switches aiming on or off.
    /// </summary>
    public void AimButton()
    {
        aimButtoninfo.Aim = !aimButtoninfo.Aim;
        if (aimButtoninfo.CameraObj)
        {
            aimButtoninfo.CameraObj.SetActive(aimButtoninfo.Aim);
        }
    }
}
