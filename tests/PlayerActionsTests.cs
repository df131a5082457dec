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
    const int PlayerLayer = 11, EnemyLayer = 15;

    /// <summary>The parts of the player and HUD the tests read.</summary>
    sealed class Rig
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

    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

    /// <summary>The sound singletons every level has, with each clip assigned.</summary>
    static void Sounds()
    {
        var helper = Make<SoundEffectsHelper>("SoundEffects");
        helper.audioSource = Add<AudioSource>(helper.gameObject);
        foreach (var f in typeof(SoundEffectsHelper).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(helper, new AudioClip { name = f.Name, length = 1 });
        var slow = Make<SlowMotionSoundEffect>("SlowMotionSound");
        slow.In = Add<AudioSource>(Go("In", slow.transform)).gameObject;
        slow.Between = Add<AudioSource>(Go("Between", slow.transform)).gameObject;
        slow.Out = Add<AudioSource>(Go("Out", slow.transform)).gameObject;
        Make<GettingAllTheAudioclips>("AudioPitch");
    }

    static void Ground()
    {
        var ground = Add<BoxCollider>(Go("Ground"));
        ground.size = new Vector3(200, 1, 200);
        ground.transform.position = new Vector3(0, -0.5f, 0);
    }

    /// <summary>A minimal player as the level prefab joins it: OptimizeCode drives the parts, a pistol in
    /// both slots, the camera pivot as child 0, the dog, the stealth and auto-target children, and the HUD.</summary>
    static Rig Player(Vector3 position)
    {
        DogSigth.trackingTargets.Clear();
        Sounds();
        var r = new Rig();
        var p = r.Player = Go("Player");
        p.tag = "Player";
        p.layer = PlayerLayer;
        p.transform.position = position;
        r.Anim = Add<Animator>(p);
        Add<Rigidbody>(p);
        var capsule = Add<CapsuleCollider>(p);
        capsule.center = new Vector3(0, 1, 0);
        capsule.height = 2;
        capsule.radius = 0.4f;
        Add<CharacterStats>(p).team = Team.Team2;

        // Children 0 and 1 are the camera pivots that GetUp puts back.
        var pivot = Go("CamPivot", p.transform);
        Go("CamPivot2", p.transform);
        var cam = r.Camera = Go("MainCamera", pivot.transform);
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 1.6f, -3);
        Add<Camera>(cam);
        Add<CameraFilterPack_Blur_Bloom>(cam).enabled = false;
        Make<FreeCameraLook>("CameraRig").transform.position = position + new Vector3(0, 1.6f, -3);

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
        b.SniperZoomButton = Go("SniperZoom", hud.transform, false);
        b.CameraObj = cam;
        b.TimeButtonObj = Go("Time", hud.transform);
        Add<Text>(Go("Charges", b.TimeButtonObj.transform)).text = "2";
        Add<Image>(Go("Fill", b.TimeButtonObj.transform));
        r.FireButton = Go("Fire", hud.transform);
        b.Bombs = new GameObject[0];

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
        Add<IK_Handler_Player>(p);

        // One pistol, chosen for both slots.
        var ik = Go("ColtIK", p.transform);
        Go("RightShoulder", ik.transform);
        Go("LeftShoulder", ik.transform);
        r.Gun = new WeaponManager.WeaponReferenceBase
        {
            weaponID = "Colt", weaponModel = Go("Colt", p.transform), ikHolder = ik, muzzle = new ParticleSystem[0],
            muzzleLight = Go("MuzzleLight", p.transform), bulletSpawner = Go("Spawner", p.transform).transform,
            casingSpawner = Go("Casing", p.transform).transform, twoHandedWeapon = new WeaponManager.TwoHandedWeapon(),
            weaponStats = new WeaponManager.WeaponStats { curBullets = 8, maxBullets = 8, fireRate = 0.2f },
            carryingAmmo = 32, maxAmmo = 32, LightWeightWeapon = true
        };
        r.Weapons = Add<WeaponManager>(p);
        r.Weapons.Weapons.Add(r.Gun);
        r.Weapons.CanvasWeaponText = Add<Text>(Go("AmmoText", hud.transform)).gameObject;
        r.Weapons.CanvasWeaponImage = Go("WeaponIcons", hud.transform);
        var shooting = Add<HandleShooting>(p);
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
        st.DisableButtonsDuringStealthKill = new[] { r.FireButton };
        st.BloodParticle = new ParticleSystem[0];
        st.BloodParticle2 = new ParticleSystem[0];

        var dogSight = Add<DogSigth>(Go("DogSight", p.transform));
        dogSight.DogAttackButton = Go("DogAttack", hud.transform, false);
        var dog = r.Dog = Go("Dog");
        dog.transform.position = position + new Vector3(1, 0, -1);
        Add<NavMeshAgent>(dog);
        Add<Animation>(dog);
        Add<CapsuleCollider>(dog);
        var dogScript = Add<DogScript>(dog);
        dogScript.Player = p;
        dogScript.PlayerBack = Go("PlayerBack", p.transform);
        dogSight.Dog = dog;

        var autoTarget = Go("AutoTarget", p.transform);
        r.Sight = Add<PlayerAutoTargetSight>(autoTarget);
        r.Sight.charStats = p.GetComponent<CharacterStats>();
        r.Sight.TargetCursor = Go("TargetCursor", hud.transform, false);
        r.Sight.CursorObj = Go("Cursor", hud.transform);
        r.Sight.excludeLayers = ~0;
        b.AutoTargetHandling = autoTarget;

        var driver = Add<OptimizeCode>(p);
        driver.DogScriptObj = dog;
        driver.DogSigthObj = dogSight.gameObject;
        return r;
    }

    /// <summary>A soldier as the level prefab joins it: behaviours, sight sphere, head, the stealth trigger
    /// behind it and its gun. Enemies stand on their layer and see the player's layer.</summary>
    static EnemyAI Soldier(Vector3 position, float yaw = 0)
    {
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
        ai.excludeLayers = (1 << 0) | (1 << PlayerLayer);
        ai.enemiesInstantiation = new EnemiesInstantiation();

        var sight = Go("Sight", g.transform);
        var sphere = Add<SphereCollider>(sight);
        sphere.isTrigger = true;
        sphere.radius = 25;
        Add<EnemySightSphere>(sight);

        var head = ai.Head = Go("Head", g.transform);
        head.transform.localPosition = new Vector3(0, 1.7f, 0);
        Add<CapsuleCollider>(head).radius = 0.15f;

        var back = Go("StealthZone", g.transform);
        var zone = Add<BoxCollider>(back);
        zone.isTrigger = true;
        zone.center = new Vector3(0, 1, -1.5f);
        zone.size = new Vector3(1.5f, 2, 2);
        Add<ActivePlayerStealth>(back);

        var guns = Add<AI.weaponmanager>(Go("Guns", g.transform));
        guns.Weapons.Add(new AI.weaponmanager.Weapon { weaponModel = Go("Rifle", guns.transform) });
        ai.Weaponmanager = guns;
        return ai;
    }

    [Fact]
    public void StealthKillFromBehindKillsTheUnawareSoldierAndGivesTheControlsBack()
    {
        Ground();
        var enemy = Soldier(new Vector3(0, 0, 5));
        var r = Player(new Vector3(0, 0, 3.8f));
        Engine.Frames(3);

        // Standing in the trigger behind an unaware soldier offers the kill.
        Assert.True(r.Buttons.StealthKillObj.activeSelf);
        Assert.Same(enemy.gameObject, r.Stealth.EnemyPosition);

        r.Buttons.StealthKillButton();
        Engine.Frames(2);
        Assert.False(r.FireButton.activeSelf);
        Assert.True(r.Stealth.StealthCam.activeSelf);
        // The second knife kill: the player is put 1.4 behind the soldier and 0.07 to its left.
        Assert.Equal(2, ButtonController.RandomNumberFor_Stealth);
        Assert.True(Vector3.Distance(new Vector3(-0.07f, 0, 3.6f), r.Player.transform.position) < 0.05f);

        Engine.Seconds(1f);
        var stats = enemy.GetComponent<CharacterStats>();
        Assert.True(stats.dead);
        Assert.True(stats.health <= 0);
        Assert.DoesNotContain(enemy, EnemiesManager.instance.AllEnemies);
        Assert.False(enemy.EnemyCanStealth);

        Engine.Seconds(4.2f);
        Assert.False(r.Stealth.Stealthkill);
        Assert.Null(r.Stealth.EnemyPosition);
        Assert.True(r.FireButton.activeSelf);
        Assert.False(r.Stealth.StealthCam.activeSelf);
        Assert.True(r.Gun.weaponModel.activeSelf);
        Assert.False(r.Buttons.StealthKillObj.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
