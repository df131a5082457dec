// Stand-in for the Unity engine (not Unity itself): RectTransform, UnityEvent and the UI components as plain state. No layout, no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    /// <summary>Transform of a UI object. Sizes and anchors are in the parent rectangle (the screen for a root).</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);

        Vector2 ParentSize => parentT is RectTransform p ? new Vector2(p.rect.width, p.rect.height) : Vector2.zero;
        Vector2 AnchorPoint
        {
            get
            {
                if (!(parentT is RectTransform p)) return Vector2.zero;
                Rect r = p.rect;
                return new Vector2(r.x + r.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
                                   r.y + r.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
            }
        }
        public Rect rect
        {
            get
            {
                Vector2 ps = ParentSize;
                float w = sizeDelta.x + ps.x * (anchorMax.x - anchorMin.x), h = sizeDelta.y + ps.y * (anchorMax.y - anchorMin.y);
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorPoint;
            set { Vector2 a = AnchorPoint; localPosition = new Vector3(a.x + value.x, a.y + value.y, localPosition.z); }
        }

        /// <summary>UI components need a RectTransform, as in Unity (RequireComponent).</summary>
        internal static bool Needed(Type t) => t == typeof(RectTransform) || typeof(Graphic).IsAssignableFrom(t) ||
            typeof(Selectable).IsAssignableFrom(t) || t == typeof(Canvas) || t == typeof(ScrollRect);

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
        internal void CopyFrom(RectTransform s) { sizeDelta = s.sizeDelta; anchorMin = s.anchorMin; anchorMax = s.anchorMax; pivot = s.pivot; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => calls.Add(a);
        public void RemoveListener(UnityAction a) => calls.Remove(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var a in calls.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => calls.Add(a);
        public void RemoveListener(UnityAction<T0> a) => calls.Remove(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg) { foreach (var a in calls.ToArray()) a(arg); }
    }
}

namespace UnityEngine.UI
{
    public class Canvas : UIBehaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public float scaleFactor = 1;
        public bool overrideSorting;
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight, scaleFactor = 1;
    }

    public class GraphicRaycaster : UIBehaviour { public bool ignoreReversedGraphics = true; }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color = new Color(color.r, color.g, color.b, alpha);
    }

    public class MaskableGraphic : Graphic { public bool maskable = true; }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public bool supportRichText = true, resizeTextForBestFit;
        public float lineSpacing = 1;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite, overrideSprite;
        public Type type;
        public FillMethod fillMethod = FillMethod.Radial360;
        public bool preserveAspect, fillClockwise = true;
        public int fillOrigin;
        float _fill = 1;
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic { public Texture texture; public Rect uvRect = new Rect(0, 0, 1, 1); }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
            selectedColor = new Color(0.96f, 0.96f, 0.96f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1, fadeDuration = 0.1f
        };
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        /// <summary>Interactable, and no CanvasGroup above it turns interaction off.</summary>
        public bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable) return false;
                if (g != null && g.ignoreParentGroups) break;
            }
            return true;
        }
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>A click reaches onClick only when the button is active and interactable, as in Unity.</summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        bool _on = true;
        public bool isOn { get => _on; set { if (_on == value) return; _on = value; if (graphic != null) graphic.enabled = value; onValueChanged.Invoke(value); } }
        public void SetIsOnWithoutNotify(bool value) { _on = value; if (graphic != null) graphic.enabled = value; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && IsInteractable()) isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1;
        public bool wholeNumbers;
        float _value;
        public float value
        {
            get => _value;
            set
            {
                float v = Mathf.Clamp(value, Mathf.Min(minValue, maxValue), Mathf.Max(minValue, maxValue));
                if (wholeNumbers) v = Mathf.Round(v);
                if (_value == v) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
        public float normalizedValue { get => maxValue == minValue ? 0 : Mathf.InverseLerp(minValue, maxValue, value); set => this.value = Mathf.Lerp(minValue, maxValue, value); }
        public void SetValueWithoutNotify(float v) => _value = Mathf.Clamp(v, Mathf.Min(minValue, maxValue), Mathf.Max(minValue, maxValue));
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true;
        public Vector2 normalizedPosition, velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public float horizontalNormalizedPosition { get => normalizedPosition.x; set => normalizedPosition = new Vector2(value, normalizedPosition.y); }
        public float verticalNormalizedPosition { get => normalizedPosition.y; set => normalizedPosition = new Vector2(normalizedPosition.x, value); }
    }
}
