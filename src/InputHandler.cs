using UnityEngine;

/// <summary>
/// Where input reaches the player, ticked first each frame by OptimizeCode. It reads the joystick
/// axes, turns the fire button into StateManager.Shoot, carries out the weapon switch buttons, keeps
/// the sniper scope on while zoomed with a sniper rifle, takes the player into and out of cover
/// and over low obstacles found straight ahead, and ends the tutorial's joystick steps.
/// </summary>
public class InputHandler : MonoBehaviour
{
    public static InputHandler Instance;

    /// <summary>
    /// Sniper scope on: shots go from the centre of the sniper camera.
    /// </summary>
    public static bool Aim;

    /// <summary>
    /// Joystick axes, -1..1. Stealth writes them itself while it walks the player in.
    /// </summary>
    [HideInInspector]
    public float Horizontal;
    [HideInInspector]
    public float Vertical;

    public SniperValues sniperValues = new SniperValues();
    /// <summary>
    /// Hidden while in cover, shown again on leaving it.
    /// </summary>
    public GameObject[] DisableObjectsDuringCover = new GameObject[0];

    [System.Serializable]
    public class SniperValues
    {
        public GameObject SniperCameraObj;
    }

    StateManager state;
    bool firePressed;
    bool sniperWait;

    /// <summary>
    /// Cover and obstacles are looked for this far ahead of the player.
    /// </summary>
    const float ReachAhead = 1f;
    /// <summary>
    /// Heights of the rays: knee, chest, above the head.
    /// </summary>
    const float KneeHeight = 0.5f;
    const float ChestHeight = 1.2f;
    const float OverHeadHeight = 2.2f;
    /// <summary>
    /// Seconds the scope stays off for a reload.
    /// </summary>
    const float SniperReloadTime = 1f;

    void Awake()
    {
        Instance = this;
    }

    public void AwakeInit()
    {
        // Static, so it would otherwise carry over from the previous level.
        Aim = false;
        state = GetComponent<StateManager>();
        if (sniperValues.SniperCameraObj)
        {
            sniperValues.SniperCameraObj.SetActive(false);
        }
    }

    public void Tick()
    {
        ReadAxes();
        HandleFire();
        HandleWeaponButtons();
        HandleSniper();
        HandleCoverAndVault();
    }

    /// <summary>
    /// Takes the scope down for a sniper reload and brings it back once the reload time is over.
    /// </summary>
    public void InvokeSniperOn()
    {
        sniperWait = true;
        SetScope(false);
        CancelInvoke("SniperOn");
        Invoke("SniperOn", SniperReloadTime);
    }

    void SniperOn()
    {
        sniperWait = false;
    }

    void ReadAxes()
    {
        // During a stealth kill the Stealth script drives the axes.
        if (Stealth.Instance != null && (Stealth.Instance.Stealthkill || Stealth.Instance.InputHandling))
        {
            return;
        }
        Horizontal = Input.GetAxis("Horizontal");
        Vertical = Input.GetAxis("Vertical");

        // The tutorial's joystick steps end here, as the HUD ends the later ones: moving the
        // joystick ends the first, moving it while dragging (FreeCameraLook) ends the third.
        TutorialHandling tutorial = TutorialHandling.Instance;
        if (tutorial != null && (Horizontal != 0 || Vertical != 0))
        {
            if (tutorial.MoveTheJoystick)
            {
                tutorial.MoveTheJoystick = false;
                tutorial.DragTheFinger = true;
                tutorial.OnlyOnceTrue();
            }
            else if (tutorial.MoveTheJoystickAndDragTheFinger && (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0))
            {
                tutorial.MoveTheJoystickAndDragTheFinger = false;
                tutorial.ShootTheTarget = true;
                tutorial.OnlyOnceTrue();
            }
        }
    }

    /// <summary>
    /// A new press of the fire button starts shooting and raises the weapon. Shoot then stays set
    /// until the button is released (FireButton clears it) or HandleShooting drops it for an empty
    /// gun, which then needs a new press.
    /// </summary>
    void HandleFire()
    {
        if (state == null)
        {
            return;
        }
        if (FireButton.Fire && !firePressed)
        {
            state.Shoot = true;
            state.Aim = true;
        }
        firePressed = FireButton.Fire;
    }

    /// <summary>
    /// Next goes to the following slot (past the last one WeaponManager falls back to slot 0);
    /// previous goes to the one before, from slot 0 to the last.
    /// </summary>
    void HandleWeaponButtons()
    {
        if (!ButtonController.NextWeapon && !ButtonController.PrevWeapon)
        {
            return;
        }
        WeaponManager weapons = WeaponManager.Instance;
        if (weapons != null && weapons.AvailableWeapons.Count > 0)
        {
            if (ButtonController.NextWeapon)
            {
                weapons.SwitchWeapon(weapons.WeaponIndex + 1);
            }
            else
            {
                int index = weapons.WeaponIndex - 1;
                if (index < 0)
                {
                    index = weapons.AvailableWeapons.Count - 1;
                }
                weapons.SwitchWeapon(index);
            }
        }
        ButtonController.NextWeapon = false;
        ButtonController.PrevWeapon = false;
    }

    /// <summary>
    /// The scope is on while the zoom is on with a sniper rifle in hand, except during a reload.
    /// </summary>
    void HandleSniper()
    {
        bool sniper = false;
        if (WeaponManager.Instance != null && WeaponManager.Instance.ReturnCurrentWeapon() != null)
        {
            string id = WeaponManager.Instance.ReturnCurrentWeapon().weaponID;
            sniper = id == "Sniper" || id == "Sniper(K98)";
        }
        bool zoom = ButtonController.Instance != null && ButtonController.Instance.Zoom;
        bool scope = sniper && zoom && !sniperWait && (state == null || !state.Reloading);
        if (scope != Aim)
        {
            SetScope(scope);
        }
    }

    void SetScope(bool on)
    {
        Aim = on;
        if (sniperValues.SniperCameraObj)
        {
            sniperValues.SniperCameraObj.SetActive(on);
        }
        if (ButtonController.Instance != null && ButtonController.Instance.SniperSlider)
        {
            ButtonController.Instance.SniperSlider.SetActive(on);
        }
    }

    /// <summary>
    /// Pushing forward into a cover point takes cover; pulling back leaves it. Pushing forward into
    /// an obstacle that ends below the chest vaults over it, one that ends below the head climbs it.
    /// </summary>
    void HandleCoverAndVault()
    {
        if (state == null || state.vaulting || state.OnGround || PlayerControl.Instance == null)
        {
            return;
        }

        if (state.inCover)
        {
            if (Vertical < -0.5f)
            {
                LeaveCover();
            }
            return;
        }

        Animator anim = GetComponent<Animator>();
        if (Vertical < 0.5f || anim == null || !anim.GetBool("OnGround"))
        {
            return;
        }

        RaycastHit hit;
        int mask = ~(1 << gameObject.layer);
        if (!Ahead(KneeHeight, mask, out hit))
        {
            return;
        }
        CoverPositionPlayer cover = hit.collider.GetComponentInChildren<CoverPositionPlayer>();
        if (cover == null)
        {
            cover = hit.collider.GetComponentInParent<CoverPositionPlayer>();
        }
        if (cover != null && cover.curvePath != null && cover.length > 0)
        {
            state.GetInCover(cover);
            state.crouching = cover.coverType == CoverPositionPlayer.CoverType.half;
            return;
        }

        // Characters in the way are not climbed over.
        if (hit.collider.GetComponentInParent<CharacterStats>() != null)
        {
            return;
        }
        RaycastHit high;
        if (!Ahead(ChestHeight, mask, out high))
        {
            if (state.vaultCurve)
                state.Vault();
        }
        else if (!Ahead(OverHeadHeight, mask, out high))
        {
            if (state.climbCurve)
                state.Vault(true);
        }
    }

    bool Ahead(float height, int mask, out RaycastHit hit)
    {
        return Physics.Raycast(transform.position + Vector3.up * height, transform.forward, out hit, ReachAhead, mask);
    }

    /// <summary>
    /// Undoes what StateManager.GetInCover hid and set.
    /// </summary>
    void LeaveCover()
    {
        state.coverPos.transform.parent.parent.GetChild(1).gameObject.SetActive(true);
        for (int i = 0; i < DisableObjectsDuringCover.Length; i++)
        {
            DisableObjectsDuringCover[i].gameObject.SetActive(true);
        }
        state.inCover = false;
        state.coverPos = null;
        state.crouching = false;
    }
}
