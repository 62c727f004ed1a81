// Stand-in for Unity's 2D colliders: overlapping box colliders send OnTriggerEnter2D/Stay2D/Exit2D (not Unity's code).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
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
        public bool OverlapPoint(Vector2 p) => WorldRect.Contains(p);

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
    // Keeps Unity's default shape, a unit square.
    public class PolygonCollider2D : Collider2D { internal override Vector2 LocalSize => Vector2.one; }

    public class Rigidbody2D : Component { }
}
