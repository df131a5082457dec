/*
 * Counts the enemy tanks left and shows them as remaining / total, taking both from this object's
 * child count in Start. UpdateTankCount does not change TankCount; it redisplays the static value
 * and, once that is zero or below, completes the level three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyTankCount : MonoBehaviour
{

    public static int TankCount;
    int HowManyTank;

    public GameObject TextObj;

    public static EnemyTankCount Instance;
    void Start()
    {
        Instance = this;

        if (transform.gameObject.activeInHierarchy)
        {

            TankCount = 0;
            TankCount = transform.childCount;

            HowManyTank = TankCount;

            TextObj.GetComponent<Text>().text = " " + TankCount.ToString() + " / " + HowManyTank.ToString();

        }
    }


    public void UpdateTankCount()
    {

        TextObj.GetComponent<Text>().text = " " + TankCount.ToString() + " / " + HowManyTank.ToString();


        if (TankCount <= 0)
        {
            // Each call at zero or below queues another GameComplete.
            Invoke("GameComplete", 3);


        }

    }

    public void AllTankDestroyed()
    {
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
    }

    void GameComplete()
    {
        RTCCamera.Instance.Destroyed = true;

        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
    }

}
