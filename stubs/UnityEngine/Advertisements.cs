// Stand-in for the ad service (not rebuilt): no ad is ever ready unless a test's own call makes one ready.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        /// <summary>Told how the ad ended, once it has closed.</summary>
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Placement used when Show/IsReady get none.</summary>
        public const string DefaultPlacement = "video";
        static readonly HashSet<string> ready = new HashSet<string>();
        static readonly HashSet<string> skipped = new HashSet<string>();
        /// <summary>Every placement passed to Show, in order (host record).</summary>
        public static readonly List<string> Shown = new List<string>();

        public static bool IsReady() => IsReady(DefaultPlacement);
        public static bool IsReady(string placementId) => ready.Contains(placementId ?? DefaultPlacement);

        public static void Show() => Show(DefaultPlacement);
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(ShowOptions showOptions) => Show(null, showOptions);
        /// <summary>
        /// Records the placement; an ad the host made ready is watched to the end (or skipped, if the
        /// host said so) and used up. The result callback is told at once: Failed when none was ready.
        /// </summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            placementId = placementId ?? DefaultPlacement;
            Shown.Add(placementId);
            var result = !ready.Remove(placementId) ? ShowResult.Failed : skipped.Remove(placementId) ? ShowResult.Skipped : ShowResult.Finished;
            showOptions?.resultCallback?.Invoke(result);
        }

        /// <summary>Host/test call: makes an ad ready for the placement (null: the default placement); skip: the viewer skips it.</summary>
        public static void MakeReadyForTest(string placementId = null, bool skip = false)
        {
            ready.Add(placementId ?? DefaultPlacement);
            if (skip) skipped.Add(placementId ?? DefaultPlacement);
        }

        internal static void ResetState() { ready.Clear(); skipped.Clear(); Shown.Clear(); }
    }
}
