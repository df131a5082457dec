/*
 * Turns UI button presses into changes to player, camera, weapon and time state, mostly by writing
 * to other scripts' singletons. Some presses only raise static flags (NextWeapon, PrevWeapon,
 * PickUpWeapon) for other code to read. Others move the camera rig for zoom, jump and get-up,
 * switch run and walk speed, and drive slow motion through Time.timeScale and a charge count kept
 * in a Text label. Many handlers also move a tutorial forward: when a TutorialHandling instance
 * exists, they clear its current step flag, set the next one and call OnlyOnceTrue. BlastBomb
 * kills characters around active bombs and first removes them from the auto-target, dog and
 * enemy-manager lists.
 */
using UnityEngine;
using ArabicSupport;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ButtonController :MonoBehaviour{

	/// <summary>
	/// Handlers in this class only ever set these to true. Awake clears NextWeapon, PrevWeapon and
	/// PickUpWeapon, and this class never resets them after a press.
	/// </summary>
	public static bool NextWeapon=false,PrevWeapon=false,Fire=false,PickUpWeapon=false;
	/// <summary>
	/// Awake sets this to 0, and StealthKillButton then makes it alternate between 2 and 0.
	/// </summary>
	public static int RandomNumberFor_Stealth = -1;
	public Sprite DefaultTexture,ClickTexture;
	public GameObject SettingSliderButton,SettingPanel,JumpButtonObj,GetUpButtonObj,TwoGunButtonObj,CameraObj,WatchAddButtonObj,EarnHealthButtonObj,BombBlastButtonObj,TimeButtonObj,RunButtonObj,CameraZoomCollider,ZoomButtonObj,AutoTargetHandling;
	public GameObject[] TutorialObj;
	/// <summary>
	/// Assigned in Awake. If several instances exist, the one that woke last is the one used.
	/// </summary>
	public static ButtonController Instance;
	/// <summary>
	/// True from TimeSlowFunction until EndTimeSlowFunction. TimeButton reads it to choose between
	/// starting and ending slow motion.
	/// </summary>
	private bool TimeSlow;
	/// <summary>
	/// RunButton sets exactly one of these, and that one picks RunToWalk or WalkToRun.
	/// </summary>
	private bool BlendWalk,BlendRun;
	/// <summary>
	/// True only when slow motion was started from TimeButton. GetUp and GetUpButton end slow
	/// motion only when this is false and timeScale is not 1.
	/// </summary>
	public bool TImeSlowButtonPressed;
    public GameObject Dog;
    public GameObject[] Bombs;

    [HideInInspector]
    public bool Zoom;
    public Sprite  Forword, Back,Left, Right;
    public Sprite RunTexture, WalkTexture;
    public Sprite ZoomIn, ZoomOut;

    public GameObject StealthKillObj,SniperSlider,SniperZoomButton,BombBeemObj;
    public Text BombRemainingTime;

    public void ActiveAutoTarget()
    {
        // Walks from the last index down, so each index stays in range while one entry is removed
        // per pass. After Count passes the collection is empty.
        for (int i = PlayerAutoTargetSight.Instance.trackingTargets.Count - 1; i >= 0; i--)
        {
            PlayerAutoTargetSight.Instance.trackingTargets.Remove(PlayerAutoTargetSight.Instance.trackingTargets[i]);
        }

        PlayerAutoTargetSight.Instance.AutoTargetObj = null;
        PlayerAutoTargetSight.Instance.target = null;
        // Unlike DeactiveAutoTarget, this does not call DisableAutoTarget. It only clears state
        // and shows the handling object.
        AutoTargetHandling.gameObject.SetActive(true);
    }

    public void DeactiveAutoTarget()
    {
        // DisableAutoTarget runs before the tracking list and targets are cleared.
        PlayerAutoTargetSight.Instance.DisableAutoTarget();
        for (int i = PlayerAutoTargetSight.Instance.trackingTargets.Count - 1; i >= 0; i--)
        {
            PlayerAutoTargetSight.Instance.trackingTargets.Remove(PlayerAutoTargetSight.Instance.trackingTargets[i]);
        }

        PlayerAutoTargetSight.Instance.AutoTargetObj = null;
        PlayerAutoTargetSight.Instance.target = null;

        AutoTargetHandling.gameObject.SetActive(false);
    }

    /// <summary>
    /// Static fields keep their values across scene loads, so the button flags are cleared here
    /// each time the scene starts.
    /// </summary>
    void Awake(){
        Instance=this;
        NextWeapon = false;
        PrevWeapon = false;
        PickUpWeapon = false;
        // Starts hidden. WatchAddButton is the only method here that touches it, and it hides it
        // again.
        WatchAddButtonObj.gameObject.SetActive(false);
        // Overwrites the field's initial -1, so the first stealth press goes from 0 to 1 and then
        // to 2.
        RandomNumberFor_Stealth = 0;
    }

    /// <summary>
    /// Same effect as SniperZOOM. It does not move the camera or swap the zoom sprite the way
    /// ZoomButton does.
    /// </summary>
    public void SniperFOV()
    {
        SniperZOOM();
    }

    public void SniperZOOM()
    {
        Zoom = true;
        // Invoke counts scaled time. At timeScale 0.3 the two seconds last about 6.7 real seconds,
        // and each extra call queues another StopZOOM.
        Invoke("StopZOOM", 2f);
    }

    void StopZOOM()
    {
        Zoom = false;
    }

    /// <summary>
    /// Only switches tutorial objects on. Nothing in this class switches them off.
    /// </summary>
    public void ActiveTutorial()
    {
        for (int i = 0; i < TutorialObj.Length; i++)
        {
            TutorialObj[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// When the "RemoveADDS" pref is not 1, it tries the "rewardedVideo" placement first and then
    /// the default one. If neither is ready, no ad is shown. Either way, AmmoPickup runs as soon as
    /// Show returns, on both branches.
    /// </summary>
    public void WatchAddButton()
    {
        if (PlayerPrefs.GetInt("RemoveADDS") != 1)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                Advertisement.Show("rewardedVideo");
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            AmmoPickup();
            WatchAddButtonObj.gameObject.SetActive(false);
        }
        else
        {
            AmmoPickup();
            WatchAddButtonObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Health is restored by setting HealthBar.fillAmount to 1. This happens only when "RemoveADDS"
    /// is not 1. Otherwise the button is just hidden.
    /// </summary>
    public void GainHealthButton()
    {
        if (PlayerPrefs.GetInt("RemoveADDS") != 1)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                Advertisement.Show("rewardedVideo");
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            PlayerControl.Instance.GetComponent<PlayerHealth>().HealthBar.fillAmount = 1f;
            EarnHealthButtonObj.gameObject.SetActive(false);
        }
        else
        {
            EarnHealthButtonObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The sprite set on each branch is the icon for the next press. While StateManager.layingdown
    /// is true, only the tutorial step can change.
    /// </summary>
    public void ZoomButton()
    {
         if (TutorialHandling.Instance != null)
         {
             if (TutorialHandling.Instance.ZoomIn)
           {
               TutorialHandling.Instance.ZoomIn =false;
               TutorialHandling.Instance.StealthAttack = true;
               TutorialHandling.Instance.OnlyOnceTrue();
           }
         }

        if (!StateManager.Instance.layingdown)
        {
            if (!Zoom)
            {
                ZoomButtonObj.GetComponent<Image>().sprite = ZoomOut;
 
                // Zoomed in, the camera parent sits at local x 0.33. Zoomed out, it sits at 0.05.
                CameraObj.transform.parent.transform.localPosition = new Vector3(0.33f,0f,0f);
                CameraZoomCollider.gameObject.SetActive(true);
                Zoom = true;
            }
            else
            {
                ZoomButtonObj.GetComponent<Image>().sprite = ZoomIn;
                CameraObj.transform.parent.transform.localPosition = new Vector3(0.05f, 0f, 0f);
                CameraZoomCollider.gameObject.SetActive(false);
                Zoom = false;
            }
        }
    }

    /// <summary>
    /// For each available weapon, the loaded rounds are refilled to weaponStats.maxBullets and the
    /// carried ammo to maxAmmo. For example, maxBullets 30 and maxAmmo 120 give curBullets 30 and
    /// carryingAmmo 120.
    /// </summary>
    public void AmmoPickup()
    {
        for (int i = 0; i < WeaponManager.Instance.GetComponent<WeaponManager>().AvailableWeapons.Count; i++)
        {
            int maxBullets = WeaponManager.Instance.GetComponent<WeaponManager>().AvailableWeapons[i].weaponStats.maxBullets;
            int maxAmmo = WeaponManager.Instance.GetComponent<WeaponManager>().AvailableWeapons[i].maxAmmo;

            // The weapon with ID "Bozoka" gets exactly one loaded and one carried round, and its
            // RPGModel is shown.
            if (WeaponManager.Instance.GetComponent<WeaponManager>().AvailableWeapons[i].weaponID != "Bozoka")
            {
                WeaponManager.Instance.GetComponent<WeaponManager>().AvailableWeapons[i].weaponStats.curBullets = maxBullets;
                WeaponManager.Instance.GetComponent<WeaponManager>().AvailableWeapons[i].carryingAmmo = maxAmmo;
            }
            else
            {
                WeaponManager.Instance.GetComponent<WeaponManager>().AvailableWeapons[i].weaponStats.curBullets = 1;
                WeaponManager.Instance.GetComponent<WeaponManager>().AvailableWeapons[i].carryingAmmo = 1;
                HandleShooting.Instance.RPGModel.gameObject.SetActive(true);
            }
        }
         // Called once after the loop, so the canvas shows every weapon's new counts.
         WeaponManager.Instance.GetComponent<WeaponManager>().UpdateCanvasBullets();
    }

    public void NextButton()
    {
        if (TutorialHandling.Instance != null)
        {
            // The next tutorial step depends on the Dog flag: DogAttackButton with a dog,
            // SlowMotion without one.
            if (TutorialHandling.Instance.ChangeWeapon)
            {
                if (TutorialHandling.Instance.Dog)
                {
                    TutorialHandling.Instance.ChangeWeapon = false;
                    TutorialHandling.Instance.DogAttackButton = true;
                    TutorialHandling.Instance.OnlyOnceTrue();
                }
                else
                {
                    TutorialHandling.Instance.ChangeWeapon = false;
                    TutorialHandling.Instance.DogAttackButton = false;
                    TutorialHandling.Instance.SlowMotion = true;
                    TutorialHandling.Instance.OnlyOnceTrue();
                }
            }
        }
        
            // Set on every press, whether or not the tutorial is active.
            NextWeapon = true;
    }

    public void PreviousButton()
    {
           PrevWeapon = true;
    }

    public void PickUpWeaponButton()
    {
        PickUpWeapon = true;
    }

    public void StealthKillButton()
    {
        // EndTimeSlowFunction reads Stealthkill to skip the SlowEnd sound.
        Stealth.Instance.Stealthkill = true;
        // Trace: 0 becomes 1, which is raised to 2. Then 2 becomes 3, which wraps to 0. Starting
        // from -1, the first press gives 0 and it stays 0.
        RandomNumberFor_Stealth++;
        if (RandomNumberFor_Stealth == 1)
        {
            RandomNumberFor_Stealth = 2;
        }
        if (RandomNumberFor_Stealth >= 3)
        {
            RandomNumberFor_Stealth = 0;
        }
    }

    /// <summary>
    /// Bombs that are inactive in the hierarchy are skipped, so each bomb goes off once and is then
    /// disabled.
    /// </summary>
    public void BlastBomb()
    {
        for (int i=0;i<Bombs.Length;i++)
        {
            if (Bombs[i].gameObject.activeInHierarchy)
            {
                // The wide pass uses radius 20 and only affects colliders that have CharacterStats
                // and are on layer 15.
                Collider[] Cols = Physics.OverlapSphere(Bombs[i].transform.position, 20);

                for (int c = 0; c < Cols.Length; c++)
                {
                    // The body reads MinimapItem and EnemyAI without null checks, so every match
                    // is expected to carry both components.
                    if (Cols[c].GetComponent<CharacterStats>() && Cols[c].transform.gameObject.layer == 15)
                    {
                        // Drops the auto-target when it is locked on this enemy, so the sight does
                        // not keep pointing at a dead character.
                        if (PlayerAutoTargetSight.Instance.gameObject.activeInHierarchy)
                        {
                            if (PlayerAutoTargetSight.Instance.AutoTargetObj == Cols[c].transform.gameObject)
                                PlayerAutoTargetSight.Instance.DisableAutoTarget();
                        }
                        RemoveFromDogSigth(Cols[c].transform.gameObject);
                        if (Cols[c].GetComponent<AlliesBehavior>())
                        {
                            Cols[c].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20f, PlayerControl.Instance.GetComponent<CharacterStats>());
                        }
                        Cols[c].GetComponent<CharacterStats>().health = -1f;
                        Cols[c].GetComponent<MinimapRadar.MinimapItem>().DestroyItem();

                        // Only in a kill-all objective: the counter drops by one per kill, the
                        // label is updated, and the objective panel opens when the counter reaches
                        // 0 or less.
                        if (EnemyCount.Instance != null)
                        {
                            if (EnemyCount.Instance.KillAllEnemies)
                            {
                                EnemyCount.Instance.Counter--;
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

                        // The EnemyAI is removed from enManager's override order, tick list and
                        // AllEnemies before KillCharacter runs, so no list still holds it at that
                        // point.
                        if (Cols[c].transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(Cols[c].transform.GetComponent<EnemyAI>()))
                        {
                            Cols[c].transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(Cols[c].transform.GetComponent<EnemyAI>());
                        }
                        if (Cols[c].transform.GetComponent<EnemyAI>().enManager.toTick.Contains(Cols[c].transform.GetComponent<EnemyAI>()))
                        {
                            Cols[c].transform.GetComponent<EnemyAI>().enManager.toTick.Remove(Cols[c].transform.GetComponent<EnemyAI>());
                        }
                        Cols[c].transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(Cols[c].transform.GetComponent<EnemyAI>());
                        Cols[c].transform.GetComponent<CharacterStats>().KillCharacter();

                    }
                }

                // The close pass uses radius 5. The else-if chain gives each collider only its
                // first match: player, character, model, tank, then ragdoll.
                Collider[] Cols2 = Physics.OverlapSphere(Bombs[i].transform.position, 5);
                for (int c = 0; c < Cols2.Length; c++)
                {
                    if (Cols2[c].GetComponent<PlayerHealth>())
                    {
                        // The player dies by emptying the health bar and calling Died.
                        Cols2[c].GetComponent<PlayerHealth>().HealthBar.fillAmount = 0f;
                        Cols2[c].GetComponent<PlayerHealth>().Died();
                    }
                    else if (Cols2[c].GetComponent<CharacterStats>())
                    {
                        if (Cols2[c].GetComponent<AlliesBehavior>())
                        {
                            // Allies caught in the close pass alert others within 40 units, double
                            // the 20 used in the wide pass.
                            Cols2[c].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(40f, PlayerControl.Instance.GetComponent<CharacterStats>());
                        }
                        Cols2[c].GetComponent<CharacterStats>().health = -1f;

                    }
                    else if (Cols2[c].GetComponent<ModelDestroy>())
                    {
                        Cols2[c].GetComponent<ModelDestroy>().DestroyModel();
                    }
                    else if (Cols2[c].GetComponent<DestroyTank>())
                    {
                        // A destroyed tank also gets any RagdollEnable found among its children
                        // switched on.
                        Cols2[c].GetComponent<DestroyTank>().DestroyedTank();

                        if (Cols2[c].GetComponentInChildren<RagdollEnable>())
                        {
                            Cols2[c].GetComponentInChildren<RagdollEnable>().EnableRagdoll();
                        }
                    }
                    else if (Cols2[c].GetComponent<RagdollEnable>())
                    {
                        Cols2[c].GetComponent<RagdollEnable>().EnableRagdoll();
                    }
                }
                // The bomb is disabled before ExplosionEffect runs. Its transform still holds the
                // position used for the effect.
                Bombs[i].gameObject.SetActive(false);
                // When PointCollision.NextObj is set, it is activated and stored in
                // PointsCollection.Object.
                if (PointCollision.NextObj)
                {
                    PointCollision.NextObj.gameObject.SetActive(true);
                    PointsCollection.Object = PointCollision.NextObj;
                }
                WeaponEffects.Instance.ExplosionEffect(Bombs[i].transform.position);
            }
            // Hidden on every pass, active bomb or not, so it ends hidden whenever Bombs is
            // non-empty. With an empty array it stays visible.
            BombBlastButtonObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the dog's target, the dog sight's target and its static tracking entry, but only
    /// where they point at this object. It also disables the head's capsule collider when
    /// EnemyAI.Head is set.
    /// </summary>
    public void RemoveFromDogSigth(GameObject obj)
    {
        // deadEnemy is obj itself whenever obj carries CharacterStats. obj must also carry EnemyAI.
        GameObject deadEnemy = obj.transform.GetComponent<CharacterStats>().gameObject;
        if (deadEnemy.gameObject == DogScript.Instance.Target)
        {
            DogScript.Instance.Target = null;
        }
        if(deadEnemy.gameObject == DogSigth.Instance.DogTarget)
        {
            DogSigth.Instance.DogTarget = null;
        }
        if (DogSigth.trackingTargets.Contains(deadEnemy.GetComponent<CharacterStats>()))
        {
            DogSigth.trackingTargets.Remove(deadEnemy.GetComponent<CharacterStats>());
        }
        if(obj.GetComponent<EnemyAI>().Head)
        obj.GetComponent<EnemyAI>().Head.GetComponent<CapsuleCollider>().enabled = false;
    }

    public void SettingSlider()
    {
        // The current sprite acts as the open/closed state: DefaultTexture means the panel is
        // closed.
        if (SettingSliderButton.GetComponent<Image>().sprite==DefaultTexture)
        {
            // While the panel animates, the sprite is null and the alpha is 0. A press during that
            // one second finds no DefaultTexture and takes the closing branch.
            SettingSliderButton.GetComponent<Image>().sprite = null;
            Color clr = SettingSliderButton.GetComponent<Image>().color;
            clr.a = 0f;
            SettingSliderButton.GetComponent<Image>().color = clr;
            // The one-second delay counts scaled time, so during slow motion at 0.3 it lasts about
            // 3.3 real seconds.
            Invoke("ClickTextureFunc",1f);
            SettingPanel.GetComponent<Animation>().Play("SettingOn");
        }
        else
        {
            SettingSliderButton.GetComponent<Image>().sprite = null;
            Color clr = SettingSliderButton.GetComponent<Image>().color;
            clr.a = 0f;
            SettingSliderButton.GetComponent<Image>().color = clr;
            Invoke("DefaultTextureFunc", 1f);
            SettingPanel.GetComponent<Animation>().Play("SettingOf");
        }
    }

    /// <summary>
    /// Makes the button visible again with the open-state sprite that SettingSlider checks next
    /// time.
    /// </summary>
    void ClickTextureFunc()
    {
        Color clr = SettingSliderButton.GetComponent<Image>().color;
        clr.a = 1f;
        SettingSliderButton.GetComponent<Image>().color = clr;
        SettingSliderButton.GetComponent<Image>().sprite = ClickTexture;
    }

    void DefaultTextureFunc()
    {
        Color clr = SettingSliderButton.GetComponent<Image>().color;
        clr.a = 1f;
        SettingSliderButton.GetComponent<Image>().color = clr;
        SettingSliderButton.GetComponent<Image>().sprite = DefaultTexture;
    }
    public void RestartButton(){
    }

    public void JumpButton()
    {
        // Acts only when the animator's "OnGround" bool is true. A press in mid-air does nothing.
        if (AnimationControl.Instance.anim.GetBool("OnGround"))
        {
            ActiveAutoTarget();
            // Only the collider is hidden here. Zoom itself stays true, so GetUp and GetUpButton
            // restore the zoomed camera afterwards.
            if (Zoom)
            {
                CameraZoomCollider.gameObject.SetActive(false);
            }
            // Pulls the camera parent back one unit on z while the jump plays.
            CameraObj.transform.transform.parent.localPosition = new Vector3(0f, 0f, -1f);
            if (TutorialHandling.Instance != null)
            {
                if (TutorialHandling.Instance.JumpButton)
                {
                    TutorialHandling.Instance.JumpButton = false;
                    TutorialHandling.Instance.ChangeWeapon = true;
                    TutorialHandling.Instance.OnlyOnceTrue();
                }
            }
            PlayerControl.Instance.GetComponent<Rigidbody>().mass = 1f;
            if(Dog)
            {
                // GetUp and GetUpButton enable this collider again.
                Dog.GetComponent<CapsuleCollider>().enabled = false;
            }
            JumpButtonObj.SetActive(false);
            StateManager.Instance.prepareToJump = true;
            AnimationControl.Instance.NormalPosition();
        }
    }

    public void TimeButton(){
        // The charge count lives only in the label text of the first child. int.Parse throws if
        // that text is not an integer.
        int charges = int.Parse(TimeButtonObj.transform.GetChild(0).GetComponent<Text>().text);
        if ( charges> 0)
        {
            // Example: the label reads "3". A press writes "2" and slows time to 0.3. The next
            // press ends slow motion, and the label stays "2".
            if (TimeSlow == false)
            {
                if (TutorialHandling.Instance != null)
                {
                    if (TutorialHandling.Instance.SlowMotion)
                    {
                        if (!TutorialHandling.Instance.Run)
                        {
                            // During the tutorial's first slow-motion step, TimeButton runs again
                            // after one scaled second. TimeSlow is true by then, so that call ends
                            // slow motion, even if the count has dropped to 0.
                            Invoke("TimeButton", 1f);
                        }
                        else
                        {
                            CancelInvoke("TimeButton");
                        }
                        TutorialHandling.Instance.SlowMotion = false;
                        TutorialHandling.Instance.Run = true;
                        TutorialHandling.Instance.OnlyOnceTrue();
                    }
                }
                //  set  slowtime-  1
                charges--;
                TimeButtonObj.transform.GetChild(0).GetComponent<Text>().text = charges.ToString();
                TImeSlowButtonPressed = true;
                TimeSlowFunction();

            }
            else
            {
                if (TutorialHandling.Instance != null)
                {
                    // Cancels a pending automatic TimeButton call so it does not start slow motion
                    // again right after this manual end.
                    CancelInvoke("TimeButton");
                }
                TImeSlowButtonPressed = false;
                EndTimeSlowFunction();
            }
        }
        else if(TimeSlow)
        {
            // With no charges left, a press can still end slow motion that is already running.
            Instance.TimeButtonObj.transform.GetChild(1).GetComponent<Image>().fillAmount = 1f;
            TImeSlowButtonPressed = false;
            EndTimeSlowFunction();
        }
    }

    public void TimeSlowFunction()
    {
        // Runs no charge check. TimeButton spends the charge before calling this.
        CameraObj.GetComponent<CameraFilterPack_Blur_Bloom>().enabled = true;
        SlowMotionSoundEffect.Instance.SlowStart();
        // The animator speed is lowered only for button-started slow motion. Other callers change
        // only timeScale.
        if (TImeSlowButtonPressed)
        {
            Time.timeScale = 0.3f;
            AnimationControl.Instance.anim.speed = 0.3f;
        }
        else
        {
            Time.timeScale = 0.3f;
        }
        TimeSlow = true;
        GettingAllTheAudioclips.Instance.EffectSound();
    }

    public void EndTimeSlowFunction()
    {
        // Resets and hides the second child of the time button, the image whose fill is set back
        // to 1.
        Instance.TimeButtonObj.transform.GetChild(1).GetComponent<Image>().fillAmount = 1f;
        Instance.TimeButtonObj.transform.GetChild(1).gameObject.SetActive(false);
        CameraObj.GetComponent<CameraFilterPack_Blur_Bloom>().enabled = false;
        // The SlowEnd sound is skipped while a stealth kill is flagged.
        if (!Stealth.Instance.Stealthkill)
            SlowMotionSoundEffect.Instance.SlowEnd();

        Time.timeScale = 1;
        AnimationControl.Instance.anim.speed = 1f;
        TimeSlow = false;
        GettingAllTheAudioclips.Instance.EffectSound();
    }

    /// <summary>
    /// Same ending as TimeButton's no-charges branch. It also clears TImeSlowButtonPressed so GetUp
    /// logic treats time as button-free.
    /// </summary>
    public void StealthSlowTimeEnd()
    {
        Instance.TimeButtonObj.transform.GetChild(1).GetComponent<Image>().fillAmount = 1f;
        TImeSlowButtonPressed = false;
        EndTimeSlowFunction();
    }

    public void RunButton()
    {
        // While the button is hidden, any call forces running at speed 0.33.
        if (RunButtonObj.gameObject.activeInHierarchy)
        {
        // Toggles on StateManager.Run, which WalkToRun and RunToWalk keep in step with the
        // animator's "Run" float.
        if(!StateManager.Instance.Run){
                if (TutorialHandling.Instance != null)
                {
                    if (TutorialHandling.Instance.Run)
                    {
                        TutorialHandling.Instance.Run = false;
                        TutorialHandling.Instance.ZoomIn = true;
                        TutorialHandling.Instance.OnlyOnceTrue();
                    }
                }
                // The sprite shows the mode the next press selects, so running shows WalkTexture.
                RunButtonObj.GetComponent<Image>().sprite = WalkTexture;
                // Running uses speed 0.33 and walking uses 0.15.
                PlayerControl.Instance.speed = 0.33f;
                BlendRun = true;
                BlendWalk = false;
            }
            else
            {
                RunButtonObj.GetComponent<Image>().sprite = RunTexture;
                PlayerControl.Instance.speed = 0.15f;
                BlendWalk = true;
                BlendRun = false;
            }
            if(BlendWalk)
                RunToWalk();
            else
                WalkToRun();
        }else
        {
            PlayerControl.Instance.speed = 0.33f;
            BlendRun = true;
            BlendWalk = false;
            WalkToRun();
        }
    }

    public void SecondGunButton(){
        if (TutorialHandling.Instance != null)
        {
            if (TutorialHandling.Instance.TwoGunAndFire)
            {
                TutorialHandling.Instance.ShootTheTarget2 = true;
                TutorialHandling.Instance.TwoGunAndFire = false;
                TutorialHandling.Instance.OnlyOnceTrue();
            }
        }
        // When lying down, no equip or unequip clip is played.
        if(IK_Handler_Player.TwoHandedWeapon){
            IK_Handler_Player.TwoHandedWeapon = false;
            if(WeaponManager.Instance.newWeapon.twoHandedWeapon.weaponModel != null){
                print("Deactive");
                WeaponManager.Instance.newWeapon.twoHandedWeapon.weaponModel.SetActive(false);
                WeaponManager.Instance.newWeapon.WeaponLeftHand = false;
            }
            if (!StateManager.Instance.layingdown)
            {
                // Layer 3 gets full weight so the pistol equip and unequip clips play over the
                // base layer.
                AnimationControl.Instance.anim.SetLayerWeight(3, 1f);
                AnimationControl.Instance.anim.Play("Pistol_UnEquip");
            }
            else
            {
                IK_Handler_Player.TwoHandedWeapon = false;
            }
            
       }else{
            if (!StateManager.Instance.layingdown)
            {
                AnimationControl.Instance.anim.SetLayerWeight(3, 1f);
                AnimationControl.Instance.anim.Play("Pistol_Equip");
                IK_Handler_Player.TwoHandedWeapon = true;
            }
            else
            {
                IK_Handler_Player.TwoHandedWeapon = true;
            }
            // Aim weight starts again from 0 each time the second gun is equipped.
            IK_Handler_Player.Instance.curAimWeight = 0;
            if (WeaponManager.Instance.newWeapon.twoHandedWeapon.weaponModel != null)
            {
                WeaponManager.Instance.newWeapon.twoHandedWeapon.weaponModel.SetActive(true);
                WeaponManager.Instance.newWeapon.WeaponLeftHand = true;
            }
       }
    }

    /// <summary>
    /// StateManager.Run is read by RunButton on the next press.
    /// </summary>
    void WalkToRun(){
        AnimationControl.Instance.anim.SetFloat("Run", 1f);
        StateManager.Instance.Run = true;
    }

    public void GetUpButton(){
        // Both velocities are zeroed before the delayed push, so GetUpForce starts from rest.
        PlayerControl.Instance.GetComponent<Rigidbody>().velocity = Vector3.zero;
        PlayerControl.Instance.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Instance.DeactiveAutoTarget();
        // Puts the camera back where ZoomButton left it: x 0.33 with the collider when zoomed,
        // otherwise at the origin.
        if (Zoom)
        {
            CameraObj.transform.transform.parent.localPosition = new Vector3(0.33f, 0f, 0f);
            CameraZoomCollider.gameObject.SetActive(true);
        }
        else
        {
            CameraObj.transform.transform.parent.localPosition = new Vector3(0f, 0f, 0f);
        }
        if (TutorialHandling.Instance != null)
        {
            if (TutorialHandling.Instance.GetUpButton)
            {
                TutorialHandling.Instance.GetUpButton =false;
                TutorialHandling.Instance.ChangeWeapon = true;
                TutorialHandling.Instance.OnlyOnceTrue();
            }
        }
        if (Dog)
        {
            Dog.GetComponent<CapsuleCollider>().enabled = true;
        }
        // Ends only slow motion that was not started by the button, such as one begun elsewhere
        // with TImeSlowButtonPressed false.
        if (!TImeSlowButtonPressed && Time.timeScale != 1f)
        {
            EndTimeSlowFunction();
        }
        AnimationControl.Instance.anim.SetTrigger("GetUpButton");
        StateManager.Instance.OnGround = false;
        // The push comes 0.1 scaled seconds after the "GetUpButton" trigger.
        Invoke("GetUpForce",0.1f);
        GetUpButtonObj.gameObject.SetActive(false);
    }

    void GetUpForce()
    {
        // VelocityChange ignores mass and adds 15 units per second along the player's forward
        // direction at once.
        PlayerControl.Instance.GetComponent<Rigidbody>().AddForce(PlayerControl.Instance.transform.forward*15,ForceMode.VelocityChange);
    }
    /// <summary>
    /// Does the same as GetUpButton except that it has no tutorial step and no forward push. It
    /// fires "GetUp" and resets the local positions of the player's first two children.
    /// </summary>
    public void GetUp()
    {
        PlayerControl.Instance.transform.GetChild(0).transform.localPosition = new Vector3(0.2639999f, 1.63f, 0f);
        PlayerControl.Instance.transform.GetChild(1).transform.localPosition = new Vector3(0.2639999f, 1.63f, 0f);
        PlayerControl.Instance.GetComponent<Rigidbody>().velocity = Vector3.zero;
        PlayerControl.Instance.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Instance.DeactiveAutoTarget();
        if (Zoom)
        {
            CameraObj.transform.transform.parent.localPosition = new Vector3(0.33f, 0f, 0f);
            CameraZoomCollider.gameObject.SetActive(true);
        }
        else
        {
            CameraObj.transform.transform.parent.localPosition = new Vector3(0f, 0f, 0f);
        }
        if(Dog)
        {
            Dog.GetComponent<CapsuleCollider>().enabled = true;
        }
        if (!TImeSlowButtonPressed && Time.timeScale != 1f)
        {
            EndTimeSlowFunction();
        }
        AnimationControl.Instance.anim.SetTrigger("GetUp");
        StateManager.Instance.OnGround = false;
        GetUpButtonObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// The counterpart of WalkToRun. It sets the "Run" float to 0 and clears StateManager.Run for
    /// RunButton's next press.
    /// </summary>
    void RunToWalk(){
        AnimationControl.Instance.anim.SetFloat("Run", 0f);
        StateManager.Instance.Run = false;
    }
}
