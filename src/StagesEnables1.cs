/*
 * Drives a stage-select screen built from GUITexture buttons. On start it marks each stage as
 * playable or locked from saved progress, and each frame it turns a held mouse press over a
 * playable stage into a saved level number and a scene change. Saved progress, the chosen level
 * and a menu flag all pass through PlayerPrefs, which is how this screen hands its choice to the
 * scenes it loads. Awake sets the Enable/Disable pair, Start paints the buttons, Update reads
 * presses and calls ChaneOpacity and LoadLevel, and LoadLevel swaps that pair back before loading.
 * A stage counts as locked exactly when its texture is LookTexture.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class StagesEnables1 : MonoBehaviour
{
	/// <summary>
	/// Stage buttons in display order, each with a GUITexture. Update reads indices 0 through 14,
	/// so the array needs at least fifteen entries.
	/// </summary>
	public Transform[] StagesObjects;
	/// <summary>
	/// Shared texture that marks a stage as locked. Update compares each button's texture against
	/// it by reference to decide whether a press counts.
	/// </summary>
	public Texture LookTexture;
	/// <summary>
	/// Unlocked art per stage, parallel to StagesObjects by index. Start reads entries from 0 up to
	/// the saved progress value.
	/// </summary>
	public Texture[] StageTexture;
	string SceneName;

    /// <summary>
    /// Enable starts hidden and Disable shown in Awake; LoadLevel swaps them just before the scene
    /// change.
    /// </summary>
    public GameObject Enable;
    public GameObject Disable;

    void Awake()
    {
        // Awake runs before Start, so this panel state is in place before any button is painted.
        Enable.gameObject.SetActive(false);
        Disable.gameObject.SetActive(true);

        print("wtf");
    }
	void Start ()
	{
        print(this.gameObject.name);
        // The object's name picks the progress key: Snow reads WhichLevel1 and Hill reads
        // WhichLevel2. Any other name skips all of Start, leaving the textures as set in the
        // editor and Menu unchanged.
        if (this.gameObject.name == "Snow")
        {
            // A saved value of 0 or -1 unlocks only the first stage. The -1 case needs this branch
            // because the general loop below would compare every index against -1 and lock them
            // all.
            if ((PlayerPrefs.GetInt ("WhichLevel1") == 0) || (PlayerPrefs.GetInt ("WhichLevel1") == -1)) {
                    PlayerPrefs.SetInt("Menu",1);
                    for (int i = 0; i < StagesObjects.Length; i++) {
                        if ((i <= 0)) {
                            StagesObjects [i].GetComponent<GUITexture> ().texture = StageTexture [i];
                        } else {
                            StagesObjects [i].GetComponent<GUITexture> ().texture = LookTexture;
                        }
                    }
            } else {
                // The saved value is the highest unlocked index, inclusive. With WhichLevel1 = 3,
                // stages 0 to 3 get StageTexture[0..3] and stage 4 onward shows LookTexture.
                int HaveWon = PlayerPrefs.GetInt ("WhichLevel1");
                PlayerPrefs.SetInt("Menu",1);
                for (int i = 0; i < StagesObjects.Length; i++) {
                    if ((i <= HaveWon)) {
                        StagesObjects [i].GetComponent<GUITexture> ().texture = StageTexture [i];
                    } else {
                        StagesObjects [i].GetComponent<GUITexture> ().texture = LookTexture;
                    }
                }
            }
        }

        else if(this.gameObject.name == "Hill")
        {
            // Same rules as the Snow branch, reading WhichLevel2 instead.
            if ((PlayerPrefs.GetInt ("WhichLevel2") == 0) || (PlayerPrefs.GetInt ("WhichLevel2") == -1)) {
                PlayerPrefs.SetInt("Menu",1);
                for (int i = 0; i < StagesObjects.Length; i++) {
                    if ((i <= 0)) {
                        StagesObjects [i].GetComponent<GUITexture> ().texture = StageTexture [i];
                    } else {
                        StagesObjects [i].GetComponent<GUITexture> ().texture = LookTexture;
                    }
                }
            } else {
                int HaveWon = PlayerPrefs.GetInt ("WhichLevel2");
                PlayerPrefs.SetInt("Menu",1);
                for (int i = 0; i < StagesObjects.Length; i++) {
                    if ((i <= HaveWon)) {
                        StagesObjects [i].GetComponent<GUITexture> ().texture = StageTexture [i];
                    } else {
                        StagesObjects [i].GetComponent<GUITexture> ().texture = LookTexture;
                    }
                }
            }
        }

    }
	void Update ()
	{
        this.gameObject.SetActive(true);
        // Each block fires while the left button is held over a stage whose texture is not
        // LookTexture. GetMouseButton stays true on every frame the button is down, so a block can
        // run on several frames before the scene actually changes.
        if ((Input.GetMouseButton(0))&&(StagesObjects[0].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[0].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            // For the first six buttons the Snow pref picks the level set. Snow = 1 maps button 0
            // to level 1; any other value maps it to level 7. So buttons 0 to 5 give levels 1 to 6
            // or 7 to 12.
            if(PlayerPrefs.GetInt("Snow")==1)
            {
                PlayerPrefs.SetInt("LevelSelected", 1);
            }
            else
            {
                PlayerPrefs.SetInt("LevelSelected", 7);
            }
            print("LevelSelected: ---" + PlayerPrefs.GetInt("LevelSelected")); 
            // LoadLevel is scheduled through Invoke instead of being called inline, so the
            // ChaneOpacity call after it still runs this frame.
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[0]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[1].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[1].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            if(PlayerPrefs.GetInt("Snow")==1)
            {
                PlayerPrefs.SetInt("LevelSelected", 2);
            }
            else
            {
                PlayerPrefs.SetInt("LevelSelected", 8);
            }
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[1]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[2].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[2].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            if(PlayerPrefs.GetInt("Snow")==1)
            {
                PlayerPrefs.SetInt("LevelSelected", 3);
            }
            else
            {
                PlayerPrefs.SetInt("LevelSelected", 9);
            }		
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[2]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[3].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[3].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            if(PlayerPrefs.GetInt("Snow")==1)
            {
                PlayerPrefs.SetInt("LevelSelected", 4);
            }
            else
            {
                PlayerPrefs.SetInt("LevelSelected", 10);
            }
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[3]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[4].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[4].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            if(PlayerPrefs.GetInt("Snow")==1)
            {
                PlayerPrefs.SetInt("LevelSelected", 5);
            }
            else
            {
                PlayerPrefs.SetInt("LevelSelected", 11);
            }
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[4]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[5].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[5].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            if(PlayerPrefs.GetInt("Snow")==1)
            {
                PlayerPrefs.SetInt("LevelSelected", 6);
            }
            else
            {
                PlayerPrefs.SetInt("LevelSelected", 12);
            }
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[5]);
        }
        // From button 6 on, the level is the index plus one with no Snow check. For example,
        // button 6 gives 7, the same number button 0 gives when Snow is not 1.
        if ((Input.GetMouseButton(0))&&(StagesObjects[6].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[6].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            PlayerPrefs.SetInt("LevelSelected", 7);
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[6]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[7].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[7].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            PlayerPrefs.SetInt("LevelSelected", 8);
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[7]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[8].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[8].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            PlayerPrefs.SetInt("LevelSelected", 9);
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[8]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[9].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[9].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            PlayerPrefs.SetInt("LevelSelected", 10);
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[9]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[10].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[10].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            PlayerPrefs.SetInt("LevelSelected", 11);
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[10]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[11].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[11].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            PlayerPrefs.SetInt("LevelSelected", 12);
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[11]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[12].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[12].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            PlayerPrefs.SetInt("LevelSelected", 13);
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[12]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[13].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[13].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            PlayerPrefs.SetInt("LevelSelected", 14);
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[13]);
        }
        if ((Input.GetMouseButton(0))&&(StagesObjects[14].GetComponent<GUITexture>().HitTest(Input.mousePosition))&&(StagesObjects[14].GetComponent<GUITexture>().texture != LookTexture)) {
            ShowStartApp_ADD();
            PlayerPrefs.SetInt("LevelSelected", 15);
            Invoke("LoadLevel", 0f);
            ChaneOpacity(StagesObjects[14]);
        }
    }

    void ShowStartApp_ADD()
    {
    }

    /// <summary>
    /// Hides every stage button and reverses Awake's Enable/Disable state. It then loads
    /// CarSelection when the static ShowThePanels.showPanels flag is set, and the Chingchi scene
    /// otherwise. The chosen level reaches the next scene only through the LevelSelected pref.
    /// </summary>
    void LoadLevel()
    {
        for (int i = 0; i < StagesObjects.Length; i++) {
            StagesObjects[i].gameObject.SetActive(false);
        }

        Disable.gameObject.SetActive(false);
        Enable.gameObject.SetActive(true);

        if (ShowThePanels.showPanels) {
            Application.LoadLevel ("CarSelection");
        }
        else
        Application.LoadLevel ("Chingchi");
    }

    void LoadLevelNow()
    {
    }

	/// <summary>
	/// Dims a pressed button to 40% alpha as press feedback. The colour is copied out, changed and
	/// written back because Color is a struct, so editing the returned copy alone would not reach
	/// the component.
	/// </summary>
	void ChaneOpacity(Transform Obj)
	{
		Color Opacity = Obj.GetComponent<GUITexture> ().color;
		Opacity.a = 0.4f;
		Obj.GetComponent<GUITexture>().color = Opacity;
	}
}
