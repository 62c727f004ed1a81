// Stand-in for Unity's Playables/Timeline base types that custom clips derive from (not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct PropertyName : IEquatable<PropertyName>
    {
        readonly string n;
        public PropertyName(string name) => n = name;
        public static implicit operator PropertyName(string name) => new PropertyName(name);
        public bool Equals(PropertyName o) => n == o.n;
        public override bool Equals(object o) => o is PropertyName p && Equals(p);
        public override int GetHashCode() => n?.GetHashCode() ?? 0;
        public override string ToString() => n;
    }
    public interface IExposedPropertyTable
    {
        void SetReferenceValue(PropertyName id, Object value);
        Object GetReferenceValue(PropertyName id, out bool idValid);
        void ClearReferenceValue(PropertyName id);
    }
    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;
        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null) { var v = resolver.GetReferenceValue(exposedName, out bool ok); if (ok) return v as T; }
            return defaultValue as T;
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }
    public struct FrameData { public float deltaTime; public float weight; }
    public interface IPlayableAsset { Playable CreatePlayable(PlayableGraph graph, GameObject owner); double duration { get; } }
    public interface IPlayableBehaviour { }

    internal class ExposedTable : IExposedPropertyTable
    {
        readonly Dictionary<PropertyName, Object> refs = new Dictionary<PropertyName, Object>();
        public void SetReferenceValue(PropertyName id, Object value) => refs[id] = value;
        public Object GetReferenceValue(PropertyName id, out bool idValid) { idValid = refs.TryGetValue(id, out var v); return v; }
        public void ClearReferenceValue(PropertyName id) => refs.Remove(id);
    }

    public struct PlayableGraph
    {
        IExposedPropertyTable resolver;
        public static PlayableGraph Create() => new PlayableGraph { resolver = new ExposedTable() };
        public static PlayableGraph Create(string name) => Create();
        public IExposedPropertyTable GetResolver() => resolver;
        public void SetResolver(IExposedPropertyTable value) => resolver = value;
        public bool IsValid() => resolver != null;
    }

    public struct Playable
    {
        internal object behaviour;
        internal PlayableGraph graph;
        public static Playable Null => default;
        public bool IsValid() => behaviour != null;
        public PlayableGraph GetGraph() => graph;
    }

    public struct ScriptPlayable<T> where T : class, IPlayableBehaviour, new()
    {
        Playable p;
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => Make(graph, new T());
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0) => Make(graph, template is null ? new T() : (T)Cloner.CopyObject(template));
        static ScriptPlayable<T> Make(PlayableGraph graph, T b)
        {
            var s = new ScriptPlayable<T> { p = new Playable { behaviour = b, graph = graph } };
            (b as PlayableBehaviour)?.OnPlayableCreate(s);
            return s;
        }
        public T GetBehaviour() => (T)p.behaviour;
        public bool IsValid() => p.IsValid();
        public PlayableGraph GetGraph() => p.graph;
        public static implicit operator Playable(ScriptPlayable<T> s) => s.p;
    }

    [Serializable]
    public abstract class PlayableBehaviour : IPlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable) { }
        public virtual void OnGraphStop(Playable playable) { }
        public virtual void OnPlayableCreate(Playable playable) { }
        public virtual void OnPlayableDestroy(Playable playable) { }
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
        public virtual void OnBehaviourPause(Playable playable, FrameData info) { }
        public virtual void PrepareFrame(Playable playable, FrameData info) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
    }

    [Serializable]
    public abstract class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
        public virtual double duration => 1.0;
    }
}

namespace UnityEngine.Timeline
{
    [Flags] public enum ClipCaps { None = 0, Looping = 1, Extrapolation = 2, ClipIn = 4, SpeedMultiplier = 8, Blending = 16, All = 31 }
    public interface ITimelineClipAsset { ClipCaps clipCaps { get; } }
}
