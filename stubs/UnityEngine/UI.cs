// Stand-in for the Unity engine (not Unity itself): RectTransform and the UI components as plain state. No layout, no drawing.
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>Transform of a UI object, anchored and pivoted at the centre, so the anchored position is the local one.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>UI components need a RectTransform, as in Unity (RequireComponent).</summary>
        internal static bool Needed(Type t) => t == typeof(RectTransform) || typeof(Graphic).IsAssignableFrom(t) ||
            typeof(Selectable).IsAssignableFrom(t) || t == typeof(Canvas);

        /// <summary>Turns the object's Transform into a RectTransform, keeping its place, parent and children.</summary>
        internal static RectTransform Replace(GameObject g)
        {
            if (g.components[0] is RectTransform done) return done;
            var old = g.components[0] as Transform;
            var rt = new RectTransform { go = g, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            foreach (var c in old.children) c.parentT = rt;
            rt.children.AddRange(old.children);
            g.components[0] = rt;
            old.destroyed = true;
            return rt;
        }
        internal void CopyFrom(RectTransform s) { sizeDelta = s.sizeDelta; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public class Canvas : UIBehaviour { }

    public class GraphicRaycaster : UIBehaviour { }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float _fill = 1;
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Selectable : UIBehaviour
    {
        public ColorBlock colors = new ColorBlock { normalColor = Color.white };
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn = true;
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1;
        float _value;
        public float value
        {
            get => _value;
            set => _value = Mathf.Clamp(value, Mathf.Min(minValue, maxValue), Mathf.Max(minValue, maxValue));
        }
    }
}
