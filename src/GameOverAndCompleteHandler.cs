using UnityEngine;

/// <summary>
/// Ends the level, once: either completed or lost, whichever comes first. Completing level N
/// stores Level{N}Completed = 1 (N is the saved LevelSelected), which unlocks stage N + 1 in the
/// stage selection and LevelButtonHandler. CanvasHandler shows the matching overlay.
/// </summary>
public class GameOverAndCompleteHandler : MonoBehaviour
{
    public static GameOverAndCompleteHandler Instance;

    bool levelEnded;

    void Awake()
    {
        Instance = this;
    }

    public void GameCompleteFunc()
    {
        if (levelEnded)
            return;
        levelEnded = true;

        PlayerPrefs.SetInt("Level" + PlayerPrefs.GetInt("LevelSelected") + "Completed", 1);
        CanvasHandler.GameComplete_bool = true;
    }

    /// <summary>
    /// A player who dies after the level is complete keeps his win, and a completion scheduled
    /// before his death no longer counts.
    /// </summary>
    public void GameOverFunc()
    {
        if (levelEnded)
            return;
        levelEnded = true;

        CanvasHandler.GameOver_bool = true;
    }
}
