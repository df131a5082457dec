/*
 * Runs the player's firing each frame. Tick, once Init has cached sibling components, calls
 * Shooting while the player IK is active and HandleShake while a shot has set Shake. Shooting
 * counts a fire-rate timer down; on expiry with rounds it ejects a casing, moves the IK arms to
 * the aim holder and queues Fire through Invoke, and on an empty magazine it clicks once and
 * reloads on the next expiry. Fire spends rounds and calls RaycastShoot, which casts the ray,
 * alerts nearby enemies and turrets, and passes each hit to ShootingBehaviour, where one branch
 * applies damage, kills, list and counter cleanup and objective updates. The weapon with ID
 * "Bozoka" goes through RPGShootingHandling and ShootRocket instead, and ReloadButton refills the
 * magazine on demand; state is shared through the static Instance, emptyGun and ReloadWait fields
 * and through singletons such as StateManager and WeaponManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class HandleShooting : MonoBehaviour
{

    [HideInInspector]
    public Animator weaponAnim;

    /// <summary>
    /// May be null, and every use checks it first. Its "Empty" bool follows whether curBullets is
    /// above zero. Its "Shoot" bool is raised when a round or rocket leaves, and lowered on an
    /// empty magazine, a released trigger or a manual reload.
    /// </summary>
    [HideInInspector]
    public Animator modelAnim;
    /// <summary>
    /// Seconds between trigger checks. After each expiry the timer is reset to this value, so with
    /// 0.1 a held trigger is checked about ten times a second.
    /// </summary>
    [HideInInspector]
    public float fireRate;
    /// <summary>
    /// Counts down by Time.deltaTime, and a shot or empty check happens only when it is at or below
    /// zero. It can end slightly negative: 0.02 minus a 0.033 s frame leaves -0.013, which still
    /// counts as expired.
    /// </summary>
    private float timer;
    [HideInInspector]
    public Transform bulletSpawnPoint;
    [HideInInspector]
    public Transform bulletSpawnPoint2;
    [HideInInspector]
    public GameObject smokeParticle;
    /// <summary>
    /// Rounds in the magazine as this component counts them. After every change it is copied into
    /// the current weapon's weaponStats.curBullets so the two stay equal.
    /// </summary>
    [HideInInspector]
    public int curBullets = 30;
    [HideInInspector]
    public ParticleSystem[] muzzle;
    [HideInInspector]
    public ParticleSystem[] muzzle2;
    [HideInInspector]
    public GameObject muzzleLight;
    [HideInInspector]
    public GameObject muzzleLight2;
    [HideInInspector]
    public GameObject casingPrefab;
    [HideInInspector]
    public GameObject casingPrefab2;

    /// <summary>
    /// Position and rotation for each ejected casing. The prefab itself is taken from the current
    /// weapon, not from casingPrefab.
    /// </summary>
    [HideInInspector]
    public Transform caseSpawn;
    [HideInInspector]
    public Transform caseSpawn2;

    WeaponManager weaponManager;

    /// <summary>
    /// Magazine capacity used when reloading: a reload loads this many when more is carried,
    /// otherwise all that is carried.
    /// </summary>
    [HideInInspector]
    public int magazineBullets;
    /// <summary>
    /// Spare rounds outside the magazine, written back to the current weapon after each reload.
    /// </summary>
    [HideInInspector]
    public int carryingAmmo;
    /// <summary>
    /// Handed to the audio manager's gunSounds right before each PlayGunSound call.
    /// </summary>
    [HideInInspector]
    public AudioSource GunSound;
    /// <summary>
    /// Set by the first expiry that finds the magazine empty. The next expiry reloads only while it
    /// is set, so an empty trigger pull costs one click before a reload. A fired round or rocket
    /// clears it.
    /// </summary>
    public static bool emptyGun;
    /// <summary>
    /// Raised for one second by each empty or reload attempt and cleared by ReloadWaitFunc.
    /// Attempts do not cancel earlier Invokes, so the oldest pending call can clear it before a
    /// second has passed since the latest attempt.
    /// </summary>
    public static bool ReloadWait;
    PlayerControl playerControl;
    CharacterAudioManager characterAudioManager;

    StateManager State;
    /// <summary>
    /// Lets the empty-gun sound play once per empty streak. Each click clears it. A fired round or
    /// rocket sets it again, and so does any frame with FireEnabled off.
    /// </summary>
    bool OnlyOnceEmptyGunClip = true;
    /// <summary>
    /// Set in Init, so the last component initialised is the one other code reaches.
    /// </summary>
    public static HandleShooting Instance;
    /// <summary>
    /// Must carry a Text. It shows the magazine and carried counts as "magazine/carried", for
    /// example "12/60".
    /// </summary>
    public GameObject CanvasWeaponText;
    public GameObject CanvasWeaponImage;

    /// <summary>
    /// Must run before Tick. It caches the sibling components that Shooting, Fire and ReloadButton
    /// use. camPivot must be assigned, because the ShakeCamera is looked up from it here. Both
    /// field-of-view values start at normalFov, so HandleShake begins with no blend.
    /// </summary>
    public void Init()
    {
        Instance = this;
        //Get Weapon Manager
        weaponManager = GetComponent<WeaponManager>();
        playerControl = GetComponent<PlayerControl>();
        characterAudioManager = GetComponent<CharacterAudioManager>();
        State = GetComponent<StateManager>();
        shakeCam = camPivot.GetComponentInParent<ShakeCamera>();
        targetFov = normalFov;
        curFov = normalFov;
    }

    /// <summary>
    /// Called once per frame from outside, after Init. Firing is handled only while the player IK
    /// is active. Camera shake and FOV blending run only while Shake is set and no weapon change is
    /// under way, so both hold their last values otherwise.
    /// </summary>
    public void Tick()
    {
        if (IK_Handler_Player.Instance.ActiveIK)
        {
            Shooting();
        }

        if (Shake && !StateManager.Instance.ChangeWeapon)
        {
            HandleShake();
        }
    }


    void Shooting()
    {
        // With FireEnabled off, the else branch re-arms the empty-sound latch, returns the FOV
        // target to normal, drains the timer to zero and stops shake.
        if (FireEnabled)
        {
            // While zooming, the sniper camera's field of view eases toward the slider value by
            // 2.5 × deltaTime of the gap each frame, about 4% at 60 fps. The slider value is saved
            // under SniperSliderValue every frame.
            if (ButtonController.Instance.Zoom)
            {
                InputHandler.Instance.sniperValues.SniperCameraObj.GetComponent<Camera>().fieldOfView = Mathf.Lerp(InputHandler.Instance.sniperValues.SniperCameraObj.GetComponent<Camera>().fieldOfView, ButtonController.Instance.SniperSlider.GetComponent<Slider>().value, Time.deltaTime * 2.5f);
                PlayerPrefs.SetFloat("SniperSliderValue", ButtonController.Instance.SniperSlider.GetComponent<Slider>().value);
            }
            // Animator layer 2 blends toward full weight at 5.5 × deltaTime when standing still
            // and aiming a heavy weapon with the jump button shown, and not reloading or vaulting.
            // Otherwise it falls back at 1.5 × deltaTime, so the pose comes in faster than it
            // leaves. At 60 fps a weight of 0 rises to about 0.09 in one frame.
            if (ButtonController.Instance.JumpButtonObj.activeInHierarchy && !WeaponManager.Instance.ReturnCurrentWeapon().LightWeightWeapon && !StateManager.Instance.Reloading && StateManager.Instance.Aim && !StateManager.Instance.Moving && !State.vaulting)
            {
                float layerWeight = AnimationControl.Instance.anim.GetLayerWeight(2);
                layerWeight = Mathf.Lerp(layerWeight, 1.0f, 5.5f * Time.deltaTime);
                AnimationControl.Instance.anim.SetLayerWeight(2, layerWeight);
                AnimationControl.Instance.anim.SetBool("StandingRifleFire", true);
            }
            else
            {
                float layerWeight = AnimationControl.Instance.anim.GetLayerWeight(2);
                layerWeight = Mathf.Lerp(layerWeight, 0.0f, 1.5f * Time.deltaTime);
                AnimationControl.Instance.anim.SetLayerWeight(2, layerWeight);
                AnimationControl.Instance.anim.SetBool("StandingRifleFire", false);
            }

            // While aiming, the IK targets are pointed at the weapon's ikHolder every frame: child
            // 0 drives the right shoulder and child 1 the left. The holder therefore needs at
            // least two children.
            if (State.Aim)
            {

                IK_Handler_Player.TargetWieghtInverse = true;
                IK_Handler_Player.Instance.RightShoulderIkHandler = WeaponManager.Instance.newWeapon.ikHolder.transform.GetChild(0).gameObject;
                IK_Handler_Player.Instance.LeftShoulderIkHandler = WeaponManager.Instance.newWeapon.ikHolder.transform.GetChild(1).gameObject;
                IK_Handler_Player.Instance.init();

            }
            // Mirrors the magazine state into the weapon model's "Empty" flag on every enabled
            // frame.
            if (modelAnim != null)
            {

                if (curBullets > 0)
                {
                    modelAnim.SetBool("Empty", false);
                }
                else
                {
                    modelAnim.SetBool("Empty", true);
                }
            }



            // The trigger is acted on only when not reloading, not preparing to jump and not
            // getting up; in those cases the timer just counts down. Inside, the weapon with ID
            // "Bozoka" goes to RPGShootingHandling, and every other weapon takes the ray path
            // below.
            if (State.Shoot && !State.Reloading && !State.prepareToJump && !State.GetingUp)
            {
                //If we are shooting bullets
                if (weaponManager.ReturnCurrentWeapon().weaponID != "Bozoka")
                {

                    // A weapon change blocks firing even after the timer has expired, but the
                    // timer is still reset to fireRate below.
                    if (timer <= 0 && !StateManager.Instance.ChangeWeapon)
                    {

                        if (curBullets > 0)
                        {
                            emptyGun = false;
                            if (modelAnim != null)
                            {
                                modelAnim.SetBool("Shoot", true);
                            }

                            // The casing prefab comes from the current weapon and must have a
                            // Rigidbody.
                            GameObject casing = Instantiate(weaponManager.ReturnCurrentWeapon().casingPrefab.gameObject, caseSpawn.position, caseSpawn.rotation);
                            Rigidbody casingRigidbody = casing.GetComponent<Rigidbody>();
                            // Picks one of the preset ejection strengths below. Each pushes the
                            // casing equally to the character's right and upward, for example 1.8
                            // right plus 1.8 up, and spins it about its own up axis.
                            int random = Random.Range(0, 3);

                            if (random == 0)
                            {
                                casingRigidbody.AddForce((transform.right).normalized * 1.8f + Vector3.up * 1.8f, ForceMode.Impulse);
                                casingRigidbody.AddRelativeTorque(Vector3.up * 4f, ForceMode.Impulse);
                            }
                            else if (random == 1)
                            {
                                casingRigidbody.AddForce((transform.right).normalized * 1.3f + Vector3.up * 1.3f, ForceMode.Impulse);
                                casingRigidbody.AddRelativeTorque(Vector3.up * 5f, ForceMode.Impulse);
                            }
                            else if (random == 2)
                            {
                                casingRigidbody.AddForce((transform.right).normalized * 2f + Vector3.up * 2f, ForceMode.Impulse);
                                casingRigidbody.AddRelativeTorque(Vector3.up * 6f, ForceMode.Impulse);
                            }
                            else if (random == 3)
                            {
                                casingRigidbody.AddForce((transform.right).normalized * 1.5f + Vector3.up * 1.5f, ForceMode.Impulse);
                                casingRigidbody.AddRelativeTorque(Vector3.up * 8f, ForceMode.Impulse);
                            }


                            // If the arms were not yet in the aim pose (TargetWieghtInverse false,
                            // as after EasyPosition finds no IkHolderWithoutAim), Fire is delayed
                            // 0.3 s after the IK switch below. Otherwise it is queued with no
                            // delay.
                            bool LeftTargetWeightInActive = false;
                            if (!IK_Handler_Player.TargetWieghtInverse)
                            {
                                LeftTargetWeightInActive = true;
                            }
                            else
                            {
                                LeftTargetWeightInActive = false;
                            }
                            // The aim holder is set on every shot, so shots fired without aiming
                            // also raise the weapon.
                            IK_Handler_Player.TargetWieghtInverse = true;
                            IK_Handler_Player.Instance.RightShoulderIkHandler = WeaponManager.Instance.newWeapon.ikHolder.transform.GetChild(0).gameObject;
                            IK_Handler_Player.Instance.LeftShoulderIkHandler = WeaponManager.Instance.newWeapon.ikHolder.transform.GetChild(1).gameObject;
                            IK_Handler_Player.Instance.init();
                            if (LeftTargetWeightInActive)
                            {
                                Invoke("Fire", 0.3f);
                            }
                            else
                            {
                                Invoke("Fire", 0.0f);
                            }
                        }
                        else
                        {
                            // Empty magazine: shake stops, and ReloadWait is raised for one
                            // second.
                            Shake = false;
                            ReloadWait = true;
                            Invoke("ReloadWaitFunc", 1.0f);
                            // The first empty expiry only clicks and sets emptyGun. The next
                            // expiry, with the trigger still held, reloads or finds no reserve.
                            if (emptyGun)
                            {

                                if (carryingAmmo > 0)
                                {

                                    State.Reloading = true;
                                    // Loads a full magazine when more than that is carried,
                                    // otherwise everything carried. With magazineBullets 30 and 12
                                    // carried, it loads 12 and leaves 0. This path runs only at
                                    // zero rounds, so nothing loaded is pooled.
                                    int reloadAmount = 0;
                                    if (magazineBullets < carryingAmmo)
                                    {
                                        reloadAmount = magazineBullets;
                                    }
                                    else
                                    {
                                        reloadAmount = carryingAmmo;
                                    }
                                    carryingAmmo -= reloadAmount;
                                    weaponManager.ReturnCurrentWeapon().weaponStats.curBullets = reloadAmount;
                                    weaponManager.ReturnCurrentWeapon().carryingAmmo = carryingAmmo;
                                    CanvasWeaponText.GetComponent<Text>().text = WeaponManager.Instance.ReturnCurrentWeapon().weaponStats.curBullets + "/" + WeaponManager.Instance.ReturnCurrentWeapon().carryingAmmo;
                                    curBullets = reloadAmount;
                                    // After a reload, the weapons with these two sniper IDs call
                                    // InvokeSniperOn.
                                    if (WeaponManager.Instance.ReturnCurrentWeapon().weaponID == "Sniper" || WeaponManager.Instance.ReturnCurrentWeapon().weaponID == "Sniper(K98)")
                                    {
                                        InputHandler.Instance.InvokeSniperOn();
                                    }

                                }
                                else
                                {
                                    // No spare ammo: the watch-add button is shown for five
                                    // seconds. Cancelling first restarts that five seconds, so an
                                    // older timer cannot hide the button early. Shoot is cleared,
                                    // so the trigger must be pressed again.
                                    CancelInvoke("RemoveWatchAddButton");
                                    ButtonController.Instance.WatchAddButtonObj.SetActive(true);
                                    Invoke("RemoveWatchAddButton", 5f);

                                    if (OnlyOnceEmptyGunClip)
                                    {
                                        CharacterAudioManager.Instance.PlayEffect("empty_gun");
                                    }
                                    OnlyOnceEmptyGunClip = false;
                                    State.Shoot = false;
                                }
                            }
                            else
                            {
                                // First empty click of this streak; emptyGun is set so the next
                                // expiry attempts the reload.
                                if (OnlyOnceEmptyGunClip)
                                {
                                    CharacterAudioManager.Instance.PlayEffect("empty_gun");
                                }
                                OnlyOnceEmptyGunClip = false;
                                emptyGun = true;
                            }

                            if (modelAnim != null)
                            {
                                modelAnim.SetBool("Shoot", false);
                            }
                        }
                        // Reset on every expiry, whether a round was queued, the gun clicked or a
                        // reload happened. A reload therefore also waits one fireRate before the
                        // next shot.
                        timer = fireRate;
                    }
                    else
                    {
                        // The timer falls only while it is at or above zero. It ends a little
                        // below zero and stays there until the next reset.
                        if (timer >= 0)
                        {
                            timer -= Time.deltaTime;
                        }
                    }
                }
                else
                {
                    RPGShootingHandling();
                }
            }
            else
            {
                if (timer >= 0)
                {
                    timer -= Time.deltaTime;
                }
            }
        }
        else
        {
            // With the trigger disabled, the timer is drained and clamped to zero, so the first
            // enabled frame with the trigger held can fire at once.
            OnlyOnceEmptyGunClip = true;
            targetFov = normalFov;
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                timer = 0;
            }
            if (modelAnim != null)
            {
                modelAnim.SetBool("Shoot", false);
            }
            Shake = false;
        }
        // Runs whatever FireEnabled is. In cover with both magazine and reserve empty, a fire
        // press drops aim, shows the watch-add button for five seconds and clicks once. It then
        // clears Shoot and FireButton.Fire, so it acts once per press.
        if (State.inCover && carryingAmmo <= 0 && curBullets <= 0 && FireButton.Fire)
        {
            State.Aim = false;
            State.Aimming = false;
            print("ACTIVATING Add Button");
            CancelInvoke("RemoveWatchAddButton");
            ButtonController.Instance.WatchAddButtonObj.SetActive(true);
            Invoke("RemoveWatchAddButton", 5f);

            if (OnlyOnceEmptyGunClip)
            {
                CharacterAudioManager.Instance.PlayEffect("empty_gun");
            }
            OnlyOnceEmptyGunClip = false;
            State.Shoot = false;
            FireButton.Fire = false;

        }
    }
    /// <summary>
    /// Written and read in ShootRocket.
    /// </summary>
    Vector3 direction;

    /// <summary>
    /// Spawned by ShootRocket at the current weapon's bulletSpawner.
    /// </summary>
    public GameObject RPGPrefab;

    public GameObject RPGHitParticle;
    /// <summary>
    /// Hidden when a rocket leaves; its position sets the rocket's flight direction.
    /// </summary>
    public GameObject RPGModel;
    /// <summary>
    /// Working values for ReloadButton. TotalBullets pools the carried and loaded rounds before
    /// they are split.
    /// </summary>
    int TotalBullets;
    int AddBullets;

    /// <summary>
    /// Runs 0.25 s after RPGShootingHandling queues it, and checks FireEnabled again at that point.
    /// It hides the rocket model, spawns RPGPrefab, plays sound and muzzles, spends one round and
    /// alerts allies near the player.
    /// </summary>
    private void ShootRocket()
    {
        if (FireEnabled)
        {
            RPGModel.gameObject.SetActive(false);
            for (int i = 0; i < muzzle.Length; i++)
            {
                muzzle[i].Play();
            }

            Collider[] hitColliders;
            // Runs from a point 100 units in front of the screen centre back toward the rocket
            // model, so the rocket faces along its reverse.
            direction = RPGModel.transform.position -
               UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 100.0f));
            // LookRotation(-direction) points the spawned rocket from the model toward the point
            // 100 units ahead of the screen centre.
            Instantiate(RPGPrefab, weaponManager.ReturnCurrentWeapon().bulletSpawner.transform.position,
                Quaternion.LookRotation(-direction));

            emptyGun = false;

            characterAudioManager.gunSounds = GunSound;
            characterAudioManager.PlayGunSound();

            if (modelAnim != null)
            {
                modelAnim.SetBool("Shoot", true);
            }

            for (int i = 0; i < muzzle.Length; i++)
            {
                muzzle[i].Play();
            }

            // One round per rocket. The count is then copied to the weapon stats and shown as
            // magazine/carried.
            curBullets--;
            weaponManager.ReturnCurrentWeapon().weaponStats.curBullets = curBullets;
            CanvasWeaponText.GetComponent<Text>().text = WeaponManager.Instance.newWeapon.weaponStats.curBullets + "/" + (WeaponManager.Instance.newWeapon.carryingAmmo);
            // A fired rocket re-arms the empty-sound latch.
            OnlyOnceEmptyGunClip = true;
            // Alerting uses a fixed 60-unit sphere around the player. Only colliders on layer 15
            // that carry both CharacterStats and AlliesBehavior are alerted toward the player.
            hitColliders = Physics.OverlapSphere(transform.position, 60f);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                if (hitColliders[i].GetComponent<CharacterStats>() &&
                    hitColliders[i].transform.gameObject.layer == 15
                     && hitColliders[i].GetComponent<AlliesBehavior>())
                {
                    // The levels in this list give allies an alert range of 20, and every other
                    // level gives 28. RaycastShoot and ShootingBehaviour repeat the same list, so
                    // a change to it must be made in each place.
                    if (PlayerPrefs.GetInt("LevelSelected") == 1 ||
                   PlayerPrefs.GetInt("LevelSelected") == 2 ||
                   PlayerPrefs.GetInt("LevelSelected") == 5 ||
                   PlayerPrefs.GetInt("LevelSelected") == 6 ||
                   PlayerPrefs.GetInt("LevelSelected") == 9 ||
                   PlayerPrefs.GetInt("LevelSelected") == 10 ||
                   PlayerPrefs.GetInt("LevelSelected") == 13 ||
                   PlayerPrefs.GetInt("LevelSelected") == 14 || PlayerPrefs.GetInt("LevelSelected") == 16)
                    {
                        hitColliders[i].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }
                    else
                    {
                        hitColliders[i].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(28, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }


                }
            }

        }
    }

    /// <summary>
    /// Rocket counterpart of the ray branch in Shooting, reached only while the trigger is acted
    /// on. When the timer expires with rounds left, it queues ShootRocket after 0.25 s and turns
    /// aiming on. With none, it follows the same click-then-reload steps, without the sniper call
    /// or the shake reset.
    /// </summary>
    void RPGShootingHandling()
    {
        if (timer <= 0)
        {

            if (curBullets > 0)
            {

                // Both branches queue the same rocket; only the first also has to turn aiming on.
                if (!StateManager.Instance.Aim)
                {
                    Invoke("ShootRocket", 0.25f);
                    StateManager.Instance.Aim = true;
                }
                else
                {
                    Invoke("ShootRocket", 0.25f);
                }

            }
            else
            {
                // Same empty handling as the ray path: ReloadWait for one second, one click, then
                // a reload on the next expiry once emptyGun is set.
                ReloadWait = true;
                Invoke("ReloadWaitFunc", 1.0f);

                if (emptyGun)
                {
                    if (carryingAmmo > 0)
                    {

                        State.Reloading = true;
                        // Loads the smaller of magazineBullets and the carried count. A capacity
                        // of 1 with 3 carried loads 1 and leaves 2.
                        int reloadAmount = 0;
                        if (magazineBullets < carryingAmmo)
                        {
                            reloadAmount = magazineBullets;
                        }
                        else
                        {
                            reloadAmount = carryingAmmo;
                        }
                        carryingAmmo -= reloadAmount;
                        weaponManager.ReturnCurrentWeapon().weaponStats.curBullets = reloadAmount;
                        weaponManager.ReturnCurrentWeapon().carryingAmmo = carryingAmmo;
                        CanvasWeaponText.GetComponent<Text>().text = WeaponManager.Instance.ReturnCurrentWeapon().weaponStats.curBullets + "/" + WeaponManager.Instance.ReturnCurrentWeapon().carryingAmmo;
                        curBullets = reloadAmount;

                    }
                    else
                    {
                        ButtonController.Instance.WatchAddButtonObj.SetActive(true);
                        CancelInvoke("RemoveWatchAddButton");
                        State.Shoot = false;
                        Invoke("RemoveWatchAddButton", 5f);
                        if (OnlyOnceEmptyGunClip)
                        {
                            CharacterAudioManager.Instance.PlayEffect("empty_gun");
                        }
                        OnlyOnceEmptyGunClip = false;

                    }
                }
                else
                {
                    if (OnlyOnceEmptyGunClip)
                    {
                        CharacterAudioManager.Instance.PlayEffect("empty_gun");
                    }
                    OnlyOnceEmptyGunClip = false;
                    emptyGun = true;
                }

                if (modelAnim != null)
                {
                    modelAnim.SetBool("Shoot", false);
                }
            }
            // Also reset after queuing, so rockets are queued at most once per fireRate while
            // fireRate is positive.
            timer = fireRate;
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Shake speed targeted while an automatic weapon fires. shakeMovement applies while there is
    /// forward or back input, and shakeMin applies otherwise.
    /// </summary>
    public float shakeRecoil = 0.5f;
    public float shakeMovement = 0.3f;
    public float shakeMin = 0.1f;

    /// <summary>
    /// Main camera FOV target when the trigger is disabled. aimingFov is the target each Fire sets.
    /// </summary>
    public float normalFov = 60;
    public float aimingFov = 40;

    /// <summary>
    /// HandleShake eases curShake toward targetShake and passes it to the ShakeCamera.
    /// </summary>
    float targetShake;
    float curShake;

    /// <summary>
    /// When false, Shooting skips all firing and resets the timer, FOV target and shake.
    /// ShootRocket also checks it when its delayed call arrives.
    /// </summary>
    [HideInInspector]
    public bool FireEnabled = true;

    /// <summary>
    /// Looked up from camPivot's parents in Init. It may be null, and HandleShake then leaves shake
    /// alone.
    /// </summary>
    ShakeCamera shakeCam;

    public GameObject camPivot;

    /// <summary>
    /// targetFov is set to aimingFov by Fire, grows in HandleShake during automatic fire and is
    /// reset to normalFov when the trigger is disabled. curFov trails it.
    /// </summary>
    float targetFov;
    float curFov;

    /// <summary>
    /// Runs from Tick while Shake is set. While an automatic weapon fires with rounds and no
    /// reload, it targets shakeRecoil and raises targetFov by 0.5 each frame. Otherwise the target
    /// is movement or minimum shake. From aimingFov 40, five such frames after a shot give 42.5,
    /// until the next Fire resets it to 40.
    /// </summary>
    void HandleShake()
    {

        if (IK_Handler_Player.Instance.ActiveIK && State.Shoot
            && curBullets > 0 && !State.Reloading)
        {
            if (!WeaponManager.Instance.ReturnCurrentWeapon().NotAutomatic)
            {
                targetShake = shakeRecoil;

                if (WeaponManager.Instance.ReturnCurrentWeapon().LightWeightWeapon)
                {
                    targetFov += 0.5f;
                }
                else
                {
                    targetFov += 0.5f;
                }
            }
        }
        else
        {
            // Only InputHandler.Instance.Vertical counts as movement here; sideways input alone
            // gives minimum shake.
            if (InputHandler.Instance.Vertical != 0)
            {
                targetShake = shakeMovement;

            }
            else
            {
                targetShake = shakeMin;
            }
        }


        // At 60 fps the factor is about 0.17, so curShake closes about a sixth of the gap each
        // frame. A frame longer than 0.1 s gives a factor above 1, which Mathf.Lerp clamps, so the
        // target is reached at once.
        curShake = Mathf.Lerp(curShake, targetShake, Time.deltaTime * 10);

        if (shakeCam)
            shakeCam.positionShakeSpeed = curShake;

        curFov = Mathf.Lerp(curFov, targetFov, Time.deltaTime * 5);

        // The main camera's FOV is written only while HandleShake runs, so it stays wherever it
        // was left when Shake goes false.
        if (UnityEngine.Camera.main)
            UnityEngine.Camera.main.fieldOfView = curFov;
    }

    /// <summary>
    /// Set by each Fire and cleared on an empty magazine or a disabled trigger. Tick calls
    /// HandleShake only while it is true.
    /// </summary>
    public bool Shake = false;

    /// <summary>
    /// Limits every shot ray; colliders on layers outside the mask are passed through.
    /// </summary>
    public LayerMask layerMask;

    /// <summary>
    /// Shown on a "mixamorig:Head" hit and hidden two seconds later by DisableHeadShoot.
    /// </summary>
    public GameObject HeadShootObj;
    /// <summary>
    /// Queued by Shooting through Invoke, so it runs after the frame's trigger check. It raises
    /// Shake, sets the aim FOV target, speeds the IK slerp to 500, plays sound and muzzles, spends
    /// rounds and casts the ray. EasyPosition is rescheduled 5 s out each time, so the relaxed pose
    /// returns five seconds after the last shot.
    /// </summary>
    void Fire()
    {
        // A shot queued while the magazine still held a round finds it empty when an earlier one
        // has used it.
        if (curBullets <= 0)
        {
            return;
        }

        Shake = true;
        targetFov = aimingFov;
        IK_Handler_Player.Instance.slerpSpeed = 500;

        // Cancelling both pending pose resets stops a shot from being followed by a switch back to
        // relaxed arms.
        CancelInvoke("EasyPistolAfterJump");
        CancelInvoke("EasyPosition");
        characterAudioManager.gunSounds = GunSound;
        characterAudioManager.PlayGunSound();
        for (int i = 0; i < muzzle.Length; i++)
        {
            muzzle[i].Play();
        }

        // Left-hand weapons fire a second round: a second sound, the second muzzle set and one
        // more round off the count. A magazine of 30 then lasts 15 shots.
        if (WeaponManager.Instance.newWeapon.WeaponLeftHand)
        {
            characterAudioManager.PlayGunSound();
            for (int i = 0; i < muzzle2.Length; i++)
            {
                muzzle2[i].Play();
            }
            curBullets--;
        }

        RaycastShoot();
        curBullets--;

        weaponManager.ReturnCurrentWeapon().weaponStats.curBullets = curBullets;
        CanvasWeaponText.GetComponent<Text>().text = WeaponManager.Instance.newWeapon.weaponStats.curBullets + "/" + (WeaponManager.Instance.newWeapon.carryingAmmo);

        OnlyOnceEmptyGunClip = true;

        Invoke("EasyPosition", 5.0f);
    }

    /// <summary>
    /// Fades the screen through black over 0.6 s. RaycastShoot schedules it 0.6 s after a scoped
    /// shot.
    /// </summary>
    void SniperShootEffect()
    {
        CameraPlay.FadeInOut(Color.black, 0.6f);
    }

    /// <summary>
    /// Casts the shot, then makes noise. Enemies within 20 or 28 units of the player, depending on
    /// the level, are alerted, and turrets in that range take the player as target. Left-hand
    /// weapons then cast a second ray with fixed damage and their own kill handling.
    /// </summary>
    void RaycastShoot()
    {
        RaycastHit hit;
        // Scoped shots cast from the centre of the sniper camera's view and play a shockwave now
        // and a fade 0.6 s later. Cancelling first keeps a single pending fade when shots come
        // faster than that.
        if (InputHandler.Aim)
        {

            CameraPlay.Shockwave(0.5f, 0.5f, 0.5f);
            CancelInvoke("SniperShootEffect");
            Invoke("SniperShootEffect", 0.6f);

            Ray centreRay = GetComponent<InputHandler>().sniperValues.SniperCameraObj.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));

            // The ray has unlimited range. A miss does nothing here, but the noise below still
            // happens.
            if (Physics.Raycast(centreRay, out hit, Mathf.Infinity, layerMask))
            {


                ShootingBehaviour(hit);


            }
        }
        else
        {
            // Unscoped shots run from the muzzle toward the IK look position, not from the camera.
            // Anything between muzzle and target in the mask takes the hit.
            Vector3 aimDirection = IK_Handler_Player.Instance.targetLookPos - bulletSpawnPoint.position;
            if (Physics.Raycast(bulletSpawnPoint.position, aimDirection, out hit, Mathf.Infinity, layerMask))
            {

                ShootingBehaviour(hit);

            }
        }
        Collider[] hitColliders;
        // The noise radius uses the same level list as the ally alert ranges.
        if (
             PlayerPrefs.GetInt("LevelSelected") == 1 ||
                PlayerPrefs.GetInt("LevelSelected") == 2 ||
                PlayerPrefs.GetInt("LevelSelected") == 5 ||
                PlayerPrefs.GetInt("LevelSelected") == 6 ||
                PlayerPrefs.GetInt("LevelSelected") == 9 ||
                PlayerPrefs.GetInt("LevelSelected") == 10 ||
                PlayerPrefs.GetInt("LevelSelected") == 13 ||
                PlayerPrefs.GetInt("LevelSelected") == 14 || PlayerPrefs.GetInt("LevelSelected") == 16)
        {
            hitColliders = Physics.OverlapSphere(transform.position, 20f);
        }
        else
        {
            hitColliders = Physics.OverlapSphere(transform.position, 28f);
        }
        for (int i = 0; i < hitColliders.Length; i++)
        {
            // Wakes only enemies that are not on team 0 and not already alerted: each is fully
            // alerted, targets the player and starts chasing. Any collider that fails that test
            // but has a Turret gets the player as its target.
            if (hitColliders[i].transform.GetComponent<CharacterStats>() && hitColliders[i].transform.GetComponent<CharacterStats>().team != 0 && !hitColliders[i].transform.GetComponent<CharacterStats>().alert && hitColliders[i].transform.GetComponent<EnemyAI>())
            {

                EnemyAI enemy = hitColliders[i].transform.GetComponent<EnemyAI>();
                enemy.transform.GetComponent<CharacterStats>().alert = true;
                enemy.transform.GetComponent<CharacterStats>().alertLevel = 100;
                enemy.target = transform.GetComponent<CharacterStats>();
                enemy.AI_State_Chase();
            }
            else
            {
                if (hitColliders[i].transform.GetComponent<Turret>())
                {
                    hitColliders[i].transform.GetComponent<Turret>().target = this.transform;

                }
            }
        }


        // The left-hand ray ignores the scope and starts from bulletSpawnPoint2 toward the IK look
        // position.
        if (WeaponManager.Instance.newWeapon.WeaponLeftHand)
        {
            RaycastHit leftHit;

            if (Physics.Raycast(bulletSpawnPoint2.position, IK_Handler_Player.Instance.targetLookPos - bulletSpawnPoint2.position, out leftHit, Mathf.Infinity, layerMask))
            {
                // Hits on layer 11 do nothing. Other hits with CharacterStats lose a fixed 50
                // health whatever the weapon's Damage, and ShootingBehaviour is not called for
                // this ray.
                if (leftHit.transform.gameObject.layer != 11)
                {

                    if (leftHit.transform.GetComponent<CharacterStats>())
                    {
                        leftHit.transform.GetComponent<CharacterStats>().health -= 50;

                        // On death, auto-target is turned off and an objective is notified. The
                        // character is cleared from the soldier's sight and counted once toward
                        // the kill-all counter. It is removed from the minimap and the enemy
                        // manager's lists, then killed and cleared from the dog's sight.
                        if (leftHit.transform.GetComponent<CharacterStats>().health <= 0)
                        {
                            PlayerAutoTargetSight.Instance.DisableAutoTarget();
                            if(leftHit.transform.GetComponent<CharacterStats>().MainObjective)
                            {
                                leftHit.transform.GetComponentInChildren<PointCollision>().BulletHitObjective();
                            }
                            if (EnemyAI.PlayerSoldr)
                            {
                                EnemyAI.PlayerSoldr.GetComponentInChildren<EnemySightSphere>().RemoveFromPlayerSoldier(leftHit.transform.gameObject);
                            }

                            if (EnemyCount.Instance != null && leftHit.transform.GetComponent<CharacterStats>().EnemyNotDied && EnemyCount.Instance.KillAllEnemies)
                            {
                                leftHit.transform.GetComponent<CharacterStats>().EnemyNotDied = false;
                                EnemyCount.Instance.Counter -= 1;
                                if (EnemyCount.Instance.EnemyLeft)
                                {
                                    EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                                }
                                if (EnemyCount.Instance.Counter <= 0)
                                {
                                    EnemyCount.Instance.ActiveObjectivePanel();

                                }
                            }
                            if (leftHit.transform.GetComponent<MinimapRadar.MinimapItem>())
                            {
                                leftHit.transform.GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
                            }
                            // The two update lists are checked for null and membership first, so a
                            // character already taken out is skipped.
                            if (leftHit.transform.GetComponent<EnemyAI>() && leftHit.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder != null)
                            {
                                if (leftHit.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(leftHit.transform.GetComponent<EnemyAI>()))
                                {
                                    leftHit.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(leftHit.transform.GetComponent<EnemyAI>());
                                }
                            }
                            if (leftHit.transform.GetComponent<EnemyAI>() && leftHit.transform.GetComponent<EnemyAI>().enManager.toTick != null)
                            {
                                if (leftHit.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(leftHit.transform.GetComponent<EnemyAI>()))
                                {
                                    leftHit.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(leftHit.transform.GetComponent<EnemyAI>());
                                }
                            }

                            if (leftHit.transform.GetComponent<EnemyAI>())
                            {
                                leftHit.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(leftHit.transform.GetComponent<EnemyAI>());
                            }

                            leftHit.transform.GetComponent<CharacterStats>().KillCharacter();
                            RemoveFromDogSigth(leftHit.transform.gameObject);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Invoked three seconds after the layer 26 hits bring TankerCount to zero or below.
    /// </summary>
    void GameComplete()
    {
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
    }

    /// <summary>
    /// obj must carry CharacterStats, because it is read below without a null check; its EnemyAI,
    /// if it has one, gives the head collider. Clears the dead character from the dog's targets,
    /// from the tracking list and from the player soldier's sight.
    /// </summary>
    public void RemoveFromDogSigth(GameObject obj)
    {
        GameObject deadEnemy = obj.transform.GetComponent<CharacterStats>().gameObject;
        if (deadEnemy.gameObject == DogScript.Instance.Target)
        {
            DogScript.Instance.Target = null;
        }
        if (deadEnemy.gameObject == DogSigth.Instance.DogTarget)
        {
            DogSigth.Instance.DogTarget = null;
        }
        if (DogSigth.trackingTargets.Contains(deadEnemy.GetComponent<CharacterStats>()))
        {
            DogSigth.trackingTargets.Remove(deadEnemy.GetComponent<CharacterStats>());
        }
        if (obj.GetComponent<EnemyAI>() && obj.GetComponent<EnemyAI>().Head)
        {
            if (obj.GetComponent<EnemyAI>().Head.GetComponent<CapsuleCollider>())
            {
                obj.GetComponent<EnemyAI>().Head.GetComponent<CapsuleCollider>().enabled = false;
            }
        }
        if (EnemyAI.PlayerSoldr)
        {
            EnemyAI.PlayerSoldr.GetComponentInChildren<EnemySightSphere>().RemoveFromPlayerSoldier(deadEnemy.transform.gameObject);
            EnemyAI.PlayerSoldr.GetComponent<EnemyAI>().target = null;
            print("NULLING THE TARGET");
            // The dead character's layer is reset to 0 only when a player soldier exists.
            deadEnemy.gameObject.layer = 0;
        }
    }


    /// <summary>
    /// Returns the arms to the relaxed pose: the IK slerp drops to 1, and aiming and the
    /// standing-fire animation end. With an IkHolderWithoutAim, its first two children become the
    /// shoulder targets. Without one, TargetWieghtInverse is cleared, which makes the next shot in
    /// Shooting wait 0.3 s.
    /// </summary>
    public void EasyPosition()
    {
        IK_Handler_Player.Instance.slerpSpeed = 1;
        StateManager.Instance.Aim = false;
        AnimationControl.Instance.anim.SetBool("StandingRifleFire", false);
        if (WeaponManager.Instance.newWeapon.IkHolderWithoutAim != null)
        {

            IK_Handler_Player.Instance.RightShoulderIkHandler = WeaponManager.Instance.newWeapon.IkHolderWithoutAim.transform.GetChild(0).gameObject;
            IK_Handler_Player.Instance.LeftShoulderIkHandler = WeaponManager.Instance.newWeapon.IkHolderWithoutAim.transform.GetChild(1).gameObject;
            IK_Handler_Player.Instance.init();

        }
        else
        {
            IK_Handler_Player.TargetWieghtInverse = false;
        }
    }


    /// <summary>
    /// Like EasyPosition but with slerp speed 2, and it leaves aiming and the animator alone.
    /// Without an IkHolderWithoutAim it clears TargetWieghtInverse through a zero-delay Invoke,
    /// which a Fire can still cancel.
    /// </summary>
    public void EasyPositionAfterJump()
    {
        IK_Handler_Player.Instance.slerpSpeed = 2;
        if (WeaponManager.Instance.newWeapon.IkHolderWithoutAim != null)
        {

            IK_Handler_Player.Instance.RightShoulderIkHandler = WeaponManager.Instance.newWeapon.IkHolderWithoutAim.transform.GetChild(0).gameObject;
            IK_Handler_Player.Instance.LeftShoulderIkHandler = WeaponManager.Instance.newWeapon.IkHolderWithoutAim.transform.GetChild(1).gameObject;
            IK_Handler_Player.Instance.init();

        }
        else
        {
            Invoke("EasyPistolAfterJump", 0f);
        }
    }

    void EasyPistolAfterJump()
    {
        IK_Handler_Player.TargetWieghtInverse = false;
    }

    /// <summary>
    /// Hides the watch-add button. The empty paths restart this five-second timer with CancelInvoke
    /// before each new Invoke.
    /// </summary>
    void RemoveWatchAddButton()
    {
        ButtonController.Instance.WatchAddButtonObj.SetActive(false);
    }

    /// <summary>
    /// muzzleLight may be unassigned; the check skips it then, and the same holds for muzzleLight2
    /// below.
    /// </summary>
    void DeactiveMuscleLight()
    {
        if (muzzleLight)
        {
            muzzleLight.gameObject.SetActive(false);
        }
    }
    void DeactiveMuscleLight2()
    {
        if (muzzleLight2)
        {
            muzzleLight2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the ReloadWait flag one second after an Invoke set it up.
    /// </summary>
    void ReloadWaitFunc()
    {
        ReloadWait = false;
    }

    void DisableHeadShoot()
    {
        HeadShootObj.gameObject.SetActive(false);
    }

    private Transform HitObj;
    public Text ShootTextObj;

    /// <summary>
    /// Applies one ray hit. Three checks run first, each on its own: a surveillance camera is
    /// destroyed, a dino egg lowers the egg counter, and a tanker model is destroyed and advances
    /// the point objective. Then one if-else chain applies its first match, in this order:
    /// CharacterStats, "Scientist", layer 26, "mixamorig:Head", layer 28, layer 29, "Head", tag
    /// "Flesh", layer 24, "EnemyBack". A collider carrying CharacterStats with health left never
    /// reaches the later cases.
    /// </summary>
    public void ShootingBehaviour(RaycastHit hit)
    {
        // ShootTextObj must be assigned; it shows the name of whatever was hit.
        ShootTextObj.text = hit.transform.gameObject.name;
        if (hit.transform.gameObject.tag == "SurvalianceCamera")
        {
            hit.transform.GetComponent<SurvalanceCamera>().DestroyModel();
        }
        // Each egg hit lowers the counter by one, and at zero or below the objective panel opens.
        if (hit.transform.GetComponent<DinoEgg>())
        {
            EggCount.Instance.Counter--;
            if (EggCount.Instance.EggLeft)
            {
                EggCount.Instance.EggLeft.text = EggCount.Instance.Counter.ToString();
            }
            if (EggCount.Instance.Counter <= 0)
            {
                EggCount.Instance.ActiveObjectivePanel();
            }
            hit.transform.GetComponent<DinoEgg>().EnableDestroyedEgg();
        }

        // When a next point object exists, the tanker is passed to PointCollision, and the next
        // object is activated and becomes PointsCollection's current one.
        if (hit.transform.GetComponent<ModelDestroy>() && hit.transform.GetComponent<ModelDestroy>().Tanker)
        {
            hit.transform.GetComponent<ModelDestroy>().DestroyModel();
            if (PointCollision.NextObj)
            {
                PointCollision.Instance.MainFunctionality(hit.transform.gameObject);
                PointCollision.NextObj.gameObject.SetActive(true);
                PointsCollection.Object = PointCollision.NextObj;
            }
        }

        // Characters the dog is attacking, or already at zero health, skip this branch and are
        // tested against the later cases instead.
        if (hit.transform.GetComponent<CharacterStats>() && !hit.transform.GetComponent<CharacterStats>().DogAttacking && hit.transform.GetComponent<CharacterStats>().health > 0)
        {
            // Subtracts the current weapon's Damage. With 100 health and 35 damage, the third hit
            // leaves -5 and kills.
            hit.transform.GetComponent<CharacterStats>().health -= WeaponManager.Instance.ReturnCurrentWeapon().Damage;
            //Target Dead
            if (hit.transform.GetComponent<CharacterStats>().health <= 0f)
            {
                if (hit.transform.GetComponentInChildren<MinimapRadar.MinimapItem>())
                {
                    hit.transform.GetComponentInChildren<MinimapRadar.MinimapItem>().DestroyItem();
                }
                PlayerAutoTargetSight.Instance.DisableAutoTarget();
                if (hit.transform.GetComponent<CharacterStats>().MainObjective)
                {
                    hit.transform.GetComponentInChildren<PointCollision>().BulletHitObjective();
                }
                // Enemies with AlarmEnemies set, and characters with no EnemyAI, do not count toward
                // the kill-all counter. EnemyNotDied keeps each enemy from being counted more than once.
                if (EnemyCount.Instance != null && hit.transform.GetComponent<EnemyAI>() && !hit.transform.GetComponent<EnemyAI>().AlarmEnemies && hit.transform.GetComponent<CharacterStats>().EnemyNotDied && EnemyCount.Instance.KillAllEnemies)
                {
                    hit.transform.GetComponent<CharacterStats>().EnemyNotDied = false;
                    EnemyCount.Instance.Counter -= 1;
                    if (EnemyCount.Instance.EnemyLeft)
                    {
                        EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                    }
                    if (EnemyCount.Instance.Counter <= 0)
                    {
                        EnemyCount.Instance.ActiveObjectivePanel();

                    }
                }
                // RunUpdate is off while the enemy is taken out of the manager's lists and turned
                // back on right after.
                EnemiesManager.RunUpdate = false;
                if (hit.transform.GetComponent<EnemyAI>() && hit.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder != null)
                {
                    if (hit.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(hit.transform.GetComponent<EnemyAI>()))
                    {
                        hit.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(hit.transform.GetComponent<EnemyAI>());
                    }
                }
                if (hit.transform.GetComponent<EnemyAI>() && hit.transform.GetComponent<EnemyAI>().enManager.toTick != null)
                {
                    if (hit.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(hit.transform.GetComponent<EnemyAI>()))
                    {
                        hit.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(hit.transform.GetComponent<EnemyAI>());
                    }
                }

                if (hit.transform.GetComponent<EnemyAI>())
                {
                    hit.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(hit.transform.GetComponent<EnemyAI>());
                }
                EnemiesManager.RunUpdate = true;
                if (hit.transform.GetComponent<Animator>())
                {
                    hit.transform.GetComponent<Animator>().enabled = true;
                }
                hit.transform.GetComponent<CharacterStats>().KillCharacter();
                RemoveFromDogSigth(hit.transform.gameObject);

            }


            // Survivors are fully alerted at level 100; a dead target skips this and the chase
            // below.
            if (hit.transform.GetComponent<CharacterStats>().health > 0)
            {
                hit.transform.GetComponent<CharacterStats>().alert = true;
                hit.transform.GetComponent<CharacterStats>().alertLevel = 100;
            }



            // A hit on an ally alerts those around it toward the player, whether or not the hit
            // killed it.
            if (hit.transform.GetComponent<AlliesBehavior>())
            {

                if (PlayerPrefs.GetInt("LevelSelected") == 1 ||
                    PlayerPrefs.GetInt("LevelSelected") == 2 ||
                    PlayerPrefs.GetInt("LevelSelected") == 5 ||
                    PlayerPrefs.GetInt("LevelSelected") == 6 ||
                    PlayerPrefs.GetInt("LevelSelected") == 9 ||
                    PlayerPrefs.GetInt("LevelSelected") == 10 ||
                    PlayerPrefs.GetInt("LevelSelected") == 13 ||
                    PlayerPrefs.GetInt("LevelSelected") == 14 || PlayerPrefs.GetInt("LevelSelected") == 16)
                {
                    hit.transform.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20, PlayerControl.Instance.GetComponent<CharacterStats>());
                }
                else
                {
                    hit.transform.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(28, PlayerControl.Instance.GetComponent<CharacterStats>());
                }
            }

            if (hit.transform.GetComponent<EnemyAI>() && hit.transform.GetComponent<CharacterStats>().health > 0)
            {
                hit.transform.GetComponent<EnemyAI>().target = transform.GetComponent<CharacterStats>();

                hit.transform.GetComponent<EnemyAI>().AI_State_Chase();
            }
            // Every hit on an enemy, fatal or not, enables the capsule colliders on its
            // AfterDeadCollider objects, and each of them must carry a CapsuleCollider.
            if (hit.transform.GetComponent<EnemyAI>())
            {
                for (int i = 0; i < hit.transform.GetComponent<EnemyAI>().AfterDeadCollider.Length; i++)
                {
                    hit.transform.GetComponent<EnemyAI>().AfterDeadCollider[i].GetComponent<CapsuleCollider>().enabled = true;
                }
            }


        }
        else if (hit.transform.gameObject.name == "Scientist")
        {
            // The scientist loses its capsule collider, so later rays pass through it, and plays
            // its death clip. It needs a PointCollision and an Animator among its children.
            Destroy(hit.transform.GetComponent<CapsuleCollider>());
            hit.transform.GetComponentInChildren<PointCollision>().BulletHitObjective();
            hit.transform.GetComponentInChildren<Animator>().Play("death_from_the_front");
        }
        else if (hit.transform.gameObject.layer == 26)
        {
            // Layer 26 parts belong to a destroyable model held by their parent. The explosion
            // kills every CharacterStats collider on layer 15 within 40 units by setting health to
            // -1, and each of those must carry a MinimapItem.
            hit.transform.parent.GetComponent<ModelDestroy>().DestroyModel();
            WeaponEffects.Instance.ExplosionEffect(hit.transform.position);
            Collider[] hitColliders;
            hitColliders = Physics.OverlapSphere(hit.transform.position, 40f);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                if (hitColliders[i].GetComponent<CharacterStats>() &&
                    hitColliders[i].transform.gameObject.layer == 15)
                {
                    PlayerAutoTargetSight.Instance.DisableAutoTarget();
                    if (hitColliders[i].GetComponent<AlliesBehavior>())
                    {
                        if (PlayerPrefs.GetInt("LevelSelected") == 1 ||
                   PlayerPrefs.GetInt("LevelSelected") == 2 ||
                   PlayerPrefs.GetInt("LevelSelected") == 5 ||
                   PlayerPrefs.GetInt("LevelSelected") == 6 ||
                   PlayerPrefs.GetInt("LevelSelected") == 9 ||
                   PlayerPrefs.GetInt("LevelSelected") == 10 ||
                   PlayerPrefs.GetInt("LevelSelected") == 13 ||
                   PlayerPrefs.GetInt("LevelSelected") == 14 || PlayerPrefs.GetInt("LevelSelected") == 16)
                        {
                            hitColliders[i].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20, PlayerControl.Instance.GetComponent<CharacterStats>());
                        }
                        else
                        {
                            hitColliders[i].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(28, PlayerControl.Instance.GetComponent<CharacterStats>());
                        }
                    }
                    hitColliders[i].GetComponent<CharacterStats>().health = -1;
                    hitColliders[i].GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
                    // EnemyNotDied keeps a body that is already counted from being counted again.
                    if (EnemyCount.Instance != null && hitColliders[i].GetComponent<CharacterStats>().EnemyNotDied && EnemyCount.Instance.KillAllEnemies)
                    {
                        hitColliders[i].GetComponent<CharacterStats>().EnemyNotDied = false;
                        EnemyCount.Instance.Counter -= 1;
                        if (EnemyCount.Instance.EnemyLeft)
                        {
                            EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                        }
                        if (EnemyCount.Instance.Counter <= 0)
                        {
                            EnemyCount.Instance.ActiveObjectivePanel();

                        }
                    }

                }
            }
            // Each layer 26 hit lowers TankerCount.Count by one. At zero or below, GameComplete
            // runs three seconds later.
            TankerCount.Count--;
            if (TankerCount.Count <= 0)
            {
                Invoke("GameComplete", 3f);
            }
        }
        else if (hit.transform.gameObject.name == "mixamorig:Head"
            && hit.transform.root.gameObject.GetComponent<CharacterStats>()
            && !hit.transform.root.
            gameObject.GetComponent<CharacterStats>().DogAttacking && hit.transform.root.GetComponent<CharacterStats>().health > 0)
        {

            // A "mixamorig:Head" hit on a living root character that the dog is not attacking
            // kills it outright by setting health to 0, shows the headshot marker for two seconds
            // and plays the headshot sound. The root must carry a MinimapItem.
            PlayerAutoTargetSight.Instance.DisableAutoTarget();
            if (hit.transform.root.GetComponent<CharacterStats>().MainObjective)
            {
                hit.transform.root.GetComponentInChildren<PointCollision>().BulletHitObjective();
            }
            HeadShootObj.gameObject.SetActive(true);
            hit.transform.root.gameObject.GetComponent<CharacterStats>().health = 0;
            hit.transform.root.GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
            SoundEffectsHelper.Instance.HeadShootEffect();
            Invoke("DisableHeadShoot", 2f);
            if (EnemyCount.Instance != null && hit.transform.root.GetComponent<CharacterStats>().EnemyNotDied && EnemyCount.Instance.KillAllEnemies)
            {
                hit.transform.root.GetComponent<CharacterStats>().EnemyNotDied = false;
                EnemyCount.Instance.Counter -= 1;
                if (EnemyCount.Instance.EnemyLeft)
                {
                    EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                }
                if (EnemyCount.Instance.Counter <= 0)
                {
                    EnemyCount.Instance.ActiveObjectivePanel();

                }
            }
            RemoveFromDogSigth(hit.transform.root.gameObject);
        }
        else if (hit.transform.gameObject.layer == 28)
        {
            // Layer 28: the Turret two levels up is removed, the hit object turns to ragdoll and
            // is destroyed 14 s later. It counts toward EnemyCount1, not EnemyCount, and must
            // carry CharacterStats and RagdollEnable.
            PlayerAutoTargetSight.Instance.DisableAutoTarget();
            Destroy(hit.transform.parent.parent.GetComponent<Turret>());
            hit.transform.GetComponent<RagdollEnable>().EnableRagdoll();

            if (EnemyCount1.Instance != null && hit.transform.GetComponent<CharacterStats>().EnemyNotDied && EnemyCount1.Instance.KillAllEnemies)
            {
                hit.transform.GetComponent<CharacterStats>().EnemyNotDied = false;
                EnemyCount1.Instance.Counter--;
                if (EnemyCount1.Instance.EnemyLeft)
                {
                    EnemyCount1.Instance.EnemyLeft.text = EnemyCount1.Instance.Counter.ToString();
                }
                if (EnemyCount1.Instance.Counter <= 0)
                {
                    EnemyCount1.Instance.ActiveObjectivePanel();

                }
            }
            if (hit.transform.GetComponent<MinimapRadar.MinimapItem>())
            {
                hit.transform.GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
            }
            Destroy(hit.transform.gameObject, 14);
        }
        else if (hit.transform.gameObject.layer == 29)
        {
            // Layer 29 is handled like layer 28 but is not counted, and it turns auto-target off
            // only when it was the auto-target object.
            if (PlayerAutoTargetSight.Instance.gameObject.activeInHierarchy && PlayerAutoTargetSight.Instance.AutoTargetObj == hit.transform.gameObject)
            {
                PlayerAutoTargetSight.Instance.DisableAutoTarget();
            }
            Destroy(hit.transform.parent.parent.GetComponent<Turret>());
            hit.transform.GetComponent<RagdollEnable>().EnableRagdoll();
            if (hit.transform.GetComponent<MinimapRadar.MinimapItem>())
            {
                hit.transform.GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
            }
            Destroy(hit.transform.gameObject, 14);
        }
        else if (hit.transform.gameObject.name == "Head")
        {
            // A "Head" object sits seven levels below its character. That character must have
            // CharacterStats and an EnemyAI with non-null manager lists. It dies whatever its
            // health, and the head's capsule is destroyed so it takes no further rays.
            PlayerAutoTargetSight.Instance.DisableAutoTarget();

            RemoveFromDogSigth(hit.transform.parent.parent.parent.parent.parent.parent.parent.gameObject);
            if (hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<AlliesBehavior>())
            {

                if (PlayerPrefs.GetInt("LevelSelected") == 1 ||
                    PlayerPrefs.GetInt("LevelSelected") == 2 ||
                    PlayerPrefs.GetInt("LevelSelected") == 5 ||
                    PlayerPrefs.GetInt("LevelSelected") == 6 ||
                    PlayerPrefs.GetInt("LevelSelected") == 9 ||
                    PlayerPrefs.GetInt("LevelSelected") == 10 ||
                    PlayerPrefs.GetInt("LevelSelected") == 13 ||
                    PlayerPrefs.GetInt("LevelSelected") == 14 || PlayerPrefs.GetInt("LevelSelected") == 16)
                {
                    hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20, PlayerControl.Instance.GetComponent<CharacterStats>());
                }
                else
                {
                    hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(28, PlayerControl.Instance.GetComponent<CharacterStats>());
                }
            }

            if (hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<MinimapRadar.MinimapItem>())
            {
                hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
            }
            if (hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<CharacterStats>().MainObjective)
            {
                hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponentInChildren<PointCollision>().BulletHitObjective();
            }
            if (EnemyCount.Instance != null && hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<CharacterStats>().EnemyNotDied && EnemyCount.Instance.KillAllEnemies)
            {
                hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<CharacterStats>().EnemyNotDied = false;
                EnemyCount.Instance.Counter -= 1;
                if (EnemyCount.Instance.EnemyLeft)
                {
                    EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                }
                if (EnemyCount.Instance.Counter <= 0)
                {
                    EnemyCount.Instance.ActiveObjectivePanel();

                }
            }
            if (hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>()))
            {
                hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>());
            }
            if (hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>().enManager.toTick.Contains(hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>()))
            {
                hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>().enManager.toTick.Remove(hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>());
            }

            hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>());
            hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<CharacterStats>().KillCharacter();

            Destroy(hit.transform.GetComponent<CapsuleCollider>());
            for (int i = 0; i < hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>().AfterDeadCollider.Length; i++)
            {
                hit.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EnemyAI>().AfterDeadCollider[i].GetComponent<CapsuleCollider>().enabled = true;
            }

            // Headshots made while the player is off the ground add 25 to the saved Points and
            // play the headshot sound, so 100 saved points become 125.
            if (!StateManager.Instance.OnGround)
            {
                PlayerPrefs.SetFloat("Points", PlayerPrefs.GetFloat("Points") + 25);
                ScorePoints.Instance.PointsText.text = PlayerPrefs.GetFloat("Points").ToString();
                SoundEffectsHelper.Instance.HeadShootEffect();
            }

        }
        else if (hit.transform.gameObject.tag == "Flesh" && hit.transform.root.gameObject.GetComponent<CharacterStats>() && !hit.transform.root.gameObject.GetComponent<CharacterStats>().DogAttacking && hit.transform.root.GetComponent<CharacterStats>().health > 0)
        {
            // Flesh colliders pass the weapon's Damage to their root character. Here the root is
            // alerted, and an enemy is set to chase, even when this hit kills it. The root must
            // carry a MinimapItem for the death cleanup below.
            if (hit.transform.GetComponent<CharacterStats>() && hit.transform.GetComponent<CharacterStats>().MainObjective)
            {
                hit.transform.GetComponentInChildren<PointCollision>().BulletHitObjective();
            }
            hit.transform.root.gameObject.GetComponent<CharacterStats>().health -= WeaponManager.Instance.ReturnCurrentWeapon().Damage;

            if (hit.transform.root.gameObject.GetComponent<CharacterStats>().health <= 0)
            {
                PlayerAutoTargetSight.Instance.DisableAutoTarget();
                if (EnemyCount.Instance != null && hit.transform.root.gameObject.GetComponent<CharacterStats>().EnemyNotDied && EnemyCount.Instance.KillAllEnemies)
                {
                    hit.transform.root.gameObject.GetComponent<CharacterStats>().EnemyNotDied = false;
                    EnemyCount.Instance.Counter -= 1;
                    if (EnemyCount.Instance.EnemyLeft)
                    {
                        EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                    }
                    if (EnemyCount.Instance.Counter <= 0)
                    {
                        EnemyCount.Instance.ActiveObjectivePanel();

                    }
                }
            }
            hit.transform.root.gameObject.GetComponent<CharacterStats>().alert = true;
            hit.transform.root.gameObject.GetComponent<CharacterStats>().alertLevel = 100;


            if (hit.transform.root.gameObject.GetComponent<AlliesBehavior>())
            {

                if (PlayerPrefs.GetInt("LevelSelected") == 1 ||
                    PlayerPrefs.GetInt("LevelSelected") == 2 ||
                    PlayerPrefs.GetInt("LevelSelected") == 5 ||
                    PlayerPrefs.GetInt("LevelSelected") == 6 ||
                    PlayerPrefs.GetInt("LevelSelected") == 9 ||
                    PlayerPrefs.GetInt("LevelSelected") == 10 ||
                    PlayerPrefs.GetInt("LevelSelected") == 13 ||
                    PlayerPrefs.GetInt("LevelSelected") == 14 || PlayerPrefs.GetInt("LevelSelected") == 16)
                {
                    hit.transform.root.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20, PlayerControl.Instance.GetComponent<CharacterStats>());
                }
                else
                {
                    hit.transform.root.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(28, PlayerControl.Instance.GetComponent<CharacterStats>());
                }


            }


            if (hit.transform.root.gameObject.GetComponent<EnemyAI>())
            {
                hit.transform.root.gameObject.GetComponent<EnemyAI>().target = transform.GetComponent<CharacterStats>();
                hit.transform.root.gameObject.GetComponent<EnemyAI>().AI_State_Chase();
            }
            if (hit.transform.root.gameObject.GetComponent<CharacterStats>().health <= 0)
            {
                hit.transform.root.GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
                RemoveFromDogSigth(hit.transform.root.gameObject);
            }
        }
        else if (hit.transform.gameObject.layer == 24)
        {
            Collider[] hitColliders;
            // Layer 24 hits make noise at the impact point. Unalerted enemies off team 0 within 10
            // units are alerted and chase, and turrets there target the player.
            hitColliders = Physics.OverlapSphere(hit.point, 10);

            for (int i = 0; i < hitColliders.Length; i++)
            {
                if (hitColliders[i].transform.GetComponent<EnemyAI>() && hitColliders[i].transform.GetComponent<CharacterStats>() && hitColliders[i].transform.GetComponent<CharacterStats>().team != 0 && !hitColliders[i].transform.GetComponent<CharacterStats>().alert)
                {

                    EnemyAI enemy = hitColliders[i].transform.GetComponent<EnemyAI>();
                    enemy.transform.GetComponent<CharacterStats>().alert = true;
                    enemy.transform.GetComponent<CharacterStats>().alertLevel = 100;
                    enemy.target = transform.GetComponent<CharacterStats>();
                    enemy.AI_State_Chase();
                }
                else
                {
                    if (hitColliders[i].transform.GetComponent<Turret>())
                    {
                        hitColliders[i].transform.GetComponent<Turret>().target = this.transform;
                    }
                }
            }
        }
        else if (hit.transform.gameObject.name == "EnemyBack")
        {
            // EnemyBack is a child whose parent is the character. It takes a fixed 50 per hit, so
            // 100 health dies on the second hit.
            print("INSIDE ENEMY BACK");
            if (hit.transform.parent.transform.GetComponent<CharacterStats>().health > 0)
            {
                hit.transform.parent.transform.GetComponent<CharacterStats>().health -= 50;
            }

            if (hit.transform.parent.transform.GetComponent<CharacterStats>().health <= 0)
            {
                PlayerAutoTargetSight.Instance.DisableAutoTarget();
                if(hit.transform.parent.transform.GetComponent<CharacterStats>().MainObjective)
                {
                    hit.transform.parent.transform.GetComponentInChildren<PointCollision>().BulletHitObjective();
                }
                if (EnemyCount.Instance != null && hit.transform.parent.transform.GetComponent<CharacterStats>().EnemyNotDied && EnemyCount.Instance.KillAllEnemies)
                {
                    hit.transform.parent.transform.GetComponent<CharacterStats>().EnemyNotDied = false;
                    EnemyCount.Instance.Counter -= 1;
                    if (EnemyCount.Instance.EnemyLeft)
                    {
                        EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                    }
                    if (EnemyCount.Instance.Counter <= 0)
                    {
                        EnemyCount.Instance.ActiveObjectivePanel();

                    }
                }
                if (hit.transform.parent.transform.GetComponent<MinimapRadar.MinimapItem>())
                {
                    hit.transform.parent.transform.GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
                }
                if (hit.transform.parent.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(hit.transform.parent.transform.GetComponent<EnemyAI>()))
                {
                    hit.transform.parent.transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(hit.transform.parent.transform.GetComponent<EnemyAI>());
                }
                if (hit.transform.parent.transform.GetComponent<EnemyAI>().enManager.toTick.Contains(hit.transform.parent.transform.GetComponent<EnemyAI>()))
                {
                    hit.transform.parent.transform.GetComponent<EnemyAI>().enManager.toTick.Remove(hit.transform.parent.transform.GetComponent<EnemyAI>());
                }

                hit.transform.parent.transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(hit.transform.parent.transform.GetComponent<EnemyAI>());
                hit.transform.parent.transform.GetComponent<CharacterStats>().KillCharacter();
                if (hit.transform.parent.transform.GetComponent<AlliesBehavior>())
                {

                    if (PlayerPrefs.GetInt("LevelSelected") == 1 ||
                        PlayerPrefs.GetInt("LevelSelected") == 2 ||
                        PlayerPrefs.GetInt("LevelSelected") == 5 ||
                        PlayerPrefs.GetInt("LevelSelected") == 6 ||
                        PlayerPrefs.GetInt("LevelSelected") == 9 ||
                        PlayerPrefs.GetInt("LevelSelected") == 10 ||
                        PlayerPrefs.GetInt("LevelSelected") == 13 ||
                        PlayerPrefs.GetInt("LevelSelected") == 14 || PlayerPrefs.GetInt("LevelSelected") == 16)
                    {
                        hit.transform.parent.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }
                    else
                    {
                        hit.transform.parent.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(28, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }
                }

                for (int i = 0; i < hit.transform.parent.GetComponent<EnemyAI>().AfterDeadCollider.Length; i++)
                {
                    hit.transform.parent.GetComponent<EnemyAI>().AfterDeadCollider[i].GetComponent<CapsuleCollider>().enabled = true;
                }
                RemoveFromDogSigth(hit.transform.parent.transform.gameObject);
                // Destroy completes only after the current frame, so the renamed object no longer
                // matches the EnemyBack case if it is hit again before then.
                hit.transform.gameObject.name = "default";
                Destroy(hit.transform.gameObject);
            }
            // A survivor targets the player, starts chasing and is fully alerted.
            if (hit.transform.parent.transform.GetComponent<CharacterStats>().health > 0)
            {

                if (hit.transform.parent.GetComponent<EnemyAI>())
                {
                    hit.transform.parent.GetComponent<EnemyAI>().target = transform.GetComponent<CharacterStats>();
                    hit.transform.parent.GetComponent<EnemyAI>().AI_State_Chase();
                }
                hit.transform.parent.GetComponent<CharacterStats>().alert = true;
                hit.transform.parent.GetComponent<CharacterStats>().alertLevel = 100;
            }
        }

        // Impact effects run after whichever case matched, including when none did.
        WeaponEffects.Instance.ImpactEffects(hit.collider, hit.point, false, false, hit.normal);
    }

    /// <summary>
    /// Manual reload, skipped when the magazine is already at maxBullets. It raises ReloadWait for
    /// one second. With spare rounds, it pools loaded and carried rounds and splits them into a new
    /// magazine and the rest. With none, it shows the watch-add button and clicks once.
    /// </summary>
    public void ReloadButton()
    {

        if (weaponManager.ReturnCurrentWeapon().weaponStats.curBullets != weaponManager.ReturnCurrentWeapon().weaponStats.maxBullets)
        {
            // Pools the weapon's carried rounds with those still loaded: 60 carried and 10 loaded
            // give 70.
            TotalBullets = WeaponManager.Instance.newWeapon.carryingAmmo + weaponManager.ReturnCurrentWeapon().weaponStats.curBullets;
            AddBullets = WeaponManager.Instance.newWeapon.carryingAmmo - weaponManager.ReturnCurrentWeapon().weaponStats.curBullets;
            ReloadWait = true;
            Invoke("ReloadWaitFunc", 1.0f);
            if (carryingAmmo > 0)
            {
                State.Reloading = true;

                int reloadAmount = 0;

                // When more than one magazine's worth is carried, the magazine gets
                // magazineBullets and the rest of the pool stays carried. With 10 loaded, 60
                // carried and a capacity of 30, that leaves 30 loaded and 40 carried.
                if (magazineBullets < carryingAmmo)
                {
                    reloadAmount = magazineBullets;
                }
                else
                {
                    // Otherwise the magazine is filled to maxBullets, since cur + (max - cur) =
                    // max, or to the total when that is less. With 10 loaded, 20 carried and max
                    // 30, the total is 30, so it loads 30 and leaves 0 carried; with 5 carried it
                    // loads 15.
                    int extras = weaponManager.ReturnCurrentWeapon().weaponStats.maxBullets - weaponManager.ReturnCurrentWeapon().weaponStats.curBullets;
                    reloadAmount = weaponManager.ReturnCurrentWeapon().weaponStats.curBullets + extras;
                    if (reloadAmount > TotalBullets)
                    {
                        reloadAmount = TotalBullets;
                    }
                }
                // The carried count is recomputed from the pool rather than decremented, so rounds
                // that were still loaded go back into reserve before the split.
                carryingAmmo = TotalBullets - reloadAmount;
                weaponManager.ReturnCurrentWeapon().weaponStats.curBullets = reloadAmount;
                weaponManager.ReturnCurrentWeapon().carryingAmmo = carryingAmmo;
                CanvasWeaponText.GetComponent<Text>().text = WeaponManager.Instance.ReturnCurrentWeapon().weaponStats.curBullets + "/" + WeaponManager.Instance.ReturnCurrentWeapon().carryingAmmo;
                curBullets = reloadAmount;
            }
            else
            {
                ButtonController.Instance.WatchAddButtonObj.SetActive(true);
                CancelInvoke("RemoveWatchAddButton");

                Invoke("RemoveWatchAddButton", 5f);

                State.Shoot = false;

                if (OnlyOnceEmptyGunClip)
                {
                    CharacterAudioManager.Instance.PlayEffect("empty_gun");
                }
                OnlyOnceEmptyGunClip = false;

            }

            if (modelAnim != null)
            {
                modelAnim.SetBool("Shoot", false);

            }

        }

    }

    void DISABLEMINIMAP()
    {
        print("DISABLE");
        HitObj.GetComponent<MinimapRadar.MinimapItem>().enabled = true;

    }

}
