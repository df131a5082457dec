// Replacement for the character kit's footstep sounds (not the kit itself).
using UnityEngine;

/// <summary>Plays one of its step clips, chosen at random, each time the walk animation puts a foot down.</summary>
public class FootSteps : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] clips;

    void Awake()
    {
        if (!audioSource) audioSource = GetComponent<AudioSource>();
    }

    public void PlayFootStepAudio()
    {
        if (!audioSource || clips == null || clips.Length == 0) return;
        audioSource.PlayOneShot(clips[Random.Range(0, clips.Length)]);
    }
}
