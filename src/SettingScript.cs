/*
 * Settings menu that copies PlayerPrefs flags onto toggles at startup and flips them when its
 * handlers are called. Sound and Music use 0 for unset, 1 for on and 2 for off, so a fresh install
 * starts with both on. Sound switches the AudioListener, and Music switches the bike, jeep and
 * truck audio objects. AutoTarget stores 0 for off and 1 for on, while TwoShoot treats 0 or 1 as
 * off and 2 as on. The listener and vehicle sound objects are null-checked, so a scene may leave
 * them unset.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingScript : MonoBehaviour
{
    public GameObject SoundButton;
    public GameObject MusicButton;
    public GameObject AutoTargetButton;
    public GameObject TwoShoot;
    public GameObject FireButton;
    /// <summary>
    /// Set in Awake and cleared by the first AutoTarget call or by FirstFalse 1.5 seconds later.
    /// While it is set, AutoTarget swallows the call without changing the preference.
    /// </summary>
    private bool first;

    public GameObject BikeSound;
    public GameObject JeepSound;
    public GameObject TruckSound;
    public GameObject AudioListenerGameObject;

    private void Awake()
    {
        // A missing key reads as 0 and is rewritten as 1, so sound defaults to on.
        if (PlayerPrefs.GetInt("Sound") == 0 || PlayerPrefs.GetInt("Sound") == 1)
        {
            if (AudioListenerGameObject)
            {
                AudioListenerGameObject.GetComponent<AudioListener>().enabled = true;
            }
            
            SoundButton.GetComponent<Toggle>().isOn = true;
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            if (AudioListenerGameObject)
            {
                AudioListenerGameObject.GetComponent<AudioListener>().enabled = false;
            }
           
            SoundButton.GetComponent<Toggle>().isOn = false;
            PlayerPrefs.SetInt("Sound", 2);

        }
        if (PlayerPrefs.GetInt("Music") == 0 || PlayerPrefs.GetInt("Music") == 1)
        {
            MusicButton.GetComponent<Toggle>().isOn = true;
            PlayerPrefs.SetInt("Music", 1);
            if (BikeSound)
            {
                BikeSound.gameObject.SetActive(true);
            }
            if(JeepSound)
            {
                JeepSound.gameObject.SetActive(true);
            }
            if (TruckSound)
            {
                TruckSound.gameObject.SetActive(true);
            }
            
        }
        else
        {
            MusicButton.GetComponent<Toggle>().isOn = false;
            PlayerPrefs.SetInt("Music", 2);
            if (BikeSound)
            {
                BikeSound.gameObject.SetActive(false);
            }
            if (JeepSound)
            {
                JeepSound.gameObject.SetActive(false);
            }
            if (TruckSound)
            {
                TruckSound.gameObject.SetActive(false);
            }

        }
        // Only 0 means off; any other stored number is rewritten as 1.
        if (PlayerPrefs.GetInt("AutoTarget") == 0)
        {
            first = true;
            PlayerPrefs.SetInt("AutoTarget", 0);
            // Assigning isOn raises the toggle's onValueChanged when the value actually changes.
            // The first flag absorbs that call if AutoTarget is wired to it.
            AutoTargetButton.GetComponent<Toggle>().isOn = false;

        }
        else
        {
            first = true;

            PlayerPrefs.SetInt("AutoTarget", 1);
            AutoTargetButton.GetComponent<Toggle>().isOn = true;

        }
        // TwoShoot is only read here: the toggle follows it and the stored value is left as is.
        if (PlayerPrefs.GetInt("TwoShoot") == 1 || PlayerPrefs.GetInt("TwoShoot") == 0)
        {
            TwoShoot.GetComponent<Toggle>().isOn = false;

        }
        else
        {
            TwoShoot.GetComponent<Toggle>().isOn = true;

        }
        Invoke("FirstFalse", 1.5f);
    }
    public void Sound()
    {
        // Flips the stored state. For example, a stored 1 becomes 2 and the listener is disabled,
        // while 0 or 2 becomes 1 and the listener is enabled.
        if (PlayerPrefs.GetInt("Sound") == 0 || PlayerPrefs.GetInt("Sound") == 2)
        {
            if (AudioListenerGameObject)
            {
                AudioListenerGameObject.GetComponent<AudioListener>().enabled = true;
            }
            PlayerPrefs.SetInt("Sound", 1);

        }
        else
        {
            if (AudioListenerGameObject)
            {
                AudioListenerGameObject.GetComponent<AudioListener>().enabled = false;
            }
            PlayerPrefs.SetInt("Sound", 2);
        }
    }
    public void Music()
    {
        // Flips the same way as Sound, showing or hiding the vehicle sound objects instead of the
        // listener.
        if (PlayerPrefs.GetInt("Music") == 0 || PlayerPrefs.GetInt("Music") == 2)
        {
            PlayerPrefs.SetInt("Music", 1);
            if (BikeSound)
            {
                BikeSound.gameObject.SetActive(true);
            }
            if (JeepSound)
            {
                JeepSound.gameObject.SetActive(true);
            }
            if (TruckSound)
            {
                TruckSound.gameObject.SetActive(true);
            }

        }
        else
        {
            PlayerPrefs.SetInt("Music", 2);
            if (BikeSound)
            {
                BikeSound.gameObject.SetActive(false);
            }
            if (JeepSound)
            {
                JeepSound.gameObject.SetActive(false);
            }
            if (TruckSound)
            {
                TruckSound.gameObject.SetActive(false);
            }
        }
    }
    public void TwoShootFunc()
    {
        // 0 or 1 means off, so the first call shows the fire button and stores 2; the next call
        // hides it and stores 1.
        if (PlayerPrefs.GetInt("TwoShoot") == 0 || PlayerPrefs.GetInt("TwoShoot") == 1)
        {
            FireButton.gameObject.SetActive(true);
            PlayerPrefs.SetInt("TwoShoot", 2);

        }
        else
        {
            FireButton.gameObject.SetActive(false);
            PlayerPrefs.SetInt("TwoShoot", 1);
        }
    }
    public void AutoTarget()
    {
        // Example: with pref 1, Awake sets first, so a call within 1.5 seconds only clears first
        // and the pref stays 1. A later call stores 0.
        if(!first)
        {
            if (PlayerPrefs.GetInt("AutoTarget") == 0)
            {
                PlayerPrefs.SetInt("AutoTarget", 1);

            }
            else
            {
                PlayerPrefs.SetInt("AutoTarget", 0);
            }
        }
        else
        {
            first = false;
        }
        
        print("After Func: " + PlayerPrefs.GetInt("AutoTarget"));
    }

    /// <summary>
    /// Invoked 1.5 seconds after Awake so that, once start-up is over, every AutoTarget call flips
    /// the preference.
    /// </summary>
    private void FirstFalse()
    {
        first = false;
    }
}
