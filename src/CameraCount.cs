/*
 * Counts down remaining targets for an objective. Start takes Counter from this object's child
 * count and shows it in EnemyLeft. SurvalanceCamera.DestroyModel lowers Counter and calls
 * ActiveObjectivePanel at zero. That shows the objective for two seconds and checks the whole
 * objective list, completing the level two seconds later only if every entry is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraCount : MonoBehaviour {

    public int Counter;
    public GameObject ObjectiveKillAllEnemies;
    public static CameraCount Instance;
    public bool KillAllEnemies;
    public Text EnemyLeft;
    public GameObject[] AllObjectivesCompletes;

    public GameObject CollisionPoint;

    void Start()
    {
        // Instance is set in Start, so SurvalanceCamera checks it for null before use.
        Instance = this;
        Counter = 0;

        Counter = transform.childCount;
        if (EnemyLeft)
        {
            EnemyLeft.transform.parent.gameObject.SetActive(true);
            EnemyLeft.text = Counter.ToString();
        }
    }

    public void ActiveObjectivePanel()
    {
        // Child 1 stays switched on; only the grandparent panel is hidden again.
        ObjectiveKillAllEnemies.transform.GetChild(1).gameObject.SetActive(true);
        ObjectiveKillAllEnemies.transform.parent.parent.gameObject.SetActive(true);
        Invoke("DeactiveObjectivePanel", 2f);
        LevelCompleteOrNot();
    }

    void DeactiveObjectivePanel()
    {
        ObjectiveKillAllEnemies.transform.parent.parent.gameObject.SetActive(false);
    }

    public void LevelCompleteOrNot()
    {
        if (IsObjectivesComplete())
        {
            Invoke("LevelComplete", 2f);
        }
    }

    bool IsObjectivesComplete()
    {
        // An empty array counts as complete. The first inactive entry activates CollisionPoint, if
        // one is set, and returns false.
        for (int i = 0; i < AllObjectivesCompletes.Length; i++)
        {
            if (!AllObjectivesCompletes[i].gameObject.activeInHierarchy)
            {
                if (CollisionPoint)
                {
                    CollisionPoint.gameObject.SetActive(true);
                }
                return false;
            }
        }

        return true;
    }

    void LevelComplete()
    {
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
    }
}
