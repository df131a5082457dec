// Replacement for the MinimapRadar package's MinimapItem (not the package itself): an object's icon on the map.
using UnityEngine;

namespace MinimapRadar
{
    /// <summary>
    /// Holds the map icon of its object, set in the scene. The icon shows while the item is enabled
    /// and hides while it is disabled; DestroyItem removes it for good.
    /// </summary>
    public class MinimapItem : MonoBehaviour
    {
        public GameObject icon;

        void OnEnable() { if (icon) icon.SetActive(true); }

        void OnDisable() { if (icon) icon.SetActive(false); }

        /// <summary>Removes this object's icon from the map.</summary>
        public void DestroyItem()
        {
            if (icon) Destroy(icon);
            icon = null;
        }
    }
}
