/*
 * At Start, rewrites a UI Text through ArabicFixer.Fix. It uses the text field unless
 * ConvertNumber is set; in that case it reprocesses the Text's current content.
 */
using UnityEngine;


public class FixGUITextCS : MonoBehaviour
{

    public string text;
    public bool tashkeel = true;
    public bool hinduNumbers = true;
    public bool ConvertNumber;
    void Start()
    {
        if (ConvertNumber == false)
        {
            GetComponent<UnityEngine.UI.Text>().text = ArabicSupport.ArabicFixer.Fix(text, tashkeel, hinduNumbers);

        }
        else if (ConvertNumber == true)
        {
            ConvertNumberFunc();
        }
    }
    void ConvertNumberFunc()
    {
        // Only when Localize reports Arabic; any other language leaves the text unchanged.
        if (Localize.currentLanguage == "Arabic")
        {
            GetComponent<UnityEngine.UI.Text>().text = ArabicSupport.ArabicFixer.Fix(GetComponent<UnityEngine.UI.Text>().text, tashkeel, hinduNumbers);
        }
    }
}
