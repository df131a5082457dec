// Replacement for the character kit's interaction part (not the kit itself): finds and uses interactive objects.
using UnityEngine;

/// <summary>
/// Keeps closestInteractiveObject: the nearest free InteractiveObject within searchRadius. The
/// character walks to a target and StartInteraction begins using it (the character has no control
/// meanwhile); RetrieveControlToCharacter ends it and gives control back.
/// </summary>
public class CharacterInteraction : MonoBehaviour
{
    public float searchRadius = 10;
    public AudioSource audioSource;
    public AudioClip interactionSound;

    Character character;

    [HideInInspector] public InteractiveObject closestInteractiveObject;
    [HideInInspector] public InteractiveObject target;
    [HideInInspector] public bool isInteracting;

    void Awake()
    {
        character = GetComponentInParent<Character>();
        FindClosest();
    }

    void Update()
    {
        FindClosest();
    }

    void FindClosest()
    {
        closestInteractiveObject = null;
        float best = searchRadius;
        foreach (var obj in FindObjectsOfType<InteractiveObject>())
        {
            if (obj.user && obj.user != character) continue;
            float d = Vector3.Distance(obj.transform.position, transform.position);
            if (d <= best)
            {
                best = d;
                closestInteractiveObject = obj;
            }
        }
    }

    public void StartInteraction()
    {
        if (!target || isInteracting) return;
        isInteracting = true;
        target.user = character;
        if (character) character.canControl = false;
    }

    public void RetrieveControlToCharacter()
    {
        if (target && target.user == character) target.user = null;
        target = null;
        isInteracting = false;
        if (character) character.canControl = true;
    }

    public void PlayInteractionAudio()
    {
        if (audioSource && interactionSound) audioSource.PlayOneShot(interactionSound);
    }
}
