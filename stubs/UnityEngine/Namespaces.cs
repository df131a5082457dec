// Stand-in for the Unity engine (not Unity itself): namespaces whose types are filled in their own files.
namespace UnityEngine.UI { } namespace UnityEngine.AI { } namespace UnityEngine.Playables { } namespace UnityEngine.EventSystems { }
