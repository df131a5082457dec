/*
 * Keeps a static list of living non-Team2 characters that enter this trigger, shared with
 * DogScript, which removes killed enemies from it. Tick picks the first tracked character within
 * PlayerSight degrees of the parent's forward as DogTarget and shows the attack button. DogAttack
 * hands that target to the dog. Init must run first since it sets Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class DogSigth : MonoBehaviour
{
    public static DogSigth Instance;
    /// <summary>
    /// Static, so it is shared by all instances and is not cleared by Init.
    /// </summary>
    public static List<CharacterStats> trackingTargets = new List<CharacterStats>();

    public GameObject DogTarget;
    public GameObject DogAttackButton;
    public GameObject Dog;
    /// <summary>
    /// Angle in degrees, compared with the angle between the parent's forward and the direction to
    /// each target.
    /// </summary>
    public float PlayerSight;
    Vector3 direction;
    Stealth stealth;

    public void Init()
    {
        Instance = this;
        if (GetComponent<Stealth>())
        {
             stealth = GetComponent<Stealth>();
        }
    }

    public void Tick()
    {

        for (int i=0; i< trackingTargets.Count; i++)
        {
            if (trackingTargets[i] != null)
            {
                direction = trackingTargets[i].transform.position - transform.position;
                // DogTarget is set only while empty, so the first qualifying entry in list order
                // holds it until it leaves the trigger or is killed.
                if (Vector3.Angle(transform.parent.forward, direction.normalized) < PlayerSight && DogTarget == null)
                {
                    DogTarget = trackingTargets[i].gameObject;
                    DogAttackButton.gameObject.SetActive(true);
                }
            }
        }
        // The button stays hidden with no target or during a stealth kill.
        if (!DogTarget || Stealth.Instance.Stealthkill)
        {
            DogAttackButton.gameObject.SetActive(false);
        }
        else
        {
            // A target still held when a stealth kill ends gets its button back.
            DogAttackButton.gameObject.SetActive(true);
        }
    }
    public void DogAttack()
    {

        if (DogTarget && !DogScript.Instance.AttackMode)
        {
            // At 8 or more units, the dog is teleported to PlayerBack's position and rotation
            // before attacking.
            if (DogScript.Instance.ReturnDistance() >= 8)
            {
                Dog.transform.position = DogScript.Instance.PlayerBack.transform.position;
                Dog.transform.rotation = DogScript.Instance.PlayerBack.transform.rotation;
            }
            if (TutorialHandling.Instance != null && TutorialHandling.Instance.DogAttackButton)
            {
                TutorialHandling.Instance.DogAttackButton = false;
                TutorialHandling.Instance.SlowMotion = true;
                TutorialHandling.Instance.OnlyOnceTrue();
            }
            SoundEffectsHelper.Instance.GoGoSoundEffect();
            Dog.GetComponent<DogScript>().Target = DogTarget;
            Dog.GetComponent<DogScript>().AttackMode = true;
        }
        else
        {
            // The sound plays even when no attack is started.
            SoundEffectsHelper.Instance.GoGoSoundEffect();
        }
    }
	
	private void OnTriggerEnter(Collider other)
	{
        // Only living characters not on Team2 are added, and never twice.
        if (other.GetComponent<CharacterStats>() && other.GetComponent<CharacterStats>().team != Team.Team2 && other.GetComponent<CharacterStats>().health>0)
        {
            if(!trackingTargets.Contains(other.GetComponent<CharacterStats>()))
            trackingTargets.Add(other.GetComponent<CharacterStats>());
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<CharacterStats>()  && trackingTargets.Contains(other.GetComponent<CharacterStats>()))
        {
            // Losing the current target also hides the attack button.
            if(other.GetComponent<CharacterStats>().gameObject == DogTarget)
            {
                DogTarget = null;
                DogAttackButton.gameObject.SetActive(false);
            }
            trackingTargets.Remove(other.GetComponent<CharacterStats>());
        }
    }
}
