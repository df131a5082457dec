/*
 * At Start, sets the TextMesh to the text field run through ArabicFixer.Fix with the tashkeel and
 * hinduNumbers options.
 */
using UnityEngine;


public class Fix3dTextCS : MonoBehaviour
{

    public string text;
    public bool tashkeel = true;
    public bool hinduNumbers = true;
    void Start()
    {
        GetComponent<TextMesh>().text = ArabicSupport.ArabicFixer.Fix(text, tashkeel, hinduNumbers);

    }
    void Update()
    {


    }
}
