/*
 * Decides whether the cutscene for the level stored in the PlayerPrefs key LevelSelected can be
 * skipped, and performs the skip. Awake shows that level's skip button when the level's completed
 * key holds the value checked or its SkipCutscene key is 1. Start then sets that SkipCutscene key
 * to 1. Unity runs Awake before Start, so on the first load of a level the button appears only
 * through the completed key, and on every later load the saved flag shows it. SkipCutsceneFunc
 * turns one set of objects off and another on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipCutscene : MonoBehaviour
{
    public GameObject[] GameObjectWhichYouWantToActive;
    public GameObject[] GameObjectWhichYouWantToDeactive;

    /// <summary>
    /// Indexed by level: levels 2 to 9 use slots 0 to 7 and level 11 uses slot 8. The array
    /// therefore needs at least nine entries when level 11 is selected, and empty slots are passed
    /// over by the null checks.
    /// </summary>
    public GameObject[] LevelsCutsceneSkipButtons; 


    /// <summary>
    /// Each block reads LevelSelected again. PlayerPrefs.GetInt returns 0 for a key never set, so
    /// with no level saved no button is shown. For level 2 the completed key must equal 1, while
    /// for levels 3 to 11 it must equal the level number, for example Level5Completed == 5.
    /// </summary>
    void Awake() //For Save Game Purpose only :)
    {
        // ----------------------------------------------------------Levels Skip Cutscenes

        if (PlayerPrefs.GetInt("LevelSelected") == 2) // Only Level 2
        {
            if ((PlayerPrefs.GetInt("Level2Completed") == 1) || (PlayerPrefs.GetInt("Level2SkipCutscene") == 1))
            {
                if (LevelsCutsceneSkipButtons[0] != null)
                {
                    // This only activates. When neither key matches, the button keeps whatever
                    // active state it has in the scene.
                    LevelsCutsceneSkipButtons[0].gameObject.SetActive(true);
                }
            }

        }

        if (PlayerPrefs.GetInt("LevelSelected") == 3) // Only Level 3
        {
            if ((PlayerPrefs.GetInt("Level3Completed") == 3) || (PlayerPrefs.GetInt("Level3SkipCutscene") == 1))
            {
                if (LevelsCutsceneSkipButtons[1] != null)
                {
                    LevelsCutsceneSkipButtons[1].gameObject.SetActive(true);
                }
            }

        }

        if (PlayerPrefs.GetInt("LevelSelected") == 4) // Only Level 4
        {
            if ((PlayerPrefs.GetInt("Level4Completed") == 4) || (PlayerPrefs.GetInt("Level4SkipCutscene") == 1))
            {
                if (LevelsCutsceneSkipButtons[2] != null)
                {
                    LevelsCutsceneSkipButtons[2].gameObject.SetActive(true);
                }
            }

        }


        if (PlayerPrefs.GetInt("LevelSelected") == 5) // Only Level 5
        {
            if ((PlayerPrefs.GetInt("Level5Completed") == 5) || (PlayerPrefs.GetInt("Level5SkipCutscene") == 1))
            {
                if (LevelsCutsceneSkipButtons[3] != null)
                {
                    LevelsCutsceneSkipButtons[3].gameObject.SetActive(true);
                }
            }

        }

        if (PlayerPrefs.GetInt("LevelSelected") == 6) // Only Level 6
        {
            if ((PlayerPrefs.GetInt("Level6Completed") == 6) || (PlayerPrefs.GetInt("Level6SkipCutscene") == 1))
            {
                if (LevelsCutsceneSkipButtons[4] != null)
                {
                    LevelsCutsceneSkipButtons[4].gameObject.SetActive(true);
                }
            }
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 7) // Only Level 7
        {
            if ((PlayerPrefs.GetInt("Level7Completed") == 7) || (PlayerPrefs.GetInt("Level7SkipCutscene") == 1))
            {
                if (LevelsCutsceneSkipButtons[5] != null)
                {
                    LevelsCutsceneSkipButtons[5].gameObject.SetActive(true);
                }
            }

        }

        if (PlayerPrefs.GetInt("LevelSelected") == 8) // Only Level 8
        {
            if ((PlayerPrefs.GetInt("Level8Completed") == 8) || (PlayerPrefs.GetInt("Level8SkipCutscene") == 1))
            {
                if (LevelsCutsceneSkipButtons[6] != null)
                {
                    LevelsCutsceneSkipButtons[6].gameObject.SetActive(true);
                }
            }

        }


        if (PlayerPrefs.GetInt("LevelSelected") == 9) // Only Level 9
        {
            if ((PlayerPrefs.GetInt("Level9Completed") == 9) || (PlayerPrefs.GetInt("Level9SkipCutscene") == 1))
            {
                if (LevelsCutsceneSkipButtons[7] != null)
                {
                    LevelsCutsceneSkipButtons[7].gameObject.SetActive(true);
                }
            }
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 11) // Only Level 11
        {
            if ((PlayerPrefs.GetInt("Level11Completed") == 11) || (PlayerPrefs.GetInt("Level11SkipCutscene") == 1))
            {
                if (LevelsCutsceneSkipButtons[8] != null)
                {
                    LevelsCutsceneSkipButtons[8].gameObject.SetActive(true);
                }
            }
        }

    }



    /// <summary>
    /// Sets the flag for the selected level after Awake has already read it, so the saved flag
    /// shows the skip button from the next load of that level onward. Any other LevelSelected value
    /// sets nothing.
    /// </summary>
    void Start() // For Skip cutscene Purpose only :)
    {
        if (PlayerPrefs.GetInt("LevelSelected") == 2)
        {
            PlayerPrefs.SetInt("Level2SkipCutscene", 1);
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 3)
        {
            PlayerPrefs.SetInt("Level3SkipCutscene", 1);
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 4)
        {
            PlayerPrefs.SetInt("Level4SkipCutscene", 1);
        }
        if (PlayerPrefs.GetInt("LevelSelected") == 5)
        {
            PlayerPrefs.SetInt("Level5SkipCutscene", 1);
        }
        if (PlayerPrefs.GetInt("LevelSelected") == 6)
        {
            PlayerPrefs.SetInt("Level6SkipCutscene", 1);
        }
        if (PlayerPrefs.GetInt("LevelSelected") == 7)
        {
            PlayerPrefs.SetInt("Level7SkipCutscene", 1);
        }
        if (PlayerPrefs.GetInt("LevelSelected") == 8)
        {
            PlayerPrefs.SetInt("Level8SkipCutscene", 1);
        }
        if (PlayerPrefs.GetInt("LevelSelected") == 9)
        {
            PlayerPrefs.SetInt("Level9SkipCutscene", 1);
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 11)
        {
            PlayerPrefs.SetInt("Level11SkipCutscene", 1);
        }
        
    }


    /// <summary>
    /// Deactivation runs before activation, so an object listed in both arrays ends up active.
    /// Every entry is expected to be assigned.
    /// </summary>
    public void SkipCutsceneFunc()
    {
        for (int i = 0; i < GameObjectWhichYouWantToDeactive.Length; i++)
        {
            GameObjectWhichYouWantToDeactive[i].gameObject.SetActive(false); 
        }

        for (int i = 0; i < GameObjectWhichYouWantToActive.Length; i++)
        {
            GameObjectWhichYouWantToActive[i].gameObject.SetActive(true); 
        }
    }


   


}
