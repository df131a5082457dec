// Stand-in for the Unity engine (not Unity itself): the timeline director as plain state. No tracks are evaluated;
// a director plays until it is stopped.
namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    /// <summary>Plays while enabled on an active object; enabling it with playOnAwake plays it. Activation of the
    /// object is seen when the director is next used.</summary>
    public class PlayableDirector : Behaviour
    {
        public bool playOnAwake = true;
        bool playing, live;

        public PlayState state { get { Sync(); return playing ? PlayState.Playing : PlayState.Paused; } }
        public new bool enabled { get => base.enabled; set { Sync(); base.enabled = value; Sync(); } }

        void Sync()
        {
            bool now = isActiveAndEnabled;
            if (now == live) return;
            live = now;
            if (!now) Stop();
            else if (playOnAwake) Play();
        }

        public void Play() { live = isActiveAndEnabled; playing = true; }
        public void Stop() => playing = false;
    }
}
