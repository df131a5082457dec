// Replacement for the character kit's weapons part (not the kit itself): the character's firearms and reload steps.
using UnityEngine;

/// <summary>
/// The character's firearms, the hand and spine slots they sit in, the magazines left for each, and
/// the reload steps the model's animation events call: the clip leaves the gun (its rounds go with
/// it), a full clip goes in, the breech is worked.
/// </summary>
public class WeaponsController : MonoBehaviour
{
    public Firearm[] firearms;
    public Transform[] slotsHand;
    public Transform[] slotsSpine;
    public GameObject[] clipsInHand;
    public int[] magazinesCount;
    public int weaponIndex;
    public Firearm currentFirearm;

    public AudioSource audioSource;
    public AudioClip clipOutSound, clipInSound, breechSound, meleeSound;

    [HideInInspector] public bool isMelee;

    void Awake()
    {
        if (!currentFirearm && firearms != null && weaponIndex >= 0 && weaponIndex < firearms.Length)
            currentFirearm = firearms[weaponIndex];
    }

    public void ReloadClipOut()
    {
        if (currentFirearm) currentFirearm.roundsCount = 0;
        Play(clipOutSound);
    }

    public void ReloadClipIn()
    {
        if (currentFirearm) currentFirearm.roundsCount = currentFirearm.magazineCapacity;
        if (clipsInHand != null && weaponIndex < clipsInHand.Length && clipsInHand[weaponIndex])
            clipsInHand[weaponIndex].SetActive(false);
        Play(clipInSound);
    }

    public void ReloadBreechMechanism()
    {
        Play(breechSound);
    }

    public void PlayMeleeSound()
    {
        Play(meleeSound);
    }

    void Play(AudioClip clip)
    {
        if (audioSource && clip) audioSource.PlayOneShot(clip);
    }
}
