using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The "MainMenu" scene: the loading panel holding the language choice, the main menu, the chapter carousel
/// with the level pick, weapon selection, the level-loading panel, settings and points.
/// </summary>
static class MenuScene
{
    public static void Register() => Engine.RegisterScene("MainMenu", Create);

    static void Create()
    {
        Add<EventSystem>(Obj("EventSystem"));
        Shared.Sounds();
        var canvasObj = Obj("Canvas");
        Add<Canvas>(canvasObj);
        Transform canvas = canvasObj.transform;

        // Loading panel: shown first; the language panel sits in it until a language is chosen, then its
        // loading bar fills and the panel fades over to the main menu.
        FadeCanvas loading = Panel("LoadingPanel", canvas);
        loading.enabled = false;
        loading.LoadingToMenu = true;
        var language = Add<MenuManager2>(Obj("LanguagePanel", loading.transform));
        language.TextPanel = Obj("TextPanel", loading.transform, false);
        LoadingBarAndHint(language.TextPanel.transform);

        // Main menu: Play fades it over to the chapter carousel.
        FadeCanvas menu = Panel("MainMenu", canvas, false);
        menu.MenuToLevelSelection = true;
        loading.MainMenu = menu.gameObject;
        var buttons = new[] { "Play", "More", "RateUs", "Quit" };
        var buttonObjs = new GameObject[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
            buttonObjs[i] = Clips(Obj(buttons[i], menu.transform), buttons[i] == "RateUs" ? "RateOf" : buttons[i] + "Of").gameObject;
        var points = Label("Points", menu.transform);

        // Chapter carousel and level pick.
        FadeCanvas levels = Panel("LevelSelection", canvas, false);
        menu.LevelSelection = levels.gameObject;
        Add<TypeWriterEffect>(levels.gameObject).delay = 0.02f;
        var stages = Add<StagesSelectionWithAnimation>(levels.gameObject);
        stages.FirstButton = ChapterCard("FirstCard", levels.transform);
        stages.SecondButton = ChapterCard("SecondCard", levels.transform);
        stages.StagesTextures = new Sprite[32];
        stages.StagesObjectiveText = new string[32];
        for (int i = 0; i < 32; i++)
        {
            stages.StagesTextures[i] = new Sprite { name = "Chapter" + (i + 1) };
            stages.StagesObjectiveText[i] = i == 0 ? "Training: learn to move, aim and fire." : "Chapter " + (i + 1) + ": clear the area.";
        }
        stages.PreviousButton = Picture("Previous", levels.transform).gameObject;
        stages.NextButton = Picture("Next", levels.transform).gameObject;
        var pick = Add<LevelButtonHandler>(levels.gameObject);
        pick.Buttons = new GameObject[0];
        pick.LoadingPanels = new GameObject[0];

        // Weapon selection (stage 1, the training, goes through it), difficulty, and the level-loading panel.
        FadeCanvas weapons = Panel("WeaponSelection", canvas, false);
        levels.WeaponSelection = weapons.gameObject;
        FadeCanvas difficulty = Panel("DifficultySelection", canvas, false);
        weapons.DifficultySelection = difficulty.gameObject;
        FadeCanvas loadingLevel = Panel("LoadingLevelSelection", canvas, false);
        loadingLevel.LoadingToLevel = true;
        levels.LoadingLevel = weapons.LoadingLevel = loadingLevel.gameObject;
        LoadingBarAndHint(Obj("TextPanel", loadingLevel.transform).transform);

        var handler = Add<CanvasPanelHandler>(canvasObj);
        handler.LoadingPanel = loading.gameObject;
        handler.MainMenuPanel = menu.gameObject;
        handler.LevelSelection = levels.gameObject;
        handler.WeaponSelection = weapons.gameObject;
        handler.DifficultyLevelLoading = loadingLevel.gameObject;
        handler.MainMenuButtons = buttonObjs;
        handler.FreeAndLevel_WeaponSelection = Obj("FreeAndLevel_WeaponSelection", canvas, false);
        handler.ModeLevel_Zoo = Obj("ModeLevel_Zoo", canvas, false);
        handler.ModeLevel_Mountain = Obj("ModeLevel_Mountain", canvas, false);
        handler.LocalizationPanel = Obj("LocalizationPanel", canvas, false);
        handler.NoAdsButton = Obj("NoAds", menu.transform);
        handler.PrimaryWeapon = Obj("PrimaryWeapon", weapons.transform);
        handler.SecondaryWeapon = Obj("SecondaryWeapon", weapons.transform, false);
        // Weapon selection's buttons (next, previous, select) and each panel's weapons, named as the level's guns
        // that WeaponManager.Init gives for each choice; the last two of each panel are past Init's mapping.
        var picker = Add<Button_Which_Show_Weapon_OneByOne>(weapons.gameObject);
        picker.PrimaryWeapons = WeaponPanel(handler.PrimaryWeapon.transform, "Thomson", "M1Grand", "STG44", "Mp40", "BSMG",
            "Bar", "Fg42", "MG42", "M4Rifle", "Sniper", "Sniper(K98)", "Bozoka", "Primary13", "Primary14");
        picker.SecondaryWeapons = WeaponPanel(handler.SecondaryWeapon.transform, "Colt", "Walther", "Mauser", "Makarov", "Luger",
            "Secondary6", "Secondary7");

        // Settings panel (its toggles show the stored choices) and points.
        var settingsPanel = Obj("Settings", canvas, false);
        var settings = Add<SettingScript>(canvasObj);
        settings.SoundButton = Toggle("Sound", settingsPanel.transform);
        settings.MusicButton = Toggle("Music", settingsPanel.transform);
        settings.AutoTargetButton = Toggle("AutoTarget", settingsPanel.transform);
        settings.TwoShoot = Toggle("TwoShoot", settingsPanel.transform);
        settings.FireButton = Obj("SecondFireButton", settingsPanel.transform, false);
        var score = Add<ScorePoints>(canvasObj);
        score.MainMenuPointText = points;
        score.ScorePanel = Obj("ScorePanel", canvas, false);
        score.PointsText = Label("PointsText", score.ScorePanel.transform);
        score.RewardedPointsPanel = Obj("RewardedPoints", canvas, false);
        score.AdsNotAvailablePanel = Obj("AdsNotAvailable", canvas, false);
        score.EarnPointsObj = Obj("EarnPoints", score.ScorePanel.transform);
    }

    /// <summary>A loading bar two levels under its panel (LoadingBar ends that panel's hold) and a hint text.</summary>
    static void LoadingBarAndHint(Transform textPanel)
    {
        var bar = Add<LoadingBar>(Obj("LoadingBar", textPanel));
        bar.loadingbar = Add<Image>(bar.gameObject);
        bar.speed = 0.5f;
        Add<RandomTextAtLoading>(Label("Hint", textPanel).gameObject);
    }

    /// <summary>A weapon panel's models (labels with the gun's name, one shown at a time) and stat bars with made-up
    /// stats that rise from each weapon to the next.</summary>
    static GameObject[] WeaponPanel(Transform panel, params string[] guns)
    {
        var info = Add<WeaponInfo>(Obj("Stats", panel));
        info.Bar1 = Picture("Damage", info.transform);
        info.Bar2 = Picture("FireRate", info.transform);
        info.Bar3 = Picture("Range", info.transform);
        info.time = 0.5f;
        var models = new GameObject[guns.Length];
        for (int i = 0; i < guns.Length; i++)
        {
            models[i] = Label(guns[i], panel, guns[i], i == 0).gameObject;
            typeof(WeaponInfo).GetField("Weapon" + (i + 1) + "Range").SetValue(info, new[] { 0.3f + 0.05f * i, 0.2f + 0.05f * i, 0.1f + 0.06f * i });
        }
        return models;
    }

    /// <summary>A chapter card: picture, title (localised), number label, lock overlay; it slides by animation.</summary>
    static GameObject ChapterCard(string name, Transform parent)
    {
        var card = Obj(name, parent);
        Clips(card, "CenterToLeft", "RightToCenter", "CenterToRight", "LeftToCenter");
        Picture("Picture", card.transform);
        Add<Localize>(Label("Title", card.transform).gameObject);
        Label("Number", Obj("NumberFrame", card.transform).transform);
        Obj("Lock", card.transform);
        return card;
    }

    static GameObject Toggle(string name, Transform parent) => Add<Toggle>(Obj(name, parent)).gameObject;
}
