// Stand-in for Unity's camera, canvas, renderers, animator and particle system: they keep what they are told (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum SpriteDrawMode { Simple, Sliced, Tiled }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value { get; set; }
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> cams = new List<Camera>();
        void OnEnable() { if (!cams.Contains(this)) cams.Add(this); }
        void OnDisable() => cams.Remove(this);
        public static Camera main => cams.FirstOrDefault(c => Object.Alive(c) && c.isActiveAndEnabled && c.CompareTag("MainCamera"));
        public static Camera current => main;
        public static Camera[] allCameras => cams.Where(c => Object.Alive(c) && c.isActiveAndEnabled).ToArray();
        public static int allCamerasCount => allCameras.Length;
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public float aspect => pixelHeight == 0 ? 1 : (float)pixelWidth / pixelHeight;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
        public int cullingMask { get; set; } = -1;
        public Texture targetTexture { get; set; }
        public void Render() { }
        Vector2 HalfView => new Vector2(orthographicSize * aspect, orthographicSize);
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var h = HalfView; var t = transform;
            return t.position + t.right * ((v.x * 2 - 1) * h.x) + t.up * ((v.y * 2 - 1) * h.y) + t.forward * v.z;
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var h = HalfView; var t = transform; var d = w - t.position;
            return new Vector3((Vector3.Dot(d, t.right) / h.x + 1) / 2, (Vector3.Dot(d, t.up) / h.y + 1) / 2, Vector3.Dot(d, t.forward));
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
        internal bool Sees(Bounds b)
        {
            var h = HalfView; var p = transform.position;
            return b.max.x >= p.x - h.x && b.min.x <= p.x + h.x && b.max.y >= p.y - h.y && b.min.y <= p.y + h.y;
        }
    }

    public class Skybox : Behaviour { public Material material { get; set; } }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool overrideSorting { get; set; }
        public bool pixelPerfect { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100;
        public float scaleFactor { get; set; } = 1;
        public bool isRootCanvas => transform.parent is null || transform.parent.GetComponentInParent<Canvas>() is null;
        public Canvas rootCanvas { get { var c = this; foreach (var p in GetComponentsInParent<Canvas>(true)) c = p; return c; } }
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasRenderer : Component
    {
        Color col = Color.white;
        public void SetAlpha(float a) => col.a = a;
        public float GetAlpha() => col.a;
        public void SetColor(Color c) => col = c;
        public Color GetColor() => col;
        public bool cull { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
        public Material material { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => m_Materials = new[] { value }; }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => m_Materials; set => m_Materials = value ?? new Material[0]; }
        public Material[] sharedMaterials { get => m_Materials; set => materials = value; }
        internal virtual Vector3 LocalSize => Vector3.one;
        internal virtual Vector3 LocalCenter => Vector3.zero;
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale; var z = LocalSize;
                return new Bounds(transform.TransformPoint(LocalCenter), new Vector3(Mathf.Abs(z.x * s.x), Mathf.Abs(z.y * s.y), Mathf.Abs(z.z * s.z)));
            }
        }
        public bool isVisible => m_Enabled && gameObject.activeInHierarchy && Camera.allCameras.Any(c => c.Sees(bounds));
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector3 LocalSize => m_Sprite is null ? Vector3.zero : m_Sprite.bounds.size;
        internal override Vector3 LocalCenter => m_Sprite is null ? Vector3.zero : m_Sprite.bounds.center;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public bool updateWhenOffscreen { get; set; } }

    public class RuntimeAnimatorController : Object { }
    public struct AnimatorStateInfo
    {
        internal string state; internal float time, len;
        public bool IsName(string name) => state == name || state != null && state.EndsWith("." + name);
        public int shortNameHash => Animator.StringToHash(state ?? "");
        public float normalizedTime => len > 0 ? time / len : 0;
        public float length => len;
    }
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> pars = new Dictionary<string, object>();
        string state; float stateStart;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1;
        public bool applyRootMotion { get; set; }
        public static int StringToHash(string name) { unchecked { int h = 17; foreach (var c in name) h = h * 31 + c; return h; } }
        public void SetTrigger(string name) => pars[name] = true;
        public void ResetTrigger(string name) => pars[name] = false;
        public void SetBool(string name, bool value) => pars[name] = value;
        public bool GetBool(string name) => pars.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => pars[name] = value;
        public int GetInteger(string name) => pars.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => pars[name] = value;
        public float GetFloat(string name) => pars.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) { state = stateName; stateStart = Time.time; }
        public void CrossFade(string stateName, float duration, int layer = -1) => Play(stateName);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, time = (Time.time - stateStart) * speed, len = 1 };
        public void Rebind() => pars.Clear();
    }

    public class ParticleSystem : Component
    {
        public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
        public enum MinMaxCurveMode { Constant, Curve, TwoCurves, TwoConstants }
        [Serializable]
        public struct MinMaxCurve
        {
            public MinMaxCurveMode mode; public float constantMin, constantMax, curveMultiplier;
            public MinMaxCurve(float constant) { mode = MinMaxCurveMode.Constant; constantMin = constantMax = curveMultiplier = constant; }
            public MinMaxCurve(float min, float max) { mode = MinMaxCurveMode.TwoConstants; constantMin = min; constantMax = max; curveMultiplier = max; }
            public float constant { get => constantMax; set { constantMin = constantMax = value; mode = MinMaxCurveMode.Constant; } }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        [Serializable]
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) => this.color = color;
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
        public struct MainModule
        {
            readonly ParticleSystem s; internal MainModule(ParticleSystem s) => this.s = s;
            public bool loop { get => s.m_Loop; set => s.m_Loop = value; }
            public float duration { get => s.m_Duration; set => s.m_Duration = value; }
            public bool playOnAwake { get => s.m_PlayOnAwake; set => s.m_PlayOnAwake = value; }
            public MinMaxCurve startLifetime { get => s.m_Lifetime; set => s.m_Lifetime = value; }
            public MinMaxGradient startColor { get => s.m_StartColor; set => s.m_StartColor = value; }
            public float simulationSpeed { get => s.m_Speed; set => s.m_Speed = value; }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem s; internal EmissionModule(ParticleSystem s) => this.s = s;
            public bool enabled { get => s.m_Emission; set => s.m_Emission = value; }
            public MinMaxCurve rateOverTime { get => s.m_Rate; set => s.m_Rate = value; }
            public float rateOverTimeMultiplier { get => s.m_Rate.constant; set => s.m_Rate.constant = value; }
        }
        [SerializeField] bool m_Loop = true, m_PlayOnAwake = true, m_Emission = true;
        [SerializeField] float m_Duration = 5, m_Speed = 1;
        [SerializeField] MinMaxCurve m_Lifetime = 5, m_Rate = 10;
        [SerializeField] MinMaxGradient m_StartColor = Color.white;
        bool playing, paused; float playStart;
        void Awake() { if (m_PlayOnAwake) Play(false); }
        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public float duration => m_Duration;
        public bool isPlaying => playing && !paused && (m_Loop || Time.time - playStart < m_Duration + m_Lifetime.constantMax);
        public bool isPaused => paused;
        public bool isStopped => !isPlaying && !paused;
        public bool isEmitting => isPlaying && (m_Loop || Time.time - playStart < m_Duration);
        IEnumerable<ParticleSystem> Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        public void Play(bool withChildren = true) { foreach (var p in Family(withChildren)) { if (!p.paused) p.playStart = Time.time; p.playing = true; p.paused = false; } }
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) { foreach (var p in Family(withChildren)) p.playing = p.paused = false; }
        public void Pause(bool withChildren = true) { foreach (var p in Family(withChildren)) if (p.isPlaying) p.paused = true; }
        public void Clear(bool withChildren = true) { }
        public void Simulate(float t, bool withChildren = true, bool restart = true) { }
        public bool IsAlive(bool withChildren = true) => Family(withChildren).Any(p => p.isPlaying);
    }
}
