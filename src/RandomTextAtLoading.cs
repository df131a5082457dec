/*
 * Cycles a random loading hint when the language is English and otherwise blanks the text; needs a
 * Text component on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomTextAtLoading : MonoBehaviour
{
    void Start()
    {
        if (Localize.currentLanguage == "English")
        {
            // Runs RandomText immediately, then repeats it every 2 seconds.
            InvokeRepeating("RandomText", 0, 2);
        }
        else
        {
            GetComponent<Text>().text = " ";
        }
    }
    private void RandomText()
    {
        // Integer Range excludes its max, so hint is 0 to 5; hints 0 and 3 share one text, giving
        // it a 2-in-6 chance.
        int hint = Random.Range(0, 6);
        if (hint == 0)
        {
            GetComponent<Text>().text = "Hint : Remove Ads by pressing the No Ads button.";
        }
        if (hint == 1)
        {
            GetComponent<Text>().text = "Hint : Rotate Camera by dragging finger on screen.";
        }
        if (hint == 2)
        {
            GetComponent<Text>().text = "Hint : Slow time if your need less sensitivity.";
        }
        if (hint == 3)
        {
            GetComponent<Text>().text = "Hint : Remove Ads by pressing the No Ads button.";
        }
        if (hint == 4)
        {
            GetComponent<Text>().text = "Hint : You can adjust game graphics manually.";
        }
        if (hint == 5)
        {
            GetComponent<Text>().text = "Hint : You can adjust game difficulty.";
        }
    }
}
