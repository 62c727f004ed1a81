// Stand-in for Unity's 2D colliders: overlapping box colliders send OnTriggerEnter2D/Stay2D/Exit2D (not Unity's code).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Collider2D : Behaviour
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        [SerializeField] bool m_IsTrigger;
        [SerializeField] Vector2 m_Offset;
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 LocalSize => Vector2.zero;
        internal Rect WorldRect
        {
            get
            {
                var s = transform.lossyScale; var c = transform.TransformPoint(m_Offset);
                var w = Mathf.Abs(LocalSize.x * s.x); var h = Mathf.Abs(LocalSize.y * s.y);
                return new Rect(c.x - w / 2, c.y - h / 2, w, h);
            }
        }
        public Bounds bounds { get { var r = WorldRect; return new Bounds(new Vector3(r.center.x, r.center.y, transform.position.z), new Vector3(r.width, r.height, 0)); } }
        public bool OverlapPoint(Vector2 p) => WorldRect.Contains(p);
        public bool IsTouching(Collider2D other) => touching.Contains((this, other)) || touching.Contains((other, this));

        static bool Live(Collider2D c) => Object.Alive(c) && c.isActiveAndEnabled;
        internal static void StepTriggers()
        {
            var all = Object.FindObjectsOfType<Collider2D>().Where(Live).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    var a = all[i]; var b = all[j];
                    // As in Unity, a pair meets only when a Rigidbody2D carries one of them, and not the same one.
                    var ra = a.attachedRigidbody; var rb = b.attachedRigidbody;
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && a.WorldRect.Overlaps(b.WorldRect))
                        now.Add(touching.Contains((b, a)) ? (b, a) : (a, b));
                }
            foreach (var p in touching.ToArray())
                if (!now.Contains(p)) { touching.Remove(p); Tell(p, "OnTriggerExit2D"); }
            foreach (var p in now)
                Tell(p, touching.Add(p) ? "OnTriggerEnter2D" : "OnTriggerStay2D");
        }
        static void Tell((Collider2D a, Collider2D b) p, string msg)
        {
            if (Object.Alive(p.a) && p.a.gameObject.activeInHierarchy) p.a.gameObject.SendMessage(msg, p.b, SendMessageOptions.DontRequireReceiver);
            if (Object.Alive(p.b) && p.b.gameObject.activeInHierarchy) p.b.gameObject.SendMessage(msg, p.a, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;
        public Vector2 size { get => m_Size; set => m_Size = value; }
        internal override Vector2 LocalSize => m_Size;
    }
    public class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;
        public float radius { get => m_Radius; set => m_Radius = value; }
        internal override Vector2 LocalSize => new Vector2(m_Radius * 2, m_Radius * 2);
    }
    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] Vector2[] m_Points = { new Vector2(-.5f, -.5f), new Vector2(.5f, -.5f), new Vector2(.5f, .5f), new Vector2(-.5f, .5f) };
        public Vector2[] points { get => m_Points; set => m_Points = value; }
        public int pathCount => 1;
        internal override Vector2 LocalSize => m_Points.Length == 0 ? Vector2.zero : new Vector2(m_Points.Max(p => p.x) - m_Points.Min(p => p.x), m_Points.Max(p => p.y) - m_Points.Min(p => p.y));
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public RigidbodyType2D bodyType { get; set; }
        public bool simulated { get; set; } = true;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void MovePosition(Vector2 p) => position = p;
    }
}
