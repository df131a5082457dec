/*
 * Drives the menu scene's components through a simulated engine and checks what they leave behind:
 * which panels are active, which PlayerPrefs keys are set, the active scene name and the Localize
 * state. Each test builds GameObjects with Make, moves time on with Engine.Frames or
 * Engine.Seconds, and then asserts. Many timings follow from the Fade builder: with Speed 2 each
 * fade lasts 0.5 s and the hold lasts time / Speed. The builders at the end assemble the panels
 * CanvasPanelHandler switches between and the carousel cards, whose children are read back by
 * position. Most tests end by asserting that Engine.Exceptions is empty, so an error thrown inside
 * an engine callback still fails the test.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The tests share static state: Localize.currentLanguage, StagesSelectionWithAnimation.Counter and
/// PlayerPrefs. Several assertions assume each test starts in English with no stored keys; for
/// example, a later test requires that HasKey("LevelSelected") is false.
/// </summary>
public class MenuTests : Scene
{
    [Fact]
    public void LanguageChoiceStoresItClosesThePanelAndStartsTheFadeTwoSecondsLater()
    {
        var canvas = Make<FadeCanvas>("Canvas");
        canvas.gameObject.AddComponent<CanvasGroup>();
        // The FadeCanvas starts disabled, so the final assertions can only pass if SetEnglish
        // re-enables it after its delay.
        canvas.enabled = false;
        var menu = Make<MenuManager2>("LanguagePanel", canvas.transform);
        menu.TextPanel = new GameObject("TextPanel");
        menu.TextPanel.SetActive(false);
        menu.GameFont = new Font();
        // One frame lets the components start before SetEnglish is called.
        Engine.Frames(1);

        menu.SetEnglish();
        Assert.Equal(1, PlayerPrefs.GetInt("LanguageIsSet"));
        Assert.Equal("English", Localize.currentLanguage);
        Assert.False(menu.gameObject.activeSelf);
        Assert.True(menu.TextPanel.activeSelf);
        // Checking at 1.9 s and again at 2.1 s brackets the two-second delay from both sides.
        Engine.Seconds(1.9f);
        Assert.False(canvas.enabled);
        Engine.Seconds(0.2f);
        Assert.True(canvas.enabled);
    }

    [Fact]
    public void LocalisedTextShowsTheKeysTextAndShowsItAgainWhenTheLanguageChanges()
    {
        var title = Make<Text>("Title");
        var localize = title.gameObject.AddComponent<Localize>();
        localize.key = "chapterone";
        // The text appears on the first frame, from the key set before the component started.
        Engine.Frames(1);
        Assert.Equal("Chapter One", title.text);

        // LocalizeText both returns the line and writes it into the Text. It also replaces the
        // component's key, which is why the later language changes show "ok" and then
        // "chaptertwo".
        Assert.Equal("OK", localize.LocalizeText("ok"));
        Assert.Equal("OK", title.text);

        // The raised flag shows the text again and is lowered after the frame.
        title.text = "";
        Localize.UpdateLanguage = true;
        Engine.Frames(1);
        Assert.Equal("OK", title.text);
        Assert.False(Localize.UpdateLanguage);

        // A language change shows the text again in that language; a language with no line of its own gets the English.
        title.text = "";
        // French has its own line for "ok", so the refresh on the next frame shows the French
        // text.
        Localize.SetCurrentLanguage(SystemLanguage.French);
        Engine.Frames(1);
        Assert.Equal("D'accord", title.text);
        Localize.SetCurrentLanguage(SystemLanguage.Arabic);
        Assert.Equal("الفصل الثاني", localize.LocalizeText("chaptertwo"));   // as typed, unshaped
        // Dutch has no line for "chaptertwo", the key set by LocalizeText above, so the refresh
        // falls back to the English "Chapter Two".
        Localize.SetCurrentLanguage(SystemLanguage.Dutch);
        Engine.Frames(1);
        Assert.Equal("Chapter Two", title.text);
        Assert.Empty(Engine.Exceptions);
    }

    const string Salam = "\u0633\u0644\u0627\u0645";              // the word as typed, letters in logical order
    const string SalamShown = "\uFEE1\uFEFC\uFEB3";                 // joined forms (seen initial, lam-alef final, meem isolated), left to right

    [Fact]
    public void ArabicTextIsReshapedForDisplayOnTextMeshUiTextAndGuiText()
    {
        var mesh = Make<TextMesh>("Sign");
        var fix3d = mesh.gameObject.AddComponent<Fix3dTextCS>();
        // The trailing digits check that digit conversion and word reversal are applied together:
        // the expected output puts the converted digits before the shaped word.
        fix3d.text = Salam + " 12";
        var label = Make<Text>("Label");
        label.gameObject.AddComponent<FixGUITextCS>().text = Salam;
        var example = Make<GUIText>("Example");
        example.gameObject.AddComponent<SetArabicTextExample>().text = "\u0633\u064E\u0644\u0627\u0645"; // with a fatha
        Engine.Frames(1);

        Assert.Equal("\u0661\u0662 " + SalamShown, mesh.text);   // Hindu digits, kept left of the reversed word
        Assert.Equal(SalamShown, label.text);
        // SetArabicTextExample writes a fixed demo string that holds the raw input and then the
        // shaped form. The shaped half equals SalamShown, so the diacritic does not appear in the
        // shown form.
        Assert.Equal("This sentence (wrong display):\n\u0633\u064E\u0644\u0627\u0645\n\nWill appear correctly as:\n" + SalamShown, example.text);

        // ConvertNumber reshapes the label's own text, only in Arabic.
        var english = Make<Text>("English");
        // This label is created and framed while the language is still English, so its start runs
        // before the switch to Arabic below.
        english.text = "7";
        english.gameObject.AddComponent<FixGUITextCS>().ConvertNumber = true;
        Engine.Frames(1);
        Localize.SetCurrentLanguage(SystemLanguage.Arabic);
        var arabic = Make<Text>("Arabic");
        arabic.text = "7";
        arabic.gameObject.AddComponent<FixGUITextCS>().ConvertNumber = true;
        Engine.Frames(1);
        // Switching the language later does not reconvert text that was already handled: the
        // English label still reads "7".
        Assert.Equal("7", english.text);
        Assert.Equal("\u0667", arabic.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MenuPanelsOpenByPanelNumberAndTheMenuButtonsSwapThem()
    {
        var click = Sounds();
        // PanelNumber 4 chooses which panel opens at start; the assertion below shows it is
        // LevelSelection. RemoveAds 1 keeps NoAdsButton hidden.
        PlayerPrefs.SetInt("PanelNumber", 4);
        PlayerPrefs.SetInt("RemoveAds", 1);
        var h = Panels();
        // Both objects survive the scene loads at the end of the test, because h is still called
        // after the "Level" scene loads.
        Object.DontDestroyOnLoad(h);
        Object.DontDestroyOnLoad(click);
        var play = new GameObject("Play");
        // PlayButton plays "PlayOf" on every entry in MainMenuButtons, so the clip has to be
        // registered on the Animation first.
        play.AddComponent<Animation>().AddClip(new AnimationClip("PlayOf", 1), "PlayOf");
        h.MainMenuButtons = new[] { play };
        Engine.Frames(1);
        Assert.True(h.LevelSelection.activeSelf);
        Assert.False(h.LoadingPanel.activeSelf || h.MainMenuPanel.activeSelf || h.WeaponSelection.activeSelf || h.NoAdsButton.activeSelf);

        h.LevelSelection_Back();
        Assert.True(h.MainMenuPanel.activeSelf && !h.LevelSelection.activeSelf);
        // Going back from level selection raises the main panel's MenuToLevelSelection route flag
        // as well as swapping the two panels.
        Assert.True(h.MainMenuPanel.GetComponent<FadeCanvas>().MenuToLevelSelection);
        // Every button in this sequence plays the click through the sound helper.
        Assert.True(click.audioSource.isPlaying);
        h.MainMenuToLocalization();
        Assert.True(h.LocalizationPanel.activeSelf && !h.MainMenuPanel.activeSelf);
        h.LocalizationToMainMenu();
        Assert.True(h.MainMenuPanel.activeSelf && !h.LocalizationPanel.activeSelf);
        h.PlayButton();
        Assert.True(play.GetComponent<Animation>().IsPlaying("PlayOf"));
        Engine.Frames(1);
        // StartFadeIn is checked only after a frame has passed since PlayButton.
        Assert.True(h.MainMenuPanel.GetComponent<FadeCanvas>().StartFadeIn);

        h.FreeAndLevel_WeaponSelection.SetActive(true);
        // Mode closes FreeAndLevel_WeaponSelection and opens WeaponSelection.
        h.Mode();
        Assert.True(h.WeaponSelection.activeSelf && !h.FreeAndLevel_WeaponSelection.activeSelf);
        h.ZooLevel();                                   // the zoo is shut until ZooEnv is 1
        Assert.True(h.WeaponSelection.activeSelf && !h.ModeLevel_Zoo.activeSelf);
        PlayerPrefs.SetInt("ZooEnv", 1);
        h.ZooLevel();
        // The mode buttons store their mode: ZooLevel stores 2 and CityLevel stores 1. CityLevel
        // also returns to LevelSelection.
        Assert.Equal(2, PlayerPrefs.GetInt("ModeSelected"));
        Assert.True(h.ModeLevel_Zoo.activeSelf && !h.WeaponSelection.activeSelf);
        h.WeaponSelection.SetActive(true);
        h.CityLevel();
        Assert.Equal(1, PlayerPrefs.GetInt("ModeSelected"));
        Assert.True(h.LevelSelection.activeSelf && !h.WeaponSelection.activeSelf);
        h.WeaponSelection.SetActive(true);
        h.Mode_Back();
        Assert.True(h.LevelSelection.activeSelf && !h.WeaponSelection.activeSelf);
        // This route flag was raised by Panels and is still raised after Mode_Back.
        Assert.True(h.LevelSelection.GetComponent<FadeCanvas>().LevelSelectionToWeaponSelection);

        h.BackPrimaryWeapon();
        // BackPrimaryWeapon shows the primary weapon panel and hides the secondary one.
        Assert.True(h.PrimaryWeapon.activeSelf && !h.SecondaryWeapon.activeSelf);
        h.WeaponSelection.SetActive(true);
        h.CharacterSelection_SelectButton();
        // The select button opens the difficulty loading panel at once; the "Level" scene is
        // active one frame later.
        Assert.True(h.DifficultyLevelLoading.activeSelf && !h.WeaponSelection.activeSelf);
        Engine.Frames(1);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        h.FreeModeLevel_Back();
        Engine.Frames(1);
        // FreeModeLevel_Back loads the "Selection" scene, which h survives because of
        // DontDestroyOnLoad.
        Assert.Equal("Selection", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PanelFadesInHoldsFadesOutThenOpensTheRoutedPanelOrLoadsTheLevel()
    {
        var menu = Fade("MainMenu");
        var levels = new GameObject("LevelSelection");
        levels.SetActive(false);
        menu.LevelSelection = levels;
        menu.MenuToLevelSelection = true;
        menu.StartFadeIn = true;                         // as the Play button sets it
        var group = menu.GetComponent<CanvasGroup>();

        // Timeline with Speed 2 and time 1: the fade-in runs from 0 to 0.5 s, the hold runs to 1.0
        // s and the fade-out runs to 1.5 s. So at 0.8 s the panel is fully shown and interactable.
        Engine.Seconds(0.8f);                            // 0.5 s up to alpha 1, then a hold of time / Speed = 0.5 s
        Assert.True(group.alpha >= 1 && group.interactable);
        Engine.Seconds(0.5f);
        // At 1.3 s the panel is partway through the fade-out. Interaction is already off, and the
        // routed panel is not open yet.
        Assert.True(group.alpha > 0 && group.alpha < 1);
        Assert.False(group.interactable);
        Assert.False(levels.activeSelf);
        Engine.Seconds(0.5f);
        // By 1.8 s the fade-out has finished: the routed panel is open, this panel is hidden, its
        // route flag is cleared and alpha is back to 0.
        Assert.True(levels.activeSelf);
        Assert.False(menu.gameObject.activeSelf);
        Assert.False(menu.MenuToLevelSelection);
        Assert.Equal(0, group.alpha);

        // The level-loading panel loads the stored level when its hold ends, without waiting for StartFadeIn.
        PlayerPrefs.SetString("LevelName", "5");
        var loading = Fade("LoadingLevelSelection");
        loading.LoadingToLevel = true;
        // The hold ends at 1.0 s, so at 0.8 s no load has happened yet; by 1.2 s the scene named
        // in LevelName is active.
        Engine.Seconds(0.8f);
        Assert.NotEqual("5", SceneManager.GetActiveScene().name);
        Engine.Seconds(0.4f);
        Assert.Equal("5", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LoadingBarFillsThenEndsThePanelsHoldAndItFadesOnToTheMenu()
    {
        // Speed 2 with time 100 gives a 50 s hold, so in a test of under 2 s only a full bar can
        // end the hold.
        var panel = Fade("Loading", null, 100);          // a hold of 50 s: only the full bar ends it
        var menu = new GameObject("MainMenu");
        menu.SetActive(false);
        panel.MainMenu = menu;
        panel.LoadingToMenu = true;
        var bar = Make<LoadingBar>("Fill", Make<Transform>("Bar", panel.transform));
        bar.loadingbar = bar.gameObject.AddComponent<Image>();
        bar.speed = 1;

        Engine.Seconds(0.5f);
        // With speed 1 the fill amount grows by about 1 per second: about 0.5 at 0.5 s and full by
        // 1.1 s.
        Assert.InRange(bar.loadingbar.fillAmount, 0.4f, 0.6f);
        Assert.False(panel.StartFadeIn);
        Engine.Seconds(0.6f);
        Assert.Equal(1, bar.loadingbar.fillAmount);
        // A full bar sets StartFadeIn, and nothing else sets it before that.
        Assert.True(panel.StartFadeIn);
        Assert.False(menu.activeSelf);
        Engine.Seconds(0.6f);
        // The next 0.6 s covers the 0.5 s fade, after which the menu opens and the loading panel
        // hides.
        Assert.True(menu.activeSelf);
        Assert.False(panel.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LoadingHintsChangeEveryTwoSecondsInEnglishAndAreBlankInOtherLanguages()
    {
        var hint = Make<Text>("Hint");
        hint.gameObject.AddComponent<RandomTextAtLoading>();
        var shown = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 8; i++)
        {
            // Eight samples taken 2 s apart. Each must carry the "Hint : " prefix, and at least
            // two must differ.
            Engine.Seconds(2);
            Assert.StartsWith("Hint : ", hint.text);
            shown.Add(hint.text);
        }
        Assert.True(shown.Count > 1);

        Localize.SetCurrentLanguage(SystemLanguage.German);
        var other = Make<Text>("Other");
        other.text = "Loading";
        other.gameObject.AddComponent<RandomTextAtLoading>();
        Engine.Seconds(4);
        // Outside English the hint becomes a single space, replacing the text it started with.
        Assert.Equal(" ", other.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ChapterCarouselOpensOnTheFurthestChapterAndTurnsPagesWithPictureTitleNumberAndLock()
    {
        Sounds();
        PlayerPrefs.SetInt("Level4Completed", 1);
        // Opening rule seen across these tests: index 0 is always open, index 1 opens once
        // SkipTutorial is set, and index i from 2 up opens with Level{i}Completed. Here
        // Level4Completed makes index 4, chapter five, the starting page.
        var c = Carousel(32);
        // Titles and numbers are asserted only after 2 s, once the card text has settled.
        Engine.Seconds(2);
        Assert.Equal(4, StagesSelectionWithAnimation.Counter);
        Assert.Same(c.StagesTextures[4], Picture(c.FirstButton).sprite);
        Assert.Equal("Chapter Five", Title(c.FirstButton).text);
        Assert.Equal("5", Number(c.FirstButton).text);
        Assert.Equal("5", Number(c.SecondButton).text);
        Assert.False(Lock(c.FirstButton).activeSelf);

        c.NextButtonFunc();
        Assert.Equal(5, StagesSelectionWithAnimation.Counter);
        // Moving past the first page stores SkipTutorial = 1, and that is what unlocks chapter
        // two.
        Assert.Equal(1, PlayerPrefs.GetInt("SkipTutorial"));
        Assert.Same(c.StagesTextures[5], Picture(c.SecondButton).sprite);
        // Index 5 needs Level5Completed, which is not set, so the lock shows.
        Assert.True(Lock(c.SecondButton).activeSelf);    // Level5Completed is not set
        Assert.True(Title(c.SecondButton).enabled && !Title(c.FirstButton).enabled);
        Assert.True(c.FirstButton.GetComponent<Animation>().IsPlaying("CenterToRight"));
        Assert.True(c.SecondButton.GetComponent<Animation>().IsPlaying("LeftToCenter"));
        // The Next button is hidden through alpha 0 while the cards move, and is back to alpha 1
        // after 2 s.
        Assert.Equal(0, c.NextButton.GetComponent<Image>().color.a);
        Engine.Seconds(2);
        Assert.Equal("Chapter Six", Title(c.SecondButton).text);
        Assert.Equal("6", Number(c.SecondButton).text);
        Assert.Equal(1, c.NextButton.GetComponent<Image>().color.a);

        c.PreviousButtonFunc();
        // Previous goes from index 5 back to 4 and plays the mirror clips: RightToCenter and
        // CenterToLeft.
        Assert.Equal(4, StagesSelectionWithAnimation.Counter);
        Assert.Same(c.StagesTextures[4], Picture(c.FirstButton).sprite);
        Assert.False(Lock(c.FirstButton).activeSelf);
        Assert.True(c.FirstButton.GetComponent<Animation>().IsPlaying("RightToCenter"));
        Assert.True(c.SecondButton.GetComponent<Animation>().IsPlaying("CenterToLeft"));
        Engine.Seconds(2);
        Assert.True(Title(c.FirstButton).enabled && !Title(c.SecondButton).enabled);
        Assert.Equal("Chapter Five", Title(c.FirstButton).text);
        Assert.Equal("5", Number(c.FirstButton).text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LevelPickStoresTheStageAndRoutesToWeaponSelectionOrStraightToLoading()
    {
        Sounds();
        PlayerPrefs.SetInt("PanelNumber", 4);
        var h = Panels();
        var pick = Make<LevelButtonHandler>();
        var c = Carousel(32);
        Engine.Frames(1);

        pick.CityLevel_1();                              // chapter one, always open
        // The pick stores LevelSelected as Counter + 1: index 0 gives 1. It also stores LevelName
        // and SkipTutorial.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal("5", PlayerPrefs.GetString("LevelName"));
        Assert.Equal(1, PlayerPrefs.GetInt("SkipTutorial"));
        Engine.Seconds(2);
        // After the 2 s fade, chapter one is routed on to WeaponSelection.
        Assert.True(h.WeaponSelection.activeSelf && !h.LevelSelection.activeSelf);

        // Mode_Back reopens LevelSelection so the carousel can be turned and picked again.
        h.Mode_Back();
        c.NextButtonFunc();
        pick.CityLevel_1();                              // chapter two skips weapon selection
        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected"));
        Engine.Seconds(2);
        // Chapter two is routed to the LoadingLevel panel instead of WeaponSelection.
        Assert.True(LoadingLevel(h).activeSelf);
        Assert.False(h.LevelSelection.activeSelf || h.WeaponSelection.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- rules ----

    [Fact]
    public void LockedStagesShowTheLockFromLevelCompletedAndTheirPickOnlyClicks()
    {
        var click = Sounds();
        PlayerPrefs.SetInt("PanelNumber", 4);
        var h = Panels();
        var pick = Make<LevelButtonHandler>();
        var c = Carousel(32);
        Engine.Seconds(2);
        Assert.False(Lock(c.FirstButton).activeSelf);    // chapter one needs nothing

        // The first Next sets SkipTutorial, so index 1 is already open when it is drawn.
        c.NextButtonFunc();                              // chapter two opens once the tutorial is skipped
        Assert.False(Lock(c.SecondButton).activeSelf);
        Engine.Seconds(2);
        c.NextButtonFunc();
        // Index 2 needs Level2Completed, which is not set yet.
        Assert.True(Lock(c.FirstButton).activeSelf);     // chapter three waits for Level2Completed
        Engine.Seconds(2);
        pick.CityLevel_1();
        Assert.True(click.audioSource.isPlaying);
        // A locked pick plays the click but stores no LevelSelected and starts no fade.
        Assert.False(PlayerPrefs.HasKey("LevelSelected"));
        Assert.False(h.LevelSelection.GetComponent<FadeCanvas>().StartFadeIn);

        PlayerPrefs.SetInt("Level2Completed", 1);
        // Turning back and forward again redraws index 2, and this time the lock reads the newly
        // set Level2Completed.
        c.PreviousButtonFunc();
        c.NextButtonFunc();
        Assert.False(Lock(c.FirstButton).activeSelf);
        pick.CityLevel_1();
        Assert.Equal(3, PlayerPrefs.GetInt("LevelSelected"));
        Assert.True(h.LevelSelection.GetComponent<FadeCanvas>().StartFadeIn);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StageIndexStopsAtBothEndsAndTheChapterAfterTheLastLevelCannotBePicked()
    {
        Sounds();
        PlayerPrefs.SetInt("PanelNumber", 4);
        var h = Panels();
        var pick = Make<LevelButtonHandler>();
        var c = Carousel(32);
        Engine.Seconds(2);
        Assert.False(c.PreviousButton.activeSelf);
        // At index 0 Previous is hidden, and calling it anyway leaves Counter at 0.
        c.PreviousButtonFunc();                          // a call at the first page stays there
        Assert.Equal(0, StagesSelectionWithAnimation.Counter);
        Assert.False(c.PreviousButton.activeSelf);
        Assert.True(c.NextButton.activeSelf);
        Assert.Same(c.StagesTextures[0], Picture(c.SecondButton).sprite);

        // At the last page Next is hidden and a further call stays there; completing level 31 unlocks it.
        PlayerPrefs.SetInt("Level31Completed", 1);
        // 32 calls from index 0 reach 31 after 31 calls; the last call is held at 31.
        for (int i = 0; i < 32; i++) c.NextButtonFunc();
        Assert.Equal(31, StagesSelectionWithAnimation.Counter);
        Assert.False(c.NextButton.activeSelf);
        Assert.True(c.PreviousButton.activeSelf);
        Engine.Seconds(2);
        Assert.False(Lock(c.SecondButton).activeSelf);
        Assert.Same(c.StagesTextures[31], Picture(c.SecondButton).sprite);
        Assert.Equal("Chapter Thirty-Two", Title(c.SecondButton).text);
        Assert.Equal("32", Number(c.SecondButton).text);

        // Index 31 has no level: its pick only clicks.
        pick.CityLevel_1();
        // Picking index 31 stores nothing even though its lock is off.
        Assert.False(PlayerPrefs.HasKey("LevelSelected"));
        Assert.False(h.LevelSelection.GetComponent<FadeCanvas>().StartFadeIn);
        Assert.Empty(Engine.Exceptions);
    }

    // ---- builders: objects as the menu scene holds them ----

    /// <summary>The sound helper the buttons click through, with a 0.1 s click.</summary>
    static SoundEffectsHelper Sounds()
    {
        var s = Make<SoundEffectsHelper>("Sounds");
        s.audioSource = s.gameObject.AddComponent<AudioSource>();
        // 4410 samples at 44100 Hz make a 0.1 s clip, so isPlaying right after a click is a direct
        // check.
        s.ButtonClick = AudioClip.Create("Click", 4410, 1, 44100, false);
        Engine.FlushAwake();
        return s;
    }

    /// <summary>A panel with a CanvasGroup at alpha 0 and a FadeCanvas of Speed 2 (0.5 s fades, a hold of time / 2 s).</summary>
    static FadeCanvas Fade(string name, Transform parent = null, float time = 1)
    {
        var f = Make<FadeCanvas>(name, parent);
        // Alpha 0 makes every panel start invisible, so a fade-in has to raise it.
        f.gameObject.AddComponent<CanvasGroup>().alpha = 0;
        f.Speed = 2;
        // The default time of 1 gives a 0.5 s hold at Speed 2.
        f.time = time;
        return f;
    }

    static GameObject Panel(string name, Transform parent)
    {
        var g = Make<Transform>(name, parent).gameObject;
        // Panels start hidden so the tests can see CanvasPanelHandler open them.
        g.SetActive(false);
        return g;
    }

    /// <summary>The menu canvas: every panel CanvasPanelHandler names, the three fading ones with their routes.</summary>
    static CanvasPanelHandler Panels()
    {
        var root = new GameObject("Canvas").transform;
        var h = Make<CanvasPanelHandler>("Handler", root);
        var main = Fade("MainMenu", root);
        var levels = Fade("LevelSelection", root);
        var weapons = Fade("WeaponSelection", root);
        h.MainMenuPanel = main.gameObject;
        h.LevelSelection = levels.gameObject;
        h.WeaponSelection = weapons.gameObject;
        h.LoadingPanel = Panel("Loading", root);
        h.FreeAndLevel_WeaponSelection = Panel("FreeAndLevel", root);
        h.ModeLevel_Zoo = Panel("ModeLevel_Zoo", root);
        h.ModeLevel_Mountain = Panel("ModeLevel_Mountain", root);
        h.LocalizationPanel = Panel("Localization", root);
        h.DifficultyLevelLoading = Panel("DifficultyLevelLoading", root);
        // NoAds and Secondary are left active, so the tests can see the handler hide them.
        h.NoAdsButton = Make<Transform>("NoAds", root).gameObject;
        h.PrimaryWeapon = Panel("Primary", root);
        h.SecondaryWeapon = Make<Transform>("Secondary", root).gameObject;
        main.LevelSelection = levels.gameObject;
        levels.WeaponSelection = weapons.gameObject;
        // LevelSelection's fade routes on to WeaponSelection or LoadingLevel; its flag is raised
        // here so the WeaponSelection route is the default.
        levels.LoadingLevel = Panel("LoadingLevel", root);
        levels.LevelSelectionToWeaponSelection = true;
        return h;
    }

    static GameObject LoadingLevel(CanvasPanelHandler h) => h.LevelSelection.GetComponent<FadeCanvas>().LoadingLevel;

    /// <summary>The chapter carousel with one sprite per page; both cards start locked.</summary>
    static StagesSelectionWithAnimation Carousel(int pages)
    {
        var c = Make<StagesSelectionWithAnimation>("Stages");
        c.gameObject.AddComponent<TypeWriterEffect>();
        c.FirstButton = Card("FirstCard");
        c.SecondButton = Card("SecondCard");
        c.PreviousButton = Make<Image>("Previous").gameObject;
        c.NextButton = Make<Image>("Next").gameObject;
        // The sprite array and the objective array are parallel, with one entry per page, and are
        // indexed by Counter.
        c.StagesTextures = new Sprite[pages];
        c.StagesObjectiveText = new string[pages];
        for (int i = 0; i < pages; i++)
        {
            c.StagesTextures[i] = new Sprite { name = "Chapter" + i };
            c.StagesObjectiveText[i] = "Objective " + i;
        }
        return c;
    }

    static GameObject Card(string name)
    {
        var card = new GameObject(name);
        var moves = card.AddComponent<Animation>();
        foreach (var clip in new[] { "CenterToLeft", "RightToCenter", "CenterToRight", "LeftToCenter" })
            moves.AddClip(new AnimationClip(clip, 0.5f), clip);
        Make<Image>("Picture", card.transform);
        // Child order matters: Picture, Title, Number and Lock read children 0 to 3. The number
        // Text sits one level deeper, under NumberHolder.
        Make<Text>("Title", card.transform).gameObject.AddComponent<Localize>();
        Make<Text>("Number", Make<Transform>("NumberHolder", card.transform));
        // Lock is left active, so both cards start locked until the carousel redraws them.
        Make<Transform>("Lock", card.transform);
        return card;
    }

    static Image Picture(GameObject card) => card.transform.GetChild(0).GetComponent<Image>();
    static Text Title(GameObject card) => card.transform.GetChild(1).GetComponent<Text>();
    static Text Number(GameObject card) => card.transform.GetChild(2).GetChild(0).GetComponent<Text>();
    static GameObject Lock(GameObject card) => card.transform.GetChild(3).gameObject;
}
