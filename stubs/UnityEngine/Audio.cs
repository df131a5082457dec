// Stand-in for the Unity engine (not Unity itself): audio state. No sound output; a clip "plays" for its length in unscaled time.
namespace UnityEngine
{
    public class AudioListener : Behaviour { public static float volume = 1; }

    public class AudioClip : Object
    {
        public float length;
        /// <summary>Host call: a clip of lengthSamples at frequency (length in seconds = lengthSamples / frequency).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
    }

    /// <summary>Plays while enabled on an active object: Play sets isPlaying until Stop, or until the clip's length has
    /// passed (clips of length 0 and looping ones play until stopped). Disabling it stops it; enabling it with
    /// playOnAwake plays the clip. Activation of the object is seen when the source is next used.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, playOnAwake = true;
        bool playing, live;
        float startedAt, oneShotUntil = -1;

        void Sync()
        {
            bool now = isActiveAndEnabled;
            if (now == live) return;
            live = now;
            if (!now) { playing = false; oneShotUntil = -1; }
            else if (playOnAwake && clip != null) Play();
        }
        public new bool enabled { get => base.enabled; set { Sync(); base.enabled = value; Sync(); } }

        public bool isPlaying
        {
            get
            {
                Sync();
                if (playing && !loop && clip != null && clip.length > 0 && time >= clip.length) playing = false;
                return playing || Time.unscaledTime < oneShotUntil;
            }
        }
        public float time => !playing ? 0 : (Time.unscaledTime - startedAt) * Mathf.Abs(pitch);

        public void Play()
        {
            live = isActiveAndEnabled;
            if (!live) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            playing = true; startedAt = Time.unscaledTime;
        }
        public void Stop() { Sync(); playing = false; oneShotUntil = -1; }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            Sync();
            if (c == null || !live) return;
            oneShotUntil = Mathf.Max(oneShotUntil, Time.unscaledTime + c.length / Mathf.Max(Mathf.Abs(pitch), 1e-3f));
        }

        /// <summary>As in Unity: a "One shot audio" object plays the clip at the point and is destroyed after its length.</summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) => PlayClipAtPoint(c, position, 1);
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume)
        {
            if (c == null) return;
            var g = new GameObject("One shot audio");
            g.transform.position = position;
            var s = g.AddComponent<AudioSource>();
            s.clip = c; s.volume = volume;
            s.Play();
            Object.Destroy(g, c.length);
        }
    }
}
