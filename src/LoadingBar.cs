/*
 * Fills a UI Image from 0 at speed per second; a speed of 0.5 fills it in two seconds. Once it is
 * full, it zeroes the timer of the FadeCanvas two levels up and sets StartFadeIn, so that panel
 * fades down and follows its route.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour
{

    public Image loadingbar;
    public float speed;
    bool OnlyOnce = true;

    void Awake()
    {
        loadingbar.fillAmount = 0;
    }

    void Start()
    {
        PlayerPrefs.GetInt("RemoveADDS");
    }

    void Update()
    {
        loadingbar.fillAmount += (speed) * Time.deltaTime;

        if (loadingbar.fillAmount >= 0.8 && OnlyOnce == true)
        {

            PlayerPrefs.GetInt("RemoveADDS");
            OnlyOnce = false;
        }

        if (loadingbar.fillAmount >= 1)
        {

            // This runs every frame once the bar is full, and the parent's parent must carry a
            // FadeCanvas.
            transform.parent.parent.GetComponent<FadeCanvas>().time = 0;
            transform.parent.parent.GetComponent<FadeCanvas>().StartFadeIn = true;
        }


    }
}
