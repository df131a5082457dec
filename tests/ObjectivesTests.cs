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
        PlayerPrefs.SetInt("LevelSelected", stage);
        Make<GameOverAndCompleteHandler>();
        var hud = Make<CanvasHandler>("Canvas");
        hud.GameComplete = Hidden("GameComplete");
        hud.GameOver = Hidden("GameOver");
        hud.Quit = Hidden("Quit");
        hud.Setting = Hidden("Setting");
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
        if (!Camera.main) { var cam = Make<Camera>("MainCamera"); cam.gameObject.tag = "MainCamera"; }
        var rocket = Make<RocketLauncher>("Rocket");
        rocket.transform.position = pos;
        rocket.gameObject.AddComponent<Rigidbody>();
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
        box.size = new Vector3(2, 2, 2);
        box.isTrigger = true;
        return t;
    }

    // ---- 23. Kill-all counters ----

    [Fact]
    public void KillAllCounterCountsDownEachGunAndCompletesTheLevelAfterTheLast()
    {
        LevelEnd(4);
        Sounds();
        var panel = ObjectivesPanel();
        var entry = Objective(panel);
        var guns = Make<EnemyCount1>("Guns");
        guns.KillAllEnemies = true;
        guns.EnemyLeft = Counter("GunsLeft");
        guns.ObjectiveKillAllEnemies = entry;
        guns.AllObjectivesCompletes = new[] { Tick(entry) };
        var gun1 = Wreckable("Flak88", guns.transform, new Vector3(0, 0, 6));
        var gun2 = Wreckable("Flak88", guns.transform, new Vector3(20, 0, 6));
        gun1.tag = gun2.tag = "Flak88";
        Engine.Frames(1);
        Assert.Equal("2", guns.EnemyLeft.text);
        Assert.True(guns.EnemyLeft.transform.parent.gameObject.activeSelf);

        FireRocket(new Vector3(0, 0, 3));
        Engine.Seconds(0.5f);
        Assert.Equal("1", guns.EnemyLeft.text);
        Assert.True(gun1.DestroyedBody.activeSelf);
        Assert.False(gun1.TankBody.activeSelf);
        Assert.False(panel.activeSelf);

        FireRocket(new Vector3(20, 0, 3));
        Engine.Seconds(0.5f);
        Assert.Equal("0", guns.EnemyLeft.text);
        Assert.True(Tick(entry).activeSelf);
        Assert.True(panel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Level4Completed"));
        Engine.Seconds(2f);
        Assert.False(panel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level4Completed"));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>What every killer does with a kill in a kill-all level.</summary>
    static void BookKill(EnemyCount count)
    {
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
        enemies.CollisionPoint = Hidden("NextPoint");
        for (int i = 0; i < 3; i++) new GameObject("Soldier").transform.SetParent(enemies.transform, false);
        Engine.Frames(1);
        Assert.Equal("3", enemies.EnemyLeft.text);
        Assert.True(enemies.EnemyLeft.transform.parent.gameObject.activeSelf);

        // The other objective is done first: enemies are left, so nothing happens.
        Tick(other).SetActive(true);
        enemies.LevelCompleteOrNot();
        BookKill(enemies);
        BookKill(enemies);
        Assert.Equal("1", enemies.EnemyLeft.text);
        Assert.False(panel.activeSelf);
        Engine.Seconds(3f);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Completed"));

        // With another objective still open, the last kill ticks its own and shows the way on.
        Tick(other).SetActive(false);
        BookKill(enemies);
        Assert.Equal("0", enemies.EnemyLeft.text);
        Assert.True(Tick(kills).activeSelf);
        Assert.True(panel.activeSelf);
        Assert.True(enemies.CollisionPoint.activeSelf);
        Engine.Seconds(2.5f);
        Assert.False(panel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Completed"));

        // Ticks count while the panel is hidden: the last objective done completes the level 2 s later.
        Tick(other).SetActive(true);
        enemies.LevelCompleteOrNot();
        Engine.Seconds(1.9f);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Completed"));
        Engine.Seconds(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level2Completed"));
        Assert.Empty(Engine.Exceptions);
    }
}
