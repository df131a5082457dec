using UnityEngine;

/// <summary>
/// The tank HUD's buttons. FireButton asks the cannon (FireScript) for one shot unless it is cooling
/// down; AimButton switches Aim, with the aim camera (CameraObj) on while aiming. While Aim is set, the
/// cannon's shell leaves from the aim camera's pose, so it flies along the view.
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

    public void FireButton()
    {
        if (!FireScript.Instance.coolingdown)
            FireScript.Instance.Fire = true;
    }

    public void AimButton()
    {
        aimButtoninfo.Aim = !aimButtoninfo.Aim;
        aimButtoninfo.CameraObj.SetActive(aimButtoninfo.Aim);
    }
}
