/*
 * Holds gate and dino animators disabled from Awake. On enable with Player set, the main animator
 * starts only if the player is behind this transform's forward. EnableDino starts that animator
 * and swaps the two texts, hiding the second after 3 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForCheckingDinoEnterOrNotInCage : MonoBehaviour
{
    public bool Player;
    public bool Dino;
    public Animator anim;
    public Animator anim2;
    public Text TextObj;
    public Text TextObj2;
    public GameObject Gate2;
    public GameObject DinoTRex;

    private void Awake()
    {
        anim.GetComponent<Animator>().enabled = false;
        // The second animator is optional.
        if (anim2)
        {
            anim2.GetComponent<Animator>().enabled = false ;
        }
    }

    private void OnEnable()
    {
        if (Player)
        {
           
            Vector3 forwardF = transform.TransformDirection(Vector3.forward);
            Vector3 FacingTausi = PlayerControl.Instance.transform.position - anim.transform.position;
            // The direction uses anim's position but this transform's forward. Example: forward +z
            // and the player 3 units behind on z gives −3 < 0, so the animator is enabled.
            if (Vector3.Dot(forwardF, FacingTausi) < 0)
            {
                anim.GetComponent<Animator>().enabled = true;
            }


        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (Dino)
        {

        }
        else
        {
            if (Player)
            {

            }
        }
    }

    void GameComplete()
    {
        GameOverAndCompleteHandler.Instance.GameCompleteFunc();
    }


    void EnableDino()
    {
        anim.GetComponent<Animator>().enabled = true;

        // The text swap happens only when both texts are assigned.
        if (TextObj2 && TextObj)
        {
            TextObj.gameObject.SetActive(false);
            TextObj2.gameObject.SetActive(true);
            Invoke("DeativeTextObj2", 3f);

        }
    }

    void DeativeTextObj()
    {
        TextObj.gameObject.SetActive(false);
    }
    void DeativeTextObj2()
    {
        TextObj2.gameObject.SetActive(false);
    }
}
