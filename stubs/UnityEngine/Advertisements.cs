// Stand-in for the ad service (not rebuilt): no ad is ever ready unless a test's own call makes one ready.
namespace UnityEngine.Advertisements { public static class Advertisement { internal static void ResetState() { } } }
