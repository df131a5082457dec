// Stand-in for the Unity engine (not Unity itself): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && IsNull(this));
        public override int GetHashCode() => GetInstanceID();
        /// <summary>
        /// Returns only the name, unlike Unity, where an object's ToString also names its type, as
        /// in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object obj) => Engine.KeepOnLoad(obj);

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Engine.Clone(original, parent, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
        /// <summary>
        /// When the type is Object or GameObject, each active game object is listed and its
        /// components are skipped, unlike Unity, where searching by Object also returns components.
        /// </summary>
        public static Object[] FindObjectsOfType(Type t)
        {
            var list = new List<Object>();
            foreach (var go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (t.IsAssignableFrom(typeof(GameObject))) { list.Add(go); continue; }
                foreach (var c in go.components)
                    if (t.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) list.Add(c);
            }
            return list.ToArray();
        }
    }


    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
        /// defined in the project is set.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool isStatic;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { this.name = name; AddComponentInternal(typeof(Transform)); Engine.Register(this); }
        public GameObject(string name, params Type[] types) : this(name) { foreach (var t in types) AddComponent(t); }
        internal GameObject(string name, bool bare) { this.name = name; }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActiveChanged(this, now);
        }

        internal Component AddComponentInternal(Type t)
        {
            if (components.Count > 0 && RectTransform.Needed(t)) { var rt = RectTransform.Replace(this); if (t == typeof(RectTransform)) return rt; }
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            return c;
        }
        public Component AddComponent(Type t)
        {
            var c = AddComponentInternal(t);
            Engine.FillEmpty(c);
            Engine.ComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string typeName) => components.FirstOrDefault(c => c.GetType().Name == typeName && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

        /// <summary>
        /// The whole name is compared, so a name containing '/' matches only an object with that
        /// exact name; Unity instead reads such a name as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        public Component GetComponent(Type t) => go.GetComponent(t);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(string typeName) => go.GetComponent(typeName);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled => enabledFlag && go != null && go.activeInHierarchy && !destroyed;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != go.activeInHierarchy) Engine.ActiveChanged(go, go.activeInHierarchy);
        }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.go.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0, s.z != 0 ? l.z / s.z : 0);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform t) => LookAt(t.position, Vector3.up);
        public void LookAt(Transform t, Vector3 up) => LookAt(t.position, up);
        public void LookAt(Vector3 p) => LookAt(p, Vector3.up);
        public void LookAt(Vector3 p, Vector3 up) { if ((p - position).sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(p - position, up); }

        internal IEnumerable<Transform> Walk(bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            yield return this;
            foreach (var c in children.ToList())
                foreach (var t in c.Walk(includeInactive)) yield return t;
        }
        public new T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var t in Walk(includeInactive))
                foreach (var c in t.go.components) if (c is T x && !c.destroyed) return x;
            return default;
        }
        public new T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Walk(includeInactive).SelectMany(t => t.go.components).Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public new T GetComponentInParent<T>()
        {
            for (var t = this; t != null; t = t.parentT)
                if (t.go.activeInHierarchy)
                    foreach (var c in t.go.components) if (c is T x && !c.destroyed) return x;
            return default;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    /// <summary>
    /// The header text is ignored, and without AllowMultiple a field can carry only one Header,
    /// unlike Unity, where several are allowed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute(float h = 0) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute(int a = 0, int b = 0) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { }
    /// <summary>
    /// The constructors ignore the given types, and there is no three-type constructor, unlike
    /// Unity, which has one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type u) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
}
