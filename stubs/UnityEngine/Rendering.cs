// Stand-in for the Unity engine (not Unity itself): cameras with a real projection, frustum tests, renderers,
// materials, textures, particle systems, legacy GUI text/texture. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth, orthographicSize = 5;
        public bool orthographic;
        public int cullingMask = -1;
        /// <summary>Viewport rectangle of the camera on the screen, in 0..1 units.</summary>
        public Rect rect = new Rect(0, 0, 1, 1);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        [NonSerialized] float aspectSet = -1;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => Enabled().FirstOrDefault(c => c.go.tag == "MainCamera");
        public static Camera[] allCameras => Enabled().OrderBy(c => c.depth).ToArray();
        public static int allCamerasCount => Enabled().Count();
        static IEnumerable<Camera> Enabled() => Engine.AllObjects().SelectMany(g => g.components.OfType<Camera>()).Where(c => c.isActiveAndEnabled);

        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        /// <summary>Width over height: the pixel rectangle's unless a script set it.</summary>
        public float aspect
        {
            get => aspectSet > 0 ? aspectSet : pixelRect.height > 0 ? pixelRect.width / pixelRect.height : 1;
            set => aspectSet = value;
        }
        public void ResetAspect() => aspectSet = -1;

        // Half height and half width of the view at distance 1 (perspective) or in world units (orthographic).
        float HalfH => orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        Vector3 ToLocal(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position);
        Vector3 FromLocal(Vector3 local) => transform.position + transform.rotation * local;

        /// <summary>Viewport x, y (0..1 on screen) and z = depth along the camera's forward axis.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = ToLocal(p);
            float h = HalfH, w = h * aspect;
            if (!orthographic) { float z = Math.Abs(l.z) < 1e-7f ? (l.z < 0 ? -1e-7f : 1e-7f) : l.z; h *= z; w *= z; }
            return new Vector3(0.5f + l.x / (2 * w), 0.5f + l.y / (2 * h), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfH, w = h * aspect, s = orthographic ? 1 : v.z;
            return FromLocal(new Vector3((v.x - 0.5f) * 2 * w * s, (v.y - 0.5f) * 2 * h * s, v.z));
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s)
        {
            var r = pixelRect;
            return new Vector3(r.width != 0 ? (s.x - r.x) / r.width : 0, r.height != 0 ? (s.y - r.y) / r.height : 0, s.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        /// <summary>A ray from the near plane through the viewport point (its z is ignored).</summary>
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(o, orthographic ? transform.forward : o - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));

        /// <summary>Left, right, bottom, top, near, far planes, normals pointing into the view.</summary>
        internal Plane[] FrustumPlanes()
        {
            var r = transform.rotation;
            Plane P(Vector3 n, Vector3 at) => new Plane(r * n, FromLocal(at));
            float h = HalfH, w = h * aspect;
            var near = P(Vector3.forward, new Vector3(0, 0, nearClipPlane));
            var far = P(Vector3.back, new Vector3(0, 0, farClipPlane));
            if (orthographic)
                return new[] { P(Vector3.right, new Vector3(-w, 0, 0)), P(Vector3.left, new Vector3(w, 0, 0)),
                               P(Vector3.up, new Vector3(0, -h, 0)), P(Vector3.down, new Vector3(0, h, 0)), near, far };
            return new[] { P(new Vector3(1, 0, w), Vector3.zero), P(new Vector3(-1, 0, w), Vector3.zero),
                           P(new Vector3(0, 1, h), Vector3.zero), P(new Vector3(0, -1, h), Vector3.zero), near, far };
        }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public Plane(Vector3 inNormal, float d) { normal = inNormal.normalized; distance = d; }
        public Plane(Vector3 a, Vector3 b, Vector3 c) : this(Vector3.Cross(b - a, c - a), a) { }
        public Plane flipped => new Plane(-normal, -distance);
        public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(normal, p) + distance;
        public bool GetSide(Vector3 p) => GetDistanceToPoint(p) > 0;
        public bool Raycast(Ray ray, out float enter)
        {
            float d = Vector3.Dot(ray.direction, normal), a = -Vector3.Dot(ray.origin, normal) - distance;
            if (Math.Abs(d) < 1e-7f) { enter = 0; return false; }
            enter = a / d;
            return enter > 0;
        }
    }

    internal static class GeometryUtility
    {
        /// <summary>False when the box lies wholly behind any of the planes.</summary>
        internal static bool TestPlanesAABB(Plane[] planes, Bounds b)
        {
            foreach (var p in planes)
            {
                var n = p.normal; var e = b.extents;
                var far = b.center + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
                if (p.GetDistanceToPoint(far) < 0) return false;
            }
            return true;
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get => extents * 2; set => extents = value * 0.5f; }
        public Vector3 min { get => center - extents; set => SetMinMax(value, max); }
        public Vector3 max { get => center + extents; set => SetMinMax(min, value); }
        public void SetMinMax(Vector3 mn, Vector3 mx) { extents = (mx - mn) * 0.5f; center = mn + extents; }
        public bool Contains(Vector3 p) { Vector3 a = min, b = max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
        public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
        public void Expand(float amount) => extents += Vector3.one * (amount * 0.5f);
        public void Expand(Vector3 amount) => extents += amount * 0.5f;
        public bool Intersects(Bounds o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
        }
        public Vector3 ClosestPoint(Vector3 p) => Vector3.Max(min, Vector3.Min(max, p));
        public float SqrDistance(Vector3 p) => (ClosestPoint(p) - p).sqrMagnitude;
        public bool IntersectRay(Ray ray) => IntersectRay(ray, out _);
        /// <summary>Slab test; distance is 0 when the ray starts inside.</summary>
        public bool IntersectRay(Ray ray, out float distance)
        {
            float t0 = 0, t1 = float.MaxValue; Vector3 a = min, b = max;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Math.Abs(d) < 1e-9f) { if (o < a[i] || o > b[i]) { distance = 0; return false; } continue; }
                float n = (a[i] - o) / d, f = (b[i] - o) / d;
                if (n > f) (n, f) = (f, n);
                t0 = Math.Max(t0, n); t1 = Math.Min(t1, f);
                if (t0 > t1) { distance = 0; return false; }
            }
            distance = t0; return true;
        }
        /// <summary>The world box around a local box moved by a transform (its eight corners).</summary>
        internal static Bounds Around(Transform t, Bounds local)
        {
            Vector3 a = local.min, b = local.max;
            var w = new Bounds(t.TransformPoint(a), Vector3.zero);
            for (int i = 1; i < 8; i++) w.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? b.x : a.x, (i & 2) != 0 ? b.y : a.y, (i & 4) != 0 ? b.z : a.z)));
            return w;
        }
        public static bool operator ==(Bounds a, Bounds b) => a.center == b.center && a.extents == b.extents;
        public static bool operator !=(Bounds a, Bounds b) => !(a == b);
        public override bool Equals(object o) => o is Bounds b && this == b;
        public override int GetHashCode() => center.GetHashCode() ^ (extents.GetHashCode() << 2);
        public override string ToString() => $"Center: {center}, Extents: {extents}";
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static bool fog;
        public static Color fogColor, ambientLight;
        public static FogMode fogMode;
        public static float fogDensity, fogStartDistance, fogEndDistance, ambientIntensity;
        internal static void ResetState()
        {
            skybox = null; fog = false; fogColor = new Color(0.5f, 0.5f, 0.5f); fogMode = FogMode.ExponentialSquared;
            fogDensity = 0.01f; fogStartDistance = 0; fogEndDistance = 300; ambientLight = new Color(0.2f, 0.2f, 0.2f); ambientIntensity = 1;
        }
        static RenderSettings() => ResetState();
    }

    public class Renderer : Component
    {
        public bool enabled = true, receiveShadows = true;
        public int sortingOrder;
        Material[] mats = new Material[0];
        [NonSerialized] bool instanced;
        [NonSerialized] bool visible;

        /// <summary>The world box around the renderer: a unit cube in its own space.</summary>
        public Bounds bounds => Bounds.Around(transform, new Bounds(Vector3.zero, Vector3.one));

        public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = value?.ToArray() ?? new Material[0]; }
        /// <summary>This renderer's own copy of its material, made on first use (a default one if it has none).</summary>
        public Material material { get { Own(); return mats[0]; } set { sharedMaterial = value; instanced = true; } }
        public Material[] materials { get { Own(); return (Material[])mats.Clone(); } set { sharedMaterials = value; instanced = true; } }
        void Own()
        {
            if (instanced && mats.Length > 0) return;
            instanced = true;
            if (mats.Length == 0 || mats[0] is null) { sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" }; return; }
            for (int i = 0; i < mats.Length; i++)
                if (!(mats[i] is null)) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
        }

        /// <summary>Run by the engine after LateUpdate: notes whether an enabled camera sees the renderer (frustum and
        /// culling mask) and sends OnBecameVisible/OnBecameInvisible
        /// to the scripts on a renderer's object when it changes.</summary>
        internal static void UpdateVisibility()
        {
            var views = Camera.allCameras.Select(c => (mask: c.cullingMask, planes: c.FrustumPlanes())).ToArray();
            foreach (var g in Engine.AllObjects())
                foreach (var r in g.components.OfType<Renderer>().ToList())
                {
                    bool active = g.activeInHierarchy;
                    bool now = active && r.enabled && !r.destroyed && views.Any(v => (v.mask & (1 << g.layer)) != 0 && GeometryUtility.TestPlanesAABB(v.planes, r.bounds));
                    if (now == r.visible) continue;
                    r.visible = now;
                    if (!active) continue;
                    foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                        if (b.awakened && !b.destroyed && !g.destroyed) Engine.CallMessage(b, now ? "OnBecameVisible" : "OnBecameInvisible");
                }
        }
    }

    public class MeshRenderer : Renderer { }
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        /// <summary>Every name is taken to be an existing shader; the same name gives the same shader.</summary>
        public static Shader Find(string name)
        {
            // Only a null or empty name gives null here, while Unity returns null for any shader
            // name it cannot find.
            if (string.IsNullOrEmpty(name)) return null;
            if (!known.TryGetValue(name, out var s)) known[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props;
        public Shader shader;
        public Material(Shader shader)
        {
            this.shader = shader; name = shader?.name ?? "";
            props = new Dictionary<string, object> { ["_Color"] = Color.white };
        }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            props = new Dictionary<string, object>(source.props);
        }

        T Get<T>(string n, T def) => props.TryGetValue(n, out var v) && v is T t ? t : def;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => Get(n, default(Color));
        public void SetFloat(string n, float v) => props[n] = v;
        public float GetFloat(string n) => Get(n, 0f);
        public void SetInt(string n, int v) => props[n] = (float)v;
        public int GetInt(string n) => (int)GetFloat(n);
        public void SetTexture(string n, Texture t) => props[n] = t;
        public Texture GetTexture(string n) => Get<Texture>(n, null);
        public void SetTextureOffset(string n, Vector2 v) => props[n + "#offset"] = v;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Only the size is kept: there is no pixel data behind this texture, unlike Unity's
        /// Texture2D.
        /// </summary>
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture?.name ?? "" };
    }

    public class Font : Object
    {
        /// <summary>The font's material; its main texture is the glyph atlas.</summary>
        public Material material;
        public int fontSize;
        public Font() : this("Font") { }
        public Font(string name)
        {
            this.name = name;
            material = new Material(Shader.Find("GUI/Text Shader")) { name = "Font Material", mainTexture = new Texture2D(256, 256) { name = "Font Texture" } };
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public Font font;
        public int fontSize;
        public float lineSpacing = 1, offsetZ;
    }

    /// <summary>Legacy screen-space GUI element: placed by its transform's x, y (viewport units), sized by
    /// its localScale x, y (fractions of the screen), offset and grown by a pixel rectangle.</summary>
    public class GUIElement : Behaviour
    {
        protected Rect Inset(Rect inset)
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = s.x * Screen.width, h = s.y * Screen.height;
            return new Rect(p.x * Screen.width - w * 0.5f + inset.x, p.y * Screen.height - h * 0.5f + inset.y, w + inset.width, h + inset.height);
        }
        public virtual Rect GetScreenRect() => Inset(new Rect(0, 0, 0, 0));
        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
        public bool HitTest(Vector3 screenPosition, Camera camera) => HitTest(screenPosition);
    }
    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        /// <summary>Pixel offset and growth of the rectangle; with a zero localScale it is the rectangle itself.</summary>
        public Rect pixelInset;
        public override Rect GetScreenRect() => Inset(pixelInset);
    }
    public class GUIText : GUIElement
    {
        public string text = "";
        public Color color = Color.white;
        public Font font;
        public int fontSize;
        public float lineSpacing = 1;
    }

    /// <summary>Particles are counted, not simulated: play state, elapsed time, emitted and live counts.</summary>
    public class ParticleSystem : Component
    {
        // Unity's defaults; nothing here changes them.
        const float duration = 5, startLifetime = 5, rate = 10;
        const bool loop = true, playOnAwake = true;
        const int maxParticles = 1000;
        const int Stopped = 0, Playing = 1;
        // -1: untouched, which plays from creation when playOnAwake is set.
        [NonSerialized] int state = -1;
        [NonSerialized] float elapsed, clearedAt, resumedAt = Time.time;
        [NonSerialized] List<(float at, int n)> bursts = new List<(float, int)>();

        int State => state >= 0 ? state : playOnAwake ? Playing : Stopped;
        float Elapsed => State == Playing ? elapsed + (Time.time - resumedAt) : elapsed;
        public float time => loop ? Mathf.Repeat(Elapsed, duration) : Math.Min(Elapsed, duration);
        public bool isPlaying => State == Playing && (loop || Elapsed < duration + startLifetime);
        public bool IsAlive() => isPlaying || particleCount > 0;
        public int particleCount
        {
            get
            {
                float now = Time.time, t = Elapsed;
                int n = bursts.Where(b => now - b.at < startLifetime).Sum(b => b.n);
                // A stopped system counts only its Emit bursts, so the particles emitted over time
                // vanish from the count at once on Stop, while Unity's default Stop only ends
                // emission and lets live particles finish their lifetime.
                if (State != Stopped)
                {
                    float from = Math.Max(clearedAt, t - startLifetime), to = loop ? t : Math.Min(t, duration);
                    if (to > from) n += (int)(rate * (to - from));
                }
                return Math.Min(n, maxParticles);
            }
        }

        IEnumerable<ParticleSystem> With(bool children) => children ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        public void Play(bool withChildren = true)
        {
            foreach (var p in With(withChildren))
            {
                if (!p.isPlaying) { p.state = Playing; p.elapsed = 0; p.clearedAt = 0; }
                else continue;
                p.resumedAt = Time.time;
            }
        }
        public void Stop(bool withChildren = true) { foreach (var p in With(withChildren)) { p.elapsed = p.Elapsed; p.state = Stopped; } }
        public void Clear(bool withChildren = true) { foreach (var p in With(withChildren)) { p.bursts.Clear(); p.clearedAt = p.Elapsed; } }
        /// <summary>Emits count particles at once; they live startLifetime seconds.</summary>
        public void Emit(int count) { if (count > 0) bursts.Add((Time.time, count)); }
    }

    public partial struct Color
    {
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
        public static Color gray => grey;
        public static Color cyan => new Color(0, 1, 1);
        public static Color magenta => new Color(1, 0, 1);
        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
        public static Color operator *(Color x, Color y) => new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
        public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
        public static Color operator *(float d, Color x) => x * d;
        public static Color operator /(Color x, float d) => new Color(x.r / d, x.g / d, x.b / d, x.a / d);
        public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
        public static Color LerpUnclamped(Color x, Color y, float t) => x + (y - x) * t;
        public float grayscale => 0.299f * r + 0.587f * g + 0.114f * b;
        public float maxColorComponent => Math.Max(r, Math.Max(g, b));
    }

    public partial struct Color32
    {
        static byte B(float v) => (byte)Math.Round(Mathf.Clamp01(v) * 255);
        public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
        public static Color32 Lerp(Color32 x, Color32 y, float t) => Color.Lerp(x, y, t);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }
}
