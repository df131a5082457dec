/*
 * Counts eggs as the direct children of this object at Awake and shows that count.
 * ActiveObjectivePanel shows the objective panel for 2 s and, if every objective marker is active
 * in the hierarchy, completes the level 2 s later.
 */
using UnityEngine;
using UnityEngine.UI;
public class EggCount : MonoBehaviour
{

    public int Counter;
    public GameObject ObjectiveDestroyAllEggs;
    public static EggCount Instance;
    public bool DestroyAllEggs;
    public Text EggLeft;
    public GameObject[] AllObjectivesCompletes;
    public GameObject CollisionPoint;


    private void Awake()
    {
        Instance = this;
        Counter = 0;
        Counter = transform.childCount;

        if (EggLeft )
        {
            EggLeft.transform.parent.gameObject.SetActive(true);
            EggLeft.text = Counter.ToString();

        }

    }

    public void ActiveObjectivePanel()
    {
        // Child index 1 of the objective object is enabled, and its grandparent panel is shown.
        ObjectiveDestroyAllEggs.transform.GetChild(1).gameObject.SetActive(true);
        ObjectiveDestroyAllEggs.transform.parent.parent.gameObject.SetActive(true);
        Invoke("DeactiveObjectivePanel", 2.0f);
        LevelCompleteOrNot();
    }

    void DeactiveObjectivePanel()
    {
        ObjectiveDestroyAllEggs.transform.parent.parent.gameObject.SetActive(false);
    }

    public void LevelCompleteOrNot()
    {
        if (IsObjectivesComplete())
        Invoke("LevelComplete", 2.0f);
    } 
    /// <summary>
    /// Stops at the first inactive marker, enabling CollisionPoint if set; an empty array counts as
    /// complete.
    /// </summary>
    bool IsObjectivesComplete()
    {
        for (int i = 0; i < AllObjectivesCompletes.Length; i++)
        {
            if ( !AllObjectivesCompletes[i].gameObject.activeInHierarchy)
            {
                if(CollisionPoint)
                {
                    CollisionPoint.gameObject.SetActive(true);

                }
                return false;
            }
        }

        return true ;
    }
    void LevelComplete()
    {
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();

    }
}
