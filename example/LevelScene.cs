using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The level scene "5" that every stage loads: TempGameManager switches on the chosen level object. The
/// player stands at the origin facing +Z; the camera rig sits behind him at eye height, so after the intro
/// dialogue the camera and the gun look straight down +Z, where level 2's soldier stands 15 units ahead and
/// the objective point further on.
/// </summary>
static class LevelScene
{
    // The layers the scripts test: the player's 11, the soldiers' 15.
    const int PlayerLayer = 11, EnemyLayer = 15, IgnoreRaycast = 2;
    static readonly Vector3 EyeHeight = new Vector3(0, 1.5f, 0);

    /// <summary>"5" is the scene every stage pick loads; "Level" is the one weapon selection's select button loads.</summary>
    public static void Register()
    {
        Engine.RegisterScene("5", Create);
        Engine.RegisterScene("Level", Create);
    }

    static void Create()
    {
        LayerMask.SetLayerName(PlayerLayer, "Player");
        LayerMask.SetLayerName(EnemyLayer, "Enemy");
        Physics.queriesHitTriggers = false; // the game's physics settings: rays and overlaps pass through triggers
        Add<EventSystem>(Obj("EventSystem"));
        SoundEffectsHelper sounds = Shared.Sounds();
        var slowMotion = Add<SlowMotionSoundEffect>(Obj("SlowMotionSound"));
        slowMotion.In = Add<AudioSource>(Obj("In", slowMotion.transform)).gameObject;
        slowMotion.Between = Add<AudioSource>(Obj("Between", slowMotion.transform)).gameObject;
        slowMotion.Out = Add<AudioSource>(Obj("Out", slowMotion.transform)).gameObject;
        Add<GettingAllTheAudioclips>(Obj("AudioPitch"));
        Add<EnemiesManager>(Obj("EnemiesManager"));
        Add<BoxCollider>(Obj("Ground", null, new Vector3(0, -0.5f, 0))).size = new Vector3(400, 1, 400);

        // HUD first: the player's scripts point at its buttons.
        Hud hud = BuildHud();
        hud.HeadShot = sounds.HeadShootObj;
        GameObject player = BuildPlayer(hud, out GameObject cameraRig, out GameObject mainCamera);
        hud.Buttons.CameraObj = mainCamera;
        hud.Buttons.Dog = player.transform.Find("Dog").gameObject;

        // Environments and the 31 level objects; TempGameManager shows the selected ones.
        var manager = Add<TempGameManager>(Obj("GameManager"));
        Add<GameOverAndCompleteHandler>(manager.gameObject);
        manager.Control = player;
        manager.cameraObj = cameraRig;
        manager.MainCameraObj = mainCamera;
        manager.Env1 = Obj("City", null, false);
        manager.Env2 = Obj("Harbour", null, false);
        manager.Env3 = Obj("Desert", null, false);
        manager.Player_Positions_AcordToLevel = new Vector3[31];
        manager.Skybox_According_To_Level = new[] { Sky("Day"), Sky("Dusk"), Sky("Night"), Sky("Fog") };
        var levels = Obj("Levels").transform;
        for (int n = 1; n <= 31; n++)
            typeof(TempGameManager).GetField("Level_" + n).SetValue(manager, Obj("Level_" + n, levels, false));
        BuildLevel2(manager.Level_2.transform, hud);
        BuildDialogue(hud, mainCamera);
    }

    static Material Sky(string name) => new Material(Shader.Find("Skybox/Procedural")) { name = name };

    /// <summary>The on-screen controls and overlays.</summary>
    class Hud
    {
        public ButtonController Buttons;
        public GameObject Canvas, Controls, Objectives, WeaponText, WeaponImage;
        public Text EnemyLeft, ShotText;
        public GameObject HeadShot;
        public Image HealthBar;
    }

    static Hud BuildHud()
    {
        var hud = new Hud();
        hud.Canvas = Obj("HUD");
        Add<Canvas>(hud.Canvas);
        Add<GraphicRaycaster>(hud.Canvas);
        Add<CanvasGroup>(hud.Canvas);
        Transform canvas = hud.Canvas.transform;

        // The controls: hidden during the intro dialogue, hidden again when the level ends.
        hud.Controls = Obj("Controls", canvas);
        Transform controls = hud.Controls.transform;
        Add<FireButton>(Picture("FireButton", controls).gameObject);
        hud.WeaponText = Label("AmmoText", controls).gameObject;
        hud.WeaponImage = Obj("WeaponIcon", controls);
        hud.HealthBar = Picture("HealthBar", controls);
        hud.EnemyLeft = Label("EnemiesLeft", Obj("EnemyCounter", controls, false).transform);
        hud.ShotText = Label("LastHit", controls);

        var b = hud.Buttons = Add<ButtonController>(hud.Canvas);
        b.JumpButtonObj = Picture("JumpButton", controls).gameObject;
        b.GetUpButtonObj = Obj("GetUpButton", controls, false);
        b.TwoGunButtonObj = Obj("TwoGunButton", controls, false);
        b.WatchAddButtonObj = Obj("WatchAdButton", controls);
        b.EarnHealthButtonObj = Obj("EarnHealthButton", controls, false);
        b.BombBlastButtonObj = Obj("BombBlastButton", controls, false);
        b.TimeButtonObj = Obj("TimeButton", controls);
        Label("Charges", b.TimeButtonObj.transform, "2");
        Picture("Fill", b.TimeButtonObj.transform, false);
        b.RunButtonObj = Picture("RunButton", controls).gameObject;
        b.ZoomButtonObj = Picture("ZoomButton", controls).gameObject;
        b.SniperZoomButton = Obj("SniperZoomButton", controls, false);
        b.SniperSlider = Add<Slider>(Obj("SniperSlider", controls, false)).gameObject;
        b.StealthKillObj = Obj("StealthKillButton", controls, false);
        b.SettingSliderButton = Picture("SettingButton", controls).gameObject;
        b.SettingSliderButton.GetComponent<Image>().sprite = b.DefaultTexture;
        b.SettingPanel = Clips(Obj("SettingPanel", canvas, false), "SettingOn", "SettingOf").gameObject;
        b.CameraZoomCollider = Obj("CameraZoomCollider", controls, false);
        b.BombBeemObj = Obj("BombBeam", controls, false);
        b.BombRemainingTime = Label("BombTime", controls, "", false);
        b.TutorialObj = new GameObject[0];
        b.Bombs = new GameObject[0];

        // Objectives panel: one entry per objective, child 1 of an entry is its tick.
        hud.Objectives = Obj("ObjectivesPanel", canvas, false);
        var list = Obj("List", hud.Objectives.transform).transform;
        foreach (string objective in new[] { "KillAllEnemies", "ReachThePoint" })
        {
            var entry = Label(objective, list, objective == "KillAllEnemies" ? "Kill all enemies" : "Reach the point").gameObject;
            Label("Done", entry.transform, "Completed", false);
            Label("Tick", entry.transform, "[x]", false);
        }

        // End overlays, raised by GameOverAndCompleteHandler.
        var overlays = Add<CanvasHandler>(hud.Canvas);
        overlays.GameComplete = Label("LevelComplete", canvas, "Mission complete", false).gameObject;
        overlays.GameOver = Label("GameOver", canvas, "Mission failed", false).gameObject;
        overlays.Quit = Obj("QuitPanel", canvas, false);
        overlays.Setting = b.SettingPanel;
        overlays.CanvasesWhichYouWantToDisable = new[] { hud.Controls };
        return hud;
    }

    static GameObject BuildPlayer(Hud hud, out GameObject cameraRig, out GameObject mainCamera)
    {
        GameObject player = Obj("Player");
        player.tag = "Player";
        player.layer = PlayerLayer;
        Animator anim = States(player, "Locomotion");
        anim.AddStateBehaviour("Locomotion", new CanMoveBehaviour());
        // The upper-body layer 1 (resting in Empty) that weapon changes, reloads and typing play on.
        foreach (string state in new[] { "Empty", "ChangeWeapon", "Reload", "PistolReload", "Typing" })
            anim.AddState(state, 1, 1);
        // Layer 3 (resting in Empty) where the second gun button draws and puts away the left pistol.
        foreach (string state in new[] { "Empty", "Pistol_Equip", "Pistol_UnEquip" })
            anim.AddState(state, 1, 3);
        var body = Add<Rigidbody>(player);
        body.drag = 4;
        var capsule = Add<CapsuleCollider>(player);
        capsule.center = new Vector3(0, 0.9f, 0);
        capsule.height = 1.8f;
        capsule.radius = 0.35f;
        Add<CharacterStats>(player).team = Team.Team2;

        // Camera rig behind the player's shoulder at eye height: rig (look), pivot (shake), camera.
        cameraRig = Obj("CameraRig", player.transform, EyeHeight + new Vector3(0, 0, -3));
        Add<FreeCameraLook>(cameraRig);
        GameObject pivot = Obj("CameraPivot", cameraRig.transform);
        Add<ShakeCamera>(pivot);
        mainCamera = Obj("MainCamera", pivot.transform);
        mainCamera.tag = "MainCamera";
        Add<Camera>(mainCamera);
        Add<AudioListener>(mainCamera);
        Add<CameraCollision>(mainCamera);
        Add<CameraFilterPack_Blur_Bloom>(mainCamera).enabled = false;
        GameObject sniperCamera = Obj("SniperCamera", pivot.transform);
        Add<Camera>(sniperCamera);

        // The sight trigger the stealth kill and the dog use, and the auto-target sight: parts of the player, on the Default layer.
        GameObject sight = Trigger(Obj("PlayerSight", player.transform), 0, 12);
        var stealth = Add<Stealth>(sight);
        stealth.DisableButtonsDuringStealthKill = new GameObject[0];
        stealth.EnableWireGrip = new GameObject[0];
        stealth.DefaultCam = mainCamera;
        stealth.StealthCam = Obj("StealthCamera", player.transform, false);
        var dogSight = Add<DogSigth>(sight);
        dogSight.DogAttackButton = Obj("DogAttackButton", hud.Controls.transform, false);
        dogSight.PlayerSight = 60;
        GameObject autoTarget = Trigger(Obj("AutoTargetSight", player.transform), 0, 20);
        var autoSight = Add<PlayerAutoTargetSight>(autoTarget);
        autoSight.excludeLayers = Physics.DefaultRaycastLayers & ~(1 << PlayerLayer);
        autoSight.TargetCursor = Obj("TargetCursor", hud.Controls.transform, false);
        autoSight.CursorObj = Obj("Crosshair", hud.Controls.transform);
        autoSight.charStats = player.GetComponent<CharacterStats>();
        hud.Buttons.AutoTargetHandling = autoTarget;

        // The dog that follows the player.
        GameObject dog = Obj("Dog", player.transform, new Vector3(1, 0, -1));
        Clips(dog, "Idled", "Run", "Walk", "Attack", "Attack Jump", "Death01");
        Add<NavMeshAgent>(dog).speed = 3.5f;
        Add<CapsuleCollider>(dog).radius = 0.3f;
        var dogScript = Add<DogScript>(dog);
        dogScript.BloodEffect = Add<ParticleSystem>(Obj("Blood", dog.transform));
        dogScript.Player = player;
        dogScript.PlayerBack = Obj("PlayerBack", player.transform, new Vector3(0, 0, -1.5f));
        dogSight.Dog = dog;

        // The rifle: model, IK holders (child 0 right shoulder, child 1 left), muzzle, spawners.
        var weapon = new WeaponManager.WeaponReferenceBase
        {
            weaponID = "M4", Damage = 50, carryingAmmo = 90, maxAmmo = 120,
            weaponModel = Obj("M4", player.transform),
            ikHolder = IkHolder("AimHolder", player.transform),
            IkHolderWithoutAim = IkHolder("RestHolder", player.transform),
            muzzleLight = Obj("MuzzleLight", player.transform, false),
            bulletSpawner = Obj("BulletSpawner", player.transform, EyeHeight + new Vector3(0, 0, 0.5f)).transform,
            casingSpawner = Obj("CasingSpawner", player.transform, EyeHeight + new Vector3(0.1f, 0, 0.2f)).transform,
            weaponStats = new WeaponManager.WeaponStats { curBullets = 30, maxBullets = 30, fireRate = 0.1f },
            twoHandedWeapon = new WeaponManager.TwoHandedWeapon(),
        };
        weapon.muzzle = new[] { Add<ParticleSystem>(Obj("Muzzle", weapon.weaponModel.transform)) };
        weapon.weaponStats.shootSound = Add<AudioSource>(weapon.weaponModel);
        weapon.weaponStats.shootSound.playOnAwake = false;
        weapon.casingPrefab = Obj("Casing", null, false);
        Add<Rigidbody>(weapon.casingPrefab);

        // The player's scripts, driven by OptimizeCode.
        var control = Add<PlayerControl>(player);
        control.RightHandPos = Obj("RightHand", player.transform, new Vector3(0.3f, 1.2f, 0.3f)).transform;
        Add<InputHandler>(player).sniperValues.SniperCameraObj = sniperCamera;
        Add<StateManager>(player);
        var weapons = Add<WeaponManager>(player);
        weapons.Weapons = Pool(weapon, hud.WeaponImage.transform);
        weapons.WeaponIndex = 5; // the M4, kept by Init when no loadout is stored
        weapons.CanvasWeaponText = hud.WeaponText;
        weapons.CanvasWeaponImage = hud.WeaponImage;
        var shooting = Add<HandleShooting>(player);
        // The Bozoka's rocket: the one shown on the launcher, and the one it fires (a body, a collider, a sound, RocketLauncher).
        shooting.RPGModel = Obj("RPGModel", weapons.Weapons[14].weaponModel.transform);
        shooting.RPGPrefab = Obj("Rocket", Obj("Prefabs", null, false).transform);
        Add<Rigidbody>(shooting.RPGPrefab).useGravity = false;
        Add<SphereCollider>(shooting.RPGPrefab).radius = 0.2f;
        Add<AudioSource>(shooting.RPGPrefab);
        Add<RocketLauncher>(shooting.RPGPrefab);
        shooting.camPivot = pivot;
        shooting.CanvasWeaponText = hud.WeaponText;
        shooting.CanvasWeaponImage = hud.WeaponImage;
        shooting.ShootTextObj = hud.ShotText;
        shooting.HeadShootObj = hud.HeadShot;
        shooting.layerMask = Physics.DefaultRaycastLayers & ~(1 << PlayerLayer);
        shooting.muzzle = new ParticleSystem[0];
        shooting.muzzle2 = new ParticleSystem[0];
        Add<IK_Handler_Player>(player);
        Add<AnimationControl>(player);
        var audio = Add<CharacterAudioManager>(player);
        audio.effectsSource = Add<AudioSource>(player);
        audio.effects = new[] { new AudioClip { name = "empty_gun" } };
        Add<WeaponEffects>(player);
        var health = Add<PlayerHealth>(player);
        health.HealthBar = hud.HealthBar;
        health.Controlpanel = hud.Controls;
        health.BloodEffect = Obj("BloodEffect", hud.Canvas.transform, false);
        var driver = Add<OptimizeCode>(player);
        driver.DogScriptObj = dog;
        driver.DogSigthObj = sight;
        return player;
    }

    /// <summary>
    /// The guns WeaponManager.Init takes the loadout from: pistols at 0-4 (SWeaponSelectedIndex 1-5), the M4 at 5,
    /// rifles at 6-17 (WeaponSelectedIndex 1-12 in Init's order); the Bozoka at 14 holds one rocket. The others share the M4's holders, spawners and
    /// sound; each has its own model and a HUD icon, a label with its ID. The pistols also have a left-hand twin.
    /// </summary>
    static List<WeaponManager.WeaponReferenceBase> Pool(WeaponManager.WeaponReferenceBase m4, Transform icons)
    {
        var pool = new List<WeaponManager.WeaponReferenceBase>();
        foreach (string id in new[] { "Colt", "Walther", "Mauser", "Makarov", "Luger", "M4", "Mp40", "Bar", "Fg42",
            "M4Rifle", "Sniper(K98)", "Thomson", "M1Grand", "STG44", "Bozoka", "MG42", "Sniper", "BSMG" })
        {
            Label(id, icons, id);
            int magazine = pool.Count < 5 ? 8 : 30;
            pool.Add(id == "M4" ? m4 : new WeaponManager.WeaponReferenceBase
            {
                weaponID = id, Damage = 50, carryingAmmo = 3 * magazine, maxAmmo = 4 * magazine,
                weaponModel = Obj(id, m4.weaponModel.transform.parent, false),
                ikHolder = m4.ikHolder, IkHolderWithoutAim = m4.IkHolderWithoutAim, muzzleLight = m4.muzzleLight, muzzle = m4.muzzle,
                bulletSpawner = m4.bulletSpawner, casingSpawner = m4.casingSpawner, casingPrefab = m4.casingPrefab,
                weaponStats = new WeaponManager.WeaponStats { curBullets = magazine, maxBullets = magazine, fireRate = 0.1f, shootSound = m4.weaponStats.shootSound },
                twoHandedWeapon = pool.Count < 5 ? LeftTwin(id, m4) : new WeaponManager.TwoHandedWeapon(),
            });
        }
        // The Bozoka holds one rocket, as ButtonController.AmmoPickup refills it, and fires once a second (its launch waits 0.25 s).
        var bozoka = pool[14].weaponStats;
        bozoka.curBullets = bozoka.maxBullets = pool[14].carryingAmmo = 1;
        bozoka.fireRate = 1;
        return pool;
    }

    /// <summary>A pistol's twin for the left hand, hidden until SecondGunButton draws it: its model, muzzle, light and spawners.</summary>
    static WeaponManager.TwoHandedWeapon LeftTwin(string id, WeaponManager.WeaponReferenceBase m4)
    {
        GameObject model = Obj(id + "2", m4.weaponModel.transform.parent, false);
        return new WeaponManager.TwoHandedWeapon
        {
            weaponModel = model, muzzle = new[] { Add<ParticleSystem>(Obj("Muzzle", model.transform)) }, muzzleLight = Obj("MuzzleLight", model.transform, false),
            bulletSpawner = Obj("BulletSpawner", model.transform, EyeHeight + new Vector3(-0.3f, 0, 0.5f)).transform,
            casingSpawner = Obj("CasingSpawner", model.transform, EyeHeight + new Vector3(-0.4f, 0, 0.2f)).transform, casingPrefab = m4.casingPrefab,
        };
    }

    /// <summary>An IK holder with the right (child 0) and left (child 1) shoulder handlers.</summary>
    static GameObject IkHolder(string name, Transform player)
    {
        GameObject holder = Obj(name, player, EyeHeight);
        foreach (string side in new[] { "RightShoulder", "LeftShoulder" })
        {
            var handler = Add<IK_ShoulderHandler>(Obj(side, holder.transform));
            handler.HandTarget = Obj("Hand", handler.transform, new Vector3(0, 1.4f, 0.4f)).transform;
            handler.ElbowTarget = Obj("Elbow", handler.transform, new Vector3(0.3f, 1.2f, 0.1f)).transform;
        }
        return holder;
    }

    /// <summary>Level 2: kill the soldier guarding the harbour; the point behind him is a second way to finish.</summary>
    static void BuildLevel2(Transform level, Hud hud)
    {
        Transform objectives = hud.Objectives.transform.GetChild(0);
        var count = Add<EnemyCount>(Obj("KillAllEnemies", level));
        count.KillAllEnemies = true;
        count.EnemyLeft = hud.EnemyLeft;
        count.ObjectiveKillAllEnemies = objectives.GetChild(0).gameObject;
        Soldier("Soldier", count.transform, new Vector3(0, 0, 15));

        var points = Add<PointsCollection>(Obj("Objectives", level));
        GameObject point = Trigger(Obj("Point", Obj("Points", points.transform).transform, EyeHeight + new Vector3(0, 0, 30)), IgnoreRaycast, 2);
        Add<ParticleSystem>(point);
        Add<ParticleSystem>(Obj("Glow", point.transform));
        var goal = Add<PointCollision>(point);
        goal.Objective_Which_Is_Completed = objectives.GetChild(1).gameObject;
        goal.Hostage = new GameObject[0];
        points.Points = new[] { point };
    }

    /// <summary>Puts g on the layer with a trigger sphere of the radius: a sight or a point to reach.</summary>
    static GameObject Trigger(GameObject g, int layer, float radius)
    {
        g.layer = layer;
        var sphere = Add<SphereCollider>(g);
        sphere.isTrigger = true;
        sphere.radius = radius;
        return g;
    }

    /// <summary>An enemy soldier with its AI, behaviours, rifle and sight sphere.</summary>
    static void Soldier(string name, Transform parent, Vector3 position)
    {
        GameObject s = Obj(name, parent, position);
        s.layer = EnemyLayer;
        s.tag = "Enemy";
        States(s, "Idle", "Walk", "Run", "Aim", "Shoot", "Death");
        var capsule = Add<CapsuleCollider>(s);
        capsule.center = new Vector3(0, 0.9f, 0);
        capsule.height = 1.8f;
        capsule.radius = 0.4f;
        Add<NavMeshAgent>(s).speed = 3.5f;
        Add<CharacterStats>(s).team = Team.Team1;
        Add<CommonBehavior>(s);
        Add<ChaseBehavior>(s);
        Add<AttackBehavior>(s);
        Add<AlliesBehavior>(s);
        Add<UnitControl>(s);
        Add<AI.IKHandler>(s);
        Add<MinimapRadar.MinimapItem>(s);
        var gun = Add<AI.weaponmanager>(s);
        GameObject rifle = Obj("Rifle", s.transform, new Vector3(0.2f, 1.3f, 0.4f));
        gun.Weapons.Add(new AI.weaponmanager.Weapon
        {
            weaponModel = rifle,
            muzzleFlash = Add<ParticleSystem>(rifle),
            gunSound = Add<AudioSource>(rifle),
        });
        var ai = Add<EnemyAI>(s);
        ai.Weaponmanager = gun;
        ai.AfterDeadCollider = new GameObject[0];
        ai.excludeLayers = ~(1 << IgnoreRaycast);
        GameObject sight = Trigger(Obj("Sight", s.transform), IgnoreRaycast, 10);
        Add<EnemySightSphere>(sight);
        Obj("Model", s.transform); // child 2, hidden when a rocket's blast kills him
    }

    /// <summary>
    /// The intro dialogue: the canvas (closed at the end) holds the box, whose "Dialogue" object types the
    /// lines and takes the Next presses; the camera visits two dialogue shots meanwhile.
    /// </summary>
    static void BuildDialogue(Hud hud, GameObject mainCamera)
    {
        GameObject canvas = Obj("DialogueCanvas");
        Add<Canvas>(canvas);
        GameObject box = Obj("DialogueBox", canvas.transform);
        GameObject speaker = Obj("Dialogue", box.transform);
        Add<TypeWriterEffect>(speaker).delay = 0.03f;
        var dialogue = Add<DialogueHandling>(speaker);
        GameObject panel = Obj("Panel", speaker.transform);
        dialogue.ImageObj = Clips(Picture("Portrait", panel.transform).gameObject, "ImageOn", "ImageOff").gameObject;
        dialogue.HeadingObj = Clips(Label("Heading", panel.transform, "Commander").gameObject, "HeadingOn", "HeadingOff").gameObject;
        var line = Label("Line", panel.transform);
        Add<Localize>(line.gameObject);
        dialogue.TextObj = line.gameObject;
        dialogue.NextButtonObj = Clips(Obj("NextButton", panel.transform, false), "NextOn", "NextOff").gameObject;
        Add<Localize>(Label("Label", dialogue.NextButtonObj.transform, "Next").gameObject);
        dialogue.Text = new string[2];
        dialogue.Loading = Label("LoadingScreen", canvas.transform, "Loading...").gameObject;
        dialogue.ControlFreakCanvas = hud.Canvas;
        dialogue.MainCameraObj = mainCamera;
        dialogue.ObjectWhichYouWantToDisable = new[] { hud.Controls };
        dialogue.ObjectWhichYouWantToEnable = new GameObject[0];

        var shots = Add<CameraPositioningAccordingToDialogue>(Obj("DialogueShots"));
        shots.CameraObj = mainCamera;
        shots.DialoguePositions = new[] { Shot("Shot1", new Vector3(4, 3, 5), shots.transform), Shot("Shot2", new Vector3(-3, 2, 8), shots.transform) };
        dialogue.CameraObjPos = shots.gameObject;
    }

    /// <summary>A dialogue shot: switched on by the dialogue, its path moves the camera to a view of the soldier.</summary>
    static GameObject Shot(string name, Vector3 position, Transform parent)
    {
        GameObject shot = Obj(name, parent, false);
        GameObject view = Obj("View", shot.transform, position);
        view.transform.LookAt(new Vector3(0, 1, 15));
        Add<CameraPath>(shot).timePerPoint = 1;
        return shot;
    }
}
