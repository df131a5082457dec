// Stand-in for the Unity engine (not Unity itself): time, debug output, preferences, input set by the host,
// screen, application and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float _delta, _time, _unscaledTime;
        internal static bool inFixed;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float unscaledDeltaTime { get; private set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : _delta;
        public static float time => _time;
        public static float unscaledTime => _unscaledTime;
        internal static void ResetState() { _delta = _time = _unscaledTime = 0; unscaledDeltaTime = 0; timeScale = 1; fixedDeltaTime = 0.02f; inFixed = false; }
        internal static void BeginFrame(float dt)
        {
            unscaledDeltaTime = dt; _unscaledTime += dt;
            _delta = dt * timeScale; _time += _delta;
        }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the console unless the host sets it.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static void Log(object message) => Output?.Invoke(message?.ToString() ?? "Null");
        /// <summary>
        /// Warnings and errors go out exactly like Log here, with no level marked; in Unity they
        /// are logged as warnings and errors.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
        /// <summary>
        /// Does nothing here; in Unity it draws a line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color c, float d) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this run; Unity keeps PlayerPrefs between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int def = 0) => values.TryGetValue(key, out var v) && v is int i ? i : def;
        public static float GetFloat(string key, float def = 0) => values.TryGetValue(key, out var v) && v is float f ? f : def;
        public static string GetString(string key, string def = "") => values.TryGetValue(key, out var v) && v is string s ? s : def;
        public static void SetInt(string key, int v) => values[key] = v;
        public static void SetFloat(string key, float v) => values[key] = v;
        public static void SetString(string key, string v) => values[key] = v;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        /// <summary>Host helper: every stored key and value, for the example's "show" command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(p => p.Key);
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Mouse0, Mouse1, Mouse2
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Input state set by the host: keys, mouse buttons, mouse position, touches, axes.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int i) => touches[i];
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetMouseButton(int b) => keys.Contains(KeyCode.Mouse0 + b);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;

        /// <summary>Host: presses (true) or releases (false) a key or mouse button; Down holds for one frame.</summary>
        public static void SetKey(KeyCode k, bool pressed)
        {
            if (pressed && keys.Add(k)) down.Add(k);
            if (!pressed) keys.Remove(k);
        }
        /// <summary>Host: sets a named axis or button value.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;
        internal static void EndFrame() => down.Clear();
        internal static void ResetState() { keys.Clear(); down.Clear(); axes.Clear(); touches.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here; in Unity these report the real screen or window size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        /// <summary>Set when a script asked to quit; the host reads it.</summary>
        public static bool QuitRequested;
        /// <summary>
        /// Only sets a flag and logs here; in a Unity player, Quit shuts the application down.
        /// </summary>
        public static void Quit() { QuitRequested = true; Debug.Log("[quit]"); }
    }

    public class AsyncOperation : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string name) { Engine.sceneToLoad = name; }
        public static AsyncOperation LoadSceneAsync(string name) { LoadScene(name); return new AsyncOperation(); }
        internal static void SetActive(string name) => active = new Scene { name = name };
        internal static void ResetState() { active = new Scene { name = "" }; }
    }
}
