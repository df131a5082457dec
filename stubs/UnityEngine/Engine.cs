// Stand-in for the Unity engine (not Unity itself): MonoBehaviour, coroutines, Invoke, and the frame loop
// that the host (the example, the tests) drives with Engine.Frames and clears with Engine.Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> waitUntil;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started, awakePending;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
        public Coroutine StartCoroutine(string method, object arg)
        {
            var m = Engine.FindMethod(GetType(), method, arg == null ? 0 : 1);
            return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, arg == null ? null : new[] { arg }));
        }
        public void StopCoroutine(Coroutine c) { if (c != null) { c.done = true; coroutines.Remove(c); } }
        /// <summary>
        /// Stops any coroutine with an iterator of this method's name anywhere on its stack,
        /// including coroutines started from an IEnumerator and ones running the method only as a
        /// nested yield. Unity stops only coroutines that were started with this same string.
        /// </summary>
        public void StopCoroutine(string method) { foreach (var c in coroutines.Where(c => c.stack.Any(e => e.GetType().Name.Contains("<" + method + ">"))).ToList()) StopCoroutine(c); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToList()) StopCoroutine(c); }

        public void Invoke(string method, float time) => Engine.AddInvoke(this, method, time, -1);
        public void InvokeRepeating(string method, float time, float rate) => Engine.AddInvoke(this, method, time, rate);
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == method);
        public bool IsInvoking(string method) => Engine.invokes.Exists(i => i.owner == this && i.method == method);
    }

    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly HashSet<GameObject> keep = new HashSet<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int scriptDepth;
        static float fixedAccumulator;
        internal static string sceneToLoad;

        /// <summary>Called by the engine stand-in's own parts each fixed step (physics contacts).</summary>
        public static event Action AfterFixedStep;

        /// <summary>Registers the builder that creates the objects of a scene when it is loaded.</summary>
        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>Clears every object, timer, preference and input state.</summary>
        public static void Reset()
        {
            // As a scene unload does: what the last run left behind compares equal to null, so stale singletons are not reused.
            foreach (var g in objects) { foreach (var c in g.components) c.destroyed = true; g.destroyed = true; }
            objects.Clear(); invokes.Clear(); Exceptions.Clear(); pendingAwake.Clear(); destroyQueue.Clear(); keep.Clear(); builders.Clear();
            scriptDepth = 0; fixedAccumulator = 0; sceneToLoad = null;
            AfterFixedStep = null;
            Time.ResetState(); PlayerPrefs.DeleteAll(); Input.ResetState(); SceneManager.ResetState();
            Screen.width = 1280; Screen.height = 720; AudioListener.volume = 1;
            Random.InitState(1); RenderSettings.ResetState(); Physics.ResetState();
            UnityEngine.Advertisements.Advertisement.ResetState();
        }

        /// <summary>Runs the given number of frames of dt seconds each (unscaled).</summary>
        public static void Frames(int count = 1, float dt = 1f / 30f) { for (int i = 0; i < count; i++) Step(dt); }
        /// <summary>Runs frames until the given seconds of unscaled time have passed.</summary>
        public static void Seconds(float seconds, float dt = 1f / 30f) => Frames(Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4)), dt);

        static void Step(float dt)
        {
            if (sceneToLoad != null) LoadPendingScene();
            FlushAwake();
            Time.BeginFrame(dt);
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            float fdt = Time.fixedDeltaTime;
            while (fdt > 0 && fixedAccumulator >= fdt - 1e-6f)
            {
                fixedAccumulator -= fdt;
                Time.inFixed = true;
                Broadcast("FixedUpdate");
                AfterFixedStep?.Invoke();
                Time.inFixed = false;
            }
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            UnityEngine.AI.NavMeshAgent.FrameTick(); Animator.FrameTick(); Animation.FrameTick(); // agents, then animation (OnAnimatorMove/IK)
            Broadcast("LateUpdate");
            Renderer.UpdateVisibility();
            Input.EndFrame();
            RunDestroys();
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type t, string name, int args)
        {
            var key = (t, name, args);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var ty = t; ty != null && m == null; ty = ty.BaseType)
                m = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                      .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methodCache[key] = m;
        }

        /// <summary>Calls a message on a component the way Unity does (any access level, IEnumerator results become coroutines).</summary>
        public static void CallMessage(MonoBehaviour b, string name, object arg = null)
        {
            var m = FindMethod(b.GetType(), name, arg == null ? 0 : 1) ?? (arg != null ? FindMethod(b.GetType(), name, 0) : null);
            if (m == null) return;
            object r;
            scriptDepth++;
            try { r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return; }
            finally { scriptDepth--; }
            // Any message whose method returns IEnumerator is run as a coroutine here, Awake
            // included. Unity does not run Awake as a coroutine.
            if (r is IEnumerator en && !b.destroyed) StartCoroutine(b, en);
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0].Trim());
        }
        /// <summary>Every exception a script threw since the last Reset, for the host to read.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static void Broadcast(string message)
        {
            foreach (var b in Behaviours().ToList())
                if (b.isActiveAndEnabled && b.started) CallMessage(b, message);
        }

        internal static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => !b.destroyed);

        internal static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed).ToList();

        internal static void Register(GameObject g) => objects.Add(g);

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            // Components that host code adds outside any script call get Awake and OnEnable only
            // from FlushAwake or the next frame. This covers clones made by host code too. Unity
            // calls Awake at once from AddComponent or Instantiate.
            if (scriptDepth == 0) { b.awakePending = true; pendingAwake.Add(b); }
            else if (b.go.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (!b.awakened) { b.awakened = true; CallMessage(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy) CallMessage(b, "OnEnable");
        }

        /// <summary>Runs Awake and OnEnable for what the host built since the last frame (the next frame does it anyway).</summary>
        public static void FlushAwake()
        {
            while (pendingAwake.Count > 0)
            {
                var list = pendingAwake.ToList(); pendingAwake.Clear();
                foreach (var b in list) b.awakePending = false;
                foreach (var b in list) if (!b.destroyed && !b.awakened && b.go.activeInHierarchy) Wake(b); // a script may have woken it already
            }
        }

        static void RunStarts()
        {
            foreach (var b in Behaviours().ToList())
                if (!b.started && b.awakened && b.isActiveAndEnabled) { b.started = true; CallMessage(b, "Start"); }
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            foreach (var t in g.transform.Walk(true).ToList())
            {
                if (t.go != g && !t.go.activeSelfFlag) continue;
                if (t.go != g && !IsActiveBelow(t, g)) continue;
                foreach (var b in t.go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.awakePending || b.destroyed) continue;
                    if (active) Wake(b);
                    else { b.StopAllCoroutines(); if (b.awakened && b.enabled) CallMessage(b, "OnDisable"); }
                }
            }
        }
        static bool IsActiveBelow(Transform t, GameObject top)
        {
            for (var p = t; p != null && p.go != top; p = p.parentT) if (!p.go.activeSelfFlag) return false;
            return true;
        }

        internal static void EnabledChanged(Behaviour c, bool value)
        {
            if (!(c is MonoBehaviour b) || b.awakePending || !b.go.activeInHierarchy) return;
            if (value) Wake(b);
            else if (b.awakened) CallMessage(b, "OnDisable");
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroyQueue.Add((obj, Time.time + t));
        }

        static void RunDestroys()
        {
            var due = destroyQueue.Where(d => d.at <= Time.time + 1e-5f).ToList();
            destroyQueue.RemoveAll(d => d.at <= Time.time + 1e-5f);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (var t in g.transform.Walk(true).Reverse().ToList()) DestroyObject(t.go);
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.go); return; }
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyObject(GameObject g)
        {
            bool active = g.activeInHierarchy;
            foreach (var c in g.components.ToList())
            {
                if (c is MonoBehaviour b && b.awakened && active && b.enabled) CallMessage(b, "OnDisable");
                DestroyComponent(c);
            }
            g.destroyed = true;
            objects.Remove(g);
            keep.Remove(g);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                b.StopAllCoroutines();
                invokes.RemoveAll(i => i.owner == b);
                if (b.awakened) CallMessage(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void KeepOnLoad(Object obj)
        {
            var g = obj is Component c ? c.go : obj as GameObject;
            if (g != null) keep.Add(g.transform.root.go);
        }

        // ---- scenes ----
        static void LoadPendingScene()
        {
            string name = sceneToLoad; sceneToLoad = null;
            foreach (var g in objects.Where(o => o.transform.parentT == null && !keep.Contains(o)).ToList()) DestroyNow(g);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            SceneManager.SetActive(name);
            Debug.Log("[scene] " + name);
            if (builders.TryGetValue(name, out var build)) build();
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate) =>
            invokes.Add(new Invocation { owner = b, method = method, at = Time.time + Math.Max(0, time), rate = rate });

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.at <= Time.time + 1e-5f).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                var m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called."); continue; }
                CallMessage(i.owner, i.method);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            var c = new Coroutine { owner = b };
            c.stack.Push(routine);
            b.coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void RunCoroutines()
        {
            foreach (var b in Behaviours().ToList())
                foreach (var c in b.coroutines.ToList())
                    if (!c.done && (c.waitUntil == null || c.waitUntil())) Advance(c);
        }

        static void Advance(Coroutine c)
        {
            c.waitUntil = null;
            while (c.stack.Count > 0 && !c.done)
            {
                bool moved;
                scriptDepth++;
                try { moved = c.stack.Peek().MoveNext(); }
                catch (Exception e) { LogException(e); c.stack.Clear(); break; }
                finally { scriptDepth--; }
                if (c.done) return;
                if (!moved) { c.stack.Pop(); continue; }
                switch (c.stack.Peek().Current)
                {
                    case WaitForSeconds w: { float at = Time.time + w.seconds; c.waitUntil = () => Time.time >= at - 1e-5f; return; }
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    // Yielding a Coroutine object also lands here and resumes on the next frame.
                    // Unity waits until that coroutine has finished.
                    default: return; // null: next frame
                }
            }
            c.done = true;
            c.owner.coroutines.Remove(c);
        }

        // ---- instantiate ----
        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is Component oc ? oc.go : original as GameObject;
            // An Object that is neither a GameObject nor a Component is returned itself, not
            // copied. Unity's Instantiate returns a new copy, for example of a ScriptableObject.
            if (src == null) return original;
            var map = new Dictionary<object, object>();
            var copy = CloneTree(src, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (pos.HasValue) copy.transform.position = pos.Value;
            if (rot.HasValue) copy.transform.rotation = rot.Value;
            if (!pos.HasValue && parent == null) { copy.transform.localPosition = src.transform.position; copy.transform.localRotation = src.transform.rotation; }
            foreach (var pair in map.ToList()) if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            copy.name = src.name + "(Clone)";
            // Snapshots: a clone's Awake (run at once from script code) may add components or children.
            foreach (var t in copy.transform.Walk(true).ToList())
                foreach (var b in t.go.components.OfType<MonoBehaviour>().ToList()) ComponentAdded(b);
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, isStatic = src.isStatic, activeSelfFlag = src.activeSelfFlag };
            map[src] = g;
            foreach (var c in src.components.Where(c => !c.destroyed))
            {
                var n = g.AddComponentInternal(c.GetType());
                map[c] = n;
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
            }
            var st = src.transform; var nt = g.transform;
            nt.localPosition = st.localPosition; nt.localRotation = st.localRotation; nt.localScale = st.localScale;
            if (st is RectTransform srt && nt is RectTransform nrt) nrt.CopyFrom(srt);
            objects.Add(g);
            foreach (var child in st.children.ToList())
            {
                var cc = CloneTree(child.go, map);
                cc.transform.parentT = nt; nt.children.Add(cc.transform);
            }
            return g;
        }

        static bool IsEngineField(FieldInfo f) => f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component) ||
            f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour);

        // The fields the engine serialises: all of a stand-in type's; of a script's, the public and [SerializeField] ones.
        static IEnumerable<FieldInfo> SerialisedFields(Type type)
        {
            bool engineType = type.Namespace?.StartsWith("UnityEngine") == true;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsEngineField(f) || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!f.IsNotSerialized) yield return f;
                }
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in SerialisedFields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
        }

        /// <summary>As the serialiser does for a script: its serialised arrays, Lists and [Serializable] classes start empty, never null.</summary>
        internal static void FillEmpty(object o)
        {
            if (o.GetType().Namespace?.StartsWith("UnityEngine") == true) return;
            foreach (var f in SerialisedFields(o.GetType()))
            {
                Type t = f.FieldType; object v = f.GetValue(o);
                if (t.IsArray) v ??= Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && typeof(IList).IsAssignableFrom(t)) v ??= Activator.CreateInstance(t);
                else if (t.IsSerializable && !t.IsPrimitive && !t.IsEnum && t != typeof(string)) FillEmpty(v ??= Activator.CreateInstance(t, true));
                else continue;
                f.SetValue(o, v);
            }
        }

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            var t = v.GetType();
            // From the fifth level of nesting down, the same reference is kept, so deep nested
            // objects end up shared between the original and the clone. Unity's serialiser copies
            // nesting down to ten levels.
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || depth > 4) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in list) nl.Add(CloneValue(e, map, depth + 1));
                return nl;
            }
            // Copies every instance field of a nested [Serializable] object, private and
            // [NonSerialized] ones included. Unity's Instantiate copies only the fields its
            // serialiser keeps.
            if (t.IsSerializable && !(v is Delegate))
            {
                var n = Activator.CreateInstance(t, true);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(n, CloneValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }
    }
}
