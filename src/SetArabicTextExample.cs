/*
 * Shows the raw text on this object's GUIText, and below it the ArabicFixer.Fix result with both
 * options off.
 */
using UnityEngine;


public class SetArabicTextExample : MonoBehaviour
{


    public string text;

    void Start()
    {
        gameObject.GetComponent<GUIText>().text = "This sentence (wrong display):\n" + text + "\n\nWill appear correctly as:\n" + ArabicSupport.ArabicFixer.Fix(text, false, false);
    }
    void Update()
    {
    }
}
