// Stand-in for the Unity engine (not Unity itself): namespaces whose types are filled in their own files.
namespace UnityEngine.AI { }
