using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemiesVehiclesTests : Scene
{
    /// <summary>
    /// Layer of the player's body; masks built as 1 &lt;&lt; PlayerLayer (2048) select only that
    /// layer, as the security camera's target mask and the soldier's excluded layers do below.
    /// </summary>
    const int PlayerLayer = 11;

    /// <summary>
    /// Places a new object at a world position; it is parented first with worldPositionStays false
    /// and only then given its position, so the position passed in is the final world position
    /// whatever the parent's transform.
    /// </summary>
    static GameObject Obj(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = position;
        return go;
    }

    /// <summary>The player as levels place him: PlayerControl, a health bar, his stats, a body on the player layer.</summary>
    static PlayerControl Player(Vector3 position)
    {
        var player = Make<PlayerControl>("Player");
        player.transform.position = position;
        player.gameObject.tag = "Player";
        player.gameObject.layer = PlayerLayer;
        player.gameObject.AddComponent<CapsuleCollider>();
        player.gameObject.AddComponent<CharacterStats>();
        // The health bar Image must exist before any script reads it, so it is made here and
        // assigned in the same step as the PlayerHealth component.
        player.gameObject.AddComponent<PlayerHealth>().HealthBar = Make<Image>("HealthBar");
        player.GetComponent<PlayerHealth>().HealthBar.fillAmount = 1;
        return player;
    }

    /// <summary>An enemy soldier as the levels place one: stats, agent, animator, EnemyAI with its behaviours and its sight.</summary>
    static EnemyAI Soldier(string name, Vector3 position, Transform parent = null)
    {
        var go = Obj(name, position, parent);
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<UnityEngine.AI.NavMeshAgent>();
        go.AddComponent<Animator>();
        // Team1 sets the soldier apart from the player's stats and from the machine gunner, which
        // is given Team2 in its own test.
        go.AddComponent<CharacterStats>().team = Team.Team1;
        var ai = go.AddComponent<EnemyAI>();
        // An empty array rather than none, so code that walks the after-death colliders finds
        // nothing to do.
        ai.AfterDeadCollider = new GameObject[0];
        go.AddComponent<CommonBehavior>();
        go.AddComponent<ChaseBehavior>();
        go.AddComponent<AttackBehavior>();
        go.AddComponent<AlliesBehavior>();
        // The sight lives on a child object whose trigger sphere, 20 units across in radius, sets
        // how far the soldier notices others; the dog test shrinks it to 2 on one soldier.
        var sight = Make<EnemySightSphere>("Sight", go.transform);
        var sphere = sight.gameObject.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = 20;
        return ai;
    }

    /// <summary>
    /// The player stands at the origin, so the two props at distances 30 and 90 fall on either side
    /// of the range at which DeativateObjWhichIsNotCloserToPlayer switches objects off.
    /// </summary>
    [Fact]
    public void MountedGunLevelSwapsItsObjectsAndFarObjectsAreSwitchedOff()
    {
        Player(Vector3.zero);
        var hud = Obj("PlayerHud", Vector3.zero);
        var gunHud = Obj("GunHud", Vector3.zero);
        // The gun HUD starts hidden and fully transparent, so the assertions on alpha 1 and
        // activeSelf prove the swap both shows it and restores its opacity.
        gunHud.AddComponent<CanvasGroup>().alpha = 0;
        gunHud.SetActive(false);
        var gun = Make<TurretDemo.TurretTester>("MountedGun");
        // Starting disabled lets the test show that the swap switches the mounted gun's script on,
        // not only its object.
        gun.enabled = false;
        var swap = Make<DeactiveObjWhenMountedMachineGun>();
        // The null entry checks that an empty slot in the list is passed over; the final assertion
        // on Engine.Exceptions would catch a failure on it.
        swap.DeactiveObjs = new[] { hud, null };
        swap.ActiveObjs = new[] { gunHud, gun.gameObject };

        var props = Make<DeativateObjWhichIsNotCloserToPlayer>("Props");
        var near = Obj("Near", new Vector3(0, 0, 30), props.transform);
        var far = Obj("Far", new Vector3(0, 0, 90), props.transform);
        Engine.Frames(2);

        Assert.False(hud.activeSelf);
        Assert.True(gunHud.activeSelf);
        Assert.Equal(1, gunHud.GetComponent<CanvasGroup>().alpha);
        Assert.True(gun.enabled);
        Assert.True(near.activeSelf);
        Assert.False(far.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WingLiftsItsMovingBody()
    {
        var plane = Make<Rigidbody>("Plane");
        plane.velocity = new Vector3(0, 0, 20);
        // The wing sits on a child of the body, so its lift has to reach the Rigidbody on the
        // parent rather than one on its own object.
        Make<Wing>("Wing", Obj("Fuselage", Vector3.zero, plane.transform).transform).liftCoefficient = 0.01f;
        Engine.Frames(10);
        // Forward speed 20 with lift coefficient 0.01 must give more than 0.5 upward speed within
        // ten frames.
        Assert.True(plane.velocity.y > 0.5f, "lift " + plane.velocity.y);
    }

    [Fact]
    public void WingLiftsOncePerPhysicsStepAtAnyFrameRate()
    {
        var plane = Make<Rigidbody>("Plane");
        plane.velocity = new Vector3(0, 0, 20);
        Make<Wing>("Wing", plane.transform).liftCoefficient = 0.01f;
        // One second of frames 1/60 s long: with the stub's fixed step of 0.02 s that is 50
        // physics steps, and an upward speed of about 4 means about 0.08 per step, the same total
        // that any other frame rate must give.
        Engine.Seconds(1, 1f / 60);
        Assert.True(Mathf.Abs(plane.velocity.y - 4) < 0.2f, "lift " + plane.velocity.y);
    }

    [Fact]
    public void TyreModelTurnsWithItsWheel()
    {
        var wheel = Obj("Wheel", Vector3.zero);
        var model = Make<TyreRotation1>("TyreModel");
        model.Tyre = wheel;
        // The first frame lets the model's script start before the wheel turns, so the second
        // frame shows it follows a later change.
        Engine.Frames(1);
        wheel.transform.rotation = Quaternion.Euler(40, 0, 0);
        Engine.Frames(1);
        // The model must match the wheel's 40 degree pitch to within a hundredth of a degree after
        // one frame.
        Assert.True(Quaternion.Angle(wheel.transform.rotation, model.transform.rotation) < 0.01f);
    }

    [Fact]
    public void BoundaryWarningShowsWhenThePlayerDrivesIntoTheEdgeAndHidesAfterASecondAndAHalf()
    {
        var warning = Make<Text>("Warning");
        warning.gameObject.SetActive(false);
        var edge = Make<BoxCollider>("Edge");
        edge.gameObject.tag = "BoundaryCollider";
        edge.isTrigger = true;
        // At 10 units per second the tank reaches the edge trigger centred at z 3 within the first
        // 0.3 seconds.
        edge.transform.position = new Vector3(0, 0, 3);
        var player = Make<BoundaryCollider>("PlayerTank");
        player.gameObject.tag = "Player";
        player.textObj = warning;
        player.gameObject.AddComponent<BoxCollider>();
        player.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        Engine.Seconds(0.3f);
        Assert.True(warning.gameObject.activeSelf);
        // 0.3 plus 1.6 seconds leaves a margin past the 1.5 seconds the warning stays up after
        // contact.
        Engine.Seconds(1.6f);
        Assert.False(warning.gameObject.activeSelf);
    }

    [Fact]
    public void BulletCasingHidesItselfAfterItsTimeAndReturnsToTheOrigin()
    {
        var casing = Make<BulletCasing_Destroyer>("Casing");
        // An empty sound list, so the casing has no clip to play in this test.
        casing.shellSounds = new AudioClip[0];
        casing.transform.position = new Vector3(4, 1, 2);
        Engine.Seconds(1.1f);
        // Still active at 1.1 seconds and gone by 1.3, which brackets the casing's lifetime;
        // hiding also moves it back to the origin.
        Assert.True(casing.gameObject.activeSelf);
        Engine.Seconds(0.2f);
        Assert.False(casing.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, casing.transform.position);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>The shell's sound plays where the shell lands, not at the origin of the object it landed on.</summary>
    [Fact]
    public void BulletCasingSoundsWhereItLands()
    {
        var ground = Make<BoxCollider>("Ground");
        // A 400 by 1 by 400 box centred 0.5 below zero has its top face at y 0, which is where the
        // casing should land.
        ground.size = new Vector3(400, 1, 400);
        ground.transform.position = new Vector3(0, -0.5f, 0);
        var casing = Make<BulletCasing_Destroyer>("Casing");
        casing.shellSounds = new[] { new AudioClip { name = "Shell", length = 1 } };
        casing.gameObject.AddComponent<BoxCollider>().size = Vector3.one * 0.05f;
        // Falling at 3 units per second from a height of 0.3, the casing hits the ground in about
        // a tenth of a second, well within the half second run.
        casing.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0, -3, 0);
        casing.transform.position = new Vector3(50, 0.3f, 40);
        Engine.Seconds(0.5f);
        // Unity names the temporary object made by AudioSource.PlayClipAtPoint "One shot audio";
        // its position must be within 0.5 of the landing point (50, 0, 40), not at the ground
        // object's origin.
        Assert.True(Vector3.Distance(new Vector3(50, 0, 40), GameObject.Find("One shot audio").transform.position) < 0.5f);
    }

    [Fact]
    public void BuildingsShowOnlyWhileTheCameraSeesThemAndBackLightsTakeTheirColour()
    {
        // The camera at the origin faces +z by default, so the building at z 20 and the soldier
        // model at z 10 start in view.
        var cam = Make<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        var lod = Make<EnableAndDisableModelsAccordingToTheCameraVisibility>("BuildingLod");
        lod.transform.position = new Vector3(0, 0, 20);
        lod.gameObject.AddComponent<MeshRenderer>();
        lod.Building = Make<MeshRenderer>("Building").gameObject;
        var soldierModel = Make<EnableOrDisableWhenSeenByCamera>("SoldierModel");
        soldierModel.transform.position = new Vector3(0, 0, 10);
        soldierModel.gameObject.AddComponent<MeshRenderer>();
        var red = Make<ChangingMeshBackLight_Color>("RedLight");
        red.gameObject.AddComponent<MeshRenderer>();
        red.Red = true;
        var yellow = Make<ChangingMeshBackLight_Color>("YellowLight");
        yellow.gameObject.AddComponent<MeshRenderer>();
        yellow.Yellow = true;
        Engine.Frames(2);

        Assert.True(lod.Building.GetComponent<MeshRenderer>().enabled);
        Assert.True(soldierModel.Visible);
        Assert.Equal(Color.red, red.GetComponent<MeshRenderer>().material.color);
        Assert.Equal(Color.yellow, yellow.GetComponent<MeshRenderer>().material.color);

        // Turning the camera 180 degrees about y makes it face -z, putting both models behind it.
        cam.transform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Frames(2);
        Assert.False(lod.Building.GetComponent<MeshRenderer>().enabled);
        Assert.False(soldierModel.Visible);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Instantiated copies carry the template's name plus "(Clone)", so counting by that name
    /// leaves out the template shell itself.
    /// </summary>
    static Rigidbody[] Shells(string name) => Object.FindObjectsOfType<Rigidbody>().Where(r => r.name == name + "(Clone)").ToArray();

    [Fact]
    public void TankFireButtonShootsRecoilsIgnoresPressesDuringTheCooldownAndAimShootsFromTheAimCamera()
    {
        var buttons = Make<TankButtonHandler>("TankHUD");
        buttons.aimButtoninfo = new TankButtonHandler.AimButtonInfo { CameraObj = Obj("AimCamera", new Vector3(5, 3, 0)) };
        buttons.aimButtoninfo.CameraObj.SetActive(false);
        var shell = Make<Rigidbody>("Shell");
        // The template shell is parked 50 units below the scene so it cannot be mistaken for, or
        // collide with, a fired shell.
        shell.transform.position = new Vector3(0, -50, 0);
        var tank = Obj("PlayerTank", Vector3.zero);
        var turret = Obj("Turret", new Vector3(0, 2, 0), tank.transform);
        var body = Obj("Body", new Vector3(0, 2, 0), turret.transform);
        var muzzle = Obj("Muzzle", new Vector3(0, 2, 4), body.transform);
        var sounds = tank.AddComponent<AudioHandlingScript>();
        sounds.Shoot = tank.AddComponent<AudioSource>();
        sounds.Shoot.clip = new AudioClip { length = 0.5f };
        var cannon = tank.AddComponent<FireScript>();
        cannon.projectile = shell.gameObject;
        cannon.bulletSpawnPosition = muzzle;
        cannon.Turret = turret;
        cannon.Body = body;
        cannon.groundSmoke = Obj("GroundSmoke", new Vector3(0, -50, 0));
        cannon.force = 200;
        // A cooldown of one second is what makes the second press, made a frame after the first,
        // count for nothing.
        cannon.cooldownCounter = 1;
        // One frame so the scripts have started before the first press.
        Engine.Frames(1);

        buttons.FireButton();
        Engine.Frames(1);
        Assert.Single(Shells("Shell"));
        Assert.True(sounds.Shoot.isPlaying);
        buttons.FireButton();
        Engine.Frames(8);
        // The fired shell moves along +z, the muzzle's forward, at 200, matching the cannon's
        // force of 200.
        Assert.Equal(200, Shells("Shell")[0].velocity.z, 1);
        float pitch = body.transform.localEulerAngles.x;
        // The recoil pitches the barrel body up by more than 3 and at most 10 degrees eight frames
        // after the shot.
        Assert.True(pitch > 3 && pitch <= 10, "recoil pitch " + pitch);
        Engine.Seconds(4);
        pitch = body.transform.localEulerAngles.x;
        // localEulerAngles reports angles in 0 to 360, so a pitch just below zero reads as just
        // under 360; both ends count as back at rest.
        Assert.True(pitch < 0.05f || pitch > 359.95f, "back from recoil " + pitch);

        // Still one shell after four seconds proves the press made during the cooldown was dropped
        // rather than queued.
        Assert.Single(Shells("Shell"));

        buttons.AimButton();
        Assert.True(buttons.aimButtoninfo.CameraObj.activeSelf);
        buttons.FireButton();
        Engine.Frames(1);
        Assert.Equal(2, Shells("Shell").Length);
        // The aim camera was placed at x 5 and the muzzle at x 0, so a shell at x 5 shows the
        // aimed shot starts from the aim camera.
        Assert.Contains(Shells("Shell"), s => s.transform.position.x == 5);
        buttons.AimButton();
        Assert.False(buttons.aimButtoninfo.CameraObj.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EnemyTankDrivesItsRouteThenStopsAimsAndFiresAtThePlayerInRange()
    {
        // At z 150 the player starts out of the tank's firing range, so it keeps driving its route
        // during the first second.
        var player = Player(new Vector3(0, 0, 150));
        var shell = Make<Rigidbody>("TankShell");
        shell.transform.position = new Vector3(0, -50, 0);
        var route = Obj("Route", Vector3.zero);
        // The tank starts 4 units from Start, inside distFromPath 5, so it counts Start as reached
        // and heads on to Bend at once.
        Obj("Start", new Vector3(0, 0, 4), route.transform);
        Obj("Bend", new Vector3(40, 0, 0), route.transform);

        var tank = Obj("EnemyTank", Vector3.zero);
        tank.AddComponent<Rigidbody>();
        tank.AddComponent<AudioHandlingScript>();
        var rotator = Obj("Rotator", new Vector3(0, 2, 0), tank.transform);
        var elevator = Obj("Elevator", new Vector3(0, 2, 1), rotator.transform);
        var wheel = Obj("Wheel", new Vector3(-1, 0.5f, 0), tank.transform).AddComponent<WheelCollider>();
        var drive = tank.AddComponent<EnemyTankController>();
        drive.COM = Obj("COM", Vector3.zero, tank.transform).transform;
        drive.LeftChainCollider = new[] { wheel };
        drive.LeftChainWheel = new[] { Obj("WheelMesh", wheel.transform.position, tank.transform).transform };
        drive.leftTrackBones = new[] { Obj("Bone", wheel.transform.position, tank.transform).transform };
        drive.rightChainCollider = new WheelCollider[0];
        drive.RightChainWheel = drive.rightTrackBones = drive.DummyWheels = new Transform[0];
        drive.leftTrack = Make<MeshRenderer>("LeftTrack", tank.transform).gameObject;
        drive.rightTrack = Make<MeshRenderer>("RightTrack", tank.transform).gameObject;
        drive.AccelerationSpeed = 5;
        drive.MaxSpeed = 40;
        var path = tank.AddComponent<EnemyTankMovement>();
        path.pathGroup = route.transform;
        path.distFromPath = 5;
        var gun = tank.AddComponent<EnemyTankTurret>();
        gun.Target = player.transform;
        gun.rotator = rotator.transform;
        gun.elevator = elevator.transform;
        gun.minElevation = -10;
        gun.maxElevation = 20;
        gun.turnSpeed = 90;
        gun.StopWhenEnemySpotted = true;
        var cannon = tank.AddComponent<EnemyFireScript>();
        cannon.projectile = shell.gameObject;
        cannon.bulletSpawnPosition = elevator;
        cannon.Turret = rotator;
        cannon.hingeJointProperties = new HingeJointProperties();
        cannon.force = 300;
        cannon.RecoilForce = 5;
        Engine.Seconds(1);

        Assert.Equal(1, path.currentPathObj);
        // Bend lies due east at yaw 90; a heading between 5 and 90 after one second shows the hull
        // is turning toward it and has not overshot.
        Assert.True(tank.transform.eulerAngles.y > 5 && tank.transform.eulerAngles.y < 90, "hull heading " + tank.transform.eulerAngles.y);
        Assert.True(wheel.motorTorque > 0, "motor torque " + wheel.motorTorque);
        Assert.Empty(Shells("TankShell"));

        // The new spot, about 51 units away, is within range, which makes the turret stop the
        // tank, as StopWhenEnemySpotted asks.
        player.transform.position = new Vector3(-10, 0, 50);
        Engine.Frames(2);
        float heading = tank.transform.eulerAngles.y;
        Assert.False(path.enabled);
        Assert.Equal(0, drive.accel);
        // Stopping means no throttle and full brake torque on the wheel, not only a disabled route
        // follower.
        Assert.Equal(drive.maxBrake, wheel.brakeTorque);
        for (int i = 0; i < 60; i++)
        {
            Engine.Frames(1);
            // Turning is left to the rotator; the elevator may only pitch, so its own yaw must
            // stay at 0, read as just under 360 when slightly negative.
            float yaw = elevator.transform.localEulerAngles.y;
            Assert.True(yaw < 0.01f || yaw > 359.99f, "the barrel turns by itself: " + yaw);
        }
        // The hull's heading must not change to two decimals while the turret aims, so aiming does
        // not turn the tank.
        Assert.Equal(heading, tank.transform.eulerAngles.y, 2);
        Vector3 toPlayer = player.transform.position - elevator.transform.position;
        Assert.True(Vector3.Angle(elevator.transform.forward, toPlayer) < 5, "barrel off by " + Vector3.Angle(elevator.transform.forward, toPlayer));
        Assert.True(Shells("TankShell").Length >= 1);
        // Firing adds a HingeJoint and a Rigidbody to the rotator, and the recoil force of 5 must
        // give that body a speed above 4.
        Assert.True(rotator.GetComponent<HingeJoint>() && rotator.GetComponent<Rigidbody>().velocity.magnitude > 4, "no recoil");
        // The hinge may let the turret kick but must not move it more than 0.01 from its seat at
        // (0, 2, 0) on the hull.
        Assert.True((rotator.transform.localPosition - new Vector3(0, 2, 0)).magnitude < 0.01f, "turret off the hull at " + rotator.transform.localPosition);

        // Back out of range, the tank has to resume its route within a single frame.
        player.transform.position = new Vector3(0, 0, 150);
        Engine.Frames(1);
        Assert.True(path.enabled);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EnemyTankThatStopsAndDrivesOnWithinASecondKeepsItsTorque()
    {
        var tank = Obj("EnemyTank", Vector3.zero);
        tank.AddComponent<Rigidbody>();
        tank.AddComponent<AudioHandlingScript>();
        var wheel = Obj("Wheel", new Vector3(-1, 0.5f, 0), tank.transform).AddComponent<WheelCollider>();
        var drive = tank.AddComponent<EnemyTankController>();
        drive.COM = tank.transform;
        drive.LeftChainCollider = new[] { wheel };
        drive.LeftChainWheel = drive.leftTrackBones = new[] { Obj("WheelMesh", wheel.transform.position, tank.transform).transform };
        drive.rightChainCollider = new WheelCollider[0];
        drive.RightChainWheel = drive.rightTrackBones = drive.DummyWheels = new Transform[0];
        drive.leftTrack = drive.rightTrack = Make<MeshRenderer>("Track", tank.transform).gameObject;
        drive.AccelerationSpeed = 5;
        drive.MaxSpeed = 40;
        // The turret and fire scripts get the tank itself as rotator and turret, only so they have
        // something to refer to in this drive-only test.
        tank.AddComponent<EnemyTankTurret>().rotator = tank.transform;
        tank.AddComponent<EnemyFireScript>().Turret = tank;
        drive.accel = 1;
        Engine.Seconds(1);
        drive.accel = 0;
        Engine.Seconds(0.2f);
        drive.accel = 1;
        // Full throttle for a second, none for 0.2 seconds, then throttle again for 0.9; the
        // torque must be back above 20 by the end, not start again from nothing after the short
        // stop.
        Engine.Seconds(0.9f);
        Assert.True(wheel.motorTorque > 20, "motor torque " + wheel.motorTorque);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SecurityCameraSpotsThePlayerSoundsTheAlarmAndSendsSpawnersSoldiersAndGunsAfterHim()
    {
        // The player stands 15 units straight ahead of the camera, inside its 25 unit radius and
        // 90 degree view.
        var player = Player(new Vector3(0, 0, 15));
        // The soldier at 30 units and the gun at -30 are beyond the camera's view radius, so only
        // the alarm can send them after the player.
        var soldier = Soldier("Soldier", new Vector3(30, 0, 0));
        var gun = Make<Turret>("MountedGun");
        gun.transform.position = new Vector3(-30, 0, 0);
        gun.gameObject.AddComponent<BoxCollider>();
        var spawner = Make<InstantiateEnemies>("Spawner");
        spawner.transform.position = new Vector3(0, 0, -20);
        spawner.gameObject.AddComponent<BoxCollider>().isTrigger = true;

        var cam = Make<SurvalanceCamera>("SecurityCamera");
        cam.transform.position = new Vector3(0, 0, 0);
        cam.from = Obj("From", Vector3.zero).transform;
        cam.from.rotation = Quaternion.Euler(0, -60, 0);
        cam.to = Obj("To", Vector3.zero).transform;
        cam.to.rotation = Quaternion.Euler(0, 60, 0);
        cam.LightObj = Make<MeshRenderer>("Light", cam.transform).gameObject;
        cam.GreenLight = Obj("Green", Vector3.zero, cam.transform);
        cam.RedLight = Obj("Red", Vector3.zero, cam.transform);
        cam.AlarmSound = Make<AudioSource>("Alarm", cam.transform);
        cam.AlarmSound.clip = new AudioClip { length = 3 };
        var warning = cam.gameObject.AddComponent<AudioSource>();
        // With playOnAwake off, a playing warning sound can only come from the camera having
        // started it.
        warning.playOnAwake = false;
        warning.clip = new AudioClip { length = 1 };
        var view = cam.gameObject.AddComponent<FieldOfView>();
        view.viewRadius = 25;
        view.viewAngle = 90;
        // The view looks for the player's layer only, 1 << 11.
        view.targetMask = 1 << PlayerLayer;
        Engine.Frames(1);
        Assert.False(cam.RedLight.activeSelf);
        Assert.Equal(Color.green, cam.LightObj.GetComponent<Renderer>().material.color);

        // 0.8 seconds in, the camera has seen the player, stopped sweeping and is playing its
        // warning, but has not yet raised the alarm.
        Engine.Seconds(0.8f);
        Assert.True(view.EnemySeesThePlayer);
        Assert.False(cam.rotation);
        Assert.True(warning.isPlaying);
        Assert.False(soldier.GetComponent<CharacterStats>().alert);

        // By two seconds in, the alarm is up: red light and sound, the spawner triggered, and the
        // soldier and the gun set on the player.
        Engine.Seconds(1.2f);
        Assert.Equal(Color.red, cam.LightObj.GetComponent<Renderer>().material.color);
        Assert.True(cam.RedLight.activeSelf);
        Assert.True(cam.AlarmSound.isPlaying);
        Assert.True(spawner.InstantiateEnemy);
        var stats = soldier.GetComponent<CharacterStats>();
        Assert.True(stats.alert);
        // The soldier gets the full alert level of 100 and the player's CharacterStats as target,
        // as AssertSentAfter checks for spawned soldiers.
        Assert.Equal(100, stats.alertLevel);
        Assert.Equal(player.GetComponent<CharacterStats>(), soldier.target);
        Assert.Equal(EnemyAI.AIstates.chase, soldier.aiStates);
        Assert.Same(player.transform, gun.target);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SoldierWithTheMachineGunnerInSightAndNoPlayerControlTakesHisDistance()
    {
        Make<EnemiesManager>("EnemiesManager");
        var mission = Make<KillAllEnemies_EnemiesInstantiatingMission>("Waves");
        mission.DisablingGameObjects = mission.EnablingGameObjects = new GameObject[0];
        // The machine gunner has a body, stats on Team2 and the player's layer but no
        // PlayerControl, which is the case this test covers.
        mission.ifMachineGunner = Obj("MachineGunner", new Vector3(0, 0, 10));
        mission.ifMachineGunner.layer = PlayerLayer;
        mission.ifMachineGunner.AddComponent<CapsuleCollider>();
        mission.ifMachineGunner.AddComponent<CharacterStats>().team = Team.Team2;
        Soldier("Soldier", Vector3.zero).excludeLayers = 1 << PlayerLayer;
        Engine.Frames(3);
        // EnemyAI.distance is static; 10 is the distance from the soldier at the origin to the
        // gunner at z 10, within 1.
        Assert.Equal(10, EnemyAI.distance, 1);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Clones only: the template soldier under the inactive Prefabs object is left out by its name.
    /// </summary>
    static EnemyAI[] Spawned() => Object.FindObjectsOfType<EnemyAI>().Where(e => e.name == "Soldier(Clone)").ToArray();

    static void AssertSentAfter(EnemyAI enemy, PlayerControl player)
    {
        var stats = enemy.GetComponent<CharacterStats>();
        Assert.True(stats.alert);
        Assert.Equal(100, stats.alertLevel);
        Assert.Equal(EnemyAI.AIstates.chase, enemy.aiStates);
        Assert.Equal(player.GetComponent<CharacterStats>(), enemy.target);
    }

    [Fact]
    public void SpawnersSendAlertedSoldiersWhenTriggeredAndTheGateSpawnsItsWaveOnce()
    {
        var player = Player(Vector3.zero);
        var prefabs = Obj("Prefabs", Vector3.zero);
        // The parent is made inactive before the template soldier is added, so the template's
        // scripts never run in the scene.
        prefabs.SetActive(false);
        var prefab = Soldier("Soldier", Vector3.zero, prefabs.transform).gameObject;

        var spawner = Make<InstantiateEnemies>("Spawner");
        spawner.Enemy1 = spawner.Enemy2 = spawner.Enemy3 = prefab;
        spawner.InstantiatePoint = Obj("SpawnPoint", new Vector3(0, 0, -40));
        spawner.HowManyEnemiesToInstantiate = 2;
        spawner.WaitToInstantiateOtherEnemy = 0.5f;
        Engine.Frames(1);
        spawner.InstantiateEnemy = true;
        Engine.Frames(1);
        Assert.Single(Spawned());
        Assert.Equal(new Vector3(0, 0, -40), Spawned()[0].transform.position);
        // The spawned copy's agent is enabled even though the template was built under an inactive
        // parent.
        Assert.True(Spawned()[0].GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
        // With a wait of 0.5 seconds, 0.6 more seconds brings the second and last of the two
        // soldiers.
        Engine.Seconds(0.6f);
        Assert.Equal(2, Spawned().Length);
        Engine.Seconds(1.1f);
        AssertSentAfter(Spawned().First(), player);
        AssertSentAfter(Spawned().Last(), player);
        // Spawning both soldiers leaves the count at 2.
        Assert.Equal(2, spawner.HowManyEnemiesToInstantiate);
        // The frame after the Destroy calls lets them take effect, so the gate part starts with no
        // spawned soldiers.
        foreach (var e in Spawned()) Object.Destroy(e.gameObject);
        Engine.Frames(1);

        Make<InstantiatingEnemies>("Reinforcements").InstantiateEnemyObj = prefab;
        var gate = Make<CollissionEnemyInstantiation>("Gate");
        gate.transform.position = new Vector3(0, 0, 10);
        var box = gate.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // A 4 unit box at z 10 reaches 2 units either way, so the player at the origin starts
        // outside it and at z 10 stands in it.
        box.size = new Vector3(4, 4, 4);
        gate.enemiesInstantiation = new CollissionEnemyInstantiation.EnemiesInstantiation2
        {
            InstantiateEnemy = true,
            PositionsOfInstantiation = new[] { Obj("P1", new Vector3(20, 0, 30)), Obj("P2", new Vector3(-20, 0, 30)) },
            DelayBetweenInstantation = 1
        };
        Engine.Frames(1);
        Assert.Empty(Spawned());
        player.transform.position = new Vector3(0, 0, 10);
        Engine.Frames(2);
        Assert.Single(Spawned());
        AssertSentAfter(Spawned()[0], player);
        // A delay of 1 between positions means the second soldier appears about a second after the
        // first.
        Engine.Seconds(1);
        Assert.Equal(2, Spawned().Length);
        AssertSentAfter(Spawned()[1], player);

        // Leaving and entering again must not start a second wave; after two more seconds there
        // are still only two soldiers.
        player.transform.position = Vector3.zero;
        Engine.Frames(2);
        player.transform.position = new Vector3(0, 0, 10);
        Engine.Seconds(2);
        Assert.Equal(2, Spawned().Length);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A follower's legacy clips, as its imported model carries them.</summary>
    static Animation Clips(GameObject model, params string[] names)
    {
        var anim = model.AddComponent<Animation>();
        // Idled, Walk and Run loop; every other clip plays once.
        foreach (var n in names) anim.AddClip(new AnimationClip(n, 1, n == "Idled" || n == "Walk" || n == "Run" ? WrapMode.Loop : WrapMode.Once), n);
        return anim;
    }

    [Fact]
    public void HostageWalksToThePlayerAndSettlesBehindHim()
    {
        var player = Player(Vector3.zero);
        StateManager.Instance = player.gameObject.AddComponent<StateManager>(); // as StateManager.Init does for the player
        var back = Obj("PlayerBack", new Vector3(0, 0, -2), player.transform);
        var hostage = Obj("Hostage", new Vector3(4, 0, 12));
        var agent = hostage.AddComponent<UnityEngine.AI.NavMeshAgent>();
        // The speed set here is overwritten, as the assertion of 8 after three frames shows.
        agent.speed = 2;
        agent.stoppingDistance = 1;
        var anim = Clips(Obj("Model", hostage.transform.position, hostage.transform), "Idled", "Walk", "Run", "Death01");
        var follow = hostage.AddComponent<HostageFollow>();
        follow.Player = player.gameObject;
        follow.PlayerBack = back;
        follow.AgentrotSpeed = 5;
        Engine.Frames(3);
        Assert.Equal(8, agent.speed);
        Assert.True(anim.IsPlaying("Walk"));

        Engine.Seconds(8);
        // PlayerBack sits 2 units behind the player and the agent stops 1 short of it, leaving the
        // hostage about a unit behind him: z below -0.9 and at most 1.1 from the player.
        Assert.True(hostage.transform.position.z < -0.9f, "hostage at " + hostage.transform.position);
        Assert.True(Vector3.Distance(hostage.transform.position, player.transform.position) <= 1.1f);
        Assert.True(anim.IsPlaying("Idled"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DogAttackSendsTheDogToBiteTheSpottedEnemyAndKillIt()
    {
        DogSigth.trackingTargets.Clear(); // a static list that outlives scenes
        var player = Player(Vector3.zero);
        StateManager.Instance = player.gameObject.AddComponent<StateManager>(); // as StateManager.Init does for the player
        Make<Stealth>("Stealth", player.transform);
        var back = Obj("PlayerBack", new Vector3(0, 0, -2), player.transform);
        var buttons = Make<ButtonController>("Controls");
        buttons.WatchAddButtonObj = Obj("WatchAd", Vector3.zero);
        buttons.StealthKillObj = Obj("StealthKill", Vector3.zero);
        Make<PlayerAutoTargetSight>("AutoTarget");
        var sounds = Make<SoundEffectsHelper>("Sounds");
        sounds.audioSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.DogBarkSound = new AudioClip { name = "Bark", length = 1 };
        sounds.EnemyDogBiteSound = new AudioClip { name = "Bite", length = 1 };
        sounds.GoGoSound = new AudioClip { name = "GoGo", length = 1 };

        var enemies = Make<EnemyCount>("Enemies");
        enemies.KillAllEnemies = true;
        enemies.EnemyLeft = Make<Text>("EnemyLeft", Obj("EnemyLeftPanel", Vector3.zero).transform);
        var enemy = Soldier("Soldier", new Vector3(3, 0, 12), enemies.transform);
        // This soldier's sight is shrunk to radius 2, well short of the roughly 12 units between
        // it and the player.
        enemy.GetComponentInChildren<SphereCollider>().radius = 2;
        // At 200 units the second soldier is counted but lies outside the dog sight's radius of
        // 20, so only the near soldier can become the dog's target.
        Soldier("FarSoldier", new Vector3(0, 0, 200), enemies.transform);

        var dog = Obj("Dog", new Vector3(2, 0, -3));
        var agent = dog.AddComponent<UnityEngine.AI.NavMeshAgent>();
        agent.stoppingDistance = 1;
        dog.AddComponent<CharacterStats>();
        var anim = Clips(dog, "Idled", "Walk", "Run", "Attack", "Attack Jump", "Death01");
        var dogScript = dog.AddComponent<DogScript>();
        dogScript.Player = player.gameObject;
        dogScript.PlayerBack = back;
        dogScript.AgentrotSpeed = 5;
        dogScript.BloodEffect = Make<ParticleSystem>("Blood", dog.transform);
        var sight = Make<DogSigth>("DogSight", player.transform);
        var sphere = sight.gameObject.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = 20;
        sight.PlayerSight = 60;
        sight.Dog = dog;
        sight.DogAttackButton = Obj("DogAttackButton", Vector3.zero);
        sight.DogAttackButton.SetActive(false);
        var driver = Make<OptimizeCode>("Player frame driver");
        driver.DogScriptObj = dog;
        driver.DogSigthObj = sight.gameObject;
        Engine.Frames(3);
        // Both soldiers under the Enemies object are counted at the start.
        Assert.Equal(2, enemies.Counter);
        Assert.Equal(enemy.gameObject, sight.DogTarget);
        Assert.True(sight.DogAttackButton.activeSelf);

        // Pressing the dog attack button is the same call as pressing it on screen.
        sight.DogAttack();
        Assert.True(dogScript.AttackMode);
        Engine.Seconds(3.2f);
        Assert.True(anim.IsPlaying("Attack"));
        var stats = enemy.GetComponent<CharacterStats>();
        Assert.True(stats.DogAttacking);
        Assert.False(enemy.GetComponent<CapsuleCollider>().enabled);
        // 3.2 seconds after the order the dog is biting: within 1.6 of its target, which has its
        // collider off and is marked as under a dog attack.
        Assert.True(Vector3.Distance(dog.transform.position, enemy.transform.position) <= 1.6f);

        Engine.Seconds(2);
        Assert.True(stats.dead);
        Assert.Equal(0, stats.health);
        // Death removes the soldier from the manager's list, lowers the count to 1 and shows that
        // count in the text.
        Assert.DoesNotContain(enemy, enemy.enManager.AllEnemies);
        Assert.Equal(1, enemies.Counter);
        Assert.Equal("1", enemies.EnemyLeft.text);
        Assert.Null(sight.DogTarget);
        Assert.False(sight.DogAttackButton.activeSelf);
        Assert.False(dogScript.AttackMode);
        // With the target dead, the dog drops attack mode, the button hides, and the dog takes the
        // player as its target again.
        Assert.Equal(player.gameObject, dogScript.Target);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Layer for body parts; the guard's detector looks only at it, 1 &lt;&lt; 9.
    /// </summary>
    const int BodyPartLayer = 9;

    static BodyPartAlive BodyPart(string name, Vector3 position, Transform parent)
    {
        var part = Make<BodyPartAlive>(name, parent);
        part.transform.position = position;
        part.gameObject.layer = BodyPartLayer;
        // A 0.4 unit box with its own Rigidbody on each part.
        part.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        part.gameObject.AddComponent<Rigidbody>();
        return part;
    }

    [Fact]
    public void KitGuardSpotsATrespasserTurnsAimsFiresAndStopsWhenHeFalls()
    {
        var guard = Obj("Guard", Vector3.zero);
        guard.AddComponent<Rigidbody>();
        guard.AddComponent<CharacterRagdollController>();
        BodyPart("GuardHead", new Vector3(0, 1.6f, 0), guard.transform);
        var model = Obj("GuardModel", Vector3.zero, guard.transform);
        model.AddComponent<Animator>();
        var moves = model.AddComponent<AnimatorMovement>();
        var rifle = Make<Firearm>("Rifle", guard.transform);
        var weapons = guard.AddComponent<WeaponsController>();
        weapons.firearms = new[] { rifle };
        weapons.magazinesCount = new[] { 2 };
        weapons.clipsInHand = new[] { Obj("ClipInHand", Vector3.zero, guard.transform) };
        guard.AddComponent<CharacterInteraction>();
        var eyes = Obj("GuardEyes", new Vector3(0, 1.6f, 0), guard.transform);
        eyes.AddComponent<Camera>();
        var detector = eyes.AddComponent<BodyPartDetector>();
        detector.mask = 1 << BodyPartLayer;
        eyes.AddComponent<CameraController>().cameraTarget = Obj("Gaze", new Vector3(0, 1.6f, 20)).transform;
        var ai = guard.AddComponent<ArtificialIntelligence>();
        ai.detector = detector;
        var character = guard.AddComponent<Character>();
        character.lookAtTarget = Obj("LookAt", new Vector3(0, 1.6f, 5), guard.transform).transform;
        character.leftHandTarget = Obj("LeftHandGrip", new Vector3(0.2f, 1.3f, 0.5f), guard.transform).transform;

        var intruder = Obj("Intruder", new Vector3(5, 0, 10));
        intruder.AddComponent<Rigidbody>();
        var intruderBody = intruder.AddComponent<CharacterRagdollController>();
        var chest = BodyPart("Chest", new Vector3(5, 1.2f, 10), intruder.transform);
        Make<CameraController>("IntruderView", intruder.transform).transform.position = new Vector3(5, 1.6f, 10);
        intruder.AddComponent<Character>();
        // Three frames let the guard's detector pick up the intruder's chest before any order to
        // act on it.
        Engine.Frames(3);

        Assert.Equal(chest, detector.shootTarget);
        // Seeing a target is not enough to aim or shoot while the intruder is not marked as
        // trespassing.
        Assert.False(character.input.isAim);
        Assert.False(character.input.isShootHold);

        ai.isIntruderTrespassing = true;
        Engine.Seconds(2);
        Assert.True(character.input.isAim && character.isAim);
        Assert.True(character.input.isShootHold);
        float yaw = guard.transform.eulerAngles.y;
        // The intruder sits 5 units right of and 10 ahead of the guard, at atan(5/10) of about
        // 26.6 degrees, so a yaw between 20 and 32 means the guard has turned to face him.
        Assert.True(yaw > 20 && yaw < 32, "guard turned to " + yaw);

        rifle.roundsCount = 0;
        Engine.Frames(1);
        // With the rifle empty the guard starts a reload on the next frame.
        Assert.True(character.isReloadWeapon);
        Engine.CallMessage(moves, "ReloadClipDraw"); // the reload clip's animation events
        Engine.CallMessage(moves, "ReloadClipIn");
        Engine.CallMessage(moves, "ReloadFinish");
        // After the three events, the rifle is full again and one of the two spare magazines is
        // gone.
        Assert.Equal(rifle.magazineCapacity, rifle.roundsCount);
        Assert.Equal(1, weapons.magazinesCount[0]);
        Assert.False(character.isReloadWeapon);

        intruder.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 2);
        Engine.Frames(2);
        // The chest's body must pick up the intruder's speed of 2 along z within two frames.
        Assert.Equal(2, chest.velocity.z, 2);
        intruderBody.health = 0;
        Engine.Frames(2);
        // Once the intruder's health is 0, the guard stops aiming and firing.
        Assert.False(character.input.isAim);
        Assert.False(character.input.isShootHold);
        Assert.Empty(Engine.Exceptions);
    }
}
