// Stand-in for Unity's camera, canvas, renderers, animator and particle system: they keep what they are told (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> cams = new List<Camera>();
        void OnEnable() { if (!cams.Contains(this)) cams.Add(this); }
        void OnDisable() => cams.Remove(this);
        public static Camera main => cams.FirstOrDefault(c => Object.Alive(c) && c.isActiveAndEnabled && c.CompareTag("MainCamera"));
        public static Camera[] allCameras => cams.Where(c => Object.Alive(c) && c.isActiveAndEnabled).ToArray();
        public float orthographicSize { get; set; } = 5;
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
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Camera worldCamera { get; set; }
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
        public int sortingOrder { get; set; }
        public Material material { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => m_Materials = new[] { value }; }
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
        internal override Vector3 LocalSize => m_Sprite is null ? Vector3.zero : m_Sprite.bounds.size;
        internal override Vector3 LocalCenter => m_Sprite is null ? Vector3.zero : m_Sprite.bounds.center;
    }
    public class SkinnedMeshRenderer : Renderer { public bool updateWhenOffscreen { get; set; } }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> pars = new Dictionary<string, object>();
        public void SetTrigger(string name) => pars[name] = true;
        public void ResetTrigger(string name) => pars[name] = false;
        public void SetBool(string name, bool value) => pars[name] = value;
    }

    public class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) => this.constant = constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        public struct EmissionModule
        {
            readonly ParticleSystem s; internal EmissionModule(ParticleSystem s) => this.s = s;
            public MinMaxCurve rateOverTime { get => s.m_Rate; set => s.m_Rate = value; }
        }
        [SerializeField] bool m_Loop = true, m_PlayOnAwake = true;
        [SerializeField] float m_Duration = 5;
        [SerializeField] MinMaxCurve m_Lifetime = 5, m_Rate = 10;
        bool playing; float playStart;
        void Awake() { if (m_PlayOnAwake) Play(false); }
        public EmissionModule emission => new EmissionModule(this);
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool isPlaying => playing && (m_Loop || Time.time - playStart < m_Duration + m_Lifetime.constant);
        IEnumerable<ParticleSystem> Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        public void Play(bool withChildren = true) { foreach (var p in Family(withChildren)) { p.playStart = Time.time; p.playing = true; } }
        public void Stop(bool withChildren = true) { foreach (var p in Family(withChildren)) p.playing = false; }
        public bool IsAlive(bool withChildren = true) => Family(withChildren).Any(p => p.isPlaying);
    }
}
