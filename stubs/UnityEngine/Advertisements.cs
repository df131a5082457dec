// Stand-in for the ad service (not rebuilt): no ad is ever ready unless a test's own call makes one ready.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Placement used when Show/IsReady get none.</summary>
        public const string DefaultPlacement = "video";
        static readonly HashSet<string> ready = new HashSet<string>();
        /// <summary>Every placement passed to Show, in order (host record).</summary>
        public static readonly List<string> Shown = new List<string>();

        public static bool IsReady() => IsReady(DefaultPlacement);
        public static bool IsReady(string placementId) => ready.Contains(placementId ?? DefaultPlacement);

        public static void Show() => Show(DefaultPlacement);
        /// <summary>Records the placement; an ad the host made ready is watched to the end and used up.</summary>
        public static void Show(string placementId)
        {
            placementId = placementId ?? DefaultPlacement;
            Shown.Add(placementId);
            ready.Remove(placementId);
        }

        /// <summary>Host/test call: makes an ad ready for the placement (null: the default placement).</summary>
        public static void MakeReadyForTest(string placementId = null) => ready.Add(placementId ?? DefaultPlacement);

        internal static void ResetState() { ready.Clear(); Shown.Clear(); }
    }
}
