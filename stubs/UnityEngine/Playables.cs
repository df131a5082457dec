// Stand-in for the Unity engine (not Unity itself): the timeline director as plain state. No tracks are evaluated;
// time runs on game time while playing and the director stops at the end of its asset's duration.
using System;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }
    public enum DirectorWrapMode { Hold, Loop, None }

    public class PlayableAsset : Object { public double duration; }

    /// <summary>Plays while enabled on an active object; enabling it with playOnAwake plays it. Activation of the
    /// object and the end of the asset are seen when the director is next used.</summary>
    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset;
        public bool playOnAwake = true;
        public DirectorWrapMode extrapolationMode = DirectorWrapMode.None;
        public event Action<PlayableDirector> played, paused, stopped;
        bool playing, live;
        double startedAt, heldTime;

        public double duration => playableAsset != null ? playableAsset.duration : 0;
        public double time
        {
            get { Sync(); return playing ? Time.time - startedAt : heldTime; }
            set { heldTime = value; startedAt = Time.time - value; }
        }
        public PlayState state { get { Sync(); return playing ? PlayState.Playing : PlayState.Paused; } }
        public new bool enabled { get => base.enabled; set { Sync(); base.enabled = value; Sync(); } }

        void Sync()
        {
            bool now = isActiveAndEnabled;
            if (now != live)
            {
                live = now;
                if (!now) { if (playing) Stop(); }
                else if (playOnAwake) Play();
            }
            if (playing && duration > 0 && Time.time - startedAt >= duration)
            {
                if (extrapolationMode == DirectorWrapMode.Loop) startedAt += duration * Math.Floor((Time.time - startedAt) / duration);
                else if (extrapolationMode == DirectorWrapMode.Hold) { playing = false; heldTime = duration; paused?.Invoke(this); }
                else Stop();
            }
        }

        public void Play()
        {
            live = isActiveAndEnabled;
            if (playing) return;
            startedAt = Time.time - heldTime; playing = true; played?.Invoke(this);
        }
        public void Play(PlayableAsset asset) { playableAsset = asset; Play(); }
        public void Pause() { if (!playing) return; heldTime = Time.time - startedAt; playing = false; paused?.Invoke(this); }
        public void Resume() => Play();
        public void Stop() { bool was = playing || heldTime != 0; playing = false; heldTime = 0; if (was) stopped?.Invoke(this); }
        public void Evaluate() { }
    }
}
