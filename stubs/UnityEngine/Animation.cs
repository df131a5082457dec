// Stand-in for the Unity engine (not Unity itself): Animator with parameters, states and state machine behaviours,
// IK targets stored, legacy Animation with clips by name. No skinning or clip sampling, no transitions
// between states and no clip events: a state changes only by Play/CrossFade.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public enum AvatarIKHint { LeftKnee, RightKnee, LeftElbow, RightElbow }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationClip : Object
    {
        /// <summary>Seconds; the host sets it (Unity reads it from the asset).</summary>
        public float length = 1;
        public WrapMode wrapMode;
        public AnimationClip(string name, float length, WrapMode wrapMode = WrapMode.Default) { this.name = name; this.length = length; this.wrapMode = wrapMode; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        /// <summary>True for the state's name or "Layer.StateName".</summary>
        public bool IsName(string name) => stateName != null && (name == stateName || name.EndsWith("." + stateName));
    }

    public abstract class StateMachineBehaviour : Object
    {
        internal StateMachineBehaviour Copy() => (StateMachineBehaviour)MemberwiseClone();
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// Parameters live without a controller (any name can be set and read). The host describes states with
    /// AddState (length, layer) and attaches behaviours with AddStateBehaviour; Play/CrossFade switch the
    /// current state of a layer at once and call OnStateExit/OnStateEnter. Each frame (after Update and the
    /// coroutines) an enabled Animator advances normalizedTime, calls OnStateUpdate, sends OnAnimatorMove
    /// (no clips are sampled, so there is no root motion), then OnStateMove, then OnAnimatorIK(layer) and OnStateIK for layers with an IK pass.
    /// </summary>
    public class Animator : Behaviour
    {
        class State { public string name; public float length = 1; public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>(); }
        class Layer { public State current, first; public float time; public bool entered; public float weight; public bool ikPass; public readonly Dictionary<string, State> states = new Dictionary<string, State>(); }

        // Per-instance data sits in a holder that Instantiate shares with the clone; the clone makes its own copy
        // on first use, as Unity builds a fresh Animator from the controller: same states, behaviours and layer
        // set-up, parameters back to defaults, layers back in their first state.
        class Rt
        {
            public Animator owner;
            public readonly Dictionary<int, float> floats = new Dictionary<int, float>();
            public readonly Dictionary<int, int> ints = new Dictionary<int, int>();
            public readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
            public readonly List<Layer> layers = new List<Layer>();
            public readonly Vector3[] ikPos = new Vector3[4], hintPos = new Vector3[4];
            public readonly Quaternion[] ikRot = new Quaternion[4];
            public readonly float[] ikPosWeight = new float[4], ikRotWeight = new float[4], hintWeight = new float[4];
            public Rt CopyFor(Animator a)
            {
                var r = new Rt { owner = a };
                foreach (var l in layers)
                {
                    var n = new Layer { weight = l.weight, ikPass = l.ikPass };
                    foreach (var s in l.states.Values)
                    {
                        var c = new State { name = s.name, length = s.length };
                        c.behaviours.AddRange(s.behaviours.Select(b => b.Copy()));
                        n.states[c.name] = c;
                        if (s == l.first) n.first = n.current = c;
                    }
                    r.layers.Add(n);
                }
                return r;
            }
        }
        Rt rt;
        Rt R => rt != null && ReferenceEquals(rt.owner, this) ? rt : (rt = rt == null ? new Rt { owner = this } : rt.CopyFor(this));
        Dictionary<int, float> floats => R.floats;
        Dictionary<int, int> ints => R.ints;
        Dictionary<int, bool> bools => R.bools;
        List<Layer> layers => R.layers;
        Vector3[] ikPos => R.ikPos;
        Quaternion[] ikRot => R.ikRot;
        float[] ikPosWeight => R.ikPosWeight;
        float[] ikRotWeight => R.ikRotWeight;
        Vector3[] hintPos => R.hintPos;
        float[] hintWeight => R.hintWeight;

        public float speed = 1;
        public bool applyRootMotion;
        public AnimatorUpdateMode updateMode;
        public AnimatorCullingMode cullingMode;
        /// <summary>No clips are sampled, so the root never moves.</summary>
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
        public Vector3 lookAtPosition { get; private set; }
        public float lookAtWeight { get; private set; }

        // ---- host set-up ----
        Layer L(int i) { while (layers.Count <= i) layers.Add(new Layer { weight = layers.Count == 0 ? 1 : 0, ikPass = layers.Count == 0 }); return layers[i]; }
        State S(int layer, string name)
        {
            var l = L(layer);
            if (!l.states.TryGetValue(name, out var s)) l.states[name] = s = new State { name = name };
            return s;
        }
        /// <summary>Host: describes a state; the first state added to a layer is its default state.</summary>
        public void AddState(string name, float length = 1, int layer = 0)
        {
            var s = S(layer, name); s.length = length;
            if (L(layer).first == null) L(layer).first = s;
            if (L(layer).current == null) L(layer).current = s;
        }
        /// <summary>Host: attaches a behaviour to a state (as the controller asset does in Unity).</summary>
        public T AddStateBehaviour<T>(string stateName, T b, int layer = 0) where T : StateMachineBehaviour { S(layer, stateName).behaviours.Add(b); return b; }

        // ---- parameters ----
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }
        public void SetBool(string name, bool v) => bools[StringToHash(name)] = v;
        public void SetBool(int id, bool v) => bools[id] = v;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out var v) && v;
        public void SetTrigger(string name) => bools[StringToHash(name)] = true;
        public void SetTrigger(int id) => bools[id] = true;
        public void SetInteger(string name, int v) => ints[StringToHash(name)] = v;
        public void SetInteger(int id, int v) => ints[id] = v;
        public void SetFloat(string name, float v) => floats[StringToHash(name)] = v;
        public void SetFloat(int id, float v) => floats[id] = v;
        public void SetFloat(string name, float v, float dampTime, float deltaTime) => SetFloat(StringToHash(name), v, dampTime, deltaTime);
        /// <summary>Moves the value toward v with an exponential damping of dampTime seconds.</summary>
        public void SetFloat(int id, float v, float dampTime, float deltaTime)
        {
            float cur = GetFloat(id);
            floats[id] = dampTime <= 0 ? v : cur + (v - cur) * (1 - (float)Math.Exp(-deltaTime / dampTime));
        }
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.TryGetValue(id, out var v) ? v : 0;
        public void SetLayerWeight(int layer, float w) => L(layer).weight = layer == 0 ? 1 : Mathf.Clamp01(w);
        public float GetLayerWeight(int layer) => layer == 0 ? 1 : L(layer).weight;

        // ---- states ----
        AnimatorStateInfo Info(int layer)
        {
            var l = L(layer);
            return new AnimatorStateInfo
            {
                stateName = l.current?.name,
                normalizedTime = l.current == null || l.current.length <= 0 ? 0 : l.time / l.current.length
            };
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => Info(layer);
        public void Play(string state, int layer = -1, float normalizedTime = float.NegativeInfinity) => Go(state, layer, normalizedTime);
        public void CrossFade(string state, float duration, int layer = -1, float normalizedTime = float.NegativeInfinity) => Go(state, layer, normalizedTime, true);

        // Play of the current state restarts it only when a time is given; a cross-fade to the current state does nothing.
        void Go(string state, int layer, float time, bool fade = false)
        {
            if (layer < 0) layer = Math.Max(0, layers.FindIndex(x => x.states.ContainsKey(state)));
            var l = L(layer);
            var s = S(layer, state);
            bool same = l.current == s;
            if (same && (fade || float.IsNegativeInfinity(time))) return;
            float t = float.IsNegativeInfinity(time) ? 0 : time * s.length;
            if (same) { l.time = t; return; }
            var old = l.current;
            if (old != null && l.entered) foreach (var b in old.behaviours.ToList()) b.OnStateExit(this, Info(layer), layer);
            l.current = s; l.time = t; l.entered = true;
            foreach (var b in s.behaviours.ToList()) b.OnStateEnter(this, Info(layer), layer);
        }

        // ---- IK ----
        public void SetIKPosition(AvatarIKGoal g, Vector3 p) => ikPos[(int)g] = p;
        public Vector3 GetIKPosition(AvatarIKGoal g) => ikPos[(int)g];
        public void SetIKRotation(AvatarIKGoal g, Quaternion q) => ikRot[(int)g] = q;
        public Quaternion GetIKRotation(AvatarIKGoal g) => ikRot[(int)g];
        public void SetIKPositionWeight(AvatarIKGoal g, float w) => ikPosWeight[(int)g] = Mathf.Clamp01(w);
        public float GetIKPositionWeight(AvatarIKGoal g) => ikPosWeight[(int)g];
        public void SetIKRotationWeight(AvatarIKGoal g, float w) => ikRotWeight[(int)g] = Mathf.Clamp01(w);
        public float GetIKRotationWeight(AvatarIKGoal g) => ikRotWeight[(int)g];
        public void SetIKHintPosition(AvatarIKHint h, Vector3 p) => hintPos[(int)h] = p;
        public Vector3 GetIKHintPosition(AvatarIKHint h) => hintPos[(int)h];
        public void SetIKHintPositionWeight(AvatarIKHint h, float w) => hintWeight[(int)h] = Mathf.Clamp01(w);
        public float GetIKHintPositionWeight(AvatarIKHint h) => hintWeight[(int)h];
        public void SetLookAtPosition(Vector3 p) => lookAtPosition = p;
        public void SetLookAtWeight(float w, float bodyWeight = 0, float headWeight = 1, float eyesWeight = 0, float clampWeight = 0.5f) => lookAtWeight = Mathf.Clamp01(w);

        // ---- frame ----
        internal static void FrameTick()
        {
            foreach (var g in Engine.AllObjects())
                foreach (var a in g.components.OfType<Animator>().ToList())
                    if (a.isActiveAndEnabled) a.Tick(a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        void Tick(float dt)
        {
            L(0);
            float step = dt * speed;
            for (int i = 0; i < layers.Count; i++)
            {
                var l = layers[i];
                if (l.current == null) continue;
                if (!l.entered) { l.entered = true; foreach (var b in l.current.behaviours.ToList()) b.OnStateEnter(this, Info(i), i); }
                l.time += step;
                if (l.current != null) foreach (var b in l.current.behaviours.ToList()) b.OnStateUpdate(this, Info(i), i);
            }
            if (destroyed || !isActiveAndEnabled) return;
            var scripts = gameObject.components.OfType<MonoBehaviour>().Where(m => m.isActiveAndEnabled && m.awakened).ToList();
            var movers = scripts.Where(m => Engine.FindMethod(m.GetType(), "OnAnimatorMove", 0) != null).ToList();
            foreach (var m in movers) Engine.CallMessage(m, "OnAnimatorMove");
            ForStates(b => b.OnStateMove);
            for (int i = 0; i < layers.Count; i++)
            {
                if (!layers[i].ikPass) continue;
                foreach (var m in scripts) if (!m.destroyed) Engine.CallMessage(m, "OnAnimatorIK", i);
                var l = layers[i];
                if (l.current != null) foreach (var b in l.current.behaviours.ToList()) b.OnStateIK(this, Info(i), i);
            }
        }

        void ForStates(Func<StateMachineBehaviour, Action<Animator, AnimatorStateInfo, int>> call)
        {
            for (int i = 0; i < layers.Count; i++)
                if (layers[i].current != null) foreach (var b in layers[i].current.behaviours.ToList()) call(b)(this, Info(i), i);
        }
    }

    // ---- legacy animation ----
    public class AnimationState
    {
        internal float weightTarget, fadeRate, time, weight;
        internal bool enabled, stopAtZero;
        internal AnimationClip clip;
        internal string name;
        internal float length => clip.length;
    }

    /// <summary>
    /// Clips are added by the host (AddClip) as an imported model carries them in Unity; the first clip added
    /// plays on the first frame unless something plays already. Playing a clip that is not there does nothing
    /// (with Unity's warning). Each frame the playing states advance; Once/Default clips stop at their end,
    /// fades run over their length.
    /// </summary>
    public class Animation : Behaviour
    {
        // Clips sit in a holder that Instantiate shares with the clone; the clone copies them, stopped, on first use.
        class Clips
        {
            public Animation owner; public bool autoPlayed;
            public readonly List<AnimationState> states = new List<AnimationState>();
            public readonly List<string> queued = new List<string>();
        }
        Clips c;
        Clips C
        {
            get
            {
                if (c != null && ReferenceEquals(c.owner, this)) return c;
                var n = new Clips { owner = this };
                if (c != null) n.states.AddRange(c.states.Select(s => new AnimationState { clip = s.clip, name = s.name }));
                return c = n;
            }
        }
        List<AnimationState> states => C.states;
        List<string> queued => C.queued;
        public AnimationClip clip;
        public bool isPlaying => states.Any(s => s.enabled);
        AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName });
            if (this.clip == null) this.clip = clip;
        }
        public AnimationClip GetClip(string name) => this[name]?.clip;
        public bool IsPlaying(string name) => this[name]?.enabled == true;

        AnimationState Find(string name)
        {
            var s = this[name];
            if (s == null) Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
            return s;
        }
        void Begin(AnimationState s, float weightTarget, float fade)
        {
            if (!s.enabled) { s.enabled = true; s.time = 0; s.weight = fade > 0 ? 0 : weightTarget; }
            s.stopAtZero = false; s.weightTarget = weightTarget; s.fadeRate = fade > 0 ? 1 / fade : 0;
            if (fade <= 0) s.weight = weightTarget;
        }
        void Halt(AnimationState s) { s.enabled = false; s.time = 0; s.weight = 0; s.fadeRate = 0; }

        /// <summary>Stops every other state and plays this one.</summary>
        public bool Play(string name)
        {
            var s = Find(name);
            if (s == null) return false;
            foreach (var o in states) if (o != s) Halt(o);
            Begin(s, 1, 0);
            return true;
        }
        public void CrossFade(string name, float fadeLength = 0.3f)
        {
            var s = Find(name);
            if (s == null) return;
            foreach (var o in states)
                if (o != s && o.enabled)
                { o.weightTarget = 0; o.stopAtZero = true; o.fadeRate = fadeLength > 0 ? 1 / fadeLength : 0; if (fadeLength <= 0) Halt(o); }
            Begin(s, 1, fadeLength);
        }
        public void Blend(string name, float targetWeight = 1, float fadeLength = 0.3f)
        {
            var s = Find(name);
            if (s != null) Begin(s, targetWeight, fadeLength);
        }
        public AnimationState PlayQueued(string name, QueueMode queue = QueueMode.CompleteOthers)
        {
            var s = Find(name);
            if (s == null) return null;
            if (queue == QueueMode.PlayNow || !isPlaying) Play(name); else queued.Add(name);
            return s;
        }

        internal static void FrameTick()
        {
            foreach (var g in Engine.AllObjects())
                foreach (var a in g.components.OfType<Animation>().ToList())
                    if (a.isActiveAndEnabled) a.Tick(Time.deltaTime);
        }

        void Tick(float dt)
        {
            if (!C.autoPlayed) { C.autoPlayed = true; if (clip != null && !isPlaying) { if (this[clip.name] == null) AddClip(clip, clip.name); Play(clip.name); } }
            foreach (var s in states.Where(s => s.enabled).ToList())
            {
                s.time += dt;
                if (s.fadeRate > 0) s.weight = Mathf.MoveTowards(s.weight, s.weightTarget, s.fadeRate * dt);
                if (s.stopAtZero && s.weight <= 0) { Halt(s); continue; }
                if (s.time >= s.length && (s.clip.wrapMode == WrapMode.Default || s.clip.wrapMode == WrapMode.Once)) Halt(s);
            }
            if (queued.Count > 0 && !isPlaying) { var n = queued[0]; queued.RemoveAt(0); Play(n); }
        }
    }
}
