/*
 * Switches the menu scene's panels. Each public method here is a button handler: it plays the
 * click sound through SoundEffectsHelper and turns panel GameObjects on or off. Awake publishes
 * this component as Instance, hides the main panels, and reopens the one matching the saved
 * PanelNumber preference. The back handlers don't swap panels directly: they arm a route flag on a
 * panel's FadeCanvas and reset its fade, and FadeCanvas.Update finishes the change later.
 */
using UnityEngine;

public class CanvasPanelHandler : MonoBehaviour
{

    public GameObject LoadingPanel;
    public GameObject MainMenuPanel;
    public GameObject FreeAndLevel_WeaponSelection;
    public GameObject WeaponSelection;
    public GameObject LevelSelection;
    public GameObject ModeLevel_Zoo;
    public GameObject ModeLevel_Mountain;
    public GameObject ZooMode;
    public GameObject MountainMode;
    public GameObject NoAdsButton;
    public GameObject DifficultyLevel;
    public GameObject DifficultyLevelLoading;
    public GameObject LocalizationPanel;
    public GameObject DifficultySelection;
    public GameObject GraphicQualitySelection;

    /// <summary>
    /// Set in Awake and read by LevelButtonHandler to reach the LevelSelection panel, so it stays
    /// null until this Awake has run.
    /// </summary>
    public static CanvasPanelHandler Instance;

    /// <summary>
    /// ButtonsOffAnimation matches these by GameObject name, and an entry whose name fits none of
    /// its four cases is skipped.
    /// </summary>
    public GameObject[] MainMenuButtons;

    public void BackPrimaryWeapon()
    {
        SecondaryWeapon.gameObject.SetActive(false);
        PrimaryWeapon.gameObject.SetActive(true);
    }

    private void Awake()
    {
        AudioListener.volume = 1;
        Instance = this;

        // These four are hidden first so the saved PanelNumber alone decides which one shows; a
        // value with no branch below, such as 3, leaves all four hidden.
        LoadingPanel.gameObject.SetActive(false);
        MainMenuPanel.gameObject.SetActive(false);
        WeaponSelection.gameObject.SetActive(false);
        LevelSelection.gameObject.SetActive(false);
        // GetInt returns 0 for a missing key, so a first launch opens LoadingPanel. For example, a
        // saved 4 opens LevelSelection.
        if (PlayerPrefs.GetInt("PanelNumber") == 0)
        {
            LoadingPanel.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("PanelNumber") == 1)
        {
            MainMenuPanel.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("PanelNumber") == 2)
        {
            FreeAndLevel_WeaponSelection.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("PanelNumber") == 4)
        {
            LevelSelection.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("PanelNumber") == 5)
        {
            ModeLevel_Zoo.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("PanelNumber") == 6)
        {
            ModeLevel_Mountain.gameObject.SetActive(true);
        }

        // The no-ads button stays visible unless RemoveAds is exactly 1.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            NoAdsButton.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// The weapon panel is hidden and the difficulty loading panel is shown before the scene named
    /// Level is loaded.
    /// </summary>
    public void CharacterSelection_SelectButton()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        WeaponSelection.gameObject.SetActive(false);
        DifficultyLevelLoading.gameObject.SetActive(true);
        Application.LoadLevel("Level");
    }

    public void LocalizationToMainMenu()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        LocalizationPanel.gameObject.SetActive(false);
        MainMenuPanel.gameObject.SetActive(true);
    }
    public void MainMenuToLocalization()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        LocalizationPanel.gameObject.SetActive(true);
        MainMenuPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// The buttons' exit animations start first. MainMenuFade is then scheduled by its name through
    /// Invoke, so renaming that method breaks this call without a compile error.
    /// </summary>
    public void PlayButton()
    {
        ButtonsOffAnimation();
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        Invoke("MainMenuFade", 0);
    }
    void MainMenuFade()
    {
        // The main menu's FadeCanvas then lowers its alpha and opens whichever panel its route
        // flags name.
        MainMenuPanel.GetComponent<FadeCanvas>().StartFadeIn = true;
    }
    public void Mode()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        FreeAndLevel_WeaponSelection.gameObject.SetActive(false);
        WeaponSelection.gameObject.SetActive(true);
    }

    public void NoAds()
    {

    }
    public void CityLevel()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        // ModeSelected is saved as 1 and the switch to LevelSelection happens at once, with no
        // fade.
        PlayerPrefs.SetInt("ModeSelected", 1);
        WeaponSelection.gameObject.SetActive(false);
        LevelSelection.gameObject.SetActive(true);
    }
    public void ZooLevel()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        // The zoo panel opens only when ZooEnv is 1; otherwise the click plays the sound and
        // nothing else changes.
        if (PlayerPrefs.GetInt("ZooEnv") == 1)
        {
            PlayerPrefs.SetInt("ModeSelected", 2);
            WeaponSelection.gameObject.SetActive(false);
            ModeLevel_Zoo.gameObject.SetActive(true);
        }
    }
    public void MountainLevel()
    {
    }

    public void FreeMode()
    {
    }
    public void FreeModeLevel_Back()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        Application.LoadLevel("Selection");
    }
    public void Mode_Back()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        // The route flag can be set before OriginalState because OriginalState clears StartFadeIn
        // but leaves route flags alone. The flag acts only after something sets StartFadeIn on
        // this FadeCanvas.
        LevelSelection.GetComponent<FadeCanvas>().LevelSelectionToWeaponSelection = true;
        LevelSelection.GetComponent<FadeCanvas>().OriginalState();
        WeaponSelection.GetComponent<FadeCanvas>().OriginalState(); 
        LevelSelection.gameObject.SetActive(true);
        WeaponSelection.gameObject.SetActive(false);
    }
    /// <summary>
    /// This follows the same pattern as Mode_Back: MainMenuPanel is reset to alpha 0 and shown with
    /// MenuToLevelSelection armed, so its next completed fade-down opens LevelSelection.
    /// </summary>
    public void LevelSelection_Back()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        MainMenuPanel.GetComponent<FadeCanvas>().MenuToLevelSelection = true;
        MainMenuPanel.GetComponent<FadeCanvas>().OriginalState();
        LevelSelection.GetComponent<FadeCanvas>().OriginalState();
        MainMenuPanel.gameObject.SetActive(true);
        LevelSelection.gameObject.SetActive(false);
    }
    /// <summary>
    /// Each matching button's Animation component must hold a clip with the exact name passed to
    /// Play.
    /// </summary>
    public void ButtonsOffAnimation()
    {
        for (int i = 0; i < MainMenuButtons.Length; i++)
        {
            if (MainMenuButtons[i].gameObject.name == "Play")
            {
                MainMenuButtons[i].gameObject.GetComponent<Animation>().Play("PlayOf");
            }
            if (MainMenuButtons[i].gameObject.name == "More")
            {
                MainMenuButtons[i].gameObject.GetComponent<Animation>().Play("MoreOf");
            }
            if (MainMenuButtons[i].gameObject.name == "RateUs")
            {
                MainMenuButtons[i].gameObject.GetComponent<Animation>().Play("RateOf");
            }
            if (MainMenuButtons[i].gameObject.name == "Quit")
            {
                MainMenuButtons[i].gameObject.GetComponent<Animation>().Play("QuitOf");
            }

        }
    }

    /// <summary>
    /// Only BackPrimaryWeapon uses these two, and both must be assigned in the inspector.
    /// </summary>
    public GameObject PrimaryWeapon;
    public GameObject SecondaryWeapon;

}
