/*
 * Builds scenes the way a level joins its prefabs, then steps the engine and checks gameplay
 * results on the player, the HUD and enemy soldiers. Player assembles the player, camera, HUD,
 * dog, stealth and auto-target children and returns a Rig of the parts the tests read. Soldier
 * assembles one enemy with its sight, head, stealth trigger and rifle. Each test builds its
 * objects first (Ground when bodies must stand on something), then advances with Engine.Frames or
 * Engine.Seconds and asserts. Static state carries across tests (DogSigth.trackingTargets,
 * ButtonController.RandomNumberFor_Stealth, InputHandler.Aim, PointsCollection.Index,
 * Time.timeScale and the Instance singletons), so Player clears the dog's list before building.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>Player actions (stealth kill, auto-target, jump and slow motion, zoom, two guns, cover, rewarded
/// ads, HUD helpers) and the soldier AI, on a minimal player joined as a level scene joins it.</summary>
public class PlayerActionsTests : Scene
{
    /// <summary>
    /// Player layer 11 and enemy layer 15 feed the masks below: a soldier's excludeLayers is
    /// (1&lt;&lt;0)|(1&lt;&lt;11) = 2049, and the auto-target excludeLayers is 1&lt;&lt;15 = 32768.
    /// </summary>
    const int PlayerLayer = 11, EnemyLayer = 15;

    /// <summary>The parts of the player and HUD the tests read.</summary>
    internal sealed class Rig
    {
        public GameObject Player, Camera, Dog, FireButton;
        public ButtonController Buttons;
        public StateManager State;
        public Animator Anim;
        public WeaponManager Weapons;
        public WeaponManager.WeaponReferenceBase Gun;
        public PlayerHealth Health;
        public Stealth Stealth;
        public PlayerAutoTargetSight Sight;
        public InputHandler Input;
    }

    /// <summary>
    /// Creates a GameObject, parents it without keeping world position so it starts at its parent's
    /// origin, then sets its active state; callers position it afterwards.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Shorthand so builder lines can chain on the added component.
    /// </summary>
    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

    /// <summary>The sound singletons every level has, with each clip assigned.</summary>
    static void Sounds()
    {
        // The helper gets its own AudioSource to play through.
        var helper = Make<SoundEffectsHelper>("SoundEffects");
        helper.audioSource = Add<AudioSource>(helper.gameObject);
        // Reflection fills every public instance AudioClip field with a one-second clip named
        // after the field, so any clip the gameplay code reads is non-null and a new clip field
        // needs no change here.
        foreach (var f in typeof(SoundEffectsHelper).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(helper, new AudioClip { name = f.Name, length = 1 });
        var slow = Make<SlowMotionSoundEffect>("SlowMotionSound");
        // The slow-motion sound holds three child GameObjects, each carrying its own AudioSource.
        slow.In = Add<AudioSource>(Go("In", slow.transform)).gameObject;
        slow.Between = Add<AudioSource>(Go("Between", slow.transform)).gameObject;
        slow.Out = Add<AudioSource>(Go("Out", slow.transform)).gameObject;
        Make<GettingAllTheAudioclips>("AudioPitch");
    }

    static void Ground()
    {
        // A 200 by 200 slab centred at y -0.5 with height 1, so its top face is exactly y 0, where
        // every rig stands.
        var ground = Add<BoxCollider>(Go("Ground"));
        ground.size = new Vector3(200, 1, 200);
        ground.transform.position = new Vector3(0, -0.5f, 0);
    }

    /// <summary>A minimal player as the level prefab joins it: OptimizeCode drives the parts, a pistol in
    /// both slots, the camera pivot as child 0, the dog, the stealth and auto-target children, and the HUD.</summary>
    internal static Rig Player(Vector3 position, string gunId = "Colt")
    {
        // This list is static and outlives a test's scene; clearing it keeps targets from an
        // earlier test out of this one.
        DogSigth.trackingTargets.Clear();
        Sounds();
        var r = new Rig();
        var p = r.Player = Go("Player");
        // The layer sets bit 11, which the soldier's mask in Soldier includes.
        p.tag = "Player";
        p.layer = PlayerLayer;
        p.transform.position = position;
        r.Anim = Add<Animator>(p);
        // The controller's states that carry the game's state behaviours.
        r.Anim.AddState("Locomotion");
        // Playing these states in a test runs the attached behaviours: the jump test expects
        // PrepareToJump to set layingdown and clear CanMove, and the get-up test expects PlantBomb
        // to set DisableIK and leaving it for Locomotion to clear it.
        r.Anim.AddStateBehaviour("Locomotion", new CanMoveBehaviour());
        r.Anim.AddState("PrepareToJump");
        r.Anim.AddStateBehaviour("PrepareToJump", new PrepareToJump_SB());
        r.Anim.AddState("Jump");
        r.Anim.AddState("PlantBomb");
        r.Anim.AddStateBehaviour("PlantBomb", new PlantingBomb());
        r.Anim.AddState("Vault");
        // Layer indices and state names must match what the code plays; the second-gun test reads
        // layer 3's weight and its Pistol_Equip and Pistol_UnEquip states.
        r.Anim.AddState("Empty", layer: 1);
        r.Anim.AddState("ChangeWeapon", layer: 1);
        r.Anim.AddState("Reload", layer: 1);
        r.Anim.AddState("Pistol_Idle", layer: 3);
        r.Anim.AddState("Pistol_Equip", layer: 3);
        r.Anim.AddState("Pistol_UnEquip", layer: 3);
        // The jump and get-up tests read this body's velocity to see the impulses.
        Add<Rigidbody>(p);
        var capsule = Add<CapsuleCollider>(p);
        // Centre 1 with height 2 spans y 0 to 2, so the capsule's bottom sits on the ground top at
        // the transform's origin.
        capsule.center = new Vector3(0, 1, 0);
        capsule.height = 2;
        capsule.radius = 0.4f;
        // Team2 is the player's side; soldiers are Team1, and the alert test flips one soldier to
        // Team2 to show other teams are skipped.
        Add<CharacterStats>(p).team = Team.Team2;

        // Children 0 and 1 are the camera pivots that GetUp puts back.
        var pivot = Go("CamPivot", p.transform);
        Go("CamPivot2", p.transform);
        var cam = r.Camera = Go("MainCamera", pivot.transform);
        cam.tag = "MainCamera";
        // The camera sits 1.6 up and 3 back inside the pivot; the tests check the pivot's own
        // local position, (0,0,-1) while preparing a jump and zero after landing.
        cam.transform.localPosition = new Vector3(0, 1.6f, -3);
        Add<Camera>(cam);
        // Starts off; the slow-motion tests expect it on at time scale 0.3 and off again at 1.
        Add<CameraFilterPack_Blur_Bloom>(cam).enabled = false;
        // The camera rig starts at the same offset as the camera; the cover test detaches it and
        // expects it to keep player position plus (0, 1.6, -3).
        Make<FreeCameraLook>("CameraRig", p.transform).transform.localPosition = new Vector3(0, 1.6f, -3);

        // HUD
        var hud = Go("HUD");
        var b = r.Buttons = Add<ButtonController>(hud);
        b.WatchAddButtonObj = Go("WatchAdd", hud.transform);
        b.EarnHealthButtonObj = Go("EarnHealth", hud.transform);
        b.JumpButtonObj = Go("Jump", hud.transform);
        b.GetUpButtonObj = Go("GetUp", hud.transform, false);
        b.TwoGunButtonObj = Go("SecondGun", hud.transform);
        b.BombBlastButtonObj = Go("BombBlast", hud.transform);
        b.RunButtonObj = Add<Image>(Go("Run", hud.transform)).gameObject;
        b.ZoomButtonObj = Add<Image>(Go("Zoom", hud.transform)).gameObject;
        b.CameraZoomCollider = Go("ZoomCollider", hud.transform, false);
        b.StealthKillObj = Go("StealthKill", hud.transform, false);
        b.SniperSlider = Go("SniperSlider", hud.transform, false);
        // A slider ranging 10 to 60 starting at 20; the zoom test expects 20 to be written to
        // PlayerPrefs under SniperSliderValue.
        var zoomSlider = Add<Slider>(b.SniperSlider);
        zoomSlider.minValue = 10;
        zoomSlider.maxValue = 60;
        zoomSlider.value = 20;
        b.SniperZoomButton = Go("SniperZoom", hud.transform, false);
        b.CameraObj = cam;
        b.TimeButtonObj = Go("Time", hud.transform);
        // Charges must be child 0 of the Time button because the time test reads GetChild(0); its
        // text is the charge count, "2" here, and one tap leaves "1".
        Add<Text>(Go("Charges", b.TimeButtonObj.transform)).text = "2";
        Add<Image>(Go("Fill", b.TimeButtonObj.transform));
        r.FireButton = Go("Fire", hud.transform);
        // No bombs are preset on the HUD.
        b.Bombs = new GameObject[0];

        // Fill 1 means full health; the tests read fillAmount as the player's health.
        var hb = Add<Image>(Go("HealthBar", hud.transform));
        hb.fillAmount = 1;
        r.Health = Add<PlayerHealth>(p);
        r.Health.HealthBar = hb;
        r.Health.Controlpanel = hud;
        r.Health.BloodEffect = Go("Blood", hud.transform, false);

        Add<PlayerControl>(p);
        Add<AnimationControl>(p);
        r.State = Add<StateManager>(p);
        r.Input = Add<InputHandler>(p);
        // The sniper camera hangs under the same pivot with field of view 60; the zoom test
        // expects it below 40 after zooming.
        r.Input.sniperValues.SniperCameraObj = Go("SniperCamera", pivot.transform);
        Add<Camera>(r.Input.sniperValues.SniperCameraObj).fieldOfView = 60;
        // Only the jump button is hidden in cover; the cover test checks it hides on taking cover
        // and returns on leaving.
        r.Input.DisableObjectsDuringCover = new[] { b.JumpButtonObj };
        Add<IK_Handler_Player>(p);

        // One pistol, chosen for both slots.
        var ik = Go("AimIK", p.transform);
        Go("RightShoulder", ik.transform);
        Go("LeftShoulder", ik.transform);
        var easyIk = Go("EasyIK", p.transform);
        Go("RightShoulder", easyIk.transform);
        Go("LeftShoulder", easyIk.transform);
        // The magazine holds 8 of 8 and the reserve 32 of 32; the rewarded-ad test empties both
        // and expects 8, 32 and the text "8/32" back.
        r.Gun = new WeaponManager.WeaponReferenceBase
        {
            weaponID = gunId, weaponModel = Go(gunId, p.transform), ikHolder = ik, IkHolderWithoutAim = easyIk, muzzle = new ParticleSystem[0],
            muzzleLight = Go("MuzzleLight", p.transform), bulletSpawner = Go("Spawner", p.transform).transform,
            casingSpawner = Go("Casing", p.transform).transform, twoHandedWeapon = new WeaponManager.TwoHandedWeapon(),
            weaponStats = new WeaponManager.WeaponStats { curBullets = 8, maxBullets = 8, fireRate = 0.2f },
            carryingAmmo = 32, maxAmmo = 32, LightWeightWeapon = gunId == "Colt"
        };
        // Only the Colt gets a second, hidden model for the left hand; the sniper rig in the zoom
        // test has none.
        r.Gun.twoHandedWeapon.weaponModel = gunId == "Colt" ? Go("Colt2", p.transform, false) : null;
        r.Weapons = Add<WeaponManager>(p);
        // The list holds this single entry, so the pistol is both the current and the only weapon.
        r.Weapons.Weapons.Add(r.Gun);
        r.Weapons.CanvasWeaponText = Add<Text>(Go("AmmoText", hud.transform)).gameObject;
        r.Weapons.CanvasWeaponImage = Go("WeaponIcons", hud.transform);
        var shooting = Add<HandleShooting>(p);
        // Shooting shares the camera pivot and the ammo text object with the weapon manager.
        shooting.camPivot = pivot;
        shooting.CanvasWeaponText = r.Weapons.CanvasWeaponText;
        shooting.RPGModel = Go("RPG", p.transform, false);

        // Stealth, dog sight and auto-target sit on children of the player.
        var st = r.Stealth = Add<Stealth>(Go("Stealth", p.transform));
        st.DefaultCam = cam;
        st.StealthCam = Go("StealthCam", p.transform, false);
        Add<Animator>(st.StealthCam);
        st.EnableKnife = Go("Knife", p.transform, false);
        st.Knife2 = Go("Knife2", p.transform, false);
        st.EnableWireGrip = new GameObject[0];
        // The fire button is the one control hidden during a stealth kill, and the stealth test
        // expects it back afterwards.
        st.DisableButtonsDuringStealthKill = new[] { r.FireButton };
        st.BloodParticle = new ParticleSystem[0];
        st.BloodParticle2 = new ParticleSystem[0];

        // The dog sight gets no trigger collider here, so it sees nothing on its own; the
        // dog-attack test adds a radius-20 sphere itself.
        var dogSight = Add<DogSigth>(Go("DogSight", p.transform));
        dogSight.DogAttackButton = Go("DogAttack", hud.transform, false);
        var dog = r.Dog = Go("Dog");
        // The dog starts one unit to the right of and one unit behind the player.
        dog.transform.position = position + new Vector3(1, 0, -1);
        Add<NavMeshAgent>(dog);
        Add<Animation>(dog);
        Add<CapsuleCollider>(dog);
        var dogScript = Add<DogScript>(dog);
        dogScript.Player = p;
        dogScript.PlayerBack = Go("PlayerBack", p.transform);
        dogSight.Dog = dog;
        b.Dog = dog;

        // A trigger sphere of radius 20 bounds the auto-target reach; the tests put soldiers 10
        // away, inside it, and expect this child inactive after the first frames until
        // ActiveAutoTarget.
        var autoTarget = Go("AutoTarget", p.transform);
        var reach = Add<SphereCollider>(autoTarget);
        reach.isTrigger = true;
        reach.radius = 20;
        r.Sight = Add<PlayerAutoTargetSight>(autoTarget);
        r.Sight.charStats = p.GetComponent<CharacterStats>();
        r.Sight.TargetCursor = Go("TargetCursor", hud.transform, false);
        r.Sight.CursorObj = Go("Cursor", hud.transform);
        // Bit 15 is the enemy layer, the same layer the hidden-target test gives its wall.
        r.Sight.excludeLayers = 1 << EnemyLayer;
        b.AutoTargetHandling = autoTarget;

        // Added last, once the dog and dog sight it is handed already exist.
        var driver = Add<OptimizeCode>(p);
        driver.DogScriptObj = dog;
        driver.DogSigthObj = dogSight.gameObject;
        return r;
    }

    /// <summary>A soldier as the level prefab joins it: behaviours, sight sphere, head, the stealth trigger
    /// behind it and its gun. Enemies stand on their layer and see the player's layer.</summary>
    static EnemyAI Soldier(Vector3 position, float yaw = 0)
    {
        // A soldier on layer 15; yaw 0 faces +z, so a player with lower z stands behind it.
        var g = Go("Soldier");
        g.layer = EnemyLayer;
        g.transform.position = position;
        g.transform.rotation = Quaternion.Euler(0, yaw, 0);
        Add<Animator>(g);
        Add<NavMeshAgent>(g);
        var body = Add<CapsuleCollider>(g);
        body.center = new Vector3(0, 1, 0);
        body.height = 2;
        body.radius = 0.4f;
        Add<CharacterStats>(g).team = Team.Team1;
        Add<CommonBehavior>(g);
        Add<ChaseBehavior>(g);
        Add<AttackBehavior>(g);
        Add<AlliesBehavior>(g);
        Add<UnitControl>(g);
        Add<AI.IKHandler>(g);
        var ai = Add<EnemyAI>(g);
        // 2049 sets bits 0 and 11: the default layer and the player layer.
        ai.excludeLayers = (1 << 0) | (1 << PlayerLayer);

        var sight = Go("Sight", g.transform);
        // Layer 2 is Unity's built-in Ignore Raycast layer, so default raycasts pass through the
        // large sight and stealth triggers.
        sight.layer = 2;
        var sphere = Add<SphereCollider>(sight);
        sphere.isTrigger = true;
        // Radius 25: the patrol test's player at z -40 is outside it and at z 14 inside it.
        sphere.radius = 25;
        Add<EnemySightSphere>(sight);

        // The head sits on the enemy layer 1.7 up with a small capsule of its own.
        var head = ai.Head = Go("Head", g.transform);
        head.layer = EnemyLayer;
        head.transform.localPosition = new Vector3(0, 1.7f, 0);
        Add<CapsuleCollider>(head).radius = 0.15f;

        var back = Go("StealthZone", g.transform);
        back.layer = 2;
        var zone = Add<BoxCollider>(back);
        zone.isTrigger = true;
        // The box is centred 1.5 behind the soldier and 2 deep; for a soldier at z 5 facing +z it
        // covers world z 2.5 to 4.5, so the stealth test's player at 3.8 is inside.
        zone.center = new Vector3(0, 1, -1.5f);
        zone.size = new Vector3(1.5f, 2, 2);
        Add<ActivePlayerStealth>(back);

        // The soldier's gun manager holds one rifle entry.
        var guns = Add<AI.weaponmanager>(Go("Guns", g.transform));
        guns.Weapons.Add(new AI.weaponmanager.Weapon { weaponModel = Go("Rifle", guns.transform) });
        ai.Weaponmanager = guns;
        return ai;
    }

    [Fact]
    public void StealthKillFromBehindKillsTheUnawareSoldierAndGivesTheControlsBack()
    {
        Ground();
        // The soldier at z 5 faces +z, so the player at 3.8 stands 1.2 behind it, inside its
        // stealth trigger.
        var enemy = Soldier(new Vector3(0, 0, 5));
        var r = Player(new Vector3(0, 0, 3.8f));
        Engine.Frames(3);

        // Standing in the trigger behind an unaware soldier offers the kill.
        Assert.True(r.Buttons.StealthKillObj.activeSelf);
        Assert.Same(enemy.gameObject, r.Stealth.EnemyPosition);

        // The button acts at once; two frames then let the kill animation and camera switch begin.
        r.Buttons.StealthKillButton();
        Engine.Frames(2);
        Assert.False(r.FireButton.activeSelf);
        Assert.True(r.Stealth.StealthCam.activeSelf);
        // The second knife kill: the player is put 1.4 behind the soldier and 0.07 to its left.
        Assert.Equal(2, ButtonController.RandomNumberFor_Stealth);
        Assert.True(Vector3.Distance(new Vector3(-0.07f, 0, 3.6f), r.Player.transform.position) < 0.05f);

        // Within a second the soldier is dead, out of the enemies list and no longer offers a
        // stealth kill.
        Engine.Seconds(1f);
        var stats = enemy.GetComponent<CharacterStats>();
        Assert.True(stats.dead);
        Assert.True(stats.health <= 0);
        Assert.DoesNotContain(enemy, EnemiesManager.instance.AllEnemies);
        Assert.False(enemy.EnemyCanStealth);

        // By 5.2 s after the tap the kill has ended and every control, camera and the gun are
        // restored.
        Engine.Seconds(4.2f);
        Assert.False(r.Stealth.Stealthkill);
        Assert.Null(r.Stealth.EnemyPosition);
        Assert.True(r.FireButton.activeSelf);
        Assert.False(r.Stealth.StealthCam.activeSelf);
        Assert.True(r.Gun.weaponModel.activeSelf);
        Assert.False(r.Buttons.StealthKillObj.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AutoTargetLocksTheCursorOnASeenSoldierAndTheSwitchOffReleasesItAndTurnsTheCamera()
    {
        Ground();
        // The soldier at z 10 is inside the auto-target sphere of radius 20.
        var enemy = Soldier(new Vector3(0, 0, 10));
        var r = Player(Vector3.zero);
        Engine.Frames(2);
        Assert.False(r.Sight.gameObject.activeSelf);

        // Switching on starts the sight; three frames let it find the soldier and move the cursor
        // onto him.
        r.Buttons.ActiveAutoTarget();
        Engine.Frames(3);
        Assert.Same(enemy.gameObject, r.Sight.AutoTargetObj);
        Assert.True(r.Sight.TargetCursor.activeSelf);
        Assert.Same(enemy.transform, r.Sight.TargetCursor.transform.parent);
        Assert.False(r.Sight.CursorObj.activeSelf);

        // One frame after switching off, the sight is off and every target is dropped.
        r.Buttons.DeactiveAutoTarget();
        Engine.Frames(1);
        Assert.False(r.Sight.gameObject.activeSelf);
        Assert.Null(r.Sight.AutoTargetObj);
        Assert.Empty(r.Sight.trackingTargets);
        Assert.False(r.Sight.TargetCursor.activeSelf);
        Assert.Null(r.Sight.TargetCursor.transform.parent);
        Assert.True(r.Sight.CursorObj.activeSelf);
        var rig = FreeCameraLook.Instance.transform;
        // A dot product above 0.99 means the rig's forward is within about 8 degrees of the
        // direction to the soldier.
        Assert.True(Vector3.Dot(rig.forward, (enemy.transform.position - rig.position).normalized) > 0.99f);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Once a locked soldier is hidden behind a wall, the cursor leaves him and the crosshair comes back.</summary>
    [Fact]
    public void AutoTargetCursorGoesBackToTheCrosshairWhenTheTargetIsHidden()
    {
        Ground();
        var enemy = Soldier(new Vector3(0, 0, 10));
        var r = Player(Vector3.zero);
        Engine.Frames(2);
        r.Buttons.ActiveAutoTarget();
        Engine.Frames(3);
        Assert.Same(enemy.gameObject, r.Sight.AutoTargetObj);

        // A 4 by 4 wall on the enemy layer at z 6, spanning y -0.5 to 3.5, blocks the line from
        // the player at the origin to the soldier at z 10.
        var wall = Add<BoxCollider>(Go("Wall"));
        wall.gameObject.layer = EnemyLayer;
        wall.size = new Vector3(4, 4, 0.5f);
        wall.transform.position = new Vector3(0, 1.5f, 6);
        Engine.Frames(2);
        Assert.Null(r.Sight.AutoTargetObj);
        Assert.False(r.Sight.TargetCursor.activeSelf);
        Assert.Null(r.Sight.TargetCursor.transform.parent);
        Assert.True(r.Sight.CursorObj.activeSelf);
    }

    /// <summary>The dog's attack button, hidden during a stealth kill, comes back for the target it still holds.</summary>
    [Fact]
    public void DogAttackButtonComesBackAfterAStealthKill()
    {
        Ground();
        // The guard stands about 10.6 from the player, inside the dog sight's radius; the victim
        // at z 5 is the one the stealth kill takes.
        var guard = Soldier(new Vector3(3, 0, 14));
        var victim = Soldier(new Vector3(0, 0, 5));
        var r = Player(new Vector3(0, 0, 3.8f));
        var dogSight = r.Player.GetComponentInChildren<DogSigth>();
        dogSight.PlayerSight = 60;
        var reach = Add<SphereCollider>(dogSight.gameObject);
        reach.isTrigger = true;
        reach.radius = 20;
        Engine.Frames(3);
        Assert.Same(guard.gameObject, dogSight.DogTarget);
        Assert.True(dogSight.DogAttackButton.activeSelf);

        r.Buttons.StealthKillButton();
        Engine.Frames(2);
        Assert.False(dogSight.DogAttackButton.activeSelf);
        // 5.2 s after the tap the kill is over and the button returns for the guard it still
        // holds.
        Engine.Seconds(5.2f);
        Assert.False(r.Stealth.Stealthkill);
        Assert.Same(guard.gameObject, dogSight.DogTarget);
        Assert.True(dogSight.DogAttackButton.activeSelf);
    }

    [Fact]
    public void JumpPreparesSlowsTimeInTheAirAndLandingGetsThePlayerUpAtNormalSpeed()
    {
        Ground();
        var r = Player(Vector3.zero);
        Engine.Frames(2);
        Assert.True(r.State.canMove);
        Assert.True(r.Anim.GetBool("OnGround"));

        // The button's effects are checked without stepping a frame: jump flag set, button hidden,
        // dog collider off, pivot moved to (0,0,-1).
        r.Buttons.JumpButton();
        Assert.True(r.State.prepareToJump);
        Assert.False(r.Buttons.JumpButtonObj.activeSelf);
        Assert.False(r.Dog.GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(new Vector3(0, 0, -1), r.Camera.transform.parent.localPosition);

        // The controller goes through the preparation into the jump; leaving it starts the slow motion.
        r.Anim.Play("PrepareToJump");
        Assert.True(r.State.layingdown);
        Assert.False(r.Anim.GetBool("CanMove"));
        r.Anim.Play("Jump");
        Assert.False(r.State.prepareToJump);
        // Leaving the preparation sets time scale 0.3 and turns the bloom filter on.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(r.Camera.GetComponent<CameraFilterPack_Blur_Bloom>().enabled);

        // The jump clip's event: the impulse goes forward and up.
        AnimationControl.Instance.GoAirborne();
        Engine.Frames(3);
        var body = r.Player.GetComponent<Rigidbody>();
        Assert.True(body.velocity.y > 0 && body.velocity.z > 0);

        // Down again (the stand-in has no gravity): the landing check gets him up at normal speed.
        body.velocity = Vector3.zero;
        r.Player.transform.position = new Vector3(0, 0.1f, 5);
        Engine.Seconds(2f);
        Assert.False(r.State.OnGround);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(r.Camera.GetComponent<CameraFilterPack_Blur_Bloom>().enabled);
        Assert.True(r.Anim.GetBool("GetUp"));
        Assert.True(r.Dog.GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(Vector3.zero, r.Camera.transform.parent.localPosition);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TimeButtonSpendsASlowMotionChargeAndASecondTapEndsIt()
    {
        // No ground is needed: the time button only changes time scale, animator speed, the filter
        // and the charge text.
        var r = Player(Vector3.zero);
        Engine.Frames(2);
        var charges = r.Buttons.TimeButtonObj.transform.GetChild(0).GetComponent<Text>();

        // The first tap spends a charge, "2" to "1", and slows time and the animator to 0.3.
        r.Buttons.TimeButton();
        Assert.Equal("1", charges.text);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Equal(0.3f, r.Anim.speed);
        Assert.True(r.Camera.GetComponent<CameraFilterPack_Blur_Bloom>().enabled);

        // The second tap ends slow motion without spending another charge.
        r.Buttons.TimeButton();
        Assert.Equal("1", charges.text);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, r.Anim.speed);
        Assert.False(r.Camera.GetComponent<CameraFilterPack_Blur_Bloom>().enabled);

        // With no charge left a tap does nothing.
        charges.text = "0";
        r.Buttons.TimeButton();
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GetUpButtonPushesThePlayerForwardAndPlantingABombHoldsTheArmsIK()
    {
        Ground();
        var r = Player(Vector3.zero);
        // The button starts hidden, so the test shows it as the game would before a get-up.
        r.Buttons.GetUpButtonObj.SetActive(true);
        Engine.Frames(2);

        r.Buttons.GetUpButton();
        Assert.True(r.Anim.GetBool("GetUpButton"));
        Assert.False(r.Buttons.GetUpButtonObj.activeSelf);
        Engine.Seconds(0.2f);
        // 0.2 s after the tap the body moves forward at 15, checked to three decimals.
        Assert.Equal(15f, r.Player.GetComponent<Rigidbody>().velocity.z, 3);

        r.Anim.Play("PlantBomb");
        Assert.True(r.State.DisableIK);
        r.Anim.Play("Locomotion");
        Assert.False(r.State.DisableIK);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ZoomWithTheSniperRaisesTheScopeAndShiftsTheCameraUntilTappedAgain()
    {
        // The sniper rig has no second model and LightWeightWeapon false.
        var r = Player(Vector3.zero, "Sniper");
        Engine.Frames(2);
        var pivot = r.Camera.transform.parent;

        r.Buttons.ZoomButton();
        // Thirty frames let the scope raise and the field of view settle.
        Engine.Frames(30);
        Assert.True(InputHandler.Aim);
        Assert.True(r.Input.sniperValues.SniperCameraObj.activeSelf);
        Assert.True(r.Buttons.SniperSlider.activeSelf);
        Assert.True(r.Buttons.CameraZoomCollider.activeSelf);
        Assert.Equal(new Vector3(0.33f, 0, 0), pivot.localPosition);
        Assert.True(r.Input.sniperValues.SniperCameraObj.GetComponent<Camera>().fieldOfView < 40);
        Assert.Equal(20f, PlayerPrefs.GetFloat("SniperSliderValue"));

        r.Buttons.ZoomButton();
        Engine.Frames(1);
        Assert.False(InputHandler.Aim);
        Assert.False(r.Input.sniperValues.SniperCameraObj.activeSelf);
        Assert.False(r.Buttons.CameraZoomCollider.activeSelf);
        // The second tap drops the scope and sets the pivot back to (0.05, 0, 0), not to zero.
        Assert.Equal(new Vector3(0.05f, 0, 0), pivot.localPosition);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SecondGunButtonPutsThePistolInTheLeftHand()
    {
        var r = Player(Vector3.zero);
        Engine.Frames(2);
        var second = r.Gun.twoHandedWeapon.weaponModel;

        // Standing, the equip clip plays on its layer and the second pistol shows.
        r.Buttons.SecondGunButton();
        Assert.True(second.activeSelf);
        Assert.True(r.Gun.WeaponLeftHand);
        // The equip clip runs at full weight on layer 3.
        Assert.Equal(1f, r.Anim.GetLayerWeight(3));
        Assert.True(r.Anim.GetCurrentAnimatorStateInfo(3).IsName("Pistol_Equip"));

        // Standing, the second tap puts the pistol away.
        r.Buttons.SecondGunButton();
        Assert.True(r.Anim.GetCurrentAnimatorStateInfo(3).IsName("Pistol_UnEquip"));
        Assert.False(IK_Handler_Player.TwoHandedWeapon);
        Assert.False(second.activeSelf);
        Assert.False(r.Gun.WeaponLeftHand);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WalkingIntoLowCoverTakesItSlidesAlongItLeavesItAndALowObstacleIsVaulted()
    {
        Ground();
        // Low wall ahead: the cover's curve runs along its front; the marker hides while in cover.
        var root = Go("CoverWall");
        var wall = Go("Wall", root.transform);
        var box = Add<BoxCollider>(wall);
        // The wall's front face is at z 1.0 and its top 0.8 high, low enough for half cover.
        box.center = new Vector3(0, 0.4f, 1.2f);
        box.size = new Vector3(8, 0.8f, 0.4f);
        var marker = Go("Marker", root.transform);
        var cover = Add<CoverPositionPlayer>(Go("Cover", wall.transform));
        cover.coverType = CoverPositionPlayer.CoverType.half;
        var curve = Add<BezierCurve>(Go("Curve", cover.transform));
        // The cover curve runs from x -3 to 3 at z 0.5, the line the player is held to in cover.
        Go("A", curve.transform).transform.position = new Vector3(-3, 0, 0.5f);
        Go("B", curve.transform).transform.position = new Vector3(3, 0, 0.5f);

        var r = Player(Vector3.zero);
        Engine.Frames(1);
        FreeCameraLook.Instance.transform.parent = null; // as TempGameManager does at level start
        // Pushing forward walks the player at the origin into the cover within a second.
        Input.SetAxis("Vertical", 1);
        Engine.Seconds(1f);
        Assert.True(r.State.inCover);
        Assert.True(r.State.crouching);
        Assert.False(marker.activeSelf);
        Assert.False(r.Buttons.JumpButtonObj.activeSelf);
        // The player is stopped on the curve's z 0.5, checked to one decimal.
        Assert.Equal(0.5f, r.Player.transform.position.z, 1);

        Input.SetAxis("Vertical", 0);
        // Sideways input slides the player more than 0.5 along x in half a second while z stays
        // 0.5.
        Input.SetAxis("Horizontal", 1);
        float x = r.Player.transform.position.x;
        Engine.Seconds(0.5f);
        Assert.True(r.Player.transform.position.x > x + 0.5f);
        Assert.Equal(r.Player.transform.position + new Vector3(0, 1.6f, -3), FreeCameraLook.Instance.transform.position);
        Assert.Equal(0.5f, r.Player.transform.position.z, 1);

        Input.SetAxis("Horizontal", 0);
        // One frame of backward input leaves cover; the marker and the jump button come back.
        Input.SetAxis("Vertical", -1);
        Engine.Frames(1);
        Input.SetAxis("Vertical", 0);
        Assert.False(r.State.inCover);
        Assert.True(marker.activeSelf);
        Assert.True(r.Buttons.JumpButtonObj.activeSelf);

        // Facing a low crate without cover, pushing forward vaults along the vault curve.
        Object.Destroy(root);
        Engine.Frames(5);
        // Facing +z puts the crate, 0.8 ahead and 0.8 high, straight in front.
        r.Player.transform.rotation = Quaternion.identity;
        var crate = Add<BoxCollider>(Go("Crate"));
        crate.center = new Vector3(0, 0.4f, 0);
        crate.size = new Vector3(2, 0.8f, 0.4f);
        crate.transform.position = r.Player.transform.position + new Vector3(0, 0, 0.8f);
        // The vault curve's End is 1.6 along local z, which is where the player is expected to
        // finish: start.z + 1.6.
        var vault = r.State.vaultCurve = Add<BezierCurve>(Go("VaultCurve"));
        Go("Start", vault.transform).transform.localPosition = Vector3.zero;
        Go("Top", vault.transform).transform.localPosition = new Vector3(0, 1.6f, 0.8f);
        Go("End", vault.transform).transform.localPosition = new Vector3(0, 0, 1.6f);
        Vector3 start = r.Player.transform.position;
        Input.SetAxis("Vertical", 1);
        Engine.Frames(2);
        Assert.True(r.State.vaulting);
        // While vaulting the capsule is a trigger; once the vault ends it is solid again.
        Assert.True(r.Player.GetComponent<CapsuleCollider>().isTrigger);
        Input.SetAxis("Vertical", 0);
        Engine.Seconds(1f);
        Assert.False(r.State.vaulting);
        Assert.False(r.Player.GetComponent<CapsuleCollider>().isTrigger);
        Assert.Equal(start.z + 1.6f, r.Player.transform.position.z, 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RewardedAdsRefillTheAmmoAndTheHealthBar()
    {
        var r = Player(Vector3.zero);
        Engine.Frames(2);
        r.Gun.weaponStats.curBullets = 0;
        r.Gun.carryingAmmo = 0;
        r.Health.HealthBar.fillAmount = 0.2f;

        // The ad is made ready, and WatchAddButton shows it and grants the reward in the same
        // call.
        Advertisement.MakeReadyForTest("rewardedVideo");
        r.Buttons.WatchAddButtonObj.SetActive(true);
        r.Buttons.WatchAddButton();
        // Shown records each placement shown, so the second reward makes the count 2.
        Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
        Assert.Equal(8, r.Gun.weaponStats.curBullets);
        Assert.Equal(32, r.Gun.carryingAmmo);
        Assert.Equal("8/32", r.Weapons.CanvasWeaponText.GetComponent<Text>().text);
        Assert.False(r.Buttons.WatchAddButtonObj.activeSelf);

        Advertisement.MakeReadyForTest("rewardedVideo");
        r.Buttons.GainHealthButton();
        Assert.Equal(2, Advertisement.Shown.Count);
        // The health reward fills the bar from 0.2 back to 1 and hides its button.
        Assert.Equal(1f, r.Health.HealthBar.fillAmount);
        Assert.False(r.Buttons.EarnHealthButtonObj.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DamageArrowCameraDragRootMotionAndHandIKFollowTheirTargets()
    {
        // The damage arrow points at the shooter (here on the player's right) and hides 2 s later.
        var player = Make<Transform>("Player");
        var shooter = Make<Transform>("Shooter");
        // The shooter is 5 along +x, to the player's right, which the test expects as arrow roll
        // 270.
        shooter.position = new Vector3(5, 0, 0);
        var indicator = Make<PainDirectionIndicator>("PainIndicator");
        indicator.arrow = Make<Transform>("Arrow", indicator.transform);
        indicator.Player = player;
        var dragged = Make<CameraRotation>("LookZone");
        var mover = Make<Animator>("Mover").gameObject.AddComponent<RootMotionScript>();
        var ik = Make<Animator>("Gunner").gameObject.AddComponent<IKControlS>();
        ik.rightHandObj = Make<Transform>("Grip");
        ik.rightHandObj.position = new Vector3(0.3f, 1.2f, 0.5f);
        ik.lookObj = Make<Transform>("Look");
        ik.lookObj.position = new Vector3(0, 1.5f, 10);
        ik.ikActive = true;
        Engine.Frames(1);

        indicator.PointArrow(shooter.gameObject);
        Engine.Frames(1);
        Assert.True(indicator.arrow.gameObject.activeSelf);
        Assert.Equal(270f, indicator.arrow.localEulerAngles.z, 1);
        // The arrow hides by 2.1 s after it was pointed.
        Engine.Seconds(2.1f);
        Assert.False(indicator.arrow.gameObject.activeSelf);

        // Dragging half the screen to the right turns 90 degrees.
        Input.touches.Add(new Touch { position = new Vector2(100, 300), phase = TouchPhase.Began });
        Engine.Frames(1);
        Input.touches[0] = new Touch { position = new Vector2(100 + Screen.width / 2f, 300), phase = TouchPhase.Moved };
        Engine.Frames(1);
        // Half a screen width turns the look zone 90 degrees, so a full width would turn 180.
        Assert.Equal(90f, dragged.transform.eulerAngles.y, 1);

        // Root motion is replaced by 10 units a second along z.
        float z = mover.transform.position.z;
        Engine.Seconds(1f);
        // After one second the mover has gone 10 further along z, checked to one decimal.
        Assert.Equal(z + 10f, mover.transform.position.z, 1);

        // Hand IK pins the right hand and the gaze; switched off, the weights drop to 0.
        var anim = ik.GetComponent<Animator>();
        // With IK on, the right-hand weight is 1 and the hand and gaze targets are the two
        // transforms.
        Assert.Equal(1f, anim.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(ik.rightHandObj.position, anim.GetIKPosition(AvatarIKGoal.RightHand));
        Assert.Equal(ik.lookObj.position, anim.lookAtPosition);
        ik.ikActive = false;
        Engine.Frames(1);
        Assert.Equal(0f, anim.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(0f, anim.lookAtWeight);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ReachingTheBombPointPlantsTheBombAndItsBlastOpensTheNextPoint()
    {
        Ground();
        var r = Player(Vector3.zero);
        // The audio manager's RunSoundFoot flag shows whether footsteps are on.
        var audio = Add<CharacterAudioManager>(r.Player);
        r.Player.GetComponent<PlayerControl>().RightHandPos = Go("RightHand", r.Player.transform).transform;
        // The countdown text sits in a hidden timer object under the HUD; the timer shows when the
        // bomb is placed and hides when it blows.
        r.Buttons.BombRemainingTime = Add<Text>(Go("BombTime", Go("BombTimer", r.Buttons.transform, false).transform));
        // The explosion object starts hidden.
        Add<WeaponEffects>(Go("Effects")).Explosion = Go("Explosion", null, false);
        var enemy = Soldier(new Vector3(0, 0, 15));
        Add<MinimapRadar.MinimapItem>(enemy.gameObject);
        // Two objectives; the first point keeps its bomb, hidden, beneath it.
        var objectives = Add<PointsCollection>(Go("Objectives"));
        // Only the first objective starts active; the second opens when the bomb blows.
        objectives.Points = new[] { Go("Objective0", objectives.transform), Go("Objective1", objectives.transform, false) };
        var point = Add<PointCollision>(Go("Point", objectives.Points[0].transform));
        // The point's trigger at z 3 fires when the player is moved onto it.
        point.transform.position = new Vector3(0, 0, 3);
        Add<SphereCollider>(point.gameObject).isTrigger = true;
        var bomb = Add<Bomb>(Go("Bomb", point.transform, false));
        // A 3-second fuse.
        bomb.timeRemaining = 3;
        point.Bomb = bomb.gameObject;
        Engine.Frames(2);

        // Planting: the player stands still, gun down, IK off, and the point is spent.
        r.Player.transform.position = point.transform.position;
        Engine.Frames(1);
        Assert.False(point.gameObject.activeSelf);
        // The static index moves to the next objective as soon as the point is spent.
        Assert.Equal(1, PointsCollection.Index);
        Assert.Equal(0f, PlayerControl.Instance.speed);
        Assert.False(audio.RunSoundFoot);
        Assert.False(HandleShooting.Instance.FireEnabled);
        Assert.True(r.Anim.GetCurrentAnimatorStateInfo(0).IsName("PlantBomb"));
        Assert.True(r.State.DisableIK);
        // 1.6 s after planting began the player moves again at 0.15 with footsteps, but the bomb
        // is still hidden.
        Engine.Seconds(1.6f);
        Assert.Equal(0.15f, PlayerControl.Instance.speed);
        Assert.True(audio.RunSoundFoot);
        Assert.False(bomb.gameObject.activeSelf);

        // At 1.8 s the bomb is set down before him and its countdown shows; he runs clear of it.
        Engine.Seconds(0.3f);
        Assert.True(HandleShooting.Instance.FireEnabled);
        Assert.True(bomb.gameObject.activeSelf);
        Assert.Null(bomb.transform.parent);
        Assert.True(Vector3.Distance(bomb.transform.position, r.Player.transform.position) < 1.5f);
        Assert.True(r.Buttons.BombRemainingTime.transform.parent.gameObject.activeSelf);
        // The player moves to z -10, out of the blast, while the soldier at z 15 stays in range.
        r.Player.transform.position = new Vector3(0, 0, -10);
        Engine.Seconds(1.1f);
        // 1.1 s into the 3-second fuse the countdown reads "2".
        Assert.Equal("2", r.Buttons.BombRemainingTime.text);
        Assert.False(objectives.Points[1].activeSelf);

        // At zero it blows: the soldier in range dies, the timer hides, the next point opens.
        Engine.Seconds(2.1f);
        Assert.False(bomb.gameObject.activeSelf);
        Assert.True(enemy.charStats.dead);
        Assert.DoesNotContain(enemy, EnemiesManager.instance.AllEnemies);
        Assert.False(r.Buttons.BombRemainingTime.transform.parent.gameObject.activeSelf);
        Assert.True(objectives.Points[1].activeSelf);
        Assert.Same(objectives.Points[1], PointsCollection.Object);
        // The player far from the bomb keeps full health.
        Assert.Equal(1f, r.Health.HealthBar.fillAmount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SoldierPatrolsSpotsThePlayerInFrontAndShootsHisHealthBarDown()
    {
        Ground();
        var soldier = Soldier(Vector3.zero);
        var common = soldier.GetComponent<CommonBehavior>();
        // Waypoints at z 6 and z -6 give the soldier at the origin a patrol along z.
        common.waypoints = new[] { Make<Transform>("WP1"), Make<Transform>("WP2") };
        common.waypoints[0].position = new Vector3(0, 0, 6);
        common.waypoints[1].position = new Vector3(0, 0, -6);
        soldier.GetComponent<AttackBehavior>().damage = 10;
        // At z -40 the player is outside the soldier's sight radius of 25.
        var r = Player(new Vector3(0, 0, -40));
        Engine.Seconds(1f);
        Assert.Equal(EnemyAI.AIstates.patrol, soldier.aiStates);
        // After a second on patrol the soldier has walked past z 1 towards the first waypoint.
        Assert.True(soldier.transform.position.z > 1);

        // The player steps into the soldier's view.
        r.Player.transform.position = new Vector3(0, 0, 14);
        Engine.Seconds(1.5f);
        Assert.Equal(EnemyAI.AIstates.attack, soldier.aiStates);
        Assert.Same(r.Player.GetComponent<CharacterStats>(), soldier.target);
        Assert.True(soldier.GetComponent<Animator>().GetBool("Aim"));

        // Three seconds of fire leave the bar between empty and full; three more lower it again.
        Engine.Seconds(3f);
        float bar = r.Health.HealthBar.fillAmount;
        Assert.True(bar < 1 && bar > 0);
        Engine.Seconds(3f);
        Assert.True(r.Health.HealthBar.fillAmount < bar);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnAttackingSoldierAlertsOnlyLivingSameTeamSoldiersInRangeAndLeavesFightersToTheirFight()
    {
        // A bare PlayerControl with stats stands at z -100, beyond every soldier's sight, so only
        // the explicit call alerts anyone.
        var player = Make<PlayerControl>("Player").gameObject.AddComponent<CharacterStats>();
        player.transform.position = new Vector3(0, 0, -100);
        var caller = Soldier(Vector3.zero);
        // Distances from the caller: near, dead, otherSide and fighter are 10 away, searcher about
        // 7.1 and far 30, so far is the only one out of range.
        var near = Soldier(new Vector3(10, 0, 0));
        var far = Soldier(new Vector3(30, 0, 0));
        var dead = Soldier(new Vector3(-10, 0, 0));
        var otherSide = Soldier(new Vector3(0, 0, 10));
        otherSide.GetComponent<CharacterStats>().team = Team.Team2;
        var fighter = Soldier(new Vector3(0, 0, -10));
        var searcher = Soldier(new Vector3(5, 0, 5));
        // States are set after two frames so the soldiers' own startup cannot overwrite them.
        Engine.Frames(2);
        dead.charStats.health = 0;
        fighter.aiStates = EnemyAI.AIstates.attack;
        searcher.aiStates = EnemyAI.AIstates.deciding;

        caller.target = player;
        // Calling the attack state directly alerts allies: near chases the caller's target, far
        // stays on patrol, and the dead and other-team soldiers are left unalerted.
        caller.AI_State_Attack();
        Assert.Equal(EnemyAI.AIstates.chase, near.aiStates);
        Assert.Same(player, near.target);
        Assert.True(near.charStats.alert);
        Assert.False(far.charStats.alert);
        Assert.Equal(EnemyAI.AIstates.patrol, far.aiStates);
        Assert.False(dead.charStats.alert);
        Assert.False(otherSide.charStats.alert);
        // The fighter already attacking is marked alert but keeps its state and gets no target.
        Assert.True(fighter.charStats.alert);
        Assert.Equal(EnemyAI.AIstates.attack, fighter.aiStates);
        Assert.Null(fighter.target);
        Assert.DoesNotContain(far, caller.AlliesNear);
        Assert.Contains(near, caller.AlliesNear);

        // With no target to give, an ally comes to search where the caller stands.
        searcher.aiStates = EnemyAI.AIstates.patrol;
        searcher.target = null;
        caller.target = null;
        caller.alliesBehavior.AlertAllies();
        Assert.Equal(EnemyAI.AIstates.chase, searcher.aiStates);
        Assert.Null(searcher.target);
        // The ally chases to the caller's position raised by one unit.
        Assert.Equal(caller.transform.position + Vector3.up, searcher.lastKnownPosition);
        Assert.Empty(Engine.Exceptions);
    }
}
