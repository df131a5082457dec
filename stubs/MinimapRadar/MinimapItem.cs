// Replacement for the MinimapRadar package's MinimapItem (not the package itself): an object's icon on the map.
using UnityEngine;

namespace MinimapRadar
{
    /// <summary>
    /// Holds the map icon of its object: the icon set in the scene, or a copy of iconPrefab made at
    /// Start. The icon follows the object while the item is enabled and hides while it is disabled;
    /// DestroyItem removes it for good.
    /// </summary>
    public class MinimapItem : MonoBehaviour
    {
        public GameObject icon;
        public GameObject iconPrefab;
        public Transform iconParent;
        public float iconHeight = 50;
        public bool rotateWithItem;

        bool removed;

        void Start()
        {
            if (icon == null && iconPrefab != null && !removed)
            {
                icon = Instantiate(iconPrefab, iconParent);
                icon.SetActive(enabled);
                Follow();
            }
        }

        void OnEnable() { if (icon) icon.SetActive(true); }

        void OnDisable() { if (icon) icon.SetActive(false); }

        void LateUpdate() => Follow();

        void Follow()
        {
            if (!icon) return;
            var p = transform.position;
            icon.transform.position = new Vector3(p.x, p.y + iconHeight, p.z);
            if (rotateWithItem) icon.transform.rotation = Quaternion.Euler(90, transform.eulerAngles.y, 0);
        }

        /// <summary>Removes this object's icon from the map.</summary>
        public void DestroyItem()
        {
            removed = true;
            if (icon) Destroy(icon);
            icon = null;
        }
    }
}
