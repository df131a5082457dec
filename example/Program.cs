using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: registers the scenes, loads the main menu and runs the frame loop at 30 frames a
/// second of simulated time, reading the player's actions from standard input, one per line ("#" starts a note):
///   press OBJECT METHOD   a UI button: calls that public method on the object's component that has it
///   hold OBJECT           pointer down on the object (IPointerDownHandler), e.g. the fire button
///   release OBJECT        pointer up on the object (IPointerUpHandler)
///   axis NAME VALUE       sets an input axis until it is set again (the joystick, the camera drag); NAME may hold a space
///   wait SECONDS          runs frames for that long
///   show                  active panels, texts on screen and stored preferences
///   quit
/// </summary>
static class Program
{
    const float FrameTime = 1f / 30f;

    static void Main()
    {
        MenuScene.Register();
        LevelScene.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frames(1, FrameTime);

        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Split('#')[0].Trim(); // "# ..." is a note
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            Console.WriteLine("> " + line);
            switch (w[0])
            {
                case "press" when w.Length == 3: Press(w[1], w[2]); break;
                case "hold" when w.Length == 2: Pointer(w[1], true); break;
                case "release" when w.Length == 2: Pointer(w[1], false); break;
                case "axis" when w.Length >= 3: Input.SetAxis(string.Join(" ", w, 1, w.Length - 2), float.Parse(w[^1], CultureInfo.InvariantCulture)); break;
                case "wait" when w.Length == 2: Engine.Seconds(float.Parse(w[1], CultureInfo.InvariantCulture), FrameTime); break;
                case "show": Show(); break;
                case "quit": return;
                default: Console.WriteLine("commands: press OBJECT METHOD | hold OBJECT | release OBJECT | axis NAME VALUE | wait SECONDS | show | quit"); break;
            }
        }
    }

    /// <summary>A tap on a button: its handler runs, then the frame it happened in.</summary>
    static void Press(string objectName, string method)
    {
        GameObject g = GameObject.Find(objectName);
        if (g == null) { Console.WriteLine("no active object " + objectName); return; }
        MonoBehaviour target = g.GetComponents<MonoBehaviour>().FirstOrDefault(c =>
            c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null) != null);
        if (target == null) { Console.WriteLine(objectName + " has no button method " + method); return; }
        Engine.CallMessage(target, method);
        Engine.Frames(1, FrameTime);
    }

    /// <summary>A finger put on (down) or lifted from (up) a UI element.</summary>
    static void Pointer(string objectName, bool down)
    {
        GameObject g = GameObject.Find(objectName);
        if (g == null) { Console.WriteLine("no active object " + objectName); return; }
        var data = new PointerEventData(EventSystem.current) { pointerPress = g };
        int handled = 0;
        foreach (MonoBehaviour c in g.GetComponents<MonoBehaviour>())
        {
            try
            {
                if (down && c is IPointerDownHandler d) { d.OnPointerDown(data); handled++; }
                if (!down && c is IPointerUpHandler u) { u.OnPointerUp(data); handled++; }
            }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
        }
        if (handled == 0) Console.WriteLine(objectName + " takes no pointer " + (down ? "down" : "up"));
        Engine.Frames(1, FrameTime);
    }

    /// <summary>What the player sees: the active panels of each canvas (with what is active in them), the texts on
    /// screen, and what is stored.</summary>
    static void Show()
    {
        foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
        {
            string panels = string.Join(", ", Active(canvas.transform).Select(p =>
                p.childCount == 0 ? p.name : p.name + " [" + string.Join(", ", Active(p).Select(c => c.name)) + "]"));
            Console.WriteLine("  panels of " + canvas.name + ": " + (panels.Length > 0 ? panels : "none"));
        }
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => !string.IsNullOrWhiteSpace(t.text)))
            Console.WriteLine("  text " + t.name + ": " + t.text.Replace("\n", " "));
        Console.WriteLine("  stored: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
    }

    static IEnumerable<Transform> Active(Transform parent) =>
        parent.Cast<Transform>().Where(t => t.gameObject.activeSelf);
}
