/*
 * Plays the three slow-motion sounds: In on SlowStart and Between on BetweenSound, then SlowEnd
 * stops Between and plays Out. Start sets Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlowMotionSoundEffect : MonoBehaviour
{
    public GameObject In, Between, Out;
    public static SlowMotionSoundEffect Instance;
    private void Start()
    {
        Instance = this;
    }
    public void SlowStart()
    {
        In.GetComponent<AudioSource>().Play();
    }
    public void BetweenSound()
    {
        Between.GetComponent<AudioSource>().Play();
    }
    public void SlowEnd()
    {
        Between.GetComponent<AudioSource>().Stop();
        Out.GetComponent<AudioSource>().Play();
    }
}
