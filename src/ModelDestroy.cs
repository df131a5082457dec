/*
 * Destroys a scene model. It plays one of two destruction sounds and swaps the object for its
 * DestroyBody wreck and optional Fire. While the player's health bar is not empty, it also briefly
 * shows the completed objective and activates the next objective point.
 */
using UnityEngine;

public class ModelDestroy : MonoBehaviour
{

    public GameObject DestroyBody, Fire, Objective_Which_Is_Completed;
    public bool Tanker;
    
    public void DestroyModel()
    {

        // With integer arguments the upper bound is excluded, so this returns 0 or 1 and each
        // sound has an even chance.
        if (Random.RandomRange(0, 2) == 0)
        {
            SoundEffectsHelper.Instance.Destroy1Effect();
        }
        else
        {
            SoundEffectsHelper.Instance.Destroy2Effect();
        }
        if (PlayerControl.Instance.GetComponent<PlayerHealth>().HealthBar.fillAmount > 0)
        {

            {
                Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive(true);
                Objective_Which_Is_Completed.transform.GetChild(0).gameObject.SetActive(true);
                Invoke("Disable_Obj_Panel", 2f);
                Invoke("NextObjFunc", 0.3f);
            }

       
        }

        if (Tanker)
        {
            GetComponent<MinimapRadar.MinimapItem>().DestroyItem();

        }
        // DestroyBody is detached first so it stays visible when this object is deactivated below.
        DestroyBody.transform.parent = null;
        DestroyBody.gameObject.SetActive(true);

        if (Fire)
        {
            Fire.gameObject.SetActive(true);
        }
        gameObject.SetActive(false);

    }
    /// <summary>
    /// When the parent holds a PointsCollection, the point at the shared static Index becomes
    /// NextObj; otherwise the NextObj already stored is activated.
    /// </summary>
    void NextObjFunc()
    {
        if (transform.parent != null)
        {
            if (transform.parent.GetComponent<PointsCollection>())
            {
                PointCollision.NextObj = transform.parent.GetComponent<PointsCollection>().Points[PointsCollection.Index];        
            }
        }

        if (PointCollision.NextObj)
        {
            PointCollision.NextObj.gameObject.SetActive(true);
        }
    }


    void Disable_Obj_Panel()
    {
        print("DEACTIVE PANEL");
        Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive(false);
    }
    void LevelComplete()
    {
        {            
            GameOverAndCompleteHandler.Instance.GameCompleteFunc();
            Time.timeScale = 0f;
        }
    }


}
