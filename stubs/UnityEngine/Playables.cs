// Stand-in for Unity's Playables/Timeline base types that custom clips derive from (not Unity's code).
using System;

namespace UnityEngine
{
    public struct PropertyName { }
    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(PropertyName id, out bool idValid);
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
    public interface IPlayableBehaviour { }

    // Graphs come from a playing timeline, which the stand-in has not: a graph resolves no exposed reference.
    public struct PlayableGraph
    {
        public IExposedPropertyTable GetResolver() => null;
    }

    public struct Playable
    {
        internal object behaviour;
    }

    public struct ScriptPlayable<T> where T : class, IPlayableBehaviour, new()
    {
        Playable p;
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0) =>
            new ScriptPlayable<T> { p = new Playable { behaviour = template is null ? new T() : (T)Cloner.CopyObject(template) } };
        public T GetBehaviour() => (T)p.behaviour;
        public static implicit operator Playable(ScriptPlayable<T> s) => s.p;
    }

    [Serializable]
    public abstract class PlayableBehaviour : IPlayableBehaviour { }

    [Serializable]
    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
}

namespace UnityEngine.Timeline
{
    public enum ClipCaps { None = 0 }
    public interface ITimelineClipAsset { ClipCaps clipCaps { get; } }
}
