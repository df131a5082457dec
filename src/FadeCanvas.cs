/*
 * Fades a CanvasGroup and chains menu panels. Update first raises alpha to 1, then counts time
 * down at Speed per second. Once time reaches 0 and another script sets StartFadeIn, it lowers
 * alpha to 0 and acts on the first route flag that is set: it activates the next panel, clears
 * that flag, resets itself and deactivates its GameObject. An object named LoadingLevelSelection
 * instead loads the scene saved as LevelName. CanvasPanelHandler, LevelButtonHandler and
 * LoadingBar drive it through StartFadeIn, time and the flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeCanvas : MonoBehaviour
{
    /// <summary>
    /// This is true while alpha rises. Update clears it at alpha 1, and OriginalState sets it
    /// again.
    /// </summary>
    private bool FadeOutBool = true;
    /// <summary>
    /// Speed is both the alpha change per second and the countdown rate, so a value of 0 freezes
    /// the fade and the timer.
    /// </summary>
    public float Speed;
    /// <summary>
    /// Route flags are tested in declaration order when alpha reaches 0, and only the first true
    /// one acts; a later flag that is also true stays set for the next cycle.
    /// </summary>
    public bool BeforeLoadingToLoading;
    public bool LoadingToMenu;
    public bool MenuToLevelSelection;
    public bool LevelSelectionToWeaponSelection;
    public bool LevelSelectionToLoading;
    public bool WeaponSelectionToLoading;
    public bool WeaponSelectionToDifficulty;
    public bool DifficultyToGraphicQuality;
    public bool GraphicQualityToLoading;
    public bool LoadingToLevel;
    /// <summary>
    /// This is the hold after alpha reaches 1, scaled by Speed: a time of 2 with Speed 0.5 waits 4
    /// seconds.
    /// </summary>
    public float time = 0;

    float defaulttime;
    CanvasGroup canvas;
    Color Temp;
    public GameObject Loading;
    public GameObject MainMenu;
    public GameObject LevelSelection;
    public GameObject WeaponSelection;
    public GameObject DifficultySelection;
    public GameObject GraphicQualitySelection;
    public GameObject LoadingLevel;
    /// <summary>
    /// Other scripts set this to request the fade-down. It has no effect until time reaches 0.
    /// </summary>
    public bool StartFadeIn = false;



    void Awake()
    {
        // Only on the object named WeaponSelection: while NewUser is missing or 0, it routes to
        // DifficultySelection and marks NewUser as 1; on later runs it routes to the loading
        // panel. Awake overrides the inspector values before any Update.
        if (gameObject.name == "WeaponSelection")
        {
            if (PlayerPrefs.GetInt("NewUser") == 0)
            {
                PlayerPrefs.SetInt("NewUser", 1);
                WeaponSelectionToLoading = false;
                WeaponSelectionToDifficulty = true;
            }
            else
            {
                WeaponSelectionToDifficulty = false;
                WeaponSelectionToLoading = true;
            }
        }
    }

    void Start()
    {
        // OriginalState restores time from this value, and until Start runs it is still 0.
        defaulttime = time;
        canvas = this.GetComponent<CanvasGroup>();
        FadeOutBool = true;
        gameObject.SetActive(true);
    }


    void Update()
    {

        if (FadeOutBool == true)
        {
            FadeOut();
            if (canvas.alpha >= 1)
            {
                FadeOutBool = false;
            }
        }

        // The countdown keeps running below zero without a request, so a StartFadeIn that arrives
        // late acts on the same frame.
        if (FadeOutBool == false)
        {
            time -= Speed * Time.deltaTime;
            if (time <= 0)
            {
                // An object with this exact name never fades down; it only waits for
                // LoadingToLevel.
                if (gameObject.name != "LoadingLevelSelection")
                {


                    if (StartFadeIn == true)
                    {

                        canvas.interactable = false;
                        FadeIn();
                        // For example, Speed 1 at 60 frames per second lowers alpha by about 0.017
                        // per frame, so the fade from 1 to 0 takes about a second.
                        if (canvas.alpha <= 0)
                        {
                            if (BeforeLoadingToLoading)
                            {
                                // PanelNumber 0 is the value that CanvasPanelHandler.Awake maps to
                                // LoadingPanel.
                                PlayerPrefs.SetInt("PanelNumber", 0);
                                SceneManager.LoadSceneAsync("MainMenu");
                                BeforeLoadingToLoading = false;
                                OriginalState();
                                // Once deactivated, the object gets no more Update calls until
                                // something activates it again.
                                gameObject.SetActive(false);

                            }
                            else if (LoadingToMenu)
                            {
                                MainMenu.gameObject.SetActive(true);
                                LoadingToMenu = false;
                                OriginalState();
                                gameObject.SetActive(false);

                            }
                            else if (MenuToLevelSelection)
                            {
                                LevelSelection.gameObject.SetActive(true);
                                MenuToLevelSelection = false;
                                OriginalState();
                                gameObject.SetActive(false);
                            }
                            else if (LevelSelectionToWeaponSelection)
                            {
                                WeaponSelection.gameObject.SetActive(true);
                                LevelSelectionToWeaponSelection = false;
                                OriginalState();
                                gameObject.SetActive(false);
                            }

                            else if (LevelSelectionToLoading)
                            {
                                LoadingLevel.gameObject.SetActive(true);
                                LevelSelectionToLoading = false;
                                OriginalState();
                                gameObject.SetActive(false);
                            }

                            else if (WeaponSelectionToLoading)
                            {
                                LoadingLevel.gameObject.SetActive(true);
                                WeaponSelectionToLoading = false;
                                OriginalState();
                                gameObject.SetActive(false);
                            }

                            else if (WeaponSelectionToDifficulty)
                            {
                                DifficultySelection.gameObject.SetActive(true);
                                WeaponSelectionToDifficulty = false;
                                OriginalState();
                                gameObject.SetActive(false);
                            }

                            else if (DifficultyToGraphicQuality)
                            {
                                print("Difficulty To Graphic Quality");
                                GraphicQualitySelection.gameObject.SetActive(true);
                                DifficultyToGraphicQuality = false;
                                OriginalState();
                                gameObject.SetActive(false);
                            }
                            else if (GraphicQualityToLoading)
                            {
                                LoadingLevel.gameObject.SetActive(true);
                                GraphicQualityToLoading = false;
                                OriginalState();
                                gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else if (LoadingToLevel)
                {
                    print("Level Name is :" + PlayerPrefs.GetString("LevelName"));
                    // LevelButtonHandler writes LevelName. The flag is cleared on the next line so
                    // the load starts only once.
                    SceneManager.LoadSceneAsync(PlayerPrefs.GetString("LevelName"));
                    LoadingToLevel = false;
                }
            }
        }
    }

    /// <summary>
    /// Returns to the start of the cycle: alpha 0, input on, timer restored and request cleared.
    /// Route flags are kept.
    /// </summary>
    public void OriginalState()
    {
        FadeOutBool = true;
        time = defaulttime;
        StartFadeIn = false;
        // canvas is null before Start, so a reset at that point restores only the fields.
        if (canvas)
        {
            canvas.alpha = 0;
            canvas.interactable = true;
        }

    }
    /// <summary>
    /// Despite its name, this lowers alpha and hides the panel.
    /// </summary>
    public void FadeIn()
    {
        canvas.alpha -= Speed * Time.deltaTime;
    }
    /// <summary>
    /// Raises alpha so the panel appears.
    /// </summary>
    public void FadeOut()
    {
        canvas.alpha += Speed * Time.deltaTime;
    }
}
