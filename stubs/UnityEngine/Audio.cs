// Stand-in for the Unity engine (not Unity itself): audio state. No sound output.
namespace UnityEngine
{
    public static class AudioListener { public static float volume = 1; public static bool pause; }
}
