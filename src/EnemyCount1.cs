using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The second kill-all objective of a level: gunners, field guns and tanks, killed by bullets and
/// rockets. The targets are this object's children, so Counter starts at childCount. Each killer
/// lowers Counter, writes it to EnemyLeft and calls ActiveObjectivePanel once it reaches 0.
/// </summary>
public class EnemyCount1 : MonoBehaviour
{
    public static EnemyCount1 Instance;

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
    public GameObject CollisionPoint;

    void Awake()
    {
        Instance = this;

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

    /// <summary>
    /// Ticks the objective and shows the panel for 2 seconds. With every objective ticked the level
    /// completes 2 seconds later; otherwise CollisionPoint shows the way on.
    /// </summary>
    public void ActiveObjectivePanel()
    {
        if (ObjectiveKillAllEnemies)
        {
            ObjectiveKillAllEnemies.transform.GetChild(1).gameObject.SetActive(true);
            ObjectiveKillAllEnemies.transform.parent.parent.gameObject.SetActive(true);
            Invoke("HideObjectivePanel", 2f);
        }

        if (AllObjectivesTicked())
        {
            Invoke("LevelComplete", 2f);
        }
        else if (CollisionPoint)
        {
            CollisionPoint.SetActive(true);
        }
    }

    void HideObjectivePanel()
    {
        ObjectiveKillAllEnemies.transform.parent.parent.gameObject.SetActive(false);
    }

    bool AllObjectivesTicked()
    {
        foreach (GameObject tick in AllObjectivesCompletes)
        {
            if (!tick.activeSelf)
                return false;
        }
        return true;
    }

    void LevelComplete()
    {
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
    }
}
