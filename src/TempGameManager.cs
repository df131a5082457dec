/*
 * Sets up the scene for the level number stored under the PlayerPrefs key "LevelSelected", all
 * during Awake. Awake first resets global and static state, then runs an if-chain over the values
 * 1 to 31. Each branch turns on one of three environment roots, calls ActivateLevel, detaches the
 * camera and the player control object from their parents, moves the control object to the level's
 * start position, and sets the skybox and the shared EnemyAI.ActiveRange. ActivateLevel reads the
 * same key again and leaves only the matching one of the thirty-one level objects switched on by
 * its own calls. For any other stored value both chains match nothing, and the scene keeps the
 * state it was saved with. TurnToStatic(GameObject) marks each active object under a root that
 * carries a MeshCollider as static.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
public class TempGameManager : MonoBehaviour {
    /// <summary>
    /// Root of the player control rig. Awake clears its parent and then writes the level start
    /// position to it, so it ends up at a world-space point no matter where it sat in the hierarchy
    /// before.
    /// </summary>
    public GameObject Control;
    /// <summary>
    /// Camera rig object. Each level branch in Awake detaches it from its parent, and always does
    /// so after ActivateLevel has run.
    /// </summary>
    public GameObject cameraObj;
    /// <summary>
    /// Must carry a Camera component. Only the level 5 branch reads it, to shorten the far clip
    /// plane.
    /// </summary>
    public GameObject MainCameraObj;
    public Vector3 Pos;
    /// <summary>
    /// Holds the most recent instance to run Awake; with two in a scene, the later Awake wins. It
    /// is assigned before any level setup. SetActive(true) runs OnEnable at once on newly active
    /// objects, and Awake too if it has not run yet, so any of them that read Instance find it
    /// already set.
    /// </summary>
    public static TempGameManager Instance;
    /// <summary>
    /// Level_1 through Level_31 are the per-level content roots, and every one must be assigned.
    /// For any selected level from 1 to 31, ActivateLevel calls SetActive on all thirty-one in
    /// ascending order. An unassigned field therefore throws at its turn, and the objects after it
    /// keep their saved state.
    /// </summary>
    public GameObject Level_1;
    public GameObject Level_2;
    public GameObject Level_3;
    public GameObject Level_4;
    public GameObject Level_5;
    public GameObject Level_6;
    public GameObject Level_7;
    public GameObject Level_8;
    public GameObject Level_9;
    public GameObject Level_10;
    public GameObject Level_11;
    public GameObject Level_12;
    public GameObject Level_13;
    public GameObject Level_14;
    public GameObject Level_15;
    public GameObject Level_16;
    public GameObject Level_17;
    public GameObject Level_18;
    public GameObject Level_19;
    public GameObject Level_20;
    public GameObject Level_21;
    public GameObject Level_22;
    public GameObject Level_23;
    public GameObject Level_24;
    public GameObject Level_25;
    public GameObject Level_26;
    public GameObject Level_27;
    public GameObject Level_28;
    public GameObject Level_29;
    public GameObject Level_30;
    public GameObject Level_31;
    public GameObject[] PlayerControls;
    /// <summary>
    /// Start positions, indexed by level number minus one: level 1 reads entry 0 and level 31 reads
    /// entry 30. The array needs at least 31 entries, or the highest levels throw
    /// IndexOutOfRangeException. Each value is applied after the control object is unparented, so
    /// it acts as a world coordinate.
    /// </summary>
    public Vector3[] Player_Positions_AcordToLevel;
    /// <summary>
    /// Only entries 0 to 3 are ever read. Levels 1 to 4 use 0, 1, 2 and 3 in turn, levels 5 to 15
    /// cycle through the same four slots, and every level from 16 on uses entry 0. At least four
    /// materials are needed.
    /// </summary>
    public Material[] Skybox_According_To_Level;
    /// <summary>
    /// Three environment roots shared among the 31 levels. Each level branch activates exactly one
    /// of them and deactivates none, so the other two keep whatever active state the scene saved
    /// them with.
    /// </summary>
    public GameObject Env1;
    public GameObject Env2;
    public GameObject Env3;
    public GameObject InstantiateEnv1;
    public GameObject InstantiateEnv2;
    public GameObject InstantiateEnv3;
    public GameObject Env2Parent;
    public GameObject Env3Parent;
    /// <summary>
    /// Static, so it outlives this instance and keeps its value across scene loads. Awake sets it
    /// back to false each time this component starts a scene.
    /// </summary>
    public static bool CutsceneOver;
    public bool WheelDust;
    /// <summary>
    /// Marks as static each GameObject at or under obj that has a MeshCollider.
    /// GetComponentsInChildren also checks obj itself, and this overload skips inactive objects, so
    /// colliders under a disabled parent are left untouched.
    /// </summary>
    void TurnToStatic(GameObject obj)
    {
        MeshCollider[] allChildren = obj.GetComponentsInChildren<MeshCollider>();
        foreach (MeshCollider child in allChildren)
        {
            // child.transform.gameObject is the same object as child.gameObject. An object with
            // several MeshColliders has the flag set once per collider, always to the same value.
            child.transform.gameObject.isStatic = true;
        }

    }
    void TurnToStatic()
    {
    }
    void Start()
    {
        PlayerPrefs.GetInt("RemoveAds");
    }
    /// <summary>
    /// Unity calls Awake on every active object at scene load before any Start. The level layout,
    /// camera detachment and static resets below are therefore in place before other scripts run
    /// their Start.
    /// </summary>
    void Awake ()
    {
        Instance = this;
        CutsceneOver = false;
        // AudioListener.volume is a global setting that is not tied to a scene. Without this reset
        // to full volume, a lower value left by an earlier scene would carry over.
        AudioListener.volume = 1f;
        // Clears the static reference held by TutorialHandling. Static fields keep their value
        // across scene loads, so without this it could still hold a reference left from an earlier
        // scene.
        TutorialHandling.Instance = null;
        Instance = this;       
        // Requests a target of 30 frames per second; vsync settings on some platforms take
        // precedence over it.
        Application.targetFrameRate = 30;
        
        // Each condition calls PlayerPrefs.GetInt again. GetInt returns 0 for a key that was never
        // saved, so with no stored level none of the 31 branches matches: no environment is turned
        // on, the camera and control object keep their parents, and the skybox stays as the scene
        // set it. Level 1 uses Env1, start entry 0, skybox 0 and an enemy range of 50.
        if (PlayerPrefs.GetInt("LevelSelected") == 1)
        {
            
            Env1.gameObject.SetActive(true);
            // ActivateLevel reads the key itself instead of taking a level number, so it switches
            // the level object for the same value this branch matched.
            ActivateLevel();
            // Makes the camera a root object. Unity keeps its world position and rotation when the
            // parent is cleared; FreeCameraLook then keeps it at its place from the player.
            cameraObj.transform.parent = null;
            
            // Clearing the parent first turns the next assignment into a world position, because a
            // root transform's localPosition equals its position. With the two steps swapped, the
            // value would be applied in the old parent's space, and unparenting would then keep
            // that shifted world point.
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[0];
            // RenderSettings.skybox belongs to the active scene's lighting, so the chosen material
            // replaces the scene's own skybox for as long as this scene is loaded.
            RenderSettings.skybox = Skybox_According_To_Level[0];
            // ActiveRange is static, so this one value is shared by every EnemyAI at once. Across
            // all branches it is only ever set to 50 or 80.
            EnemyAI.ActiveRange = 50f;
        }        
        else if (PlayerPrefs.GetInt("LevelSelected") == 2)
        {
            // Level 2 uses Env2, start entry 1, skybox 1 and range 50. From level 1 to level 12
            // the branches cycle through Env1, Env2 and Env3 in that order.
            Env2.gameObject.SetActive(true);
            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[1];
            RenderSettings.skybox = Skybox_According_To_Level[1];
            EnemyAI.ActiveRange = 50f;
        }        
        else if (PlayerPrefs.GetInt("LevelSelected") == 3)
        {
            // Level 3 uses Env3, start entry 2 and skybox 2, and raises the range to 80. Levels 3,
            // 4, 7, 8, 11, 12 and 15 are the only ones that use 80.
            Env3.gameObject.SetActive(true);
            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[2];
            RenderSettings.skybox = Skybox_According_To_Level[2];
            EnemyAI.ActiveRange = 80f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 4)
        {
            // Level 4 returns to Env1, with start entry 3, range 80 and skybox 3, the highest
            // skybox slot any branch reads.
            Env1.gameObject.SetActive(true);
            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[3];
            RenderSettings.skybox = Skybox_According_To_Level[3];
            EnemyAI.ActiveRange = 80f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 5)
        {
            // Level 5 uses Env2 and start entry 4, but goes back to skybox slot 0 instead of
            // reading a fifth slot; range 50.
            Env2.gameObject.SetActive(true);
            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[4];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
            // Only this branch touches the main camera. With a far clip plane of 55, geometry more
            // than 55 units in front of the camera is not drawn, and the value stays on that
            // Camera for the rest of the scene.
            MainCameraObj.GetComponent<Camera>().farClipPlane = 55;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 6)
        {
            // Level 6 uses Env3, start entry 5, skybox 1 and range 50. From this branch on, every
            // level also schedules a delayed TurnToStatic call; levels 1 to 5 do not.
            Env3.gameObject.SetActive(true);

            // Invoke looks the method up by name and runs it three seconds later, well after Awake
            // has returned. The call is dropped if this component is destroyed before then.
            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[5];
            RenderSettings.skybox = Skybox_According_To_Level[1];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 7)
        {
            // Level 7 uses Env1, start entry 6, skybox 2 and range 80.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[6];
            RenderSettings.skybox = Skybox_According_To_Level[2];
            EnemyAI.ActiveRange = 80f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 8)
        {
            // Level 8 uses Env2, start entry 7, skybox 3 and range 80.
            Env2.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[7];
            RenderSettings.skybox = Skybox_According_To_Level[3];
            EnemyAI.ActiveRange = 80f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 9)
        {
            // Level 9 uses Env3, start entry 8, skybox 0 and range 50. The skybox slot repeats 0,
            // 1, 2, 3 from level 5 through level 15, so level 9 lands on 0 again.
            Env3.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[8];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 10)
        {
            // Level 10 uses Env1, start entry 9, skybox 1 and range 50.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[9];
            RenderSettings.skybox = Skybox_According_To_Level[1];
            EnemyAI.ActiveRange = 50f;
            AudioListener.volume = 1;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 11)
        {
            // Level 11 uses Env2, start entry 10, skybox 2 and range 80.
            Env2.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[10];
            RenderSettings.skybox = Skybox_According_To_Level[2];
            EnemyAI.ActiveRange = 80f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 12)
        {
            // Level 12 uses Env3, start entry 11, skybox 3 and range 80. It is the last level that
            // follows the strict Env1, Env2, Env3 rotation.
            Env3.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[11];
            RenderSettings.skybox = Skybox_According_To_Level[3];
            EnemyAI.ActiveRange = 80f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 13)
        {
            // Level 13 breaks the rotation: after Env3 for level 12 it picks Env2 rather than
            // Env1. It uses start entry 12, skybox 0 and range 50.
            Env2.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[12];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 14)
        {
            // Level 14 uses Env3, start entry 13, skybox 1 and range 50.
            Env3.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[13];
            RenderSettings.skybox = Skybox_According_To_Level[1];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 15)
        {
            // Level 15 uses Env2, start entry 14 and skybox 2. It is the last branch that sets the
            // range to 80.
            Env2.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[14];
            RenderSettings.skybox = Skybox_According_To_Level[2];
            EnemyAI.ActiveRange = 80f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 16)
        {
            // Level 16 uses Env1 and start entry 15. From here through level 31, every branch uses
            // skybox 0 and range 50, so only the environment and the start entry change from level
            // to level.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[15];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 17)
        {
            // Level 17 uses Env2 and start entry 16.
            Env2.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[16];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 18)
        {
            // Level 18 uses Env1 and start entry 17.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[17];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 19)
        {
            // Level 19 uses Env1, the same as level 18, so in this method the two levels differ
            // only in start entry 18; ActivateLevel still picks a different level object.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[18];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 20)
        {
            // Level 20 uses Env2 and start entry 19.
            Env2.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[19];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 21)
        {
            // Level 21 uses Env3, its first use since level 14, with start entry 20.
            Env3.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[20];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 22)
        {
            // Level 22 uses Env1 and start entry 21.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[21];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 23)
        {
            // Level 23 uses Env2 and start entry 22.
            Env2.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[22];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 24)
        {
            // Level 24 uses Env3 and start entry 23.
            Env3.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[23];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 25)
        {
            // Level 25 uses Env1 and start entry 24.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[24];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 26)
        {
            // Level 26 uses Env3 and start entry 25.
            Env3.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[25];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 27)
        {
            // Level 27 uses Env3 again, the same as level 26, with start entry 26.
            Env3.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[26];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 28)
        {
            // Level 28 uses Env1 and start entry 27. Levels 28 through 31 all use Env1.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[27];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 29)
        {
            // Level 29 uses Env1 and start entry 28.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[28];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 30)
        {
            // Level 30 uses Env1 and start entry 29.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[29];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 31)
        {
            // Level 31 uses Env1 and start entry 30, the last entry any branch reads. It is the
            // highest value matched; any stored value above 31 falls through both chains.
            Env1.gameObject.SetActive(true);

            Invoke("TurnToStatic", 3f);

            ActivateLevel();
            cameraObj.transform.parent = null;
            Control.transform.parent = null;
            Control.transform.localPosition = Player_Positions_AcordToLevel[30];
            RenderSettings.skybox = Skybox_According_To_Level[0];
            EnemyAI.ActiveRange = 50f;
        }

    }

    void Env1Instantiation()
    {
    }
    void Env2Instantiation()
    {
    }
    void Env3Instantiation()
    {
    }

    /// <summary>
    /// Enables the level object whose number equals the stored "LevelSelected" value and disables
    /// the other thirty, calling SetActive on all thirty-one in ascending order. Calling SetActive
    /// with the state an object already has changes nothing. Only objects whose state flips run
    /// OnEnable (and a first Awake) or OnDisable. For a value outside 1 to 31 no branch matches,
    /// and every level object keeps its current state.
    /// </summary>
    void ActivateLevel()
    {
        // Level 1: Level_1 is switched on first and the remaining thirty are switched off after
        // it. Any OnEnable on Level_1 therefore still sees the other level objects in the state
        // the scene saved them with.
        if (PlayerPrefs.GetInt("LevelSelected") == 1)
        {
            Level_1.gameObject.SetActive(true);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);
           
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 2)
        {
            // Level 2: Level_1 is turned off before Level_2 is turned on, and Level_3 to Level_31
            // only after it. Code that runs in Level_2's OnEnable sees Level_1 already inactive
            // but the later ones still unchanged.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(true);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 3)
        {
            // Level 3: two objects are turned off before Level_3 and twenty-eight after it. If two
            // Level fields referenced the same object, the later call in this sequence would
            // decide its final state.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(true);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 4)
        {
            // Level 4: the true call is fourth in the sequence, with three objects turned off
            // before it and twenty-seven after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(true);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 5)
        {
            // Level 5: Level_5 comes on after four others are turned off. Awake pairs this level
            // with Env2 and the shortened camera clip plane.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(true);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 6)
        {
            // Level 6: five objects are turned off before Level_6 and twenty-five after it. This
            // is the first level whose Awake branch also schedules the delayed TurnToStatic call.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(true);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 7)
        {
            // Level 7: six objects are turned off before Level_7 is enabled and twenty-four after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(true);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 8)
        {
            // Level 8: seven objects are turned off before Level_8 and twenty-three after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(true);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 9)
        {
            // Level 9: eight objects are turned off before Level_9 and twenty-two after. If
            // Level_9 sits under a parent that is inactive, SetActive(true) sets only its own flag
            // and it still stays hidden in the hierarchy.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(true);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 10)
        {
            // Level 10: nine objects are turned off before Level_10 and twenty-one after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(true);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 11)
        {
            // Level 11: ten objects are turned off before Level_11 and twenty after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(true);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 12)
        {
            // Level 12: eleven objects are turned off before Level_12 and nineteen after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(true);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 13)
        {
            // Level 13: twelve objects are turned off before Level_13 and eighteen after. Awake
            // pairs this level with Env2.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(true);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 14)
        {
            // Level 14: thirteen objects are turned off before Level_14 and seventeen after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(true);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 15)
        {
            // Level 15: fourteen objects are turned off before Level_15 and sixteen after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(true);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 16)
        {
            // Level 16: the middle of the sequence, with fifteen objects turned off on each side
            // of Level_16.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(true);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 17)
        {
            // Level 17: sixteen objects are turned off before Level_17 and fourteen after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(true);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 18)
        {
            // Level 18: seventeen objects are turned off before Level_18 and thirteen after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(true);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 19)
        {
            // Level 19: eighteen objects are turned off before Level_19 and twelve after. Levels
            // 18 and 19 share Env1 in Awake, so this choice of level object is what tells them
            // apart besides the start position.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(true);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 20)
        {
            // Level 20: nineteen objects are turned off before Level_20 and eleven after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(true);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }else if (PlayerPrefs.GetInt("LevelSelected") == 21)
        {
            // Level 21: twenty objects are turned off before Level_21 and ten after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(true);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 22)
        {
            // Level 22: twenty-one objects are turned off before Level_22 and nine after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(true);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 23)
        {
            // Level 23: twenty-two objects are turned off before Level_23 and eight after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(true);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 24)
        {
            // Level 24: twenty-three objects are turned off before Level_24 and seven after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(true);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }else if (PlayerPrefs.GetInt("LevelSelected") == 25)
        {
            // Level 25: twenty-four objects are turned off before Level_25 and six after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(true);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 26)
        {
            // Level 26: twenty-five objects are turned off before Level_26 and five after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(true);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 27)
        {
            // Level 27: twenty-six objects are turned off before Level_27 and four after. Levels
            // 26 and 27 both use Env3 in Awake.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(true);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 28)
        {
            // Level 28: twenty-seven objects are turned off before Level_28 and three after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(true);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 29)
        {
            // Level 29: twenty-eight objects are turned off before Level_29 and two after.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(true);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 30)
        {
            // Level 30: twenty-nine objects are turned off before Level_30, and only Level_31
            // after it.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(true);
            Level_31.gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 31)
        {
            // Level 31: all thirty other level objects are already off by the time Level_31 is
            // enabled, so its OnEnable sees every other level object inactive.
            Level_1.gameObject.SetActive(false);
            Level_2.gameObject.SetActive(false);
            Level_3.gameObject.SetActive(false);
            Level_4.gameObject.SetActive(false);
            Level_5.gameObject.SetActive(false);
            Level_6.gameObject.SetActive(false);
            Level_7.gameObject.SetActive(false);
            Level_8.gameObject.SetActive(false);
            Level_9.gameObject.SetActive(false);
            Level_10.gameObject.SetActive(false);
            Level_11.gameObject.SetActive(false);
            Level_12.gameObject.SetActive(false);
            Level_13.gameObject.SetActive(false);
            Level_14.gameObject.SetActive(false);
            Level_15.gameObject.SetActive(false);
            Level_16.gameObject.SetActive(false);
            Level_17.gameObject.SetActive(false);
            Level_18.gameObject.SetActive(false);
            Level_19.gameObject.SetActive(false);
            Level_20.gameObject.SetActive(false);
            Level_21.gameObject.SetActive(false);
            Level_22.gameObject.SetActive(false);
            Level_23.gameObject.SetActive(false);
            Level_24.gameObject.SetActive(false);
            Level_25.gameObject.SetActive(false);
            Level_26.gameObject.SetActive(false);
            Level_27.gameObject.SetActive(false);
            Level_28.gameObject.SetActive(false);
            Level_29.gameObject.SetActive(false);
            Level_30.gameObject.SetActive(false);
            Level_31.gameObject.SetActive(true);
        }

    }
}
