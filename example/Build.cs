using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Small helpers that build objects the way a scene holds them.</summary>
static class Build
{
    /// <summary>A new object under parent, active or not.</summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    public static GameObject Obj(string name, Transform parent, Vector3 position)
    {
        var g = Obj(name, parent);
        g.transform.position = position;
        return g;
    }

    /// <summary>Adds T and fills its empty art and sound fields with blank placeholders.</summary>
    public static T Add<T>(GameObject g) where T : Component
    {
        var c = g.AddComponent<T>();
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) != null) continue;
            if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
            else if (f.FieldType == typeof(Sprite)) f.SetValue(c, new Sprite { name = f.Name });
            else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material(Shader.Find("Standard")) { name = f.Name });
            else if (f.FieldType == typeof(Font)) f.SetValue(c, new Font(f.Name));
        }
        return c;
    }

    /// <summary>A panel: a UI object whose CanvasGroup and FadeCanvas fade it in and route to the next one.</summary>
    public static FadeCanvas Panel(string name, Transform parent, bool active = true, float speed = 2, float hold = 2)
    {
        var g = Obj(name, parent, active);
        Add<CanvasGroup>(g).alpha = 0;
        var f = Add<FadeCanvas>(g);
        f.Speed = speed;
        f.time = hold;
        return f;
    }

    public static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        var t = Add<Text>(Obj(name, parent, active));
        t.text = text;
        return t;
    }

    public static Image Picture(string name, Transform parent, bool active = true) => Add<Image>(Obj(name, parent, active));

    /// <summary>A legacy Animation holding blank clips with these names.</summary>
    public static Animation Clips(GameObject g, params string[] names)
    {
        var a = g.GetComponent<Animation>() ?? Add<Animation>(g);
        foreach (var n in names) a.AddClip(new AnimationClip(n, 0.5f), n);
        return a;
    }

    /// <summary>An Animator with blank states with these names (the first one is the entry state).</summary>
    public static Animator States(GameObject g, params string[] names)
    {
        var a = g.GetComponent<Animator>() ?? Add<Animator>(g);
        foreach (var n in names) a.AddState(n);
        return a;
    }
}

static class Shared
{
    /// <summary>The sound effects object every scene has (its clips are blank).</summary>
    public static SoundEffectsHelper Sounds(Transform parent = null)
    {
        var g = Build.Obj("SoundEffects", parent);
        var s = Build.Add<SoundEffectsHelper>(g);
        s.audioSource = Build.Add<AudioSource>(g);
        s.HeadShootObj = Build.Obj("HeadShot", parent, false);
        return s;
    }
}
