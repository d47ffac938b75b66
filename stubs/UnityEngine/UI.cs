// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: the state of the widgets the scripts use (no layout, no drawing).
// "Pointer over UI" is what the host says it is.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData { public BaseEventData(EventSystem es) { } }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem es) : base(es) { }
    }
    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector2 screenPosition;
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new();
        public static EventSystem current
        {
            get { systems.RemoveAll(s => s == null); foreach (var s in systems) if (s.isActiveAndEnabled) return s; return null; }
        }
        public GameObject currentSelectedGameObject { get; private set; }
        void OnEnable() => systems.Add(this);
        void OnDisable() => systems.Remove(this);
        public bool IsPointerOverGameObject() => Host.PointerOverUI;
        public void RaycastAll(PointerEventData data, List<RaycastResult> results)
        {
            results.Clear();
            // At most one result comes back, and it is the EventSystem's own object rather than
            // the UI element under the pointer as in Unity.
            if (Host.PointerOverUI) results.Add(new RaycastResult { gameObject = gameObject, screenPosition = data.position });
        }
        public void SetSelectedGameObject(GameObject go) => currentSelectedGameObject = go;
    }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }
    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        /// <summary>Sizes the rect to the sprite's pixel size.</summary>
        public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
            selectedColor = new Color(0.96f, 0.96f, 0.96f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1, fadeDuration = 0.1f,
        };
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public virtual void Select() => EventSystem.current?.SetSelectedGameObject(gameObject);
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
        public void SetIsOnWithoutNotify(bool value) => on = value;
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float v;
        public float minValue { get; set; } = 0;
        public float maxValue { get; set; } = 1;
        public bool wholeNumbers { get; set; }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float value { get => v; set { float n = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue); if (n == v) return; v = n; onValueChanged.Invoke(n); } }
    }

    public class Scrollbar : Selectable
    {
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode { get; set; }
        public ScreenMatchMode screenMatchMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
    }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        // Screen Space - Camera: the canvas covers the camera's view, one unit a screen pixel, kept up to date before each render.
        void OnEnable() => LateUpdate();
        /// <summary>
        /// In Screen Space - Overlay the canvas rect is left alone here, whereas Unity sizes it to
        /// the screen.
        /// </summary>
        void LateUpdate()
        {
            if (renderMode != RenderMode.ScreenSpaceCamera || worldCamera == null) return;
            // The offset is always 100 along world z here. Unity uses the canvas's planeDistance
            // (100 by default) along the direction the camera faces.
            transform.position = worldCamera.transform.position + new Vector3(0, 0, 100);
            transform.localScale = Vector3.one * (2 * worldCamera.orthographicSize / worldCamera.pixelHeight);
            ((RectTransform)transform).sizeDelta = new Vector2(worldCamera.pixelWidth, worldCamera.pixelHeight);
        }
    }
}
