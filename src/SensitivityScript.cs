/*
 * Keeps the aim sensitivity slider and the Aim preference in step. A stored 0, which is also what
 * a missing key returns, is replaced by 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class SensitivityScript : MonoBehaviour
{
    private float Aim;
    private float Cam;
    public GameObject AimObj;
    private void Awake()
    {
        if (PlayerPrefs.GetFloat("Aim") == 0)
        {
            PlayerPrefs.SetFloat("Aim", 0.5f);
            
        }
        else
        {
            AimObj.GetComponent<Slider>().value = PlayerPrefs.GetFloat("Aim");
        }
    }
    public void Aim_Sensitivity()
    {
        Aim = AimObj.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("Aim", Aim);
    }
}
