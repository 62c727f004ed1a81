// Stand-in for Unity's Transform and RectTransform hierarchy (not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> kids = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        internal void CopyLocal(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; if (this is RectTransform d && s is RectTransform r) d.CopyRect(r); }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT is not null) t = t.parentT; return t; } }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public void SetSiblingIndex(int i) { if (parentT is null) return; var k = parentT.kids; k.Remove(this); k.Insert(Math.Clamp(i, 0, k.Count), this); }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public bool IsChildOf(Transform p) { for (var t = this; t is not null; t = t.parentT) if (t == p) return true; return false; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT) || p is not null && p.IsChildOf(this)) return;
            Vector3 wp = position, wsc = lossyScale; Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            SetParentRaw(p);
            if (p is not null && !go.isAsset && !p.go.isAsset && p.go.sceneData != go.sceneData) Life.Register(go, p.go.sceneData);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p is null ? Vector3.one : p.lossyScale;
                ls = new Vector3(D(wsc.x, ps.x), D(wsc.y, ps.y), D(wsc.z, ps.z));
            }
            if (was != go.activeInHierarchy) Life.HierarchyActiveChanged(go, !was);
        }
        internal void SetParentRaw(Transform p) { parentT?.kids.Remove(this); parentT = p; p?.kids.Add(this); }
        static float D(float a, float b) => b == 0 ? a : a / b;

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part == "") continue;
                if (part == "..") { t = t.parentT; if (t is null) return null; continue; }
                Transform hit = null;
                foreach (var k in t.kids) if (k.name == part) { hit = k; break; }
                if (hit is null) return null;
                t = hit;
            }
            return t;
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 lossyScale => parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls);
        public Quaternion rotation
        {
            get => parentT is null ? lr : parentT.rotation * lr;
            set => lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 position
        {
            get => parentT is null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT is null ? value : parentT.InverseTransformPoint(value);
        }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = FromTo(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = FromTo(Vector3.up, value); }
        public Vector3 forward => rotation * Vector3.forward;
        static Quaternion FromTo(Vector3 a, Vector3 b)
        {
            a = a.normalized; b = b.normalized; var ax = Vector3.Cross(a, b);
            return ax.sqrMagnitude < 1e-12f ? (Vector3.Dot(a, b) > 0 ? Quaternion.identity : Quaternion.AngleAxis(180, Vector3.forward)) : Quaternion.AngleAxis(Vector3.Angle(a, b), ax);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(rotation) * (p - position); var s = lossyScale;
            return new Vector3(D(v.x, s.x), D(v.y, s.y), D(v.z, s.z));
        }
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        [SerializeField] Vector2 m_AnchorMin = new Vector2(.5f, .5f), m_AnchorMax = new Vector2(.5f, .5f), m_SizeDelta = new Vector2(100, 100), m_Pivot = new Vector2(.5f, .5f);

        internal void CopyRect(RectTransform r) { m_AnchorMin = r.m_AnchorMin; m_AnchorMax = r.m_AnchorMax; m_SizeDelta = r.m_SizeDelta; m_Pivot = r.m_Pivot; }
        RectTransform P => parent as RectTransform;
        Vector2 ParentSize => P is null ? new Vector2(Screen.width, Screen.height) : P.rect.size;
        // Offset of the anchor reference point from the parent's pivot, in the parent's local space.
        Vector2 AnchorRef
        {
            get
            {
                var ps = ParentSize; var pp = P is null ? new Vector2(.5f, .5f) : P.m_Pivot;
                var a = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
                return Vector2.Scale(a - pp, ps);
            }
        }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorRef;
            set { var r = AnchorRef; localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { var a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = value; var l = localPosition; l.z = value.z; localPosition = l; }
        }
        public Rect rect
        {
            get
            {
                var s = m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ParentSize);
                return new Rect(-m_Pivot.x * s.x, -m_Pivot.y * s.y, s.x, s.y);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var ps = ParentSize; int i = (int)axis; var sd = m_SizeDelta;
            sd[i] = size - ps[i] * (m_AnchorMax[i] - m_AnchorMin[i]); m_SizeDelta = sd;
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin)); corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax)); corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
    }
}
