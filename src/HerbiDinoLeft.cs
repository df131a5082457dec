/*
 * Counts this object's children on Awake, shows that count in an optional label and publishes
 * itself as the static Instance; GameOver hands off to the shared game-over handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HerbiDinoLeft : MonoBehaviour
{
    public int Counter;
    public static HerbiDinoLeft Instance;
    public Text HerbiLeftText;
    private void Awake()
    {
        Instance = this;
        Counter = 0;
        Counter = this.transform.childCount;
       
        if (HerbiLeftText)
        {
            HerbiLeftText.transform.parent.gameObject.SetActive(true);
            HerbiLeftText.text = Counter.ToString();
        }
    }
    public void GameOver()
    {
        GameOverAndCompleteHandler.Instance.GameOverFunc();
    }
}
