using UnityEngine;

/// <summary>
/// A tank's sounds. The engine and brake loops are started and stopped by EnemyTankController every
/// frame, so each call only acts when the loop's state changes. ShootSound plays one cannon shot.
/// </summary>
public class AudioHandlingScript : MonoBehaviour
{
    public AudioSource Brake;
    public AudioSource IdleEngine;
    public AudioSource RunningEngine;
    public AudioSource Shoot;

    public void BrakeSound()
    {
        StartLoop(Brake);
    }

    public void StopBrakeSound()
    {
        StopLoop(Brake);
    }

    public void IdleEngineSound()
    {
        StartLoop(IdleEngine);
    }

    public void StopIdleEngineSound()
    {
        StopLoop(IdleEngine);
    }

    public void RunningEngineSound()
    {
        StartLoop(RunningEngine);
    }

    public void StopRunningEngineSound()
    {
        StopLoop(RunningEngine);
    }

    /// <summary>
    /// Shots overlap: a new one does not cut the previous one off.
    /// </summary>
    public void ShootSound()
    {
        if (Shoot)
        {
            Shoot.PlayOneShot(Shoot.clip);
        }
    }

    void StartLoop(AudioSource source)
    {
        if (source && !source.isPlaying)
        {
            source.loop = true;
            source.Play();
        }
    }

    void StopLoop(AudioSource source)
    {
        if (source && source.isPlaying)
        {
            source.Stop();
        }
    }
}
