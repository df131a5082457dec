using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Kill-all objective for soldiers, in levels where KillAllEnemies is set. The soldiers to kill are
/// this object's children, so Counter starts at childCount. Each killer lowers Counter, writes it
/// to EnemyLeft and calls ActiveObjectivePanel once it reaches 0.
/// </summary>
public class EnemyCount : MonoBehaviour
{
    public static EnemyCount Instance;

    public bool KillAllEnemies;
    public int Counter;
    public Text EnemyLeft;
    /// <summary>
    /// The objective's entry: child 1 is its tick, and its grandparent is the objectives panel.
    /// </summary>
    public GameObject ObjectiveKillAllEnemies;
    /// <summary>
    /// The ticks of every objective of the level; all must be on for the level to complete.
    /// </summary>
    public GameObject[] AllObjectivesCompletes = new GameObject[0];
    /// <summary>
    /// Shown when the enemies are dead but another objective is still open, to lead the player on.
    /// </summary>
    public GameObject CollisionPoint;

    void Awake()
    {
        SetInstance();

        if (KillAllEnemies)
        {
            Counter = transform.childCount;
            if (EnemyLeft)
            {
                EnemyLeft.transform.parent.gameObject.SetActive(true);
                EnemyLeft.text = Counter.ToString();
            }
        }
    }

    protected virtual void SetInstance()
    {
        Instance = this;
    }

    /// <summary>
    /// Ticks the objective and shows the panel for 2 seconds, then checks whether the level is won.
    /// </summary>
    public void ActiveObjectivePanel()
    {
        if (ObjectiveKillAllEnemies)
        {
            ObjectiveKillAllEnemies.transform.GetChild(1).gameObject.SetActive(true);
            ObjectiveKillAllEnemies.transform.parent.parent.gameObject.SetActive(true);
            Invoke("HideObjectivePanel", 2f);
        }
        LevelCompleteOrNot();
    }

    void HideObjectivePanel()
    {
        ObjectiveKillAllEnemies.transform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Also called by PointCollision when an objective point is done. The level completes 2
    /// seconds later once no enemy is left to kill and every objective is ticked.
    /// </summary>
    public void LevelCompleteOrNot()
    {
        if (KillAllEnemies && Counter > 0)
            return;

        // A tick counts while it is on itself, even when its panel is hidden.
        for (int i = 0; i < AllObjectivesCompletes.Length; i++)
        {
            if (!AllObjectivesCompletes[i].activeSelf)
            {
                if (CollisionPoint)
                {
                    CollisionPoint.SetActive(true);
                }
                return;
            }
        }

        Invoke("LevelComplete", 2f);
    }

    void LevelComplete()
    {
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
    }
}
