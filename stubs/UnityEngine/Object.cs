// Stand-in for Unity's Object/GameObject/Component model (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int nextId;
        [NonSerialized] internal int id = --nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objName;
        public string name
        {
            get => this is Component c && c.go is not null ? c.go.name : objName ?? "";
            set { if (this is Component c && c.go is not null) c.go.name = value; else objName = value; }
        }
        public int GetInstanceID() => id;
        internal static bool Alive(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) { bool la = Alive(a), lb = Alive(b); return la && lb ? ReferenceEquals(a, b) : la == lb; }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && !Alive(this);
        public override int GetHashCode() => id;
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj, float t = 0f) { if (Alive(obj)) Life.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : target as GameObject;
            if (go is null) return;
            var root = go.transform.root.gameObject;
            SceneManager.Move(root, SceneManager.DontDestroyScene);
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, false, position, rotation);

        static IEnumerable<Object> Live(Type t, bool includeInactive)
        {
            foreach (var go in UnityHost.objects.ToArray())
            {
                if (!Alive(go) || (!includeInactive && !go.activeInHierarchy)) continue;
                if (t.IsAssignableFrom(typeof(GameObject))) yield return go;
                foreach (var c in go.comps.ToArray())
                    if (Alive(c) && t.IsInstanceOfType(c) && (includeInactive || c is not Behaviour b || b.enabled)) yield return c;
            }
            foreach (var so in ScriptableObject.live.ToArray()) if (Alive(so) && t.IsInstanceOfType(so)) yield return so;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)Live(typeof(T), false).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Live(typeof(T), false).Cast<T>().ToArray();
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => Live(typeof(T), includeInactive).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool selfActive = true, isAsset;
        internal SceneData sceneData;
        string tagName = "Untagged";

        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components) : this(name, false, components.Contains(typeof(RectTransform)))
        {
            foreach (var t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }
        internal GameObject(string name, bool asset, bool rect)
        {
            this.name = name; isAsset = asset;
            var tr = rect ? new RectTransform() : new Transform();
            tr.go = this; comps.Add(tr);
            if (!asset) { sceneData = SceneManager.ActiveData; UnityHost.objects.Add(this); }
        }

        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => !isAsset && !destroyed && selfActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public int layer { get; set; }
        public string tag { get => tagName; set => tagName = value ?? "Untagged"; }
        public Scene scene => new Scene(sceneData);
        public bool CompareTag(string t) => tagName == t;

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy; selfActive = value;
            if (was != activeInHierarchy) Life.HierarchyActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) is null && !rc.m_Type0.IsAbstract) AddComponent(rc.m_Type0);
            if (type == typeof(RectTransform)) return Life.MakeRect(this);
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            if (Attribute.IsDefined(type, typeof(DisallowMultipleComponent), true) && GetComponent(type) is Component had) return had;
            var c = Life.Create(type, this);
            Life.Attached(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t && !c.destroyed) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        public T[] GetComponents<T>() => comps.Where(c => !c.destroyed).OfType<T>().ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var k in transform.kids.ToArray()) foreach (var g in k.gameObject.Tree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) { foreach (var g in Tree(includeInactive)) { var c = g.GetComponent<T>(); if (c != null) return c; } return default; }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        IEnumerable<GameObject> Up(bool includeInactive) { for (var t = transform; t is not null; t = t.parent) if (includeInactive || t.gameObject.activeInHierarchy) yield return t.gameObject; }
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) { foreach (var g in Up(includeInactive)) { var c = g.GetComponent<T>(); if (c != null) return c; } return default; }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => Up(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            if (activeInHierarchy) foreach (var c in comps.ToArray()) if (c is MonoBehaviour && Alive(c)) got |= Life.Send(c, methodName, value, true);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            foreach (var g in Tree(false).ToArray()) foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour && Alive(c)) got |= Life.Send(c, methodName, parameter, true);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError($"BroadcastMessage {methodName} has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var r in UnityHost.objects.ToArray())
                    if (r.transform.parent is null && r.name == parts[0] && r.activeInHierarchy)
                    {
                        var t = parts.Length == 1 ? r.transform : r.transform.Find(parts[1]);
                        if (t is not null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return UnityHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) => UnityHost.objects.FirstOrDefault(g => g.tagName == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => UnityHost.objects.Where(g => g.tagName == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, started;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.CompareTag(t);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && go is not null && go.activeInHierarchy && !destroyed) Life.Send(this, value ? "OnEnable" : "OnDisable");
                if (value) Life.QueueStart(this);
            }
        }
        public bool isActiveAndEnabled => m_Enabled && awoken && go is not null && go.activeInHierarchy;
    }

    // Copies an object tree as Instantiate does: serialized fields only, references inside the copied tree remapped.
    static class Cloner
    {
        internal static Object Clone(Object orig, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (!Object.Alive(orig)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var srcGo = orig is Component oc ? oc.gameObject : orig as GameObject;
            if (srcGo is null)
            {
                var o = (Object)New(orig.GetType());
                map[orig] = o; CopyFields(orig, o, map); o.name = orig.name + "(Clone)";
                if (o is ScriptableObject so) ScriptableObject.live.Add(so);
                return o;
            }
            var copy = CopyTree(srcGo, map);
            foreach (var kv in map.ToArray()) if (kv.Key is Component sc && sc is not Transform) CopyFields(sc, (Object)kv.Value, map);
            copy.name = srcGo.name + "(Clone)";
            var t = copy.transform; var st = srcGo.transform;
            if (parent is not null)
            {
                t.SetParentRaw(parent);
                if (worldStays) { t.position = st.position; t.rotation = st.rotation; }
            }
            else { t.localPosition = st.position; t.localRotation = st.rotation; t.localScale = st.lossyScale; }
            if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
            Life.Register(copy, parent is not null ? parent.gameObject.sceneData : SceneManager.ActiveData);
            if (copy.activeInHierarchy) Life.HierarchyActiveChanged(copy, true);
            return (Object)map[orig];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, true, src.transform is RectTransform) { selfActive = src.selfActive, layer = src.layer, tag = src.tag };
            map[src] = g;
            var t = g.transform; var st = src.transform;
            map[st] = t;
            t.CopyLocal(st);
            foreach (var c in src.comps) if (c is not Transform && Object.Alive(c)) { var n = Life.Create(c.GetType(), g); map[c] = n; }
            foreach (var k in st.kids) if (Object.Alive(k.gameObject)) CopyTree(k.gameObject, map).transform.SetParentRaw(t);
            return g;
        }

        internal static object CopyObject(object src) { if (src is null) return null; var n = New(src.GetType()); CopyFields(src, n, new Dictionary<object, object>(ReferenceEqualityComparer.Instance)); return n; }

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); } catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static bool EngineType(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TMPro");

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType && t.Namespace == "System.Collections.Generic") return false;
            return EngineType(t) || t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    bool engine = EngineType(t);
                    if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) continue;
                    f.SetValue(dst, engine && !Serializable(f.FieldType) ? f.GetValue(src) : Value(f.GetValue(src), map, depth));
                }
        }

        static object Value(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object u: return map.TryGetValue(u, out var m) ? m : u;
                case string _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Value(a.GetValue(i), map, depth), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(Value(e, map, depth));
                    return nl;
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || EngineType(t) && t.IsValueType) return v;
            if (depth >= 10 || !Serializable(t)) return t.IsValueType ? v : null;
            var n = t.IsValueType ? RuntimeHelpers.GetUninitializedObject(t) : New(t);
            CopyFields(v, n, map, depth + 1);
            return n;
        }
    }
}
