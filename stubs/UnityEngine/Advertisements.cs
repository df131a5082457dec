// Stand-in for the ad service (not rebuilt): no ad is ever ready unless a test's own call makes one ready.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
        public string gamerSid;
    }

    public static class Advertisement
    {
        /// <summary>Placement used when Show/IsReady get none.</summary>
        public const string DefaultPlacement = "video";
        static readonly HashSet<string> ready = new HashSet<string>();
        /// <summary>Every placement passed to Show, in order (host record).</summary>
        public static readonly List<string> Shown = new List<string>();

        public static bool isInitialized { get; private set; }
        public static bool isSupported => true;
        public static bool isShowing => false;
        public static void Initialize(string gameId, bool testMode = false) => isInitialized = true;

        public static bool IsReady() => IsReady(DefaultPlacement);
        public static bool IsReady(string placementId) => ready.Contains(placementId ?? DefaultPlacement);

        public static void Show() => Show(DefaultPlacement, null);
        public static void Show(ShowOptions options) => Show(DefaultPlacement, options);
        public static void Show(string placementId) => Show(placementId, null);
        /// <summary>Records the placement; an ad the host made ready is watched to the end and used up.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            placementId = placementId ?? DefaultPlacement;
            Shown.Add(placementId);
            bool wasReady = ready.Remove(placementId);
            options?.resultCallback?.Invoke(wasReady ? ShowResult.Finished : ShowResult.Failed);
        }

        /// <summary>Host/test call: makes an ad ready for the placement (null: the default placement).</summary>
        public static void MakeReadyForTest(string placementId = null) => ready.Add(placementId ?? DefaultPlacement);

        internal static void ResetState() { ready.Clear(); Shown.Clear(); isInitialized = false; }
    }
}
