/*
 * Shows one end-of-game or menu panel based on static flags that any script can set, and checks
 * them every frame. Awake clears all four flags so a reloaded scene starts with no panel forced
 * on. Update lets the G and C keys raise the quit and complete flags, then acts on the first set
 * flag in the order game over, complete, quit, setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CanvasHandler : MonoBehaviour
{
    public GameObject GameComplete;
    public GameObject GameOver;
    public GameObject Quit;
    public GameObject Setting;
    public GameObject[] CanvasesWhichYouWantToDisable;
    /// <summary>
    /// Static, so other scripts can raise it without a reference to this component.
    /// </summary>
    public static bool GameOver_bool;
    public static bool GameComplete_bool;
    public static bool GameQuit_bool;
    public static bool Setting_bool;

    private void Awake()
    {
        GameOver_bool = false;
        GameComplete_bool = false;
        GameQuit_bool = false;
        Setting_bool = false;
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            GameQuit_bool = true;
        }

        else if (Input.GetKeyDown(KeyCode.C))
        {
            GameComplete_bool = true;
        }
        // Game over takes priority when both it and complete are set. Nothing here clears a flag,
        // so the matching panel and the hiding of every listed canvas repeat each frame.
        if (GameOver_bool)
        {
            GameOver.SetActive(true);
            for (int i = 0; i < CanvasesWhichYouWantToDisable.Length; i++)
            {
                CanvasesWhichYouWantToDisable[i].SetActive(false);
            }
        }
        else if (GameComplete_bool)
        {
            GameComplete.SetActive(true);
            for (int i = 0; i < CanvasesWhichYouWantToDisable.Length; i++)
            {
                CanvasesWhichYouWantToDisable[i].SetActive(false);
            }
        }

        else if (GameQuit_bool)
        {
            Quit.SetActive(true);
            for (int i = 0; i < CanvasesWhichYouWantToDisable.Length; i++)
            {
            }
        }
        else if (Setting_bool)
        {
            Setting.SetActive(true);
        }
    }
}
