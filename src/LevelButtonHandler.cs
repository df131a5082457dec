/*
 * Handles the level button. CityLevel_1 reads StagesSelectionWithAnimation.Counter and checks the
 * matching completion key. If that passes, it saves LevelSelected and LevelName, then calls
 * ShowInterstitial_Ad. Despite its name, that method only arms the LevelSelection panel's
 * FadeCanvas through CanvasPanelHandler.Instance. It picks the loading route for levels 2, 6 and
 * 9, the weapon selection route otherwise, and requests the fade. A locked level plays the click
 * sound and does nothing more.
 */
using UnityEngine;

public class LevelButtonHandler : MonoBehaviour
{

    public GameObject[] Buttons;
    /// <summary>
    /// DisableLoadingObj skips null entries.
    /// </summary>
    public GameObject[] LoadingPanels;
    public GameObject Level_Panel;


    public static LevelButtonHandler Instance;

    private void Awake()
    {

        Instance = this;
    }

    /// <summary>
    /// Counter picks the branch. For n from 1 to 30, the branch requires LevelnCompleted to be 1
    /// and then saves LevelSelected as n+1. For example, Counter 5 with Level5Completed 1 saves
    /// LevelSelected 6. Counter 0 opens level 1 with no check, and values outside 0 to 30 match no
    /// branch.
    /// </summary>
    public void CityLevel_1()
    {
        SoundEffectsHelper.Instance.ButtonClickSoundEffect();
        // Counter is a static field on another class and is read fresh on each click.
        if (StagesSelectionWithAnimation.Counter == 1)
        {
            // Level 2 also opens when SkipTutorial is 1. The Counter 0 branch sets that key, so
            // entering level 1 once unlocks this branch.
            if (PlayerPrefs.GetInt("Level1Completed") == 1 || PlayerPrefs.GetInt("SkipTutorial") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 2);
                // Every branch saves the same LevelName, so LevelSelected alone tells the levels
                // apart.
                PlayerPrefs.SetString("LevelName", "5");

                // This must come after both saves because ShowInterstitial_Ad reads LevelSelected
                // back from PlayerPrefs to choose the route.
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 2)
        {
            // Same pattern shifted by one: Counter 2 needs Level2Completed and selects level 3.
            if (PlayerPrefs.GetInt("Level2Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 3);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 3)
        {
            if (PlayerPrefs.GetInt("Level3Completed") == 1)
            {
                // Level 4 takes the weapon selection route, like every level except 2, 6 and 9.
                PlayerPrefs.SetInt("LevelSelected", 4);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 4)
        {

            if (PlayerPrefs.GetInt("Level4Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 5);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }

        }

        else if (StagesSelectionWithAnimation.Counter == 5)
        {

            if (PlayerPrefs.GetInt("Level5Completed") == 1)
            {
                // Level 6 takes the loading route in ShowInterstitial_Ad.
                PlayerPrefs.SetInt("LevelSelected", 6);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 6)
        {

            if (PlayerPrefs.GetInt("Level6Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 7);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 7)
        {

            if (PlayerPrefs.GetInt("Level7Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 8);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 8)
        {

            if (PlayerPrefs.GetInt("Level8Completed") == 1)
            {
                // Level 9 is the last level that takes the loading route; levels 10 and above go
                // to weapon selection.
                PlayerPrefs.SetInt("LevelSelected", 9);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 9)
        {

            if (PlayerPrefs.GetInt("Level9Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 10);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 10)
        {

            if (PlayerPrefs.GetInt("Level10Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 11);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 11)
        {

            if (PlayerPrefs.GetInt("Level11Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 12);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 12)
        {

            if (PlayerPrefs.GetInt("Level12Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 13);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 13)
        {

            if (PlayerPrefs.GetInt("Level13Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 14);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 14)
        {

            if (PlayerPrefs.GetInt("Level14Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 15);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 15)
        {

            if (PlayerPrefs.GetInt("Level15Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 16);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 16)
        {

            if (PlayerPrefs.GetInt("Level16Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 17);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 17)
        {

            if (PlayerPrefs.GetInt("Level17Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 18);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 18)
        {

            if (PlayerPrefs.GetInt("Level18Completed") == 1)
            {

                PlayerPrefs.SetInt("LevelSelected", 19);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 19)
        {

            if (PlayerPrefs.GetInt("Level19Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 20);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 20)
        {

            // Counter 20 selects level 21, which takes the weapon selection route.
            if (PlayerPrefs.GetInt("Level20Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 21);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 21)
        {

            if (PlayerPrefs.GetInt("Level21Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 22);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 22)
        {

            if (PlayerPrefs.GetInt("Level22Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 23);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 23)
        {

            if (PlayerPrefs.GetInt("Level23Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 24);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 24)
        {

            if (PlayerPrefs.GetInt("Level24Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 25);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 25)
        {

            if (PlayerPrefs.GetInt("Level25Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 26);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 26)
        {

            if (PlayerPrefs.GetInt("Level26Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 27);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 27)
        {

            if (PlayerPrefs.GetInt("Level27Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 28);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 28)
        {

            if (PlayerPrefs.GetInt("Level28Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 29);
                PlayerPrefs.SetString("LevelName", "5");

                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 29)
        {

            if (PlayerPrefs.GetInt("Level29Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 30);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 30)
        {

            // This is the highest Counter handled, so 31 is the largest level this method can
            // select.
            if (PlayerPrefs.GetInt("Level30Completed") == 1)
            {
                PlayerPrefs.SetInt("LevelSelected", 31);
                PlayerPrefs.SetString("LevelName", "5");
                ShowInterstitial_Ad();
            }
        }
        else if (StagesSelectionWithAnimation.Counter == 0)
        {
            // Marks the tutorial as passed on the first entry; the check only avoids rewriting a
            // value that is already 1.
            if (PlayerPrefs.GetInt("SkipTutorial") != 1)
            {
                PlayerPrefs.SetInt("SkipTutorial", 1);
            }
            // Level 1 is always open, with no completion key to check.
            PlayerPrefs.SetInt("LevelSelected", 1);
            PlayerPrefs.SetString("LevelName", "5");

            ShowInterstitial_Ad();
        }

    }


    public void DisableLoadingObj()
    {
        // Hides every non-null entry of LoadingPanels.
        for (int i = 0; i < LoadingPanels.Length; i++)
        {
            if (LoadingPanels[i] != null)
            {
                LoadingPanels[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Chooses a LevelSelection route from the saved LevelSelected and then requests the fade-down.
    /// The fade begins only after that panel's own fade-up and timer have finished.
    /// </summary>
    private void ShowInterstitial_Ad()
    {
        if (PlayerPrefs.GetInt("LevelSelected") == 2 || PlayerPrefs.GetInt("LevelSelected") == 6 || PlayerPrefs.GetInt("LevelSelected") == 9)
        {

            // The weapon route must be cleared. FadeCanvas tests LevelSelectionToWeaponSelection
            // before LevelSelectionToLoading, so a flag left set by Mode_Back or an earlier click
            // would win otherwise.
            CanvasPanelHandler.Instance.LevelSelection.GetComponent<FadeCanvas>().LevelSelectionToWeaponSelection = false;
            CanvasPanelHandler.Instance.LevelSelection.GetComponent<FadeCanvas>().LevelSelectionToLoading = true;
            CanvasPanelHandler.Instance.LevelSelection.GetComponent<FadeCanvas>().StartFadeIn = true;
        }
        else
        {
            // The loading flag is left as it is, but the weapon route is tested first and still
            // takes effect.
            CanvasPanelHandler.Instance.LevelSelection.GetComponent<FadeCanvas>().LevelSelectionToWeaponSelection = true;
            CanvasPanelHandler.Instance.LevelSelection.GetComponent<FadeCanvas>().StartFadeIn = true;
        }
        PlayerPrefs.GetInt("RemoveAds");
    }



    private void ShowAd()
    {
    }

}
