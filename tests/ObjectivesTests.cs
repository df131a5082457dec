/*
 * Tests the level objectives. Counters take their totals from their children, count down as
 * rockets, shots or direct calls remove items, tick their objective entry, show the objectives
 * panel and hide it again. Once every tick in AllObjectivesCompletes is active, the level is
 * completed after a delay. LevelEnd sets LevelSelected before building GameOverAndCompleteHandler,
 * and that number is the n in the stored Level{n}Completed key. The builders copy the scene
 * layout: counter texts sit in hidden boxes that the counters show, and each objective entry keeps
 * its label at child 0 and its tick at child 1. Timed assertions bracket the delays, for example 2
 * s for the kill counters and about 3 s for tanks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Level objectives: kill counters, target counters, the cage gate, level end, player death, waves, start-up swaps.</summary>
public class ObjectivesTests : Scene
{
    // ---- small builders, as the level scenes hold these objects ----

    /// <summary>The level-end handler and the HUD overlays, for stage n.</summary>
    static CanvasHandler LevelEnd(int stage)
    {
        // This is set first so that completion stores the key for this stage.
        PlayerPrefs.SetInt("LevelSelected", stage);
        Make<GameOverAndCompleteHandler>();
        var hud = Make<CanvasHandler>("Canvas");
        hud.GameComplete = Hidden("GameComplete");
        hud.GameOver = Hidden("GameOver");
        hud.Quit = Hidden("Quit");
        hud.Setting = Hidden("Setting");
        // The level-end tests check that these control canvases are switched off when the overlay
        // shows.
        hud.CanvasesWhichYouWantToDisable = new[] { new GameObject("Controls") };
        return hud;
    }

    static GameObject Hidden(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent, false);
        go.SetActive(false);
        return go;
    }

    /// <summary>A HUD counter text inside its hidden box.</summary>
    static Text Counter(string name) => Make<Text>(name, Hidden(name + "Box").transform);

    /// <summary>An objective entry (child 0 its label, child 1 its tick) in a list on the hidden objectives panel.</summary>
    static GameObject Objective(GameObject panel)
    {
        var entry = new GameObject("Entry");
        // Entries go into the list at child 0 of the panel.
        entry.transform.SetParent(panel.transform.GetChild(0), false);
        new GameObject("Label").transform.SetParent(entry.transform, false);
        Hidden("Tick", entry.transform);
        return entry;
    }

    static GameObject ObjectivesPanel()
    {
        var panel = Hidden("ObjectivesPanel");
        new GameObject("List").transform.SetParent(panel.transform, false);
        return panel;
    }

    static GameObject Tick(GameObject entry) => entry.transform.GetChild(1).gameObject;

    static SoundEffectsHelper Sounds()
    {
        var s = Make<SoundEffectsHelper>("Sounds");
        s.audioSource = s.gameObject.AddComponent<AudioSource>();
        // Each clip is one second long: 44100 samples at 44100 Hz.
        s.RPGBlast = AudioClip.Create("Blast", 44100, 1, 44100, false);
        s.PlayerDieSound = AudioClip.Create("PlayerDie", 44100, 1, 44100, false);
        s.Destroy1 = AudioClip.Create("Destroy1", 44100, 1, 44100, false);
        s.Destroy2 = AudioClip.Create("Destroy2", 44100, 1, 44100, false);
        return s;
    }

    /// <summary>The player's gun: HandleShooting with its hit text, and the weapon effects.</summary>
    static HandleShooting Gun()
    {
        var gun = Make<HandleShooting>("Player");
        gun.ShootTextObj = Make<Text>("ShootText");
        Make<WeaponEffects>("Effects");
        return gun;
    }

    static RaycastHit HitOn(GameObject target) =>
        new RaycastHit { collider = target.GetComponent<Collider>(), point = target.transform.position, normal = Vector3.back };

    /// <summary>The main camera at the origin looking along +z, and a rocket fired from pos.</summary>
    static void FireRocket(Vector3 pos)
    {
        // The camera is created once, and later rockets reuse it.
        if (!Camera.main) { var cam = Make<Camera>("MainCamera"); cam.gameObject.tag = "MainCamera"; }
        var rocket = Make<RocketLauncher>("Rocket");
        rocket.transform.position = pos;
        rocket.gameObject.AddComponent<Rigidbody>();
        // A 0.2 m sphere on a rigidbody, so the rocket can enter the wreckables' trigger boxes.
        rocket.gameObject.AddComponent<SphereCollider>().radius = 0.2f;
        rocket.gameObject.AddComponent<AudioSource>();
    }

    /// <summary>A field gun or tank the rockets destroy: its model, its hidden wreck and its trigger.</summary>
    static DestroyTank Wreckable(string name, Transform parent, Vector3 pos)
    {
        var t = Make<DestroyTank>(name, parent);
        t.transform.position = pos;
        t.TankBody = new GameObject("Body");
        t.TankBody.transform.SetParent(t.transform, false);
        t.DestroyedBody = Hidden("Wreck", t.transform);
        var box = t.gameObject.AddComponent<BoxCollider>();
        // A 2 m trigger around pos. A rocket fired from z 3 toward z 6 reaches it within 0.5 s.
        box.size = new Vector3(2, 2, 2);
        box.isTrigger = true;
        return t;
    }

    // ---- Kill-all counters ----

    [Fact]
    public void KillAllCounterCountsDownEachGunAndCompletesTheLevelAfterTheLast()
    {
        LevelEnd(4);
        Sounds();
        var panel = ObjectivesPanel();
        var entry = Objective(panel);
        var guns = Make<EnemyCount1>("Guns");
        guns.KillAllEnemies = true;
        // The counter starts from the number of children under it, two guns here, and shows its
        // text box.
        guns.EnemyLeft = Counter("GunsLeft");
        guns.ObjectiveKillAllEnemies = entry;
        guns.AllObjectivesCompletes = new[] { Tick(entry) };
        var gun1 = Wreckable("Flak88", guns.transform, new Vector3(0, 0, 6));
        var gun2 = Wreckable("Flak88", guns.transform, new Vector3(20, 0, 6));
        gun1.tag = gun2.tag = "Flak88";
        Engine.Frames(1);
        Assert.Equal("2", guns.EnemyLeft.text);
        Assert.True(guns.EnemyLeft.transform.parent.gameObject.activeSelf);

        // The rocket flies along +z from z 3 into gun1 at z 6; gun2 at x 20 is off its path.
        FireRocket(new Vector3(0, 0, 3));
        Engine.Seconds(0.5f);
        Assert.Equal("1", guns.EnemyLeft.text);
        Assert.True(gun1.DestroyedBody.activeSelf);
        Assert.False(gun1.TankBody.activeSelf);
        // With a gun still standing, the objectives panel stays hidden.
        Assert.False(panel.activeSelf);

        FireRocket(new Vector3(20, 0, 3));
        Engine.Seconds(0.5f);
        Assert.Equal("0", guns.EnemyLeft.text);
        Assert.True(Tick(entry).activeSelf);
        Assert.True(panel.activeSelf);
        // The last kill ticks the entry and shows the panel at once, but the stage is stored only
        // after the 2 s delay, when the panel hides again.
        Assert.Equal(0, PlayerPrefs.GetInt("Level4Completed"));
        Engine.Seconds(2f);
        Assert.False(panel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level4Completed"));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>What every killer does with a kill in a kill-all level.</summary>
    static void BookKill(EnemyCount count)
    {
        // Takes one from Counter, shows the new value, and calls ActiveObjectivePanel only when
        // the count reaches 0 or below.
        count.Counter -= 1;
        count.EnemyLeft.text = count.Counter.ToString();
        if (count.Counter <= 0) count.ActiveObjectivePanel();
    }

    [Fact]
    public void KillCountShowsEnemiesLeftAndHoldsTheLevelUntilEveryObjectiveIsTicked()
    {
        LevelEnd(2);
        var panel = ObjectivesPanel();
        var kills = Objective(panel);
        var other = Objective(panel);
        var enemies = Make<EnemyCount>("Enemies");
        enemies.KillAllEnemies = true;
        enemies.EnemyLeft = Counter("EnemiesLeft");
        enemies.ObjectiveKillAllEnemies = kills;
        enemies.AllObjectivesCompletes = new[] { Tick(kills), Tick(other) };
        // The next point is shown when the kills are done but another objective is still open.
        enemies.CollisionPoint = Hidden("NextPoint");
        for (int i = 0; i < 3; i++) new GameObject("Soldier").transform.SetParent(enemies.transform, false);
        Engine.Frames(1);
        Assert.Equal("3", enemies.EnemyLeft.text);
        Assert.True(enemies.EnemyLeft.transform.parent.gameObject.activeSelf);

        // The other objective is done first: enemies are left, so nothing happens.
        Tick(other).SetActive(true);
        // With enemies left, LevelCompleteOrNot does nothing, even though the other tick is
        // active.
        enemies.LevelCompleteOrNot();
        BookKill(enemies);
        BookKill(enemies);
        Assert.Equal("1", enemies.EnemyLeft.text);
        Assert.False(panel.activeSelf);
        // Waiting 3 s shows that no completion was queued.
        Engine.Seconds(3f);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Completed"));

        // With another objective still open, the last kill ticks its own and shows the way on.
        Tick(other).SetActive(false);
        BookKill(enemies);
        Assert.Equal("0", enemies.EnemyLeft.text);
        Assert.True(Tick(kills).activeSelf);
        Assert.True(panel.activeSelf);
        // The last kill ticks its own entry and opens the next point, but the level does not
        // complete while the other tick is off.
        Assert.True(enemies.CollisionPoint.activeSelf);
        Engine.Seconds(2.5f);
        Assert.False(panel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Completed"));

        // Ticks count while the panel is hidden: the last objective done completes the level 2 s later.
        Tick(other).SetActive(true);
        // The check counts ticks while the panel is hidden: both are active now, so completion
        // follows 2 s later.
        enemies.LevelCompleteOrNot();
        Engine.Seconds(1.9f);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Completed"));
        Engine.Seconds(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level2Completed"));
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Camera, egg, tank, tanker, dino counters ----

    /// <summary>A sweeping guard camera: its model (child 0), lights, alarm, field of view and hidden wreck.</summary>
    static SurvalanceCamera GuardCamera(Transform parent)
    {
        var cam = Make<SurvalanceCamera>("GuardCamera", parent);
        var go = cam.gameObject;
        // The tag is given as it stands, since the shooting code is meant to recognise it.
        go.tag = "SurvalianceCamera";
        new GameObject("Model").transform.SetParent(go.transform, false);
        go.AddComponent<BoxCollider>();
        go.AddComponent<AudioSource>();
        go.AddComponent<FieldOfView>();
        cam.LightObj = new GameObject("Light");
        cam.LightObj.AddComponent<MeshRenderer>();
        cam.GreenLight = new GameObject("Green");
        cam.RedLight = Hidden("Red");
        cam.AlarmSound = new GameObject("Alarm").AddComponent<AudioSource>();
        // from and to are the same transform, so the sweep covers no span.
        cam.from = cam.to = new GameObject("SweepEnd").transform;
        cam.DestroyedModel = Hidden("CameraWreck", go.transform);
        cam.BlastParticle = Hidden("Blast").AddComponent<ParticleSystem>();
        return cam;
    }

    static DinoEgg Egg(Transform parent)
    {
        var egg = Make<DinoEgg>("Egg", parent);
        egg.gameObject.AddComponent<BoxCollider>();
        egg.DestroyedEgg = Hidden("BrokenEgg", egg.transform);
        return egg;
    }

    [Fact]
    public void ShotCamerasAndEggsCountDownAndTheLastObjectiveCompletesTheLevel()
    {
        LevelEnd(7);
        Sounds();
        var gun = Gun();
        gun.gameObject.AddComponent<PlayerControl>();
        var panel = ObjectivesPanel();
        var camEntry = Objective(panel);
        var eggEntry = Objective(panel);
        var ticks = new[] { Tick(camEntry), Tick(eggEntry) };
        var cameras = Make<CameraCount>("Cameras");
        cameras.EnemyLeft = Counter("CamerasLeft");
        cameras.ObjectiveKillAllEnemies = camEntry;
        cameras.AllObjectivesCompletes = ticks;
        cameras.CollisionPoint = Hidden("NextPoint");
        var camera = GuardCamera(cameras.transform);
        var eggs = Make<EggCount>("Eggs");
        eggs.EggLeft = Counter("EggsLeft");
        eggs.ObjectiveDestroyAllEggs = eggEntry;
        eggs.AllObjectivesCompletes = ticks;
        var egg1 = Egg(eggs.transform);
        var egg2 = Egg(eggs.transform);
        Engine.Frames(1);
        // Each counter counts its own children: one guard camera and two eggs.
        Assert.Equal("1", cameras.EnemyLeft.text);
        Assert.Equal("2", eggs.EggLeft.text);
        Assert.True(eggs.EggLeft.transform.parent.gameObject.activeSelf);

        gun.ShootingBehaviour(HitOn(camera.gameObject));
        Assert.Equal("0", cameras.EnemyLeft.text);
        Assert.True(camera.DestroyedModel.activeSelf);
        // A shot camera swaps its model, child 0, for its wreck and ticks the camera objective.
        Assert.False(camera.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(ticks[0].activeSelf);
        Assert.True(panel.activeSelf);
        Assert.True(cameras.CollisionPoint.activeSelf);
        gun.ShootingBehaviour(HitOn(camera.gameObject));
        // A second shot on the wrecked camera is not counted again.
        Assert.Equal("0", cameras.EnemyLeft.text);
        Engine.Seconds(2.5f);
        Assert.False(panel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Level7Completed"));

        gun.ShootingBehaviour(HitOn(egg1.gameObject));
        Assert.Equal("1", eggs.EggLeft.text);
        Assert.False(egg1.gameObject.activeSelf);
        // The broken egg starts as a child of the egg. Being active in the hierarchy while the egg
        // is inactive shows it was detached before the egg was hidden.
        Assert.True(egg1.DestroyedEgg.activeInHierarchy);
        gun.ShootingBehaviour(HitOn(egg2.gameObject));
        Assert.Equal("0", eggs.EggLeft.text);
        Assert.True(ticks[1].activeSelf);
        Assert.True(panel.activeSelf);
        Engine.Seconds(2.1f);
        // With both ticks active, the level completes by 2.1 s after the second objective.
        Assert.Equal(1, PlayerPrefs.GetInt("Level7Completed"));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A tank under the counter: health bar, wreck and radar icon on the tank, its hull collider on layer 17.</summary>
    static DestroyTank Tank(Transform parent, Vector3 pos)
    {
        var tank = Make<DestroyTank>("Tank", parent);
        tank.transform.position = pos;
        tank.gameObject.AddComponent<EnemyHealth>().HealthBar = Make<Image>("TankHealth");
        tank.gameObject.AddComponent<MinimapRadar.MinimapItem>();
        tank.DestroyedBody = Hidden("TankWreck", tank.transform);
        // Layer 17 and the Tank tag are placed on the hull, which is the collider the rocket
        // touches, not on the tank root.
        var hull = new GameObject("Hull") { layer = 17, tag = "Tank" };
        hull.transform.SetParent(tank.transform, false);
        hull.AddComponent<BoxCollider>().size = new Vector3(3, 2, 3);
        return tank;
    }

    [Fact]
    public void RocketedTanksCountDownAndTheMissionCompletesThreeSecondsAfterTheLast()
    {
        LevelEnd(12);
        Sounds();
        Make<RTCCamera>("TankCamera");
        var tanks = Make<EnemyTankCount>("Tanks");
        tanks.TextObj = Make<Text>("TanksLeft").gameObject;
        var tank = Tank(tanks.transform, new Vector3(0, 0, 8));
        var wreck = tank.DestroyedBody;
        Engine.Frames(1);
        // The text reads " remaining / total", starting at " 1 / 1".
        Assert.Equal(" 1 / 1", tanks.TextObj.GetComponent<Text>().text);

        FireRocket(new Vector3(0, 0, 3));
        Engine.Seconds(0.5f);
        Assert.Equal(" 0 / 1", tanks.TextObj.GetComponent<Text>().text);
        Assert.True(wreck.activeSelf);
        // Unity's null check: the tank object itself is destroyed, while its wreck is left active.
        Assert.True(tank == null);
        Engine.Seconds(2.3f);
        // Nothing is stored at 2.8 s after the rocket; by 3.3 s the stage is stored and the tank
        // camera is marked destroyed.
        Assert.Equal(0, PlayerPrefs.GetInt("Level12Completed"));
        Engine.Seconds(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level12Completed"));
        Assert.True(RTCCamera.Instance.Destroyed);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HerbivoreCounterShowsTheDinosaursLeftAndLosingOneEndsTheLevel()
    {
        var hud = LevelEnd(20);
        var herbivores = Make<HerbiDinoLeft>("Herbivores");
        herbivores.HerbiLeftText = Counter("HerbivoresLeft");
        for (int i = 0; i < 3; i++) new GameObject("Herbivore").transform.SetParent(herbivores.transform, false);
        Engine.Frames(1);
        Assert.Equal("3", herbivores.HerbiLeftText.text);
        Assert.True(herbivores.HerbiLeftText.transform.parent.gameObject.activeSelf);

        // GameOver on the herbivore counter ends the level as lost: the game-over overlay shows,
        // controls are switched off and no completion is stored.
        herbivores.GameOver();
        Engine.Frames(1);
        Assert.True(hud.GameOver.activeSelf);
        Assert.False(hud.CanvasesWhichYouWantToDisable[0].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Level20Completed"));
    }

    // ---- Dino cage gate ----

    [Fact]
    public void CageGateStartsOnlyForAPlayerComingFromBehind()
    {
        var player = Make<PlayerControl>("Player");
        // With the player at z 6 and the check at the origin, the first start leaves both gates
        // disabled.
        player.transform.position = new Vector3(0, 0, 6);
        var gate = Make<Animator>("Gate");
        var gate2 = Make<Animator>("Gate2");
        var check = Make<ForCheckingDinoEnterOrNotInCage>("CageCheck");
        check.Player = true;
        check.anim = gate;
        check.anim2 = gate2;
        Engine.Frames(1);
        Assert.False(gate.enabled);
        Assert.False(gate2.enabled);

        // Turning the object off and on runs its enable logic again, now with the player at z -6.
        // Only the first gate starts.
        check.gameObject.SetActive(false);
        player.transform.position = new Vector3(1, 0, -6);
        check.gameObject.SetActive(true);
        Assert.True(gate.enabled);
        Assert.False(gate2.enabled);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Level complete and game over ----

    [Fact]
    public void LevelCompleteShowsItsOverlayAndStoresTheStageSoTheNextOneOpens()
    {
        // The stale static is cleared when the new level starts, so the game-over overlay stays
        // hidden.
        CanvasHandler.GameOver_bool = true;   // left over from the last scene
        var hud = LevelEnd(3);
        Engine.Frames(1);
        Assert.False(hud.GameOver.activeSelf);

        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
        Engine.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Level3Completed"));
        Assert.True(hud.GameComplete.activeSelf);
        Assert.False(hud.GameOver.activeSelf);
        Assert.False(hud.CanvasesWhichYouWantToDisable[0].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LevelEndsOnceAndGameOverBeforeCompletionKeepsTheStageLocked()
    {
        var hud = LevelEnd(5);
        Engine.Frames(1);
        var end = GameOverAndCompleteHandler.Instance;
        end.GameCompleteFunc();
        // Changing LevelSelected after a win, then completing again, stores nothing for stage 6:
        // only the first ending counts.
        PlayerPrefs.SetInt("LevelSelected", 6);
        end.GameCompleteFunc();
        end.GameOverFunc();          // dying after the win keeps it
        Engine.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Level5Completed"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level6Completed"));
        Assert.True(hud.GameComplete.activeSelf);
        Assert.False(hud.GameOver.activeSelf);

        // Engine.Reset clears the scene so the second half starts a fresh level.
        Engine.Reset();
        hud = LevelEnd(8);
        Engine.Frames(1);
        // Game over comes first here, so the completion call afterward stores nothing and shows no
        // completion overlay.
        GameOverAndCompleteHandler.Instance.GameOverFunc();
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
        Engine.Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("Level8Completed"));
        Assert.True(hud.GameOver.activeSelf);
        Assert.False(hud.GameComplete.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Player death ----

    [Fact]
    public void PlayerDeathStopsThePlayerDriverPlaysTheDeathAndShowsGameOver()
    {
        var hud = LevelEnd(9);
        Sounds();
        // The tag and layer are set so that the reset to Untagged and layer 0 on death can be
        // observed.
        var player = new GameObject("Player") { tag = "Player", layer = 11 };
        player.AddComponent<CharacterStats>();
        var dog = new GameObject("Dog");
        dog.AddComponent<UnityEngine.AI.NavMeshAgent>();
        var driver = player.AddComponent<OptimizeCode>();
        driver.DogScriptObj = dog;
        dog.AddComponent<DogScript>();
        driver.DogSigthObj = new GameObject("DogSight");
        driver.DogSigthObj.AddComponent<DogSigth>();
        var health = player.AddComponent<PlayerHealth>();
        health.HealthBar = Make<Image>("HealthBar");
        health.Controlpanel = new GameObject("Controls");
        // On the mounted gun there is no on-foot player: the gunner model dies instead.
        health.IfCarMachineGunner = new GameObject("Gunner");
        var gunnerAnim = health.IfCarMachineGunner.AddComponent<Animator>();
        gunnerAnim.AddState("Fire");
        gunnerAnim.AddState("Death");
        var ik = health.IfCarMachineGunner.AddComponent<IKControlS>();
        ik.ikActive = true;
        Engine.FlushAwake();

        PlayerHealth.Instance.Died();
        // Died disables the OptimizeCode driver, hides the controls, turns off IK and plays Death
        // on the gunner.
        Assert.False(driver.enabled);
        Assert.False(health.Controlpanel.activeSelf);
        Assert.False(ik.ikActive);
        Assert.True(gunnerAnim.GetCurrentAnimatorStateInfo(0).IsName("Death"));
        Assert.Equal("Untagged", player.tag);
        Assert.Equal(0, player.layer);
        Engine.Frames(1);
        // CharacterStats is removed by the next frame. The game-over overlay appears between one
        // frame and 0.5 s later.
        Assert.Null(player.GetComponent<CharacterStats>());
        Assert.False(hud.GameOver.activeSelf);
        Engine.Seconds(0.5f);
        Assert.True(hud.GameOver.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Start-up object swaps and objective models ----

    [Fact]
    public void StartUpSwapsObjectsAndAShotTankerTurnsToAWreckAndTicksItsObjective()
    {
        LevelEnd(15);
        Sounds();
        var gun = Gun();
        gun.gameObject.AddComponent<PlayerHealth>().HealthBar = Make<Image>("HealthBar");
        gun.GetComponent<PlayerHealth>().HealthBar.fillAmount = 1;
        gun.gameObject.AddComponent<PlayerControl>();
        var swap = Make<DestroyObjs>("Swap");
        var old = new GameObject("CutsceneProps");
        swap.Objs = new[] { old };
        // At start Objs are destroyed and EnableObjs are shown.
        swap.EnableObjs = new[] { Hidden("LevelProps") };

        var panel = ObjectivesPanel();
        var entry = Objective(panel);
        PointCollision.NextObj = Hidden("NextPoint");   // where the points route goes on
        var tanker = Make<ModelDestroy>("Tanker", Make<TankerCount>("Tankers").transform);
        tanker.transform.position = new Vector3(0, 0, 30);
        tanker.Tanker = true;
        tanker.gameObject.AddComponent<MinimapRadar.MinimapItem>();
        tanker.DestroyBody = Hidden("TankerWreck", tanker.transform);
        tanker.Fire = Hidden("Fire", tanker.transform);
        tanker.Objective_Which_Is_Completed = entry;
        // The shot hits this layer-26 fuel-tank collider, not the tanker itself.
        var fuel = new GameObject("FuelTank") { layer = 26 };
        fuel.transform.SetParent(tanker.transform, false);
        fuel.AddComponent<BoxCollider>();
        Make<PlayerAutoTargetSight>("AutoTarget");
        var enemies = Make<EnemyCount>("Enemies");
        enemies.KillAllEnemies = true;
        new GameObject("Soldier").transform.SetParent(enemies.transform, false);
        // EnemyNotDied = false marks this body as already dead, so the blast does not count it
        // again; the single Soldier child keeps Counter at 1.
        var body = new GameObject("ShotSoldier") { layer = 15 };   // killed and counted before the blast
        body.transform.position = new Vector3(0, 0, 25);
        body.AddComponent<CapsuleCollider>();
        body.AddComponent<MinimapRadar.MinimapItem>();
        body.AddComponent<CharacterStats>().EnemyNotDied = false;
        Engine.Frames(1);
        Assert.True(old == null);
        Assert.True(swap.EnableObjs[0].activeSelf);
        // TankerCount.Count is a static count that starts at the one tanker under the counter.
        Assert.Equal(1, TankerCount.Count);

        gun.ShootingBehaviour(HitOn(fuel));
        Assert.False(tanker.gameObject.activeSelf);
        // As with the egg, the wreck stays active in the hierarchy while its tanker is hidden, so
        // it must have been detached first.
        Assert.True(tanker.DestroyBody.activeInHierarchy);
        Assert.True(tanker.Fire.activeSelf);
        Assert.True(panel.activeSelf);
        // The entry's child 0 is active after the blast.
        Assert.True(entry.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, TankerCount.Count);
        Assert.Equal(1, enemies.Counter);   // the body in the blast is not counted again
        Engine.Seconds(0.4f);
        // The next point opens by 0.4 s; the panel is hidden by 2.1 s; the stage is stored between
        // 2.1 and 3.1 s.
        Assert.True(PointCollision.NextObj.activeSelf);
        Engine.Seconds(1.7f);
        Assert.False(panel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Level15Completed"));
        Engine.Seconds(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level15Completed"));
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Enemy waves ----

    /// <summary>The soldier prefab: kept under an inactive holder, as an asset it is not live in the level.</summary>
    static GameObject SoldierPrefab()
    {
        var g = new GameObject("Soldier") { layer = 15 };
        // The parent is inactive, so the prefab never runs as a live soldier in the level.
        g.transform.SetParent(Hidden("Prefabs").transform, false);
        g.AddComponent<Animator>();
        g.AddComponent<UnityEngine.AI.NavMeshAgent>();
        g.AddComponent<CapsuleCollider>();
        g.AddComponent<CharacterStats>().team = Team.Team1;
        g.AddComponent<CommonBehavior>();
        g.AddComponent<ChaseBehavior>();
        g.AddComponent<AttackBehavior>();
        g.AddComponent<AlliesBehavior>();
        g.AddComponent<UnitControl>();
        g.AddComponent<AI.IKHandler>();
        g.AddComponent<EnemyAI>().enemiesInstantiation = new EnemiesInstantiation();
        var sight = new GameObject("Sight") { layer = 2 };
        sight.transform.SetParent(g.transform, false);
        sight.AddComponent<SphereCollider>().isTrigger = true;
        sight.AddComponent<EnemySightSphere>();
        return g;
    }

    static KillAllEnemies_EnemiesInstantiatingMission.EnemiesInstantiation Wave(params Vector3[] at)
    {
        // Within a wave, soldiers are spawned 0.5 s apart, one per spawn point.
        var w = new KillAllEnemies_EnemiesInstantiatingMission.EnemiesInstantiation { DelayBetweenInstantation = 0.5f };
        w.PositionsOfInstantiation = new GameObject[at.Length];
        for (int i = 0; i < at.Length; i++)
        {
            w.PositionsOfInstantiation[i] = new GameObject("SpawnPoint");
            w.PositionsOfInstantiation[i].transform.position = at[i];
        }
        return w;
    }

    [Fact]
    public void EnemyWavesSpawnChasingThePlayerOneAfterAnotherAndTheLastClearedCompletesTheLevel()
    {
        LevelEnd(25);
        var player = Make<PlayerControl>("Player");
        player.gameObject.AddComponent<CharacterStats>().team = Team.Team2;
        // The player is placed far from the spawn points at z 100, and every spawned soldier must
        // still be targeting it.
        player.transform.position = new Vector3(0, 0, -300);
        Make<EnemiesManager>("EnemiesManager");
        var mission = Make<KillAllEnemies_EnemiesInstantiatingMission>("Waves");
        mission.InstantiateEnemyObj = SoldierPrefab();
        mission.enemiesInstantiation = new[] { Wave(new Vector3(0, 0, 100), new Vector3(10, 0, 100)), Wave(new Vector3(-10, 0, 100)) };
        mission.DisablingGameObjects = new[] { new GameObject("PatrolSoldiers") };
        mission.EnablingGameObjects = new[] { Hidden("WaveHud") };
        Engine.Frames(1);
        // On start the mission hides DisablingGameObjects, shows EnablingGameObjects and spawns
        // nothing on the first frame.
        Assert.False(mission.DisablingGameObjects[0].activeSelf);
        Assert.True(mission.EnablingGameObjects[0].activeSelf);
        Assert.Empty(EnemiesManager.instance.AllEnemies);

        Engine.Seconds(1.6f);
        var first = EnemiesManager.instance.AllEnemies.ToArray();
        // By 1.6 s both soldiers of the first wave are out. The second stands at about x 10, it
        // chases the player's CharacterStats and its Animator has Alert set.
        Assert.Equal(2, first.Length);
        Assert.InRange(first[1].transform.position.x, 9f, 10f);
        Assert.All(first, e => Assert.Same(player.GetComponent<CharacterStats>(), e.target));
        Assert.All(first, e => Assert.True(e.GetComponent<Animator>().GetBool("Alert")));

        // The next wave waits until this one is gone (each is killed after its wave has finished spawning).
        Object.Destroy(first[0].gameObject);
        Engine.Seconds(1f);
        // One soldier left still holds back the next wave.
        Assert.Single(EnemiesManager.instance.AllEnemies);
        Object.Destroy(first[1].gameObject);
        Engine.Seconds(0.2f);
        // Within 0.2 s of the first wave being cleared, the second wave's single soldier appears
        // at about x -10.
        var second = EnemiesManager.instance.AllEnemies.ToArray();
        Assert.Single(second);
        Assert.InRange(second[0].transform.position.x, -10f, -9f);

        // The last wave is killed within its delay: it is not spawned again.
        Object.Destroy(second[0].gameObject);
        Engine.Seconds(0.5f);
        // Once the last wave is cleared, nothing spawns again. Nothing is stored at 1.9 s, and the
        // stage is stored by 2.9 s.
        Assert.Empty(EnemiesManager.instance.AllEnemies);
        Engine.Seconds(1.4f);
        Assert.Equal(0, PlayerPrefs.GetInt("Level25Completed"));
        Engine.Seconds(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level25Completed"));
        Assert.Empty(Engine.Exceptions);
    }
}
