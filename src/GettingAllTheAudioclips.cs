using UnityEngine;

/// <summary>
/// Keeps the sounds in step with the game's speed: EffectSound, called when slow motion starts and
/// when it ends, sets the pitch of every AudioSource in the scene to Time.timeScale, so sounds
/// drop in tone while time is slowed and return to normal afterwards.
/// </summary>
public class GettingAllTheAudioclips : MonoBehaviour
{
    public static GettingAllTheAudioclips Instance;

    void Awake()
    {
        Instance = this;
    }

    public void EffectSound()
    {
        // Looked up on each call, so sources spawned during the level are included.
        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].pitch = Time.timeScale;
        }
    }
}
