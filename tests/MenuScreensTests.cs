/*
 * Exercises menu and in-game UI behaviours through the Scene test base: each test builds objects
 * with Make and Hidden, wires their public fields, then advances the simulated engine with
 * Engine.Frames or Engine.Seconds and checks object activity, stored PlayerPrefs values and
 * component state. Input is faked through Input.mousePosition and Input.SetKey. Static flags the
 * behaviours read, such as ShowThePanels.showPanels, MenuButtons.NextButtonIsPressed,
 * WeaponInfo.Up/Down and CounterForWeapon, are assigned before objects are made, so the first
 * frame reads known values. Most tests finish by asserting that Engine.Exceptions is empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuScreensTests : Scene
{
    /// <summary>
    /// Returns a new GameObject that is already inactive, so a test can assert that a behaviour
    /// switched it on.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Gives the toggle a starting state, so a test can see whether Awake overwrote it from
    /// PlayerPrefs.
    /// </summary>
    static Toggle MakeToggle(string name, bool on)
    {
        var t = Make<Toggle>(name);
        t.isOn = on;
        return t;
    }

    [Fact]
    public void LegacyStageGridOpensStagesUpToTheSavedProgressAndATapLoadsTheOpenStage()
    {
        // A saved progress of 2 is expected to open indices 0 to 2, which are stages 1 to 3. Snow
        // = 1 is expected to pick the snow grid over the hill one.
        PlayerPrefs.SetInt("WhichLevel1", 2);
        PlayerPrefs.SetInt("Snow", 1);
        // With showPanels false and NextButtonIsPressed true, the first frames are expected to
        // swap the main canvas for LevelSelection and clear the flag.
        ShowThePanels.showPanels = false;
        MenuButtons.NextButtonIsPressed = true;
        var main = Make<ActiveAndDisableCanvas>("MainCanvas");
        main.CanvasObj = main.gameObject;
        main.SnowObj = Hidden("SnowStages");
        main.HillObj = new GameObject("HillStages");
        var selection = Hidden("LevelSelection");
        var swap = Make<NextButtonIsPressed>("Menu");
        swap.MainCanvas = main.gameObject;
        swap.LevelSelection = selection;

        var grid = Make<StagesEnables1>("Snow", selection.transform);
        grid.LookTexture = new Texture2D(8, 8) { name = "Lock" };
        grid.StagesObjects = new Transform[15];
        grid.StageTexture = new Texture[15];
        // Buttons sit 60 pixels apart, each with a 50-pixel square inset, so index n spans x from
        // n*60 to n*60+50. Zero scale leaves only the inset to set the hit area.
        for (int i = 0; i < 15; i++)
        {
            var button = Make<GUITexture>("Stage" + (i + 1), grid.transform);
            button.transform.localScale = Vector3.zero;
            button.pixelInset = new Rect(i * 60, 0, 50, 50);
            grid.StagesObjects[i] = button.transform;
            grid.StageTexture[i] = new Texture2D(8, 8) { name = "Stage" + (i + 1) };
        }
        grid.Enable = new GameObject("Loading");
        grid.Disable = Hidden("GridBackground");
        var keeper = Make<EnableStagesScript>("Keeper");
        // Both keeper fields point at the grid, which is what lets the keeper turn the grid back
        // on later in this test.
        keeper.EnableScript = keeper.EnableScript2 = grid.gameObject;

        // Two frames are run because the asserts expect both the canvas swap and the grid setup to
        // be finished.
        Engine.Frames(2);
        Assert.False(main.gameObject.activeSelf);
        Assert.True(main.SnowObj.activeSelf); // the stored snow choice
        Assert.False(main.HillObj.activeSelf);
        Assert.True(selection.activeSelf);
        Assert.False(MenuButtons.NextButtonIsPressed);
        Assert.False(grid.Enable.activeSelf);
        Assert.True(grid.Disable.activeSelf);
        for (int i = 0; i < 15; i++)
            Assert.Same(i <= 2 ? grid.StageTexture[i] : grid.LookTexture, grid.StagesObjects[i].GetComponent<GUITexture>().texture);

        // The grid is disabled to check that the keeper re-enables it within a single frame.
        grid.enabled = false;
        Engine.Frames(1);
        Assert.True(grid.enabled);

        // A locked stage takes no tap.
        Input.mousePosition = new Vector3(3 * 60 + 25, 25, 0);
        // x = 3*60+25 = 205 hits the centre of index 3, which is stage 4 and lies past the saved
        // progress of 2. The button stays active and no LevelSelected is written.
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frames(1);
        Input.SetKey(KeyCode.Mouse0, false);
        Assert.False(PlayerPrefs.HasKey("LevelSelected"));
        Assert.True(grid.StagesObjects[3].gameObject.activeSelf);

        // The second stage is open; the Snow flag is kept, so it stores 2.
        Input.mousePosition = new Vector3(60 + 25, 25, 0);
        // x = 60+25 = 85 hits index 1. The stored value is the stage number 2, and the tapped
        // button's alpha is expected to drop to 0.4.
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frames(1);
        Input.SetKey(KeyCode.Mouse0, false);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal(0.4f, grid.StagesObjects[1].GetComponent<GUITexture>().color.a);
        // After an open stage is tapped, every stage button hides, Loading shows and the
        // background hides. One more frame is needed before Chingchi becomes the active scene.
        Assert.All(grid.StagesObjects, s => Assert.False(s.gameObject.activeSelf));
        Assert.True(grid.Enable.activeSelf);
        Assert.False(grid.Disable.activeSelf);
        Engine.Frames(1);
        Assert.Equal("Chingchi", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Exceptions);
    }

    // Awake sets the music toggle from the stored Music choice, not from TwoShoot.
    [Fact]
    public void SettingsShowTheStoredChoicesAndEachButtonFlipsItsSetting()
    {
        // Sound is left unstored while the other three are stored as 1. Each toggle starts in the
        // opposite state to the one Awake is expected to give it.
        PlayerPrefs.SetInt("Music", 1);
        PlayerPrefs.SetInt("TwoShoot", 1);
        PlayerPrefs.SetInt("AutoTarget", 1);
        var s = Make<SettingScript>();
        s.SoundButton = MakeToggle("Sound", false).gameObject;
        s.MusicButton = MakeToggle("Music", false).gameObject;
        s.TwoShoot = MakeToggle("TwoShoot", true).gameObject;
        s.AutoTargetButton = MakeToggle("AutoTarget", false).gameObject;
        var listener = Make<AudioListener>("Camera");
        // The listener starts disabled, so the asserts can show Awake enabling it while sound is
        // on.
        listener.enabled = false;
        s.AudioListenerGameObject = listener.gameObject;
        s.BikeSound = Hidden("Bike");
        s.FireButton = Hidden("Fire");
        Engine.Frames(1);

        Assert.True(s.SoundButton.GetComponent<Toggle>().isOn);
        Assert.True(s.MusicButton.GetComponent<Toggle>().isOn);
        // TwoShoot stored as 1 is expected to leave its toggle off, the reverse of the other
        // settings.
        Assert.False(s.TwoShoot.GetComponent<Toggle>().isOn);
        Assert.True(s.AutoTargetButton.GetComponent<Toggle>().isOn);
        // Sound had no stored value, so a missing key is expected to read as on and to be written
        // back as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(listener.enabled);
        Assert.True(s.BikeSound.activeSelf);

        // Each button moves its stored value from 1 to 2 and applies it: Sound disables the
        // listener, Music hides the bike sound and TwoShoot shows the fire button.
        s.Sound();
        Assert.Equal(2, PlayerPrefs.GetInt("Sound"));
        Assert.False(listener.enabled);
        s.Music();
        Assert.Equal(2, PlayerPrefs.GetInt("Music"));
        Assert.False(s.BikeSound.activeSelf);
        s.TwoShootFunc();
        Assert.Equal(2, PlayerPrefs.GetInt("TwoShoot"));
        Assert.True(s.FireButton.activeSelf);
        s.AutoTarget(); // the change event of Awake's own toggle set is skipped
        // AutoTarget uses 0 for off, unlike the 2 the other settings use, and only the second call
        // reaches it.
        Assert.Equal(1, PlayerPrefs.GetInt("AutoTarget"));
        s.AutoTarget();
        Assert.Equal(0, PlayerPrefs.GetInt("AutoTarget"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AimSliderShowsTheSavedSensitivityAndStoresTheNewOne()
    {
        // The first script runs with no Aim stored, and the expected 0.5 shows that it writes a
        // default.
        var slider = Make<Slider>("AimSlider");
        var first = Make<SensitivityScript>();
        first.AimObj = slider.gameObject;
        Engine.Frames(1);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Aim"));

        PlayerPrefs.SetFloat("Aim", 0.8f);
        // A second script on the same slider is expected to read the stored 0.8 into slider.value.
        // Aim_Sensitivity writes the slider's current value back.
        var s = Make<SensitivityScript>();
        s.AimObj = slider.gameObject;
        Engine.Frames(1);
        Assert.Equal(0.8f, slider.value);
        slider.value = 0.3f;
        s.Aim_Sensitivity();
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Aim"));
    }

    [Fact]
    public void NewPlayerGetsTwoHundredPointsAndOnlyAWatchedAdEarnsTwoHundredMore()
    {
        // With no Points stored, the first frame is expected to set Instance and show 200 in both
        // texts.
        var sp = Make<ScorePoints>();
        sp.PointsText = Make<Text>("Points");
        sp.MainMenuPointText = Make<Text>("MenuPoints");
        sp.ScorePanel = new GameObject("ScorePanel");
        sp.RewardedPointsPanel = Hidden("Rewarded");
        sp.AdsNotAvailablePanel = Hidden("NoAds");
        sp.EarnPointsObj = new GameObject("EarnPoints");
        Engine.Frames(1);
        Assert.Same(sp, ScorePoints.Instance);
        Assert.Equal("200", sp.PointsText.text);
        Assert.Equal("200", sp.MainMenuPointText.text);

        sp.EarnPoints(); // no ad ready
        // Without a ready ad, the points stay at 200 and nothing is shown. The no-ads panel then
        // replaces the earn-points object.
        Assert.Equal(200f, PlayerPrefs.GetFloat("Points"));
        Assert.Equal("200", sp.PointsText.text);
        Assert.Empty(Advertisement.Shown);
        Assert.True(sp.AdsNotAvailablePanel.activeSelf);
        Assert.False(sp.EarnPointsObj.activeSelf);
        Assert.False(sp.RewardedPointsPanel.activeSelf);

        Advertisement.MakeReadyForTest("rewardedVideo", skip: true); // skipped at once: no points
        sp.EarnPoints();
        Assert.Equal(200f, PlayerPrefs.GetFloat("Points"));
        Assert.False(sp.RewardedPointsPanel.activeSelf);

        Advertisement.MakeReadyForTest("rewardedVideo");
        sp.EarnPoints();
        // Shown counts both the skipped ad and the finished one. Only the finished ad adds 200,
        // giving 400, and it swaps the score panel for the rewarded panel.
        Assert.Equal(2, Advertisement.Shown.Count);
        Assert.Equal(400f, PlayerPrefs.GetFloat("Points"));
        Assert.Equal("400", sp.PointsText.text);
        Assert.False(sp.ScorePanel.activeSelf);
        Assert.True(sp.RewardedPointsPanel.activeSelf);
        // The rewarded panel is expected to close on its own within 1.1 seconds.
        Engine.Seconds(1.1f);
        Assert.False(sp.RewardedPointsPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // The arrows change the weapon and SelectWeapon stores the loadout; the stat bars settle on each weapon shown.
    [Fact]
    public void WeaponSelectionBrowsesAndStoresTheLoadoutWhileTheStatBarsSettleOnEachShownWeapon()
    {
        // Only SecondaryWeapon starts hidden, and SelectWeapon on the primary list is expected to
        // swap it with PrimaryWeapon.
        var panels = Make<CanvasPanelHandler>("Canvas");
        panels.LoadingPanel = new GameObject("Loading");
        panels.MainMenuPanel = new GameObject("MainMenu");
        panels.WeaponSelection = new GameObject("WeaponSelection");
        panels.LevelSelection = new GameObject("LevelSelection");
        panels.PrimaryWeapon = new GameObject("PrimaryWeapon");
        panels.SecondaryWeapon = Hidden("SecondaryWeapon");
        // The browsing state is static, so it is reset here to make browsing start at the first
        // weapon.
        WeaponInfo.Up = WeaponInfo.Down = false;
        Button_Which_Show_Weapon_OneByOne.CounterForWeapon = 0;
        var buttons = Make<Button_Which_Show_Weapon_OneByOne>("Buttons");
        buttons.PrimaryWeapons = Enumerable.Range(1, 14).Select(i => new GameObject("Rifle" + i)).ToArray();
        buttons.SecondaryWeapons = Enumerable.Range(1, 7).Select(i => Hidden("Pistol" + i)).ToArray();
        var info = Make<WeaponInfo>("Stats");
        info.Bar1 = Make<Image>("Damage");
        info.Bar2 = Make<Image>("FireRate");
        info.Bar3 = Make<Image>("Range");
        // A time of 0.5 matches the half second Settles waits before it compares all three bars
        // with a weapon's stats.
        info.time = 0.5f;
        info.Weapon1Range = new[] { 0.8f, 0.5f, 0.4f };
        info.Weapon2Range = new[] { 0.9f, 0.7f, 0.6f };
        info.Weapon3Range = new[] { 0.6f, 0.3f, 0.4f };
        void Settles(float[] stats)
        {
            Engine.Seconds(0.5f);
            Assert.Equal(stats, new[] { info.Bar1.fillAmount, info.Bar2.fillAmount, info.Bar3.fillAmount });
        }

        Engine.Frames(1);
        // One frame leaves Bar1 at 1 - 2/30, about 0.9333, short of its 0.8 target. The bars move
        // toward their values over time.
        Assert.Equal(1 - 2f / 30, info.Bar1.fillAmount, 4);
        Settles(info.Weapon1Range);
        buttons.NextWeapon(); // up
        Settles(info.Weapon2Range);
        buttons.NextWeapon(); // down
        Settles(info.Weapon3Range);
        // Two NextWeapon calls from index 0 leave only Rifle3 active. SelectWeapon then stores 3,
        // one more than the zero-based index 2.
        Assert.Equal(new[] { "Rifle3" }, buttons.PrimaryWeapons.Where(g => g.activeSelf).Select(g => g.name));
        buttons.SelectWeapon();
        Assert.Equal(3, PlayerPrefs.GetInt("WeaponSelectedIndex"));
        Assert.True(panels.SecondaryWeapon.activeSelf);
        Assert.False(panels.PrimaryWeapon.activeSelf);

        buttons.PreviousWeapon(); // stays on the first
        // After the clamped Previous, the sequence Next, Next, Previous lands on index 1, Pistol2.
        // It is stored as 2 under its own key, and the primary choice of 3 is kept.
        buttons.NextWeapon();
        buttons.NextWeapon();
        buttons.PreviousWeapon();
        Settles(info.Weapon2Range);
        Assert.Equal(new[] { "Pistol2" }, buttons.SecondaryWeapons.Where(g => g.activeSelf).Select(g => g.name));
        buttons.SelectWeapon();
        Assert.Equal(2, PlayerPrefs.GetInt("SWeaponSelectedIndex"));
        Assert.Equal(3, PlayerPrefs.GetInt("WeaponSelectedIndex"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void QuitOverlayKeepsTheHudAndCompleteOverlayHidesItWhileAStaleFlagIsCleared()
    {
        CanvasHandler.GameOver_bool = true; // left over from the last scene
        var h = Make<CanvasHandler>("Canvas");
        h.GameOver = Hidden("GameOver");
        h.GameComplete = Hidden("Complete");
        h.Quit = Hidden("Quit");
        h.Setting = Hidden("Setting");
        var hud = new GameObject("Hud");
        h.CanvasesWhichYouWantToDisable = new[] { hud };
        // The first frame must not show GameOver despite the stale flag, and the HUD stays on.
        Engine.Frames(1);
        Assert.False(h.GameOver.activeSelf);
        Assert.True(hud.activeSelf);

        // Holding G opens Quit while every object in CanvasesWhichYouWantToDisable stays active.
        Input.SetKey(KeyCode.G, true);
        Engine.Frames(1);
        Assert.True(h.Quit.activeSelf);
        Assert.True(hud.activeSelf);

        CanvasHandler.GameComplete_bool = true; // as the level end sets it
        // The complete overlay hides the HUD objects but still leaves GameOver hidden.
        Engine.Frames(1);
        Assert.True(h.GameComplete.activeSelf);
        Assert.False(hud.activeSelf);
        Assert.False(h.GameOver.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SoundEffectsPlayTheirClipsAndTheSlowMotionSoundsFollowInOrder()
    {
        var fx = Make<SoundEffectsHelper>("Sounds");
        fx.audioSource = fx.gameObject.AddComponent<AudioSource>();
        // The click clip is 22050 samples at 44100 Hz, which is 0.5 s. After 0.6 s both the source
        // and its one-shot object are expected to be gone.
        fx.ButtonClick = AudioClip.Create("Click", 22050, 1, 44100, false);
        fx.RPGBlast = AudioClip.Create("Blast", 44100, 1, 44100, false);
        var slow = Make<SlowMotionSoundEffect>("SlowMotion");
        slow.In = Make<AudioSource>("In").gameObject;
        slow.Between = Make<AudioSource>("Between").gameObject;
        slow.Out = Make<AudioSource>("Out").gameObject;
        Engine.Frames(1);

        // Calling through Instance checks that the first frame registered this object.
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        Assert.True(fx.audioSource.isPlaying);
        Assert.NotNull(GameObject.Find("One shot audio"));
        Engine.Seconds(0.6f);
        Assert.False(fx.audioSource.isPlaying);
        Assert.Null(GameObject.Find("One shot audio"));

        // Blasts within two seconds of each other play one sound.
        fx.RPGBlastEffect();
        fx.RPGBlastEffect();
        Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.name == "One shot audio");
        // The 1-second blast has ended by 2.1 s, so the single one-shot found afterwards is the
        // new blast.
        Engine.Seconds(2.1f);
        fx.RPGBlastEffect();
        Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.name == "One shot audio");

        // The three slow-motion sounds play in order, and SlowEnd stops Between as it starts Out.
        SlowMotionSoundEffect.Instance.SlowStart();
        Assert.True(slow.In.GetComponent<AudioSource>().isPlaying);
        slow.BetweenSound();
        Assert.True(slow.Between.GetComponent<AudioSource>().isPlaying);
        slow.SlowEnd();
        Assert.False(slow.Between.GetComponent<AudioSource>().isPlaying);
        Assert.True(slow.Out.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EnemyCalloutsRunAsOneChainHoweverOftenTheyAreStarted()
    {
        var fx = Make<SoundEffectsHelper>("Sounds");
        fx.audioSource = fx.gameObject.AddComponent<AudioSource>();
        // Every callout shares one 1-second clip, so isPlaying shows when a callout is sounding.
        fx.GetDown = fx.GoThere = fx.CircleParameter = fx.OpenFire = fx.no_c_nos = fx.cc_de_ya = fx.EnemyFire = AudioClip.Create("Callout", 44100, 1, 44100, false);
        Engine.Frames(1);
        fx.EnemyFireEffect();
        Engine.Seconds(4);
        fx.EnemyFireEffect(); // the next callout comes 8 s after this one, not 8 s after the first
        // The check falls at 8.5 s, past 8 s from the first call, and nothing plays. At 12.5 s,
        // which is 8.5 s after the second call, a callout plays.
        Engine.Seconds(4.5f);
        Assert.False(fx.audioSource.isPlaying);
        Engine.Seconds(4);
        Assert.True(fx.audioSource.isPlaying);
    }

    [Fact]
    public void FpsCounterShowsTheFrameRateAndRightClickCyclesTheCrosshair()
    {
        var fps = Make<ShowFPS>("Fps");
        fps.txtFps = fps.gameObject.AddComponent<Text>();
        var cross = Make<V_SMC_Handler>("Crosshair");
        var image = cross.gameObject.AddComponent<Image>();
        cross.crossHairs = new[] { "Dot", "Circle" }
            .Select(n => Sprite.Create(new Texture2D(8, 8) { name = n }, new Rect(0, 0, 8, 8), Vector2.zero)).ToArray();
        var label = cross.gameObject.AddComponent<V_Text>();
        label.crosshairNameText = Make<Text>("CrosshairName");

        Engine.Frames(1);
        // After one frame no measuring window has closed, so the text still reads 0.0 FPS.
        Assert.Equal("0.0 FPS", fps.txtFps.text);
        Assert.Same(cross.crossHairs[0], image.sprite);
        Assert.Equal("Dot", label.crosshairNameText.text);
        Engine.Frames(7); // 8 frames of 1/30 s pass the quarter-second window
        Assert.Equal("30.0 FPS", fps.txtFps.text);

        // Each Mouse1 press moves both the sprite and the name label to the next crosshair.
        Input.SetKey(KeyCode.Mouse1, true);
        Engine.Frames(1);
        Assert.Same(cross.crossHairs[1], image.sprite);
        Assert.Equal("Circle", label.crosshairNameText.text);
        // The key is released and pressed again so a new press registers. With two crosshairs,
        // this step wraps back to index 0.
        Input.SetKey(KeyCode.Mouse1, false);
        Input.SetKey(KeyCode.Mouse1, true);
        Engine.Frames(1);
        Assert.Same(cross.crossHairs[0], image.sprite);
        Assert.Equal("Dot", label.crosshairNameText.text);
        Assert.Empty(Engine.Exceptions);
    }
}
