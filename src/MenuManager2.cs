/*
 * Runs a first-launch language picker, using a PlayerPrefs flag to record that a language was
 * chosen so later launches skip past the picker. Awake hides the picker at once when the flag is
 * 1. Otherwise it applies Arabic as a provisional language without saving the flag and leaves the
 * panel up. Most button handlers save the flag, set the Localize language, raise
 * Localize.UpdateLanguage and hide the picker. Hiding the picker shows the text panel and, two
 * seconds later, enables the parent FadeCanvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager2 : MonoBehaviour
{    
    public Font GameFont;
    public GameObject TextPanel;
    public bool Chinese;
    public bool Russian;
    private void Awake()
    {
        // GetInt returns 0 for a key never saved, so a first launch takes the else branch.
        if (PlayerPrefs.GetInt("LanguageIsSet") == 1)
        {
            DeativeLanguagePanel();
        }


        else
        {
            Setarab();

        }

    }
    public GameObject[] AllButtonText;
    public void DeativeLanguagePanel()
    {


        gameObject.SetActive(false);
        TextPanel.gameObject.SetActive(true);
        // Invoke finds the method by its name string, so renaming FadeCanvasEnable breaks this
        // call without a compile error.
        Invoke("FadeCanvasEnable", 2f);
    }

    private void FadeCanvasEnable()
    {
        // Searches this object and its ancestors for a FadeCanvas and enables the first one found.
        GetComponentInParent<FadeCanvas>().enabled = true;
    }
    /// <summary>
    /// Differs from SetArab only in not writing LanguageIsSet, so the choice is not remembered and
    /// the picker shows again on the next launch.
    /// </summary>
    public void Setarab()
    {
        Localize.SetCurrentLanguage(SystemLanguage.Arabic);
        // Point filtering samples the font texture without smoothing. Only the Arabic and English
        // paths set it, and no handler here sets it back.
        GameFont.material.mainTexture.filterMode = FilterMode.Point;
        Localize.UpdateLanguage = true;

    }
    /// <summary>
    /// Saves the choice but, unlike the other handlers, leaves the picker visible.
    /// </summary>
    public void SetArab()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.Arabic);
        GameFont.material.mainTexture.filterMode = FilterMode.Point;
        Localize.UpdateLanguage = true;

    }
    public void SetEnglish()
    {

        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.English);
        GameFont.material.mainTexture.filterMode = FilterMode.Point;
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();


    }
    public void SetItalian()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.Italian);
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();


    }
    public void SetJapanese()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.Japanese);
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();

    }
    public void SetArabic()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.Arabic);
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();

    }
    public void SetRussian()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.Russian);
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();

    }
    public void SetGerman()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.German);
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();

    }
    public void SetFrench()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.French);
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();

    }
    public void SetTurkish()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.Turkish);
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();

    }
    public void SetSpanish()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.Spanish);
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();

    }

    public void SetChinese()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.Chinese);
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();
    }
    /// <summary>
    /// The Brazilian button maps to the generic Portuguese system language.
    /// </summary>
    public void SetBrazilian()
    {
        PlayerPrefs.SetInt("LanguageIsSet", 1);
        Localize.SetCurrentLanguage(SystemLanguage.Portuguese);
        Localize.UpdateLanguage = true;
        DeativeLanguagePanel();
    }
}
