/*
 * Builds a full player in code and checks how the game's player classes behave together: movement,
 * the stored loadout, switching and picking up weapons, firing and reloading, hits and the
 * kill-all counter, rockets, bombs and the melee takedown. BuildPlayer wires the root object,
 * camera rig, HUD, weapons, stealth, melee trigger and dog, while Enemy and KillAllCounter add the
 * opponents. Each test builds its player first and then drives the scene only through buttons,
 * input axes and the Engine's frame and second steps. It reads results from HUD text, component
 * fields and Animator parameters. Most tests finish by requiring Engine.Exceptions to be empty, so
 * an error thrown inside a frame fails the test even when the visible state looks right.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using W = WeaponManager.WeaponReferenceBase;

/// <summary>The player driven by OptimizeCode, his weapons, the rocket, the bombs and the melee takedown.</summary>
public class PlayerWeaponsTests : Scene
{
    const int PlayerLayer = 11, EnemyLayer = 15, WallLayer = 9;

    /// <summary>What the tests reach on the player built by BuildPlayer.</summary>
    class Rig
    {
        /// <summary>
        /// GameObjects the tests toggle or inspect; the HUD buttons start inactive, and StealthCam
        /// only becomes active during the takedown.
        /// </summary>
        public GameObject Player, Camera, HeadShot, RpgModel, MeleeButton, StealthCam;
        public StateManager State;
        public WeaponManager Weapons;
        public HandleShooting Shooting;
        public ButtonController Buttons;
        public FireButton Fire;
        public MeleeAttack Melee;
        public Animator Anim;
        public Text Ammo;
        public AudioSource Effects;
        /// <summary>
        /// The inactive holder that prefab templates hang under; RocketPrefab also parents the
        /// rocket here.
        /// </summary>
        public Transform Prefabs;
        /// <summary>
        /// Looks a weapon up by id in the WeaponManager's full list, not in AvailableWeapons; First
        /// throws InvalidOperationException for an id that BuildPlayer was not given.
        /// </summary>
        public W Weapon(string id) => Weapons.Weapons.First(w => w.weaponID == id);
    }

    /// <summary>
    /// 22050 mono samples at 44100 Hz give a half-second silent clip, so any sound field can hold a
    /// real clip.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 22050, 1, 44100, false);

    /// <summary>
    /// SetParent with worldPositionStays false keeps the child's local values, so localPos (zero by
    /// default) is an offset from the parent, as with the muzzle at 0.5 in front of its model.
    /// </summary>
    static GameObject Child(string name, Transform parent, Vector3 localPos = default)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = localPos;
        return g;
    }

    /// <summary>
    /// Each IK holder gets a right and a left shoulder child carrying IK_ShoulderHandler; a weapon
    /// needs one such holder for aiming and one for the relaxed pose.
    /// </summary>
    static GameObject IkHolder(string name, Transform parent)
    {
        var holder = Child(name, parent);
        Child("RightShoulder", holder.transform).AddComponent<IK_ShoulderHandler>();
        Child("LeftShoulder", holder.transform).AddComponent<IK_ShoulderHandler>();
        return holder;
    }

    /// <summary>
    /// A minimal player as a level holds it: the root carries OptimizeCode and the classes it drives, with a
    /// capsule on the player layer standing on the ground; a camera rig behind him; the HUD (buttons, fire
    /// button, ammo text, weapon icons); the dog OptimizeCode needs; one weapon per id (10 loaded, 20 carried,
    /// damage 40). Prefabs sit under an inactive holder. Statics that other levels leave behind are cleared
    /// here, as a fresh game start would have them.
    /// </summary>
    Rig BuildPlayer(params string[] ids)
    {
        // With no ids given, the player carries a single M4.
        if (ids.Length == 0) ids = new[] { "M4" };
        // The fire flag, empty-gun and reload-wait flags, singleton instances and tracking lists
        // are static, so a value left by an earlier test, such as a held fire button, would
        // otherwise carry into this one.
        FireButton.Fire = false; HandleShooting.emptyGun = false; HandleShooting.ReloadWait = false;
        StateManager.Instance = null; EnemiesManager.instance = null; EnemyCount.Instance = null;
        TutorialHandling.Instance = null; PointCollision.NextObj = null; EnemyAI.PlayerSoldr = null;
        DogSigth.trackingTargets.Clear(); IK_Handler_Player.TargetWieghtInverse = false;
        // Names the two layers, so that lookups by the names "Player" and "Enemy" resolve to 11
        // and 15.
        LayerMask.SetLayerName(PlayerLayer, "Player"); LayerMask.SetLayerName(EnemyLayer, "Enemy");

        var rig = new Rig();
        // A 400 by 400 box, one unit thick and centred at y -0.5, so its top face lies at y 0
        // where the player and soldiers stand.
        var ground = new GameObject("Ground").AddComponent<BoxCollider>();
        ground.size = new Vector3(400, 1, 400);
        ground.transform.position = new Vector3(0, -0.5f, 0);
        var prefabs = rig.Prefabs = new GameObject("Prefabs").transform;
        // Templates under the inactive holder stay out of the running scene; only their clones,
        // placed at the root, take part.
        prefabs.gameObject.SetActive(false);

        // Camera rig: ShakeCamera holder > camPivot > main camera, behind the player's shoulder.
        var shake = new GameObject("CameraHolder").AddComponent<ShakeCamera>();
        var pivot = Child("camPivot", shake.transform);
        rig.Camera = Child("MainCamera", pivot.transform, new Vector3(0, 1.6f, -3));
        rig.Camera.tag = "MainCamera";
        rig.Camera.AddComponent<Camera>();

        // HUD
        var hud = new GameObject("Canvas").transform;
        GameObject Hud(string name) => Child(name, hud);
        rig.Buttons = hud.gameObject.AddComponent<ButtonController>();
        var b = rig.Buttons;
        b.WatchAddButtonObj = Hud("WatchAdd"); b.JumpButtonObj = Hud("Jump"); b.TwoGunButtonObj = Hud("TwoGun");
        b.SniperZoomButton = Hud("SniperZoom"); b.StealthKillObj = Hud("StealthKill"); b.BombBlastButtonObj = Hud("BombBlast");
        // Starts with no remote bombs; the bomb test replaces this array with its own bomb.
        b.SniperSlider = Hud("SniperSlider"); b.CameraObj = rig.Camera; b.Bombs = new GameObject[0];
        b.RunButtonObj = Hud("Run"); b.RunButtonObj.AddComponent<Image>();
        // The two sprites the Run button's Image switches between; the movement test checks which
        // one is shown.
        b.RunTexture = new Sprite(); b.WalkTexture = new Sprite();
        b.BombRemainingTime = Child("Time", Hud("BombTimer").transform).AddComponent<Text>();
        // The timer panel starts hidden; the bomb test expects it to be shown while a timed bomb
        // is counting down and hidden again after the blast.
        b.BombRemainingTime.transform.parent.gameObject.SetActive(false);
        rig.Fire = Hud("Fire").AddComponent<FireButton>();
        rig.Ammo = Hud("AmmoText").AddComponent<Text>();
        var icons = Hud("WeaponIcons");
        rig.HeadShot = Hud("HeadShot"); rig.HeadShot.SetActive(false);
        rig.MeleeButton = Hud("Melee"); rig.MeleeButton.SetActive(false);
        var sounds = Hud("Sounds").AddComponent<SoundEffectsHelper>();
        sounds.audioSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.RPGBlast = Clip("RPGBlast"); sounds.AmmoPickupSound = Clip("AmmoPickup"); sounds.PunchingSound = Clip("Punch");
        sounds.KickSound = Clip("Kick"); sounds.LastKickSound = Clip("LastKick"); sounds.Die1 = Clip("Die1");

        // Player root
        var p = rig.Player = new GameObject("Player");
        p.tag = "Player";
        p.layer = PlayerLayer;
        var cap = p.AddComponent<CapsuleCollider>();
        cap.center = new Vector3(0, 1, 0);
        cap.radius = 0.3f;
        // Gravity is off, so the player's height never changes and the distances the movement test
        // measures come from walking and running alone.
        p.AddComponent<Rigidbody>().useGravity = false;
        rig.Anim = p.AddComponent<Animator>();
        rig.Anim.AddState("Locomotion");
        // Locomotion carries CanMoveBehaviour; the melee test plays this state last and expects
        // firing, IK and the weapon model to be back.
        rig.Anim.AddStateBehaviour("Locomotion", new CanMoveBehaviour());
        // The upper-body states sit on Animator layer 1, which is the layer the reload test reads
        // to find "Reload".
        foreach (var upperBody in new[] { "Empty", "Reload", "PistolReload", "ChangeWeapon" }) rig.Anim.AddState(upperBody, layer: 1);
        // The player is on Team2 and every Enemy soldier on Team1.
        p.AddComponent<CharacterStats>().team = Team.Team2;
        var health = p.AddComponent<PlayerHealth>();
        health.HealthBar = Hud("HealthBar").AddComponent<Image>();
        health.HealthBar.fillAmount = 1;
        health.Controlpanel = Hud("ControlPanel");
        var optimize = p.AddComponent<OptimizeCode>();
        p.AddComponent<PlayerControl>();
        p.AddComponent<AnimationControl>();
        p.AddComponent<IK_Handler_Player>();
        rig.Weapons = p.AddComponent<WeaponManager>();
        rig.Shooting = p.AddComponent<HandleShooting>();
        var audio = p.AddComponent<CharacterAudioManager>();
        // The player's effects source, which plays the empty_gun clip, the only clip in effects;
        // the empty-magazine test checks it is playing after a dry pull.
        rig.Effects = audio.effectsSource = p.AddComponent<AudioSource>();
        audio.effects = new[] { Clip("empty_gun") };
        rig.State = p.AddComponent<StateManager>();
        p.AddComponent<WeaponEffects>();
        p.AddComponent<InputHandler>();

        // Weapons: one model per id on the right hand, with its aim and relaxed IK holders.
        var hand = Child("RightHand", p.transform, new Vector3(0.3f, 1.4f, 0.3f)).transform;
        var casing = Child("Casing", prefabs);
        casing.AddComponent<Rigidbody>();
        foreach (var id in ids)
        {
            var model = Child(id, hand);
            var light = Child("MuzzleLight", model.transform);
            // Every weapon starts with 10 of 10 rounds loaded, 20 carried, 90 as maxAmmo, damage
            // 40 and a fire rate of 0.1. Tests override single fields through rig.Weapon(id)
            // before the first frame.
            rig.Weapons.Weapons.Add(new W
            {
                weaponID = id, weaponModel = model, ikHolder = IkHolder(id + "Aim", hand), IkHolderWithoutAim = IkHolder(id + "Relaxed", hand),
                muzzle = new ParticleSystem[0], muzzleLight = light, bulletSpawner = Child("Muzzle", model.transform, new Vector3(0, 0, 0.5f)).transform,
                casingSpawner = model.transform, casingPrefab = casing, carryingAmmo = 20, maxAmmo = 90, Damage = 40,
                twoHandedWeapon = new WeaponManager.TwoHandedWeapon(),
                weaponStats = new WeaponManager.WeaponStats { curBullets = 10, maxBullets = 10, fireRate = 0.1f, shootSound = model.AddComponent<AudioSource>() },
            });
            // Each weapon gets a HUD icon named after its id; the loadout test finds the active
            // icon by that name.
            Child(id, icons.transform);
        }
        // The ammo text object is given to both WeaponManager and HandleShooting; the tests read
        // the "loaded/carried" string from rig.Ammo.
        rig.Weapons.CanvasWeaponText = rig.Shooting.CanvasWeaponText = rig.Ammo.gameObject;
        rig.Weapons.CanvasWeaponImage = icons;
        rig.Shooting.camPivot = pivot;
        // Every layer bit is set except bit 11 (1 << 11 = 2048), so the player's own capsule is
        // left out of what the mask covers.
        rig.Shooting.layerMask = ~(1 << PlayerLayer);
        rig.Shooting.ShootTextObj = Hud("ShootText").AddComponent<Text>();
        rig.Shooting.HeadShootObj = rig.HeadShot;
        // A separate RPG model on the hand; the bazooka test expects it hidden once the rocket has
        // left.
        rig.RpgModel = Child("RPGModel", hand);
        rig.Shooting.RPGModel = rig.RpgModel;

        // Player children: stealth (needed by the dog and the melee), melee trigger, auto-target sight.
        var stealth = Child("Stealth", p.transform).AddComponent<Stealth>();
        // Empty arrays where a level would list objects.
        stealth.DisableButtonsDuringStealthKill = new GameObject[0];
        stealth.DefaultCam = rig.Camera;
        rig.StealthCam = Child("StealthCam", p.transform);
        rig.StealthCam.AddComponent<CameraCollision>();
        rig.StealthCam.AddComponent<Animator>();
        // The stealth camera starts inactive; the takedown test expects it active during the kill
        // and inactive once MeleeEnd has played.
        rig.StealthCam.SetActive(false);
        stealth.StealthCam = rig.StealthCam;
        rig.Melee = Child("Melee", p.transform).AddComponent<MeleeAttack>();
        rig.Melee.MeleeAttackButton = rig.MeleeButton;
        // The melee reach is a 1.5-radius trigger sphere at height 1; the takedown soldier stands
        // about 1.3 away on the ground plane, inside it.
        var reach = rig.Melee.gameObject.AddComponent<SphereCollider>();
        reach.isTrigger = true;
        reach.radius = 1.5f;
        reach.center = new Vector3(0, 1, 0);
        Child("AutoTarget", p.transform).AddComponent<PlayerAutoTargetSight>();

        // The dog that follows the player (OptimizeCode drives it).
        var sight = Child("DogSight", p.transform).AddComponent<DogSigth>();
        sight.DogAttackButton = Hud("DogAttack");
        var dog = new GameObject("Dog");
        dog.transform.position = new Vector3(-1, 0, -1);
        // The dog gets a NavMeshAgent and a legacy Animation with looping clips added under the
        // names "Idled", "Walk" and "Run".
        dog.AddComponent<NavMeshAgent>();
        var dogAnim = dog.AddComponent<Animation>();
        foreach (var clip in new[] { "Idled", "Walk", "Run" }) dogAnim.AddClip(new AnimationClip(clip, 1, WrapMode.Loop), clip);
        var dogScript = dog.AddComponent<DogScript>();
        dogScript.Player = p;
        // A point 1.5 behind the player, assigned to the dog as PlayerBack.
        dogScript.PlayerBack = Child("PlayerBack", p.transform, new Vector3(0, 0, -1.5f));
        sight.Dog = dog;
        // OptimizeCode gets both the dog and its sight object.
        optimize.DogScriptObj = dog;
        optimize.DogSigthObj = sight.gameObject;
        return rig;
    }

    /// <summary>
    /// A soldier as levels place them: on the enemy layer with its AI parts, an agent, an Animator and a map
    /// icon; children 0-2 are its sight sphere (kept small so it spots no one), its model and its weapon.
    /// </summary>
    static CharacterStats Enemy(Vector3 position, Transform parent = null)
    {
        var g = new GameObject("Soldier");
        // A soldier may be parented under a kill-all counter; passing false keeps the local
        // values, and the world position is then set on the next line.
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.position = position;
        g.layer = EnemyLayer;
        var cap = g.AddComponent<CapsuleCollider>();
        cap.center = new Vector3(0, 1, 0);
        cap.radius = 0.4f;
        // Each soldier carries the agent, Animator, stats, AI behaviours, IK handler and map item;
        // the takedown test checks that the agent and capsule are switched off on death.
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<Animator>();
        var stats = g.AddComponent<CharacterStats>();
        stats.team = Team.Team1;
        var ai = g.AddComponent<EnemyAI>();
        ai.AfterDeadCollider = new GameObject[0];
        g.AddComponent<CommonBehavior>();
        g.AddComponent<ChaseBehavior>();
        g.AddComponent<AttackBehavior>();
        g.AddComponent<AlliesBehavior>();
        g.AddComponent<AI.IKHandler>();
        g.AddComponent<MinimapRadar.MinimapItem>();
        // Child 0 is the sight trigger; the rocket test reads child 2, the weapon, to check it is
        // hidden after death.
        var sight = Child("Sight", g.transform).AddComponent<SphereCollider>();
        sight.isTrigger = true;
        sight.radius = 0.05f;
        sight.gameObject.AddComponent<EnemySightSphere>();
        Child("Model", g.transform);
        Child("Weapon", g.transform);
        return stats;
    }

    /// <summary>A kill-all level's counter: the soldiers to kill are its children.</summary>
    static EnemyCount KillAllCounter(out Text enemyLeft)
    {
        // Soldiers made with this counter's transform as parent are the ones it counts; the tests
        // expect Counter to equal that number after two frames.
        var count = Make<EnemyCount>("Enemies");
        count.KillAllEnemies = true;
        // The remaining-count Text, placed under its own panel object; tests compare its text with
        // the counter, for example "1" after one of two soldiers is killed.
        enemyLeft = Make<Text>("EnemyLeft", Make<Transform>("EnemyPanel"));
        count.EnemyLeft = enemyLeft;
        return count;
    }

    /// <summary>One press and release of the fire button, then the frames for the weapon to be ready again.</summary>
    static void PressFire(Rig rig, int framesAfter = 5)
    {
        // Passes null as event data to the press and the release, with one frame between them, so
        // a single shot is fired.
        rig.Fire.OnPointerDown(null);
        Engine.Frames(1);
        rig.Fire.OnPointerUp(null);
        // framesAfter defaults to 5; the bazooka test passes 10 so the rocket is out before it
        // checks.
        Engine.Frames(framesAfter);
    }

    // ---- Frame driver and movement ----

    [Fact]
    public void PlayerStartsRunningAfterASecondMovesWithTheJoystickAndTheRunButtonSwitchesToWalk()
    {
        var rig = BuildPlayer();
        // After two frames the player is grounded but not yet running.
        Engine.Frames(2);
        Assert.True(rig.Anim.GetBool("OnGround"));
        Assert.False(rig.State.Run);

        Engine.Seconds(1);
        Assert.True(rig.State.Run);
        // Once running, PlayerControl is expected to report a speed of 0.33 and the Animator's Run
        // float 1.
        Assert.Equal(0.33f, PlayerControl.Instance.speed);
        Assert.Equal(1f, rig.Anim.GetFloat("Run"));
        // While running, the Run button shows the walk sprite.
        Assert.Same(rig.Buttons.WalkTexture, rig.Buttons.RunButtonObj.GetComponent<Image>().sprite);

        Input.SetAxis("Vertical", 1);
        float z = rig.Player.transform.position.z;
        Engine.Seconds(1);
        Assert.True(rig.State.Moving);
        // One second of full forward input while running must move the player between 6 and 7.2
        // along z, with no sideways drift beyond 0.01.
        Assert.InRange(rig.Player.transform.position.z - z, 6f, 7.2f);
        Assert.InRange(Mathf.Abs(rig.Player.transform.position.x), 0f, 0.01f);

        // RunButton switches back to walking; one second of walking must then cover 2.7 to 3.3.
        rig.Buttons.RunButton();
        Assert.False(rig.State.Run);
        Assert.Equal(0f, rig.Anim.GetFloat("Run"));
        z = rig.Player.transform.position.z;
        Engine.Seconds(1);
        Assert.InRange(rig.Player.transform.position.z - z, 2.7f, 3.3f);

        Input.SetAxis("Vertical", 0);
        Engine.Frames(2);
        // Two frames after the axis returns to 0, Moving is false again.
        Assert.False(rig.State.Moving);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Loadout ----

    /// <summary>The weapon pool of the tests' levels: pistols first (picked by SWeaponSelectedIndex 1-5), then rifles.</summary>
    static readonly string[] Pool = { "Colt", "Walther", "Luger", "Mauser", "Makarov", "M4", "Thomson" };

    [Fact]
    public void LoadoutTakesTheStoredPistolAndRifleAndStartsOnTheRifle()
    {
        // SWeaponSelectedIndex 2 is expected to pick Walther (Pool index 1), and
        // WeaponSelectedIndex 4 to pick Thomson. With LevelSelected 3 the player starts on the
        // rifle, in slot 1 of the two available weapons.
        PlayerPrefs.SetInt("SWeaponSelectedIndex", 2);
        PlayerPrefs.SetInt("WeaponSelectedIndex", 4);
        PlayerPrefs.SetInt("LevelSelected", 3);
        var rig = BuildPlayer(Pool);
        rig.Weapon("Thomson").weaponStats.curBullets = 30;
        rig.Weapon("Thomson").carryingAmmo = 60;
        Engine.Frames(1);

        Assert.Equal(new[] { "Walther", "Thomson" }, rig.Weapons.AvailableWeapons.Select(w => w.weaponID));
        Assert.Equal("Thomson", rig.Weapons.ReturnCurrentWeapon().weaponID);
        Assert.Equal(1, rig.Weapons.WeaponIndex);
        // The HUD shows the loaded and carried rounds, the 30 and 60 set just above.
        Assert.Equal("30/60", rig.Ammo.text);
        // Only the current weapon's model and its HUD icon are active; the other six are hidden.
        Assert.Equal(new[] { "Thomson" }, Pool.Where(id => rig.Weapon(id).weaponModel.activeSelf));
        Assert.Equal(new[] { "Thomson" }, rig.Weapons.CanvasWeaponImage.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.True(rig.Anim.GetBool("RifleLocomotion"));
        // The two-gun button stays hidden while a rifle is in hand; the next test expects it shown
        // for the starting pistol.
        Assert.False(rig.Buttons.TwoGunButtonObj.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Weapon switch and pickup ----

    [Fact]
    public void NextAndPreviousButtonsSwitchSlotsAndAPickedUpWeaponJoinsThem()
    {
        // SWeaponSelectedIndex 1 is expected to pick Colt, and with LevelSelected 1 the player
        // starts on the pistol.
        PlayerPrefs.SetInt("SWeaponSelectedIndex", 1);
        PlayerPrefs.SetInt("WeaponSelectedIndex", 4);
        PlayerPrefs.SetInt("LevelSelected", 1);
        var rig = BuildPlayer(Pool);
        rig.Weapon("M4").weaponStats.curBullets = 25;
        Engine.Frames(1);
        Assert.Equal("Colt", rig.Weapons.ReturnCurrentWeapon().weaponID);
        Assert.True(rig.Anim.GetBool("PistolLocomotion"));
        Assert.True(rig.Buttons.TwoGunButtonObj.activeSelf);

        // From Colt, NextButton must select Thomson, showing its model, hiding Colt's, setting
        // RifleLocomotion and ChangeWeapon, and hiding the two-gun button.
        rig.Buttons.NextButton();
        Engine.Frames(1);
        Assert.Equal("Thomson", rig.Weapons.ReturnCurrentWeapon().weaponID);
        Assert.True(rig.Weapon("Thomson").weaponModel.activeSelf);
        Assert.False(rig.Weapon("Colt").weaponModel.activeSelf);
        Assert.True(rig.Anim.GetBool("RifleLocomotion"));
        Assert.True(rig.Anim.GetBool("ChangeWeapon"));
        Assert.False(rig.Buttons.TwoGunButtonObj.activeSelf);

        // PreviousButton goes back to Colt and shows its model again.
        rig.Buttons.PreviousButton();
        Engine.Frames(1);
        Assert.Equal("Colt", rig.Weapons.ReturnCurrentWeapon().weaponID);
        Assert.True(rig.Weapon("Colt").weaponModel.activeSelf);

        // A pickup lying where the player stands.
        var pickup = Make<EquibWeapon>("M4Pickup");
        // WeaponIndex 5 is M4's position in Pool, which BuildPlayer adds to the weapon list in
        // order.
        pickup.WeaponIndex = 5;
        pickup.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        pickup.gameObject.AddComponent<MinimapRadar.MinimapItem>();
        Engine.Frames(2);
        // Unity's == on a destroyed object compares equal to null, so this checks that the pickup
        // was destroyed after being taken.
        Assert.True(pickup == null);
        Assert.Contains(rig.Weapon("M4"), rig.Weapons.AvailableWeapons);
        // The picked-up M4 joins Colt and Thomson, making three slots.
        Assert.Equal(3, rig.Weapons.AvailableWeapons.Count);
        // The pickup is taken in hand.
        Assert.Equal("M4", rig.Weapons.ReturnCurrentWeapon().weaponID);
        // The pickup is put in hand: 25 loaded, set above, and the 20 carried that BuildPlayer
        // gives every weapon.
        Assert.Equal("25/20", rig.Ammo.text);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Firing, ammo text, reload, empty gun ----

    [Fact]
    public void FireButtonShootsUpdatesTheAmmoTextAndKeepsFiringWhileHeld()
    {
        var rig = BuildPlayer();
        rig.Weapon("M4").weaponStats.curBullets = 30;
        // A 30-round magazine for this test, so one shot takes the text from "30/20" to "29/20".
        rig.Weapon("M4").weaponStats.maxBullets = 30;
        Engine.Frames(2);
        Assert.Equal("30/20", rig.Ammo.text);

        PressFire(rig);
        Assert.Equal("29/20", rig.Ammo.text);
        Assert.Equal(29, rig.Weapon("M4").weaponStats.curBullets);
        Assert.True(rig.Weapon("M4").weaponStats.shootSound.isPlaying);
        Assert.True(rig.State.Aim);
        // A shot spawns a clone of the casing template, found by its "(Clone)" name.
        Assert.NotNull(GameObject.Find("Casing(Clone)"));

        // Holding fire for one second at a fire rate of 0.1 allows about ten shots; from 29, the
        // range 19 to 23 accepts 6 to 10 shots.
        rig.Fire.OnPointerDown(null);
        Engine.Seconds(1);
        rig.Fire.OnPointerUp(null);
        int left = rig.Shooting.curBullets;
        Assert.InRange(left, 19, 23);
        Assert.Equal(left + "/20", rig.Ammo.text);
        // After release no more rounds are used, so the count holds for another second.
        Engine.Seconds(1);
        Assert.Equal(left, rig.Shooting.curBullets);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// An empty magazine clicks on the first pull; the next pull reloads from the carried ammo, or, with none
    /// carried, offers the ammo ad for 5 seconds.
    /// </summary>
    [Fact]
    public void EmptyMagazineClicksFirstThenReloadsFromCarriedAmmoOrOffersTheAd()
    {
        var rig = BuildPlayer();
        // One round loaded and 5 carried: the first pull fires it, leaving "0/5".
        rig.Weapon("M4").weaponStats.curBullets = 1;
        rig.Weapon("M4").carryingAmmo = 5;
        Engine.Frames(2);
        PressFire(rig);
        Assert.Equal("0/5", rig.Ammo.text);

        // The first pull on an empty magazine only clicks: the effects source plays and emptyGun
        // is set, with no reload and no change to the text.
        PressFire(rig);
        Assert.True(rig.Effects.isPlaying);
        Assert.True(HandleShooting.emptyGun);
        Assert.False(rig.State.Reloading);
        Assert.Equal("0/5", rig.Ammo.text);

        // The next pull reloads: all 5 carried rounds go in, giving "5/0", and layer 1 plays
        // Reload.
        PressFire(rig);
        Assert.True(rig.State.Reloading);
        Assert.Equal("5/0", rig.Ammo.text);
        Assert.Equal(5, rig.Shooting.curBullets);
        Assert.Equal(0, rig.Weapon("M4").carryingAmmo);
        Assert.True(rig.Anim.GetCurrentAnimatorStateInfo(1).IsName("Reload"));
        // The ad button stays hidden while carried rounds were available.
        Assert.False(rig.Buttons.WatchAddButtonObj.activeSelf);

        // Once the reload clip has played through, the gun fires again.
        Engine.Seconds(1);
        Assert.False(rig.State.Reloading);
        PressFire(rig);
        Assert.Equal("4/0", rig.Ammo.text);

        // Nothing carried: the second empty pull offers the ad instead.
        Engine.Reset();
        // A second player is built for the no-ammo case, with an empty magazine and nothing
        // carried.
        rig = BuildPlayer();
        rig.Weapon("M4").weaponStats.curBullets = 0;
        rig.Weapon("M4").carryingAmmo = 0;
        Engine.Frames(2);
        PressFire(rig);
        Assert.False(rig.Buttons.WatchAddButtonObj.activeSelf);
        // With nothing to reload, the second pull shows the ad button instead, with no shooting
        // and no reload started.
        PressFire(rig);
        Assert.True(rig.Buttons.WatchAddButtonObj.activeSelf);
        Assert.False(rig.State.Shoot);
        Assert.False(rig.State.Reloading);
        Assert.Equal("0/0", rig.Ammo.text);
        // The ad button is hidden again after 5 seconds.
        Engine.Seconds(5);
        Assert.False(rig.Buttons.WatchAddButtonObj.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Hits ----

    [Fact]
    public void ShotAtAnEnemyInTheSightsDamagesItAndSetsItChasingThePlayer()
    {
        var rig = BuildPlayer();
        // The soldier stands 10 ahead along z, straight in front of the camera's starting view.
        var enemy = Enemy(new Vector3(0, 0, 10));
        Engine.Frames(2);

        PressFire(rig);
        // One shot of damage 40 leaves 60 of the soldier's health.
        Assert.Equal(60f, enemy.health);
        // The shoot text shows the name of the object hit, here the soldier's root.
        Assert.Equal("Soldier", rig.Shooting.ShootTextObj.text);
        Assert.True(enemy.alert);
        // The hit alerts the soldier fully and sets it chasing the player's own CharacterStats.
        Assert.Equal(100f, enemy.alertLevel);
        var ai = enemy.GetComponent<EnemyAI>();
        Assert.Same(rig.Player.GetComponent<CharacterStats>(), ai.target);
        Assert.Equal(EnemyAI.AIstates.chase, ai.aiStates);
        Assert.False(enemy.dead);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// In a kill-all level a soldier killed by bullets lowers the counter once; shots into the
    /// body afterwards do not count again, and a soldier that raises the alarm (AlarmEnemies) is not counted.
    /// </summary>
    [Fact]
    public void KillsByBulletsAreCountedOncePerSoldierAndAlarmSoldiersAreNotCounted()
    {
        var rig = BuildPlayer();
        // Damage 60 takes two shots per soldier: 100 goes to 40, then to -20.
        rig.Weapon("M4").Damage = 60;
        var counter = KillAllCounter(out var left);
        var soldier = Enemy(new Vector3(0, 0, 10), counter.transform);
        var alarm = Enemy(new Vector3(6, 0, 10), counter.transform);
        alarm.GetComponent<EnemyAI>().AlarmEnemies = true;
        Engine.Frames(2);
        // Two soldiers are children of the counter, so it starts at 2, the alarm soldier included.
        Assert.Equal(2, counter.Counter);

        // The first shot only wounds, so the count is unchanged. The second kills, lowering it to
        // 1 and removing the soldier from EnemiesManager.
        PressFire(rig);
        Assert.Equal(2, counter.Counter);
        PressFire(rig);
        Assert.True(soldier.dead);
        Assert.Equal(1, counter.Counter);
        Assert.Equal("1", left.text);
        Assert.DoesNotContain(soldier.GetComponent<EnemyAI>(), EnemiesManager.instance.AllEnemies);
        // A third shot into the dead soldier must not lower the count again.
        PressFire(rig);
        Assert.Equal(1, counter.Counter);

        // Turns the camera to the alarm soldier at head height, 1.6 above its feet; two shots kill
        // it without changing the count.
        rig.Camera.transform.LookAt(alarm.transform.position + Vector3.up * 1.6f);
        PressFire(rig);
        PressFire(rig);
        Assert.True(alarm.dead);
        Assert.Equal(1, counter.Counter);
        Assert.Equal("1", left.text);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>The reload button fills the magazine only with the rounds carried.</summary>
    [Fact]
    public void ReloadButtonLoadsOnlyTheRoundsCarried()
    {
        var rig = BuildPlayer();
        // The magazine holds 30 and only 5 rounds are carried.
        rig.Weapon("M4").weaponStats.maxBullets = 30;
        rig.Weapon("M4").carryingAmmo = 5;
        Engine.Frames(2);
        // The reload tops the 10 loaded rounds up with all 5 carried: 10 + 5 = 15 loaded, 0 left,
        // "15/0".
        rig.Shooting.ReloadButton();
        Assert.Equal("15/0", rig.Ammo.text);
        Assert.Equal(15, rig.Shooting.curBullets);
    }

    /// <summary>A wounding hit on a flesh collider leaves the living soldier on the map.</summary>
    [Fact]
    public void WoundingHitOnAFleshColliderKeepsTheSoldiersMapIcon()
    {
        var rig = BuildPlayer();
        var enemy = Enemy(new Vector3(0, 0, 10));
        // Gives the soldier a map icon so the test can check afterwards that it was not destroyed.
        var icon = enemy.GetComponent<MinimapRadar.MinimapItem>().icon = new GameObject("Icon");
        // The arm box sits 0.6 in front of the soldier; its front face at z 9.35 is nearer than
        // the capsule's front at 9.6, so the shot hits the arm first.
        var flesh = Child("Arm", enemy.transform, new Vector3(0, 1, -0.6f));
        flesh.tag = "Flesh";
        flesh.AddComponent<BoxCollider>().size = new Vector3(1, 2, 0.1f);
        Engine.Frames(2);
        PressFire(rig);
        Assert.Equal(60f, enemy.health);
        Assert.True(icon != null);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A character with no EnemyAI and no map icon is wounded and killed by shots without an error.</summary>
    [Fact]
    public void ShotsAtACharacterWithNoEnemyAIWoundAndKillIt()
    {
        var rig = BuildPlayer();
        // A bare object with a capsule and CharacterStats but no EnemyAI or map item.
        var target = new GameObject("Civilian");
        target.transform.position = new Vector3(0, 0, 10);
        target.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        var stats = target.AddComponent<CharacterStats>();
        Engine.Frames(2);
        PressFire(rig);
        // Three hits of 40 take health from 100 to 60, then 20, then -20, and the character is
        // dead.
        Assert.Equal(60f, stats.health);
        Assert.Empty(Engine.Exceptions);
        PressFire(rig);
        PressFire(rig);
        Assert.True(stats.dead);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// A soldier killed by a headshot is not counted again by a hit on his back. The headshot
    /// reads the soldier at the scene's root, as spawned soldiers stand; one other soldier is left to kill.
    /// </summary>
    [Fact]
    public void HeadshotKillIsCountedOnceWhenTheBackIsHitAfter()
    {
        var rig = BuildPlayer();
        var counter = KillAllCounter(out var left);
        // The counter's only child is this distant soldier, so the count starts at 1.
        Enemy(new Vector3(0, 0, 80), counter.transform);
        // The target soldier stands at the scene root, outside the counter, yet the test expects
        // the headshot kill to bring the counter to 0.
        var soldier = Enemy(new Vector3(0, 0, 10));
        // The head box is named "mixamorig:Head" and sits at world (0, 1.4, 9.4), in front of the
        // capsule on the player's side.
        Child("mixamorig:Head", soldier.transform, new Vector3(0, 1.4f, -0.6f)).AddComponent<BoxCollider>().size = new Vector3(1, 0.6f, 0.1f);
        var back = Child("EnemyBack", soldier.transform, new Vector3(0, 0.5f, -0.6f));
        back.AddComponent<BoxCollider>().size = new Vector3(1, 0.6f, 0.1f);
        Engine.Frames(2);
        // Gives the HUD's SoundEffectsHelper the headshot clip and text object that BuildPlayer
        // leaves unset.
        SoundEffectsHelper.Instance.HeadShoot = Clip("HeadShot");
        SoundEffectsHelper.Instance.HeadShootObj = Child("HeadShotText", rig.HeadShot.transform.parent);
        // Aims at the head box's centre; one shot is expected to bring health to exactly 0.
        rig.Camera.transform.LookAt(soldier.transform.position + new Vector3(0, 1.4f, -0.6f));
        PressFire(rig);
        Assert.Equal(0f, soldier.health);
        Assert.Equal(0, counter.Counter);
        // Aims at the back box and shoots; the shoot text names EnemyBack, and the counter and its
        // text stay at 0.
        rig.Camera.transform.LookAt(back.transform.position);
        PressFire(rig);
        Assert.Equal("EnemyBack", rig.Shooting.ShootTextObj.text);
        Assert.Equal(0, counter.Counter);
        Assert.Equal("0", left.text);
    }

    // ---- Rocket ----

    /// <summary>The rocket prefab: a small solid ball with a body, a sound source and RocketLauncher.</summary>
    static GameObject RocketPrefab(Rig rig)
    {
        var rocket = Child("Rocket", rig.Prefabs);
        // Gravity off with a 0.2 sphere collider, so the rocket flies straight and collides as a
        // ball.
        rocket.AddComponent<Rigidbody>().useGravity = false;
        rocket.AddComponent<SphereCollider>().radius = 0.2f;
        rocket.AddComponent<AudioSource>();
        rocket.AddComponent<RocketLauncher>();
        // Sets the template HandleShooting spawns rockets from; the wall and blast tests also
        // clone it directly.
        rig.Shooting.RPGPrefab = rocket;
        return rocket;
    }

    /// <summary>
    /// After the rocket kill, with a picked-up pistol in each hand, the left gun's hit is read from its own
    /// ray, not the right gun's: it aims from its own muzzle at the point the right gun aims at, not along
    /// the last rocket's line back behind the player.
    /// </summary>
    [Fact]
    public void BazookaLaunchesARocketThatKillsTheSoldierItHits()
    {
        var rig = BuildPlayer("Bozoka", "Colt");
        // One rocket loaded and one carried.
        rig.Weapon("Bozoka").weaponStats.curBullets = 1;
        rig.Weapon("Bozoka").carryingAmmo = 1;
        RocketPrefab(rig);
        var enemy = Enemy(new Vector3(0, 0, 10));
        Engine.Frames(2);
        Assert.Equal("1/1", rig.Ammo.text);

        PressFire(rig, 10);
        // Firing hides the RPG model on the hand and leaves "0/1".
        Assert.False(rig.RpgModel.activeSelf);
        Assert.Equal("0/1", rig.Ammo.text);
        Engine.Seconds(0.5f);
        Assert.True(enemy.dead);
        // The blast kills the soldier with health below zero and hides its weapon, child 2. The
        // rocket clone must be gone by then.
        Assert.True(enemy.health < 0);
        Assert.False(enemy.transform.GetChild(2).gameObject.activeSelf);
        Assert.Null(GameObject.Find("Rocket(Clone)"));

        // A left-hand Colt model mirrored to x -0.3, used as both model and bullet spawner of the
        // second gun.
        var left = Child("Colt2", rig.Player.transform, new Vector3(-0.3f, 1.4f, 0.3f));
        rig.Weapon("Colt").twoHandedWeapon = new WeaponManager.TwoHandedWeapon { weaponModel = left, bulletSpawner = left.transform, muzzle = new ParticleSystem[0] };
        var pickup = Make<EquibWeapon>("ColtPickup");
        // WeaponIndex 1 is Colt's place in this player's list of Bozoka and Colt.
        pickup.WeaponIndex = 1;
        pickup.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        pickup.gameObject.AddComponent<MinimapRadar.MinimapItem>();
        // One soldier 15 behind the player and one 5 in front.
        var behind = Enemy(new Vector3(0, 0, -15));
        var front = Enemy(new Vector3(0, 0, 5));
        Engine.Frames(2);
        // Turns on the second gun, then fires once.
        rig.Buttons.SecondGunButton();
        PressFire(rig);
        // The left gun hits the soldier in front, not the one behind along the rocket's backward direction.
        Assert.Equal(100f - 40 - 50, front.health);
        Assert.Equal(100f, behind.health);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>The rocket is spawned facing along the line to the screen centre.</summary>
    [Fact]
    public void RocketLeavesTheLauncherFacingTheScreenCentre()
    {
        var rig = BuildPlayer("Bozoka");
        RocketPrefab(rig);
        Engine.Frames(2);
        rig.Fire.OnPointerDown(null);
        GameObject rocket = null;
        // Holds fire and polls up to 15 frames for the rocket clone to appear.
        for (int i = 0; i < 15 && rocket == null; i++) { Engine.Frames(1); rocket = GameObject.Find("Rocket(Clone)"); }
        // The point 100 units out along the camera's centre ray; the rocket's forward must be
        // within 2 degrees of the line from the rocket to it.
        var aim = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 100));
        Assert.True(Vector3.Angle(rocket.transform.forward, aim - rocket.transform.position) < 2);
    }

    /// <summary>One contact runs the blast once, so each soldier in range is counted once.</summary>
    [Fact]
    public void RocketHittingAWallNearOneSoldierLowersTheKillAllCounterByOne()
    {
        var rig = BuildPlayer();
        var rocket = RocketPrefab(rig);
        var counter = KillAllCounter(out var left);
        var near = Enemy(new Vector3(3, 0, 12), counter.transform);
        // A second soldier far off at z 80, so the counter starts at 2 and the blast can lower it
        // only by one.
        Enemy(new Vector3(0, 0, 80), counter.transform);
        var wall = new GameObject("Wall").AddComponent<BoxCollider>();
        // The wall is 4 wide, 3 high and 0.5 thick, centred at z 10 on layer 9. The near soldier
        // stands 3 to the side and 2 beyond it.
        wall.gameObject.layer = WallLayer;
        wall.size = new Vector3(4, 3, 0.5f);
        wall.transform.position = new Vector3(0, 1.5f, 10);
        Engine.Frames(2);
        Assert.Equal(2, counter.Counter);

        // The rocket is cloned straight in front of the wall, 2 short of its centre, without the
        // launcher being involved.
        Object.Instantiate(rocket, new Vector3(0, 1.4f, 8), Quaternion.identity);
        Engine.Seconds(0.5f);
        Assert.True(near.dead);
        Assert.Equal(1, counter.Counter);
        Assert.Equal("1", left.text);
        // A second rocket does not count the body again.
        Object.Instantiate(rocket, new Vector3(0, 1.4f, 8), Quaternion.identity);
        Engine.Seconds(0.5f);
        Assert.Equal(1, counter.Counter);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>The blast gives the soldiers the player's CharacterStats as target.</summary>
    [Fact]
    public void RocketBlastTurnsTheSoldiersItHitsOnThePlayer()
    {
        var rig = BuildPlayer();
        var rocket = RocketPrefab(rig);
        var enemy = Enemy(new Vector3(0, 0, 10));
        Engine.Frames(2);

        // A rocket cloned 2 short of the soldier kills it and leaves its AI targeting the player's
        // CharacterStats.
        Object.Instantiate(rocket, new Vector3(0, 1.4f, 8), Quaternion.identity);
        Engine.Seconds(0.5f);
        Assert.True(enemy.dead);
        Assert.Same(rig.Player.GetComponent<CharacterStats>(), enemy.GetComponent<EnemyAI>().target);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Timed bomb and remote bomb ----

    [Fact]
    public void TimedBombCountsDownAndBlastsAndTheRemoteBombBlastsOnTheButton()
    {
        var rig = BuildPlayer();
        var timed = Make<Bomb>("TimedBomb");
        // The timed bomb counts down from 3 seconds, 20 ahead of the player; the first soldier is
        // about 5.4 from it, and the player 20 away.
        timed.timeRemaining = 3;
        timed.transform.position = new Vector3(0, 0, 20);
        var first = Enemy(new Vector3(2, 0, 25));
        var remote = new GameObject("RemoteBomb");
        remote.transform.position = new Vector3(0, 0, -25);
        // The remote bomb is 25 behind the player, listed in the button controller's Bombs, with
        // the second soldier about 4.2 from it.
        rig.Buttons.Bombs = new[] { remote };
        var second = Enemy(new Vector3(3, 0, -28));
        Engine.Frames(2);
        var panel = rig.Buttons.BombRemainingTime.transform.parent.gameObject;
        Assert.True(panel.activeSelf);

        Engine.Seconds(1.5f);
        // After 1.5 of the 3 seconds the timer text is expected to read "2", with nothing blown up
        // yet.
        Assert.Equal("2", rig.Buttons.BombRemainingTime.text);
        Assert.False(first.dead);
        // By 3.1 seconds the timed bomb has blasted: the first soldier is dead, and the bomb and
        // timer panel are hidden. The far soldier is untouched.
        Engine.Seconds(1.6f);
        Assert.True(first.dead);
        Assert.True(first.health < 0);
        Assert.False(timed.gameObject.activeSelf);
        Assert.False(panel.activeSelf);
        Assert.False(second.dead);

        // BlastBomb sets off the remote bomb within one frame, then hides the bomb and the blast
        // button.
        rig.Buttons.BlastBomb();
        Engine.Frames(1);
        Assert.True(second.dead);
        Assert.False(remote.activeSelf);
        Assert.False(rig.Buttons.BombBlastButtonObj.activeSelf);
        // The player, 25 from each blast, keeps a full health bar.
        Assert.Equal(1f, rig.Player.GetComponent<PlayerHealth>().HealthBar.fillAmount);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Melee takedown ----

    [Fact]
    public void MeleeTakedownKillsTheSoldierInReachAndTheEndOfTheAnimationGivesControlBack()
    {
        var rig = BuildPlayer();
        // The takedown states of the player's controller.
        rig.Anim.AddStateBehaviour("MeleeHit", new MeeleRotateTowardsPlayer());
        rig.Anim.AddStateBehaviour("MeleeKick", new MeeleKickPosAdjust());
        rig.Anim.AddStateBehaviour("MeleeEnd", new MeelePlayerAnimComplete());
        // The soldier stands 0.5 to the side and 1.2 ahead, turned 180 degrees to face the player,
        // and already targets him.
        var enemy = Enemy(new Vector3(0.5f, 0, 1.2f));
        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        enemy.GetComponent<EnemyAI>().target = rig.Player.GetComponent<CharacterStats>();
        Engine.Frames(2);
        // Within two frames the melee trigger finds the soldier, shows the melee button and sets
        // it as Target.
        Assert.True(rig.MeleeButton.activeSelf);
        Assert.Same(enemy.gameObject, rig.Melee.Target);

        // Pressing melee kills the soldier at once and switches off its capsule and agent. It also
        // hides the button, blocks firing, turns off IK, hides the weapon, shows the stealth
        // camera and sets both Animators' melee flags.
        rig.Melee.MeeleAttackButtonFunc();
        Assert.True(enemy.dead);
        Assert.False(enemy.GetComponent<CapsuleCollider>().enabled);
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
        Assert.False(rig.MeleeButton.activeSelf);
        Assert.False(rig.Shooting.FireEnabled);
        Assert.False(IK_Handler_Player.Instance.ActiveIK);
        Assert.False(rig.Weapon("M4").weaponModel.activeSelf);
        Assert.True(rig.StealthCam.activeSelf);
        Assert.True(rig.Anim.GetBool("Melee"));
        Assert.True(enemy.GetComponent<Animator>().GetBool("MeeleHits"));
        // The player is moved to (0.3, 0, 0.2), which is 0.2 less in x and 1.0 less in z than the
        // soldier at (0.5, 0, 1.2).
        Assert.True(Vector3.Distance(rig.Player.transform.position, new Vector3(0.3f, 0, 0.2f)) < 0.01f);
        Assert.DoesNotContain(enemy.GetComponent<EnemyAI>(), EnemiesManager.instance.AllEnemies);

        rig.Anim.Play("MeleeHit");
        // The player is turned 90 degrees away before MeleeHit runs, so ten frames must turn him
        // back to within 2 degrees of the flat line to the soldier.
        rig.Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Frames(10);
        Vector3 toEnemy = enemy.transform.position - rig.Player.transform.position;
        Assert.True(Vector3.Angle(rig.Player.transform.forward, new Vector3(toEnemy.x, 0, toEnemy.z)) < 2);
        rig.Anim.Play("MeleeKick");
        // Entering MeleeKick moves the player to (0.1, 0, -0.2), another 0.2 back in x and 0.4 in
        // z.
        Assert.True(Vector3.Distance(rig.Player.transform.position, new Vector3(0.1f, 0, -0.2f)) < 0.01f);
        rig.Anim.Play("MeleeEnd");
        // After MeleeEnd and Locomotion, firing, IK, the weapon model and normal camera are back,
        // the Melee flag is cleared and Target is null.
        rig.Anim.Play("Locomotion");
        Assert.True(rig.Shooting.FireEnabled);
        Assert.True(IK_Handler_Player.Instance.ActiveIK);
        Assert.True(rig.Weapon("M4").weaponModel.activeSelf);
        Assert.False(rig.StealthCam.activeSelf);
        Assert.False(rig.Anim.GetBool("Melee"));
        Assert.Null(rig.Melee.Target);
        Assert.Empty(Engine.Exceptions);
    }
}
