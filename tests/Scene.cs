using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: a clean engine before each test, and small helpers to build objects as a scene does.</summary>
public abstract class Scene : IDisposable
{
    protected Scene() { Engine.Reset(); Debug.Output = null; }
    public void Dispose() { Engine.Reset(); Debug.Output = Console.WriteLine; }

    /// <summary>A new object with the component T, optionally under a parent.</summary>
    protected static T Make<T>(string name = null, Transform parent = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        if (parent != null) go.transform.SetParent(parent, false);
        return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }
}
