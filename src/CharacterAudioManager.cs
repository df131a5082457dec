using UnityEngine;

/// <summary>
/// The player's sounds: the current gun's shot (gunSounds, set by HandleShooting before each shot),
/// named one-shot effects such as "empty_gun", and footsteps that play while the player walks on the
/// ground and RunSoundFoot is on.
/// </summary>
public class CharacterAudioManager : MonoBehaviour
{
    public static CharacterAudioManager Instance;

    [HideInInspector]
    public AudioSource gunSounds;
    /// <summary>
    /// Footsteps on or off; objectives turn them off while they hold the player still.
    /// </summary>
    public bool RunSoundFoot = true;

    /// <summary>
    /// Plays the effects; effect clips are found by their name.
    /// </summary>
    public AudioSource effectsSource;
    public AudioClip[] effects;
    public AudioSource footStepsSource;

    StateManager state;
    Animator anim;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        state = GetComponent<StateManager>();
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// One shot of gunSounds' clip; shots overlap instead of cutting each other off.
    /// </summary>
    public void PlayGunSound()
    {
        if (gunSounds == null)
        {
            return;
        }
        if (gunSounds.clip != null)
        {
            gunSounds.PlayOneShot(gunSounds.clip, 1f);
        }
        else
        {
            gunSounds.Play();
        }
    }

    public void PlayEffect(string name)
    {
        if (effectsSource == null || effects == null)
        {
            return;
        }
        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i] != null && effects[i].name == name)
            {
                effectsSource.PlayOneShot(effects[i], 1f);
                return;
            }
        }
    }

    public void Tick()
    {
        if (footStepsSource == null || state == null)
        {
            return;
        }
        bool walking = RunSoundFoot && state.Moving && anim != null && anim.GetBool("OnGround");
        if (walking && !footStepsSource.isPlaying)
        {
            footStepsSource.Play();
        }
        else if (!walking && footStepsSource.isPlaying)
        {
            footStepsSource.Stop();
        }
    }
}
