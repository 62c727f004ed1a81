// Stand-in for Unity UI and EventSystems: components hold their values and raise their events, drawing nothing (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public InputButton button { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        public static EventSystem current { get => systems.LastOrDefault(s => Object.Alive(s)); set { if (value is null) return; systems.Remove(value); systems.Add(value); } }
        protected override void OnEnable() { current = this; }
        protected override void OnDisable() { systems.Remove(this); }

        // UI raycast: every raycast-target graphic whose screen rect holds the point, topmost first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var order = new Dictionary<GameObject, int>();
            int n = 0;
            foreach (var root in UnityHost.objects.Where(g => g.transform.parent is null && g.activeInHierarchy).ToArray())
                foreach (var t in root.GetComponentsInChildren<Transform>()) order[t.gameObject] = n++;
            var hits = new List<(UnityEngine.UI.Graphic g, int canvasOrder, int index)>();
            foreach (var g in Object.FindObjectsOfType<UnityEngine.UI.Graphic>())
            {
                if (!g.raycastTarget || !g.isActiveAndEnabled || !g.IsRaycastable() || !order.TryGetValue(g.gameObject, out var idx)) continue;
                var c = new Vector3[4]; g.rectTransform.GetWorldCorners(c);
                var p = eventData.position;
                if (p.x < c[0].x || p.x > c[2].x || p.y < c[0].y || p.y > c[2].y) continue;
                hits.Add((g, g.canvas ? g.canvas.sortingOrder : 0, idx));
            }
            foreach (var h in hits.OrderByDescending(h => h.canvasOrder).ThenByDescending(h => h.index))
                raycastResults.Add(new RaycastResult { gameObject = h.g.gameObject });
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public virtual Material material { get => m_Material ??= new Material(Shader.Find("UI/Default")); set => m_Material = value; }
        public RectTransform rectTransform => transform as RectTransform ?? Life.MakeRect(gameObject);
        public Canvas canvas { get { var cs = GetComponentsInParent<Canvas>(); return cs.FirstOrDefault(c => c.isActiveAndEnabled) ?? cs.FirstOrDefault(); } }
        public virtual void SetNativeSize() { }
        internal bool IsRaycastable()
        {
            for (var t = transform; t is not null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g is not null && g.enabled) { if (!g.blocksRaycasts) return false; if (g.ignoreParentGroups) return true; }
            }
            return true;
        }
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public override void SetNativeSize() { if (m_Sprite is not null) rectTransform.sizeDelta = m_Sprite.rect.size; }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public bool resizeTextForBestFit { get; set; }
    }

    // Rough text metrics for layout questions (preferred height): average glyph width half the font size.
    internal static class TextLayout
    {
        internal static string Plain(string s) => System.Text.RegularExpressions.Regex.Replace(s ?? "", "<[^>]*>", "");
        internal static float Height(string s, float size, float spacing, float wrapWidth)
        {
            int lines = 0; var perLine = wrapWidth > 0 ? Math.Max(1, (int)(wrapWidth / (size * 0.5f))) : int.MaxValue;
            foreach (var l in Plain(s).Split('\n')) lines += Math.Max(1, (l.Length + perLine - 1) / perLine);
            return lines * size * 1.2f * spacing;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t is not null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g is not null && g.enabled) { if (!g.interactable) return false; if (g.ignoreParentGroups) break; }
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) m_OnClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();
        // In Unity the scene file links a toggle to its group; here the code that builds a scene does.
        public ToggleGroup group
        {
            get => m_Group;
            set { m_Group?.UnregisterToggle(this); m_Group = value; if (value is not null && IsActive()) { value.RegisterToggle(this); if (m_IsOn) value.NotifyToggleOn(this); } }
        }
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);
        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group is not null && m_Group.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || !m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff) { m_IsOn = true; m_Group.NotifyToggleOn(this, notify); }
            }
            if (notify) onValueChanged.Invoke(m_IsOn);
        }
        protected override void OnEnable() { if (m_Group is not null) { m_Group.RegisterToggle(this); if (m_IsOn) m_Group.NotifyToggleOn(this); } }
        protected override void OnDisable() { m_Group?.UnregisterToggle(this); }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        [NonSerialized] readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }
        public void RegisterToggle(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
        public void UnregisterToggle(Toggle t) => toggles.Remove(t);
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (var t in toggles.ToArray()) if (t != toggle) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
        }
        public bool AnyTogglesOn() => toggles.Any(t => t.isOn);
        public void SetAllTogglesOff(bool sendCallback = true)
        {
            var old = m_AllowSwitchOff; m_AllowSwitchOff = true;
            foreach (var t in toggles.ToArray()) if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            m_AllowSwitchOff = old;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        // The default range, 0 to 1.
        [SerializeField] float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();
        public virtual float value
        {
            get => m_Value;
            set
            {
                var v = Mathf.Clamp01(value);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Size = 0.2f;
        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        [SerializeField] Vector2 m_Normalized = new Vector2(0, 1);
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public Vector2 velocity { get; set; }
        public void StopMovement() => velocity = Vector2.zero;
        public Vector2 normalizedPosition
        {
            get => m_Normalized;
            set
            {
                var v = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
                if (v == m_Normalized) return;
                m_Normalized = v;
                m_OnValueChanged.Invoke(v);
            }
        }
        public float verticalNormalizedPosition { get => m_Normalized.y; set => normalizedPosition = new Vector2(m_Normalized.x, value); }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public string text
        {
            get => m_Text;
            set
            {
                var v = value ?? "";
                if (v == m_Text) return;
                m_Text = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
