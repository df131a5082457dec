using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : Scene
{
    // ---- builders ----

    /// <summary>A level manager as the gameplay scene holds it, with every level object and environment.</summary>
    static TempGameManager BuildLevelManager()
    {
        var m = Make<TempGameManager>("GameManager");
        m.Control = new GameObject("Control");
        m.Control.transform.SetParent(new GameObject("PlayerRoot").transform, false);
        m.cameraObj = new GameObject("CameraHolder");
        m.cameraObj.transform.SetParent(m.Control.transform, false);
        m.MainCameraObj = new GameObject("Main Camera");
        m.MainCameraObj.AddComponent<Camera>();
        m.MainCameraObj.transform.SetParent(m.cameraObj.transform, false);
        for (int i = 1; i <= 31; i++)
            typeof(TempGameManager).GetField("Level_" + i).SetValue(m, new GameObject("Level_" + i));
        m.Env1 = Inactive("Env1"); m.Env2 = Inactive("Env2"); m.Env3 = Inactive("Env3");
        m.Player_Positions_AcordToLevel = new Vector3[31];
        for (int i = 0; i < 31; i++) m.Player_Positions_AcordToLevel[i] = new Vector3(i * 10, 1, -i);
        m.Skybox_According_To_Level = new Material[4];
        for (int i = 0; i < 4; i++) m.Skybox_According_To_Level[i] = new Material((Shader)null) { name = "Sky" + i };
        return m;
    }

    static GameObject Inactive(string name, Transform parent = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(false);
        return g;
    }

    static GameObject LevelObject(TempGameManager m, int i) =>
        (GameObject)typeof(TempGameManager).GetField("Level_" + i).GetValue(m);

    /// <summary>A typing text as the HUD holds it.</summary>
    static Text TypingText(string name, Transform parent = null)
    {
        var t = Make<Text>(name, parent);
        t.gameObject.AddComponent<TypeWriterEffect>();
        t.gameObject.AddComponent<Localize>();
        return t;
    }

    /// <summary>The tutorial HUD: 17 highlighted buttons, the hint text and the step objects.</summary>
    static TutorialHandling BuildTutorial()
    {
        var hud = new GameObject("TutorialCanvas");
        var t = Make<TutorialHandling>("Tutorial");
        t.gameObject.AddComponent<Localize>();
        t.ParentTutorialObj = Inactive("TutorialParent", hud.transform);
        hud.SetActive(false);
        t.TextObj = TypingText("TutorialText", t.ParentTutorialObj.transform).gameObject;
        t.Text = new string[14];
        t.TutorialObjs = new GameObject[17];
        for (int i = 0; i < 17; i++)
        {
            var b = Make<Button>("TutorialButton" + i, t.ParentTutorialObj.transform);
            b.gameObject.AddComponent<Image>();
            b.gameObject.AddComponent<Animator>();
            t.TutorialObjs[i] = b.gameObject;
        }
        t.CoverObj = Inactive("CoverWall");
        return t;
    }

    /// <summary>The intro: the dialogue two levels under its canvas, its panel, buttons, camera and dialogue camera spots.</summary>
    static DialogueHandling BuildDialogue(int lines)
    {
        var canvas = new GameObject("DialogueCanvas");
        var d = Make<DialogueHandling>("Dialogue", Make<Transform>("DialogueRoot", canvas.transform));
        var panel = Make<Transform>("Panel", d.transform);
        d.gameObject.AddComponent<TypeWriterEffect>();
        d.TextObj = Make<Localize>("DialogueText", panel).gameObject;
        d.TextObj.AddComponent<Text>();
        d.ImageObj = Make<Animation>("Image", panel).gameObject;
        d.HeadingObj = Make<Animation>("Heading", panel).gameObject;
        d.NextButtonObj = Make<Animation>("Next", panel).gameObject;
        d.NextButtonObj.SetActive(false);
        Make<Text>("NextLabel", d.NextButtonObj.transform).gameObject.AddComponent<Localize>();
        d.Loading = Inactive("Loading");
        d.ControlFreakCanvas = Make<CanvasGroup>("ControlFreakCanvas").gameObject;
        d.ControlFreakCanvas.AddComponent<GraphicRaycaster>();
        d.MainCameraObj = Make<Camera>("Main Camera", Make<Transform>("CameraPivot").transform).gameObject;
        d.MainCameraObj.AddComponent<CameraCollision>();
        d.MainCameraObj.transform.localPosition = new Vector3(0, 2, -4);
        var spots = Make<CameraPositioningAccordingToDialogue>("DialogueCameraSpots");
        spots.CameraObj = Inactive("DialogueCamera");
        spots.DialoguePositions = new[] { Inactive("Spot0"), Inactive("Spot1") };
        Make<Transform>("PathPoint", spots.DialoguePositions[0].transform);
        d.CameraObjPos = spots.gameObject;
        d.ObjectWhichYouWantToDisable = new[] { new GameObject("JoystickCanvas") };
        d.Text = new string[lines];
        return d;
    }

    /// <summary>The level end: the handler and the overlays that show it.</summary>
    static CanvasHandler BuildLevelEnd()
    {
        Make<GameOverAndCompleteHandler>("GameOverAndComplete");
        var c = Make<CanvasHandler>("Canvases");
        c.GameComplete = Inactive("GameCompletePanel");
        c.GameOver = Inactive("GameOverPanel");
        c.Quit = Inactive("QuitPanel");
        c.Setting = Inactive("SettingPanel");
        c.CanvasesWhichYouWantToDisable = new[] { new GameObject("HUD") };
        return c;
    }

    // ---- 18. Level setup ----

    [Fact]
    public void LevelSetupShowsTheChosenLevelPlacesThePlayerAndSetsSkyAndEnemyRange()
    {
        TempGameManager.CutsceneOver = true;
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
        var m5 = BuildLevelManager();
        Engine.Frames(1);
        Assert.True(LevelObject(m5, 5).activeSelf);
        Assert.Equal(new Vector3(40, 1, -4), m5.Control.transform.position);
        Assert.Same(m5.Skybox_According_To_Level[0], RenderSettings.skybox);
        Assert.Equal(50f, EnemyAI.ActiveRange);
        Assert.Equal(55f, m5.MainCameraObj.GetComponent<Camera>().farClipPlane);
        Engine.Seconds(3.1f);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- 19. Intro dialogue ----

    [Fact]
    public void IntroDialogueTypesTheLevelsLinesMovesTheCameraAndHandsOverToTheTutorial()
    {
        PlayerPrefs.SetInt("LevelSelected", 3);
        var t = BuildTutorial();
        var d = BuildDialogue(2);
        var spots = d.CameraObjPos.GetComponent<CameraPositioningAccordingToDialogue>();
        var line = d.TextObj.GetComponent<Text>();
        var hud = d.ObjectWhichYouWantToDisable[0];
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
        Assert.InRange(line.text.Length, 5, 15);
        Assert.StartsWith(line.text, "We have a new mission");
        Engine.Seconds(5);
        Assert.Equal("We have a new mission for you, and it will not be easy.", line.text);
        Assert.True(d.NextButtonObj.activeSelf);

        d.NextButton();
        Assert.True(spots.DialoguePositions[1].activeSelf);
        Assert.False(d.MainCameraObj.GetComponent<CameraCollision>().enabled);
        Engine.Seconds(7);
        Assert.Equal("The enemy is well armed here. Use cover and pick your shots.", line.text);
        Assert.Equal("OK", d.NextButtonObj.GetComponentInChildren<Text>().text);
        Assert.False(TempGameManager.CutsceneOver);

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
        Engine.Frames(1);
        Assert.True(t.TutorialObjs[0].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- 21. Cutscenes ----

    [Fact]
    public void CutsceneSkipButtonShowsOnceTheCutsceneWasSeenAndSkippingSwapsTheObjects()
    {
        PlayerPrefs.SetInt("LevelSelected", 2);
        SkipCutscene Load()
        {
            var s = Make<SkipCutscene>("SkipCutscene");
            s.LevelsCutsceneSkipButtons = new GameObject[9];
            s.LevelsCutsceneSkipButtons[0] = Inactive("SkipButtonLevel2");
            s.GameObjectWhichYouWantToDeactive = new[] { new GameObject("CutsceneTimeline") };
            s.GameObjectWhichYouWantToActive = new[] { Inactive("Player"), Inactive("HUD") };
            return s;
        }
        var first = Load();
        Engine.Frames(1);
        Assert.False(first.LevelsCutsceneSkipButtons[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level2SkipCutscene"));

        var again = Load();
        Engine.Frames(1);
        Assert.True(again.LevelsCutsceneSkipButtons[0].activeSelf);
        again.SkipCutsceneFunc();
        Assert.False(again.GameObjectWhichYouWantToDeactive[0].activeSelf);
        Assert.True(again.GameObjectWhichYouWantToActive[0].activeSelf);
        Assert.True(again.GameObjectWhichYouWantToActive[1].activeSelf);

        // Another cutscene: its timeline starts playing and the one it replaces is hidden.
        var other = Make<PlayerOtherCutscene>("OtherCutscene");
        var director = Make<UnityEngine.Playables.PlayableDirector>("OtherTimeline");
        director.enabled = false;
        other.timeline = director.gameObject;
        other.Deativetimeline = new GameObject("FirstTimeline");
        Engine.Frames(1);
        Assert.Equal(UnityEngine.Playables.PlayState.Playing, director.state);
        Assert.False(other.Deativetimeline.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- 20. Tutorial ----

    [Fact]
    public void TutorialShowsEachStepsHintAndTheCoverStepCompletesTheLevelOnce()
    {
        PlayerPrefs.SetInt("LevelSelected", 1);
        var player = Make<PlayerControl>("Player");
        var end = BuildLevelEnd();
        var t = BuildTutorial();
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

        // The last step: the melee kill hands over to cover (as MeleeAttack does).
        t.MoveTheJoystick = false;
        t.GoToCover = true;
        t.OnlyOnceTrue();
        Engine.Seconds(0.9f);
        Assert.False(t.CoverObj.activeSelf);
        Engine.Seconds(0.2f);
        Assert.True(t.CoverObj.activeSelf);
        Assert.Equal(new Vector3(-180.74f, -5.889f, 25.2f), player.transform.position);
        Engine.Seconds(4.6f);
        Assert.Equal(0, PlayerPrefs.GetInt("Level1Completed"));

        Engine.Seconds(1);
        Assert.Equal("Press the cover button to take cover behind the wall.", hint.text);
        Assert.True(t.GameComplete);
        Assert.False(t.GoToCover);
        Assert.Equal(1, PlayerPrefs.GetInt("Level1Completed"));
        Assert.True(end.GameComplete.activeSelf);
        Assert.False(end.CanvasesWhichYouWantToDisable[0].activeSelf);

        // The completion runs once: the gate stays closed once the cover step's timers have run out.
        Engine.Seconds(7);
        Assert.False(TutorialHandling.OnlyOnce);
        Assert.Empty(Engine.Exceptions);
    }
}
