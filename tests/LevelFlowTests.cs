/*
 * Builds the gameplay scene's level-flow objects in code and drives them with Engine frame and
 * second steps, checking the state each stage leaves behind. The covered objects are the level
 * manager, tutorial HUD, intro dialogue, player, objective points and level-end overlays. Builder
 * methods only wire the fields and child objects the components read. Each test builds what it
 * needs, advances time, then asserts on active flags, positions, PlayerPrefs keys and static
 * fields. Those keys and statics persist across builds, so most tests first store "LevelSelected",
 * which picks the level-specific behaviour and the "LevelNCompleted" key that gets set. Most tests
 * end by asserting Engine.Exceptions is empty, so an exception thrown during any step fails them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Make&lt;T&gt;(name, parent) is used throughout to create a named object carrying component T,
/// under the given transform when one is passed.
/// </summary>
public class LevelFlowTests : Scene
{
    // ---- builders ----

    /// <summary>A level manager as the gameplay scene holds it, with every level object and environment.</summary>
    static TempGameManager BuildLevelManager()
    {
        // The control object starts under a PlayerRoot parent, with the camera chain nested below
        // it, so the setup test can see both detached to the scene root afterwards.
        var m = Make<TempGameManager>("GameManager");
        m.Control = new GameObject("Control");
        m.Control.transform.SetParent(new GameObject("PlayerRoot").transform, false);
        m.cameraObj = new GameObject("CameraHolder");
        m.cameraObj.transform.SetParent(m.Control.transform, false);
        m.MainCameraObj = new GameObject("Main Camera");
        m.MainCameraObj.AddComponent<Camera>();
        m.MainCameraObj.transform.SetParent(m.cameraObj.transform, false);
        // The 31 level objects live in numbered fields Level_1 to Level_31, so they are set by
        // name through reflection; LevelObject reads them back the same way.
        for (int i = 1; i <= 31; i++)
            typeof(TempGameManager).GetField("Level_" + i).SetValue(m, new GameObject("Level_" + i));
        // The environments start inactive so the test can tell which one the setup switches on.
        m.Env1 = Inactive("Env1"); m.Env2 = Inactive("Env2"); m.Env3 = Inactive("Env3");
        m.Player_Positions_AcordToLevel = new Vector3[31];
        // The spawn position at index i is (i*10, 1, -i). Level 8 reads index 7 and gives (70, 1,
        // -7); level 5 reads index 4 and gives (40, 1, -4), as the setup test expects.
        for (int i = 0; i < 31; i++) m.Player_Positions_AcordToLevel[i] = new Vector3(i * 10, 1, -i);
        m.Skybox_According_To_Level = new Material[4];
        // Only the identity of these materials matters, since the tests compare
        // RenderSettings.skybox with Assert.Same. Level 8 expects index 3 and level 5 index 0.
        for (int i = 0; i < 4; i++) m.Skybox_According_To_Level[i] = new Material((Shader)null) { name = "Sky" + i };
        return m;
    }

    /// <summary>
    /// The parent is set with worldPositionStays false, so the local transform is kept. The object
    /// is then deactivated, which is used for anything the tested code is expected to switch on.
    /// </summary>
    static GameObject Inactive(string name, Transform parent = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// i is 1-based, matching the field names.
    /// </summary>
    static GameObject LevelObject(TempGameManager m, int i) =>
        (GameObject)typeof(TempGameManager).GetField("Level_" + i).GetValue(m);

    /// <summary>A typing text as the HUD holds it.</summary>
    static Text TypingText(string name, Transform parent = null)
    {
        // A typing text carries Text, TypeWriterEffect and Localize on one object.
        var t = Make<Text>(name, parent);
        t.gameObject.AddComponent<TypeWriterEffect>();
        t.gameObject.AddComponent<Localize>();
        return t;
    }

    /// <summary>The tutorial HUD: 17 highlighted buttons, the hint text and the step objects.</summary>
    static TutorialHandling BuildTutorial()
    {
        // The tutorial parent is inactive itself and also sits under a canvas that is deactivated
        // next. The tutorial test still expects it active in the hierarchy after one frame, so
        // both levels must be switched on.
        var hud = new GameObject("TutorialCanvas");
        var t = Make<TutorialHandling>("Tutorial");
        t.gameObject.AddComponent<Localize>();
        t.ParentTutorialObj = Inactive("TutorialParent", hud.transform);
        hud.SetActive(false);
        t.TextObj = TypingText("TutorialText", t.ParentTutorialObj.transform).gameObject;
        // The 14 hint slots are left null; the builder never writes the hint text the tutorial
        // test reads.
        t.Text = new string[14];
        t.TutorialObjs = new GameObject[17];
        // Each of the 17 step buttons gets an Animator because the tutorial test reads animator
        // state names off step objects 0 and 2.
        for (int i = 0; i < 17; i++)
        {
            var b = Make<Button>("TutorialButton" + i, t.ParentTutorialObj.transform);
            b.gameObject.AddComponent<Image>();
            b.gameObject.AddComponent<Animator>();
            t.TutorialObjs[i] = b.gameObject;
        }
        // The cover wall starts hidden; the tutorial test expects it to appear about one second
        // into the cover step.
        t.CoverObj = Inactive("CoverWall");
        return t;
    }

    /// <summary>The intro: the dialogue two levels under its canvas, its panel, buttons, camera and dialogue camera spots.</summary>
    static DialogueHandling BuildDialogue(int lines)
    {
        // The hierarchy is canvas, then DialogueRoot, then Dialogue, so the intro tests check
        // d.transform.parent.parent to see the whole intro closed.
        var canvas = new GameObject("DialogueCanvas");
        var d = Make<DialogueHandling>("Dialogue", Make<Transform>("DialogueRoot", canvas.transform));
        // Panel is the dialogue's first child; the intro test reads GetChild(0) to see it hidden
        // while loading and shown after.
        var panel = Make<Transform>("Panel", d.transform);
        d.gameObject.AddComponent<TypeWriterEffect>();
        d.TextObj = Make<Localize>("DialogueText", panel).gameObject;
        d.TextObj.AddComponent<Text>();
        d.ImageObj = Make<Animation>("Image", panel).gameObject;
        d.HeadingObj = Make<Animation>("Heading", panel).gameObject;
        d.NextButtonObj = Make<Animation>("Next", panel).gameObject;
        // The Next button starts hidden, and its child label is where the intro test reads "OK" on
        // the last line.
        d.NextButtonObj.SetActive(false);
        Make<Text>("NextLabel", d.NextButtonObj.transform).gameObject.AddComponent<Localize>();
        d.Loading = Inactive("Loading");
        // CanvasGroup and GraphicRaycaster are the two parts the intro test checks after closing
        // (alpha 1, raycaster enabled). The second intro test sets this field to null to cover
        // running without them.
        d.ControlFreakCanvas = Make<CanvasGroup>("ControlFreakCanvas").gameObject;
        d.ControlFreakCanvas.AddComponent<GraphicRaycaster>();
        d.MainCameraObj = Make<Camera>("Main Camera", Make<Transform>("CameraPivot").transform).gameObject;
        d.MainCameraObj.AddComponent<CameraCollision>();
        // The camera starts at local (0, 2, -4) under a pivot, so the reset to Vector3.zero when
        // the intro closes is visible.
        d.MainCameraObj.transform.localPosition = new Vector3(0, 2, -4);
        var spots = Make<CameraPositioningAccordingToDialogue>("DialogueCameraSpots");
        spots.CameraObj = Inactive("DialogueCamera");
        // Both dialogue spots start inactive. The intro test expects spot 0 on after the first
        // frame and spot 1 after the first Next.
        spots.DialoguePositions = new[] { Inactive("Spot0"), Inactive("Spot1") };
        Make<Transform>("PathPoint", spots.DialoguePositions[0].transform);
        d.CameraObjPos = spots.gameObject;
        // This object plays the joystick HUD; it is expected off during the dialogue and back on
        // once the intro closes.
        d.ObjectWhichYouWantToDisable = new[] { new GameObject("JoystickCanvas") };
        // The line count sizes the Text array, whose entries stay null.
        d.Text = new string[lines];
        return d;
    }

    /// <summary>The player as the objective points meet it: tagged, with a body and the parts they hold still.</summary>
    static PlayerControl BuildPlayer()
    {
        // The player starts at (-50, 0, 0), clear of every objective holder (those sit at x = 10 +
        // 20i).
        var player = Make<PlayerControl>("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(-50, 0, 0);
        player.gameObject.AddComponent<CapsuleCollider>();
        // A Rigidbody lets Unity report the trigger contacts; with gravity off the player stays
        // where Reach puts it.
        player.gameObject.AddComponent<Rigidbody>().useGravity = false;
        // The Animator, audio manager, IK handler and StateManager are the parts the lever and
        // hack test reads back.
        player.gameObject.AddComponent<Animator>();
        player.gameObject.AddComponent<CharacterAudioManager>();
        player.gameObject.AddComponent<IK_Handler_Player>();
        player.gameObject.AddComponent<StateManager>();
        return player;
    }

    /// <summary>
    /// The objectives: a PointsCollection over holders that each keep a laptop spot, a lever and the
    /// point's trigger, plus the objective panel (panel, texts, done text with its completed and
    /// freed lines). Only the first holder starts active.
    /// </summary>
    static PointsCollection BuildObjectives(int count, out PointCollision[] points)
    {
        var objectives = Make<PointsCollection>("Objectives");
        // The panel holds ObjectiveTexts, which holds the done text. DonePanel climbs those two
        // parents back to the panel.
        var panel = Inactive("ObjectivePanel");
        var texts = Make<Transform>("ObjectiveTexts", panel.transform);
        Make<Text>("Heading", texts);
        var done = Make<Text>("ObjectiveDone", texts).gameObject;
        // Child 0 of the done text is the completed line and child 1 the hostages-freed line;
        // tests read GetChild(0) or GetChild(1) to see which one showed.
        Inactive("Completed", done.transform);
        Inactive("HostagesFreed", done.transform);
        objectives.Points = new GameObject[count];
        points = new PointCollision[count];
        for (int i = 0; i < count; i++)
        {
            var holder = Make<Transform>("Objective" + i, objectives.transform);
            // Holders are spaced 20 units apart on x (10, 30, 50, ...) so one point's trigger
            // never reaches the next.
            holder.position = new Vector3(10 + 20 * i, 0, 0);
            Make<Transform>("LaptopSpot", holder).localPosition = new Vector3(0, 0, 2);
            Make<Transform>("Lever", holder).localPosition = new Vector3(2, 0, 0);
            var p = Make<PointCollision>("Point", holder);
            p.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            // All points share the one done text and the same collection object.
            p.Objective_Which_Is_Completed = done;
            p.ForKillingMajor_RefofParent = objectives.gameObject;
            // By default a point has no hostages; the hostage tests replace this array.
            p.Hostage = new GameObject[0];
            objectives.Points[i] = holder.gameObject;
            points[i] = p;
            // Holders after the first start inactive and wait for the flow to open them.
            if (i > 0) holder.gameObject.SetActive(false);
        }
        return objectives;
    }

    /// <summary>The player walks into the point's trigger.</summary>
    static void Reach(PlayerControl player, PointCollision point)
    {
        // The player is moved onto the point, then one frame runs so the trigger contact can be
        // reported.
        player.transform.position = point.transform.position;
        Engine.Frames(1);
    }

    static GameObject DonePanel(PointCollision p) => p.Objective_Which_Is_Completed.transform.parent.parent.gameObject;

    /// <summary>The level end: the handler and the overlays that show it.</summary>
    static CanvasHandler BuildLevelEnd()
    {
        // The completion handler only has to exist in the scene; no test reads it.
        Make<GameOverAndCompleteHandler>("GameOverAndComplete");
        var c = Make<CanvasHandler>("Canvases");
        // All four overlays start hidden. The completion tests expect GameComplete on and the HUD
        // listed in CanvasesWhichYouWantToDisable off.
        c.GameComplete = Inactive("GameCompletePanel");
        c.GameOver = Inactive("GameOverPanel");
        c.Quit = Inactive("QuitPanel");
        c.Setting = Inactive("SettingPanel");
        c.CanvasesWhichYouWantToDisable = new[] { new GameObject("HUD") };
        return c;
    }

    // ---- Level setup ----

    [Fact]
    public void LevelSetupShowsTheChosenLevelPlacesThePlayerAndSetsSkyAndEnemyRange()
    {
        // CutsceneOver is set true first because the setup is expected to clear it.
        TempGameManager.CutsceneOver = true;
        // With level 8 the test expects only Env2, only Level_8, the index-7 spawn, skybox 3,
        // enemy range 80 and the far plane left at 1000.
        PlayerPrefs.SetInt("LevelSelected", 8);
        var m = BuildLevelManager();
        Engine.Frames(1);

        Assert.True(m.Env2.activeSelf);
        Assert.False(m.Env1.activeSelf);
        Assert.False(m.Env3.activeSelf);
        for (int i = 1; i <= 31; i++)
            Assert.Equal(i == 8, LevelObject(m, i).activeSelf);
        Assert.Null(m.Control.transform.parent);
        Assert.Null(m.cameraObj.transform.parent);
        Assert.Equal(new Vector3(70, 1, -7), m.Control.transform.position);
        Assert.Same(m.Skybox_According_To_Level[3], RenderSettings.skybox);
        Assert.Equal(80f, EnemyAI.ActiveRange);
        Assert.False(TempGameManager.CutsceneOver);
        Assert.Equal(1000f, m.MainCameraObj.GetComponent<Camera>().farClipPlane);

        // Level 5 alone also draws the camera's far plane in to 55.
        PlayerPrefs.SetInt("LevelSelected", 5);
        // A second manager is built while the first still exists. Its results are read from its
        // own fields and from the shared statics, which now reflect level 5.
        var m5 = BuildLevelManager();
        Engine.Frames(1);
        Assert.True(LevelObject(m5, 5).activeSelf);
        Assert.Equal(new Vector3(40, 1, -4), m5.Control.transform.position);
        Assert.Same(m5.Skybox_According_To_Level[0], RenderSettings.skybox);
        Assert.Equal(50f, EnemyAI.ActiveRange);
        Assert.Equal(55f, m5.MainCameraObj.GetComponent<Camera>().farClipPlane);
        // The extra seconds let any later step of the setup run before Engine.Exceptions is
        // checked.
        Engine.Seconds(3.1f);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Intro dialogue ----

    [Fact]
    public void IntroDialogueTypesTheLevelsLinesMovesTheCameraAndHandsOverToTheTutorial()
    {
        // Level 3 chooses which dialogue lines are typed.
        PlayerPrefs.SetInt("LevelSelected", 3);
        var t = BuildTutorial();
        var d = BuildDialogue(2);
        var spots = d.CameraObjPos.GetComponent<CameraPositioningAccordingToDialogue>();
        var line = d.TextObj.GetComponent<Text>();
        var hud = d.ObjectWhichYouWantToDisable[0];
        // After one frame the loading object shows, the panel is hidden, and the dialogue camera
        // and first spot are on.
        Engine.Frames(1);
        Assert.True(d.Loading.activeSelf);
        Assert.False(d.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(spots.CameraObj.activeSelf);
        Assert.True(spots.DialoguePositions[0].activeSelf);

        Engine.Seconds(3);
        Assert.False(d.Loading.activeSelf);
        Assert.True(d.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(hud.activeSelf);
        Engine.Seconds(1);
        Assert.False(d.NextButtonObj.activeSelf);
        // Assert.StartsWith takes the expected prefix first, so this checks that the 5-15
        // characters typed after one second are a prefix of the full line.
        Assert.InRange(line.text.Length, 5, 15);
        Assert.StartsWith(line.text, "We have a new mission");
        Engine.Seconds(5);
        Assert.Equal("We have a new mission for you, and it will not be easy.", line.text);
        Assert.True(d.NextButtonObj.activeSelf);

        // The first Next moves to spot 1 and turns camera collision off.
        d.NextButton();
        Assert.True(spots.DialoguePositions[1].activeSelf);
        Assert.False(d.MainCameraObj.GetComponent<CameraCollision>().enabled);
        Engine.Seconds(7);
        Assert.Equal("The enemy is well armed here. Use cover and pick your shots.", line.text);
        Assert.Equal("OK", d.NextButtonObj.GetComponentInChildren<Text>().text);
        // CutsceneOver stays false until Next is pressed on the last line.
        Assert.False(TempGameManager.CutsceneOver);

        // Next on the last line closes the intro. The test expects a 110 far plane, a reset
        // camera, the HUD back on, and the tutorial's first step flag set.
        d.NextButton();
        Assert.False(d.transform.parent.parent.gameObject.activeSelf);
        Assert.True(hud.activeSelf);
        Assert.True(TempGameManager.CutsceneOver);
        Assert.Equal(1f, d.ControlFreakCanvas.GetComponent<CanvasGroup>().alpha);
        Assert.True(d.ControlFreakCanvas.GetComponent<GraphicRaycaster>().enabled);
        Assert.True(d.MainCameraObj.GetComponent<CameraCollision>().enabled);
        Assert.Equal(110f, d.MainCameraObj.GetComponent<Camera>().farClipPlane);
        Assert.Equal(Vector3.zero, d.MainCameraObj.transform.localPosition);
        Assert.True(t.MoveTheJoystick);
        // One frame lets the tutorial react to MoveTheJoystick and show step 0.
        Engine.Frames(1);
        Assert.True(t.TutorialObjs[0].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void IntroWithoutTheControlFreakCanvasClosesOnItsTimerAndOnNext()
    {
        PlayerPrefs.SetInt("LevelSelected", 3);
        var d = BuildDialogue(1);
        d.ControlFreakCanvas = null;
        // With auto-close on and Time at 4, the intro closes by itself within 4.5 s, and a null
        // ControlFreakCanvas must not throw.
        d.DeactiveCustsceneAutomaticaly = true;
        d.Time = 4;
        Engine.Seconds(4.5f);
        Assert.False(d.transform.parent.parent.gameObject.activeSelf);
        Assert.True(d.ObjectWhichYouWantToDisable[0].activeSelf);
        // Closing on the timer sets the far plane to 150, while a later Next still sets it to 110.
        Assert.Equal(150f, d.MainCameraObj.GetComponent<Camera>().farClipPlane);
        Assert.Empty(Engine.Exceptions);
        d.NextButton();
        Assert.Equal(110f, d.MainCameraObj.GetComponent<Camera>().farClipPlane);
    }

    // ---- Tutorial ----

    [Fact]
    public void TutorialShowsTheStepHintsAndTheCoverStepCompletesTheLevelOnce()
    {
        PlayerPrefs.SetInt("LevelSelected", 1);
        // The player comes from the PlayerActionsTests helper, starting at the origin.
        var player = PlayerActionsTests.Player(Vector3.zero).Player;
        var end = BuildLevelEnd();
        var t = BuildTutorial();
        // Setting MoveTheJoystick directly stands in for the intro's hand-over.
        t.MoveTheJoystick = true;
        Engine.Frames(1);

        var hint = t.TextObj.GetComponent<Text>();
        Assert.True(t.ParentTutorialObj.activeInHierarchy);
        Assert.True(t.TutorialObjs[0].activeSelf);
        Assert.False(t.TutorialObjs[4].activeSelf);
        Assert.False(t.TutorialObjs[15].activeSelf);
        Assert.True(t.TutorialObjs[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MoveTheJoystick"));
        Engine.Seconds(3);
        Assert.Equal("Move the joystick to walk.", hint.text);

        // The joystick, then the drag, then both at once hand over to the shooting step.
        Input.SetAxis("Vertical", 1);
        // Holding Vertical for 1.1 s is enough to advance to step 1.
        Engine.Seconds(1.1f);
        Assert.True(t.TutorialObjs[1].activeSelf);
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Mouse X", 1);
        Engine.Seconds(1.1f);
        Assert.True(t.MoveTheJoystickAndDragTheFinger);
        Input.SetAxis("Vertical", 1);
        Engine.Seconds(1.1f);
        Assert.True(t.TutorialObjs[2].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("FireButtonScalling"));
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Vertical", 0);

        // The last step: the melee kill hands over to cover (as MeleeAttack does).
        t.ShootTheTarget = false;
        t.GoToCover = true;
        t.OnlyOnceTrue();
        // The cover wall appears between 0.9 and 1.1 s, and the player is moved to a fixed spot.
        Engine.Seconds(0.9f);
        Assert.False(t.CoverObj.activeSelf);
        Engine.Seconds(0.2f);
        Assert.True(t.CoverObj.activeSelf);
        Assert.Equal(new Vector3(-180.74f, -5.889f, 25.2f), player.transform.position);
        // Level1Completed is still 0 at 5.7 s and is 1 at 6.7 s, so completion lands between the
        // two.
        Engine.Seconds(4.6f);
        Assert.Equal(0, PlayerPrefs.GetInt("Level1Completed"));

        Engine.Seconds(1);
        Assert.Equal("Press the cover button to take cover behind the wall.", hint.text);
        Assert.True(t.GameComplete);
        Assert.False(t.GoToCover);
        Assert.Equal(1, PlayerPrefs.GetInt("Level1Completed"));
        Assert.True(end.GameComplete.activeSelf);
        Assert.False(end.CanvasesWhichYouWantToDisable[0].activeSelf);

        // The completion runs once: the cover step sets one timer, so nothing reopens the gate.
        Engine.Frames(1);
        // The static gate is expected closed again after completion.
        Assert.False(TutorialHandling.OnlyOnce);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Cutscenes ----

    [Fact]
    public void CutsceneSkipButtonShowsOnceTheCutsceneWasSeenAndSkippingSwapsTheObjects()
    {
        // Level 2 maps to skip-button index 0 and the key Level2SkipCutscene.
        PlayerPrefs.SetInt("LevelSelected", 2);
        // Load builds a fresh skip setup each call, so the two loads differ only by what
        // PlayerPrefs remembers.
        SkipCutscene Load()
        {
            var s = Make<SkipCutscene>("SkipCutscene");
            s.LevelsCutsceneSkipButtons = new GameObject[9];
            s.LevelsCutsceneSkipButtons[0] = Inactive("SkipButtonLevel2");
            s.GameObjectWhichYouWantToDeactive = new[] { new GameObject("CutsceneTimeline") };
            s.GameObjectWhichYouWantToActive = new[] { Inactive("Player"), Inactive("HUD") };
            return s;
        }
        // The first load records the cutscene as seen (key set to 1) and keeps the skip button
        // hidden.
        var first = Load();
        Engine.Frames(1);
        Assert.False(first.LevelsCutsceneSkipButtons[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level2SkipCutscene"));

        var again = Load();
        Engine.Frames(1);
        Assert.True(again.LevelsCutsceneSkipButtons[0].activeSelf);
        // Skipping hides the timeline and activates the player and HUD objects.
        again.SkipCutsceneFunc();
        Assert.False(again.GameObjectWhichYouWantToDeactive[0].activeSelf);
        Assert.True(again.GameObjectWhichYouWantToActive[0].activeSelf);
        Assert.True(again.GameObjectWhichYouWantToActive[1].activeSelf);

        // Another cutscene: its timeline starts playing and the one it replaces is hidden.
        var other = Make<PlayerOtherCutscene>("OtherCutscene");
        var director = Make<UnityEngine.Playables.PlayableDirector>("OtherTimeline");
        // The director starts disabled; after one frame its state is expected to be Playing.
        director.enabled = false;
        other.timeline = director.gameObject;
        other.Deativetimeline = new GameObject("FirstTimeline");
        Engine.Frames(1);
        Assert.Equal(UnityEngine.Playables.PlayState.Playing, director.state);
        Assert.False(other.Deativetimeline.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- Objective points ----

    [Fact]
    public void ReachingAPointOpensTheNextAndTheLastPointCompletesTheLevel()
    {
        // Level 4 maps to the key Level4Completed.
        PlayerPrefs.SetInt("LevelSelected", 4);
        var end = BuildLevelEnd();
        var sounds = Make<SoundEffectsHelper>("Sounds");
        sounds.audioSource = sounds.gameObject.AddComponent<AudioSource>();
        // The clip is 44100 samples at 44100 Hz on one channel, one second long; reaching a point
        // is expected to start playing it.
        sounds.HealthPickupSound = AudioClip.Create("HealthPickup", 44100, 1, 44100, false);
        var player = BuildPlayer();
        var objectives = BuildObjectives(2, out var points);
        // The map marker sits under a MapIcon child of the first holder. One frame after the point
        // is reached its icon is expected destroyed, which Unity's bool check on the object shows
        // as false.
        var marker = Make<MinimapRadar.MinimapItem>("MapMarker", Make<Transform>("MapIcon", objectives.Points[0].transform));
        marker.icon = new GameObject("RadarIcon");
        points[0].MapIcon = marker.transform.parent.gameObject;
        Engine.Frames(1);
        // PointsCollection.Object tracks the current holder, and Index moves to 1 once the first
        // point is reached.
        Assert.Same(objectives.Points[0], PointsCollection.Object);

        Reach(player, points[0]);
        Assert.False(points[0].gameObject.activeSelf);
        Assert.True(objectives.Points[1].activeSelf);
        Assert.Same(objectives.Points[1], PointsCollection.Object);
        Assert.Equal(1, PointsCollection.Index);
        Assert.True(sounds.audioSource.isPlaying);
        Engine.Frames(1);
        Assert.False(marker.icon);

        Reach(player, points[1]);
        Assert.False(points[1].gameObject.activeSelf);
        // The last point shows the done panel with its completed line and sets
        // PointsCollection.Brake.
        Assert.True(DonePanel(points[1]).activeSelf);
        Assert.True(points[1].Objective_Which_Is_Completed.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(PointsCollection.Brake);
        // The panel hides within 1.1 s; completion, the GameComplete overlay and timeScale 0
        // follow by 2.1 s.
        Engine.Seconds(1.1f);
        Assert.False(DonePanel(points[1]).activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Level4Completed"));
        Engine.Seconds(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Level4Completed"));
        Assert.True(end.GameComplete.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShootingTheLastPointShowsItDone()
    {
        // The auto-target sight only has to exist, and the sparks give the hit an effect to play;
        // no level is selected for this test.
        Make<PlayerAutoTargetSight>("AutoTarget");
        BuildObjectives(1, out var points);
        Make<ParticleSystem>("Sparks", points[0].transform);
        Engine.Frames(1);
        // The hit is called directly instead of firing a bullet.
        points[0].BulletHitObjective();
        Assert.True(DonePanel(points[0]).activeSelf);
        Assert.True(points[0].Objective_Which_Is_Completed.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(PointsCollection.Brake);
    }

    [Fact]
    public void HostagesWithoutAMapIconAreFreedAndEndTheLevel()
    {
        PlayerPrefs.SetInt("LevelSelected", 7);
        BuildLevelEnd();
        var player = BuildPlayer();
        BuildObjectives(1, out var points);
        var hostage = Make<Animation>("Scientist", points[0].transform.parent);
        // No MapIcon is set, covering hostages freed without a marker.
        points[0].Hostage = new[] { hostage.gameObject };
        Engine.Frames(1);
        Reach(player, points[0]);
        // Freeing detaches the hostage to the scene root.
        Assert.Null(hostage.transform.parent);
        Engine.Seconds(2.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level7Completed"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LeverAndHackPointsHoldThePlayerUntilDoneAndFreedHostagesEndTheLevel()
    {
        PlayerPrefs.SetInt("LevelSelected", 6);
        BuildLevelEnd();
        var player = BuildPlayer();
        var objectives = BuildObjectives(3, out var points);
        // The three points are a power lever, a computer hack and a hostage cell, opened in that
        // order.
        points[0].TurnOffPower = true;
        points[1].HackComputer = true;
        points[1].OffComputer = new GameObject("ComputerScreen");
        var hostageHolder = Make<Transform>("Cell", objectives.Points[2].transform);
        // The cell is placed at (50, 5, 3); freeing should keep x and z and set y to the fixed
        // value asserted later.
        hostageHolder.position = new Vector3(50, 5, 3);
        var hostage = Make<Animation>("Scientist", hostageHolder).gameObject;
        points[2].Hostage = new[] { hostage };
        var marker = Make<MinimapRadar.MinimapItem>("MapMarker", Make<Transform>("MapIcon", objectives.Points[2].transform));
        points[2].MapIcon = marker.transform.parent.gameObject;
        Engine.Frames(1);

        // The power lever: the player stands still, held by no physics, until the pull ends 2.5 s later.
        Reach(player, points[0]);
        Assert.Equal(0f, player.speed);
        Assert.True(player.GetComponent<Rigidbody>().isKinematic);
        Assert.False(player.GetComponent<CharacterAudioManager>().RunSoundFoot);
        Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Pulling Lever"));
        // At 2.4 s the next point is still closed; by 2.6 s the lever ends, the speed returns to
        // 0.15, physics resume and the next point opens.
        Engine.Seconds(2.4f);
        Assert.False(objectives.Points[1].activeSelf);
        Engine.Seconds(0.2f);
        Assert.Equal(0.15f, player.speed);
        Assert.False(player.GetComponent<Rigidbody>().isKinematic);
        Assert.True(player.GetComponent<CharacterAudioManager>().RunSoundFoot);
        Assert.True(DonePanel(points[0]).activeSelf);
        Assert.True(objectives.Points[1].activeSelf);

        // The computer hack: five seconds typing with the arms' IK off, then the screen goes dark.
        Reach(player, points[1]);
        Assert.Equal(0f, player.speed);
        Assert.True(player.GetComponent<StateManager>().ComputerHack);
        Assert.False(player.GetComponent<IK_Handler_Player>().ActiveIK);
        // After 5.1 s the hack ends: the screen object is off, the hack state is cleared and IK is
        // back on.
        Engine.Seconds(5.1f);
        Assert.False(points[1].OffComputer.activeSelf);
        Assert.False(player.GetComponent<StateManager>().ComputerHack);
        Assert.True(player.GetComponent<IK_Handler_Player>().ActiveIK);
        Assert.Equal(0.15f, player.speed);
        Assert.True(objectives.Points[2].activeSelf);

        // The hostages: freed from their cell and set on the ground, and the level ends.
        Reach(player, points[2]);
        Assert.Null(hostage.transform.parent);
        Assert.Equal(new Vector3(50, -3.071f, 3), hostage.transform.position);
        // Child 1 is the hostages-freed line rather than the plain completed one.
        Assert.True(points[2].Objective_Which_Is_Completed.transform.GetChild(1).gameObject.activeSelf);
        // Completion for level 6 is expected within 2.1 s of freeing the hostage.
        Engine.Seconds(2.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level6Completed"));
        Assert.Empty(Engine.Exceptions);
    }
}
