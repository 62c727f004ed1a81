// Stand-in for Unity's MonoBehaviour, ScriptableObject, coroutines and yield instructions (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine is null) throw new NullReferenceException("routine is null");
            if (go is null || !go.activeInHierarchy || destroyed)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            UnityHost.coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine is not null && routine.owner == this) routine.Stop(); }
        public void StopAllCoroutines() { foreach (var c in UnityHost.coroutines.ToArray()) if (c.owner == this) c.Stop(); }

        public void Invoke(string methodName, float time) => UnityHost.invokes.Add(new Life.Invocation { owner = this, method = methodName, at = Time.time + time });
    }

    public class ScriptableObject : Object
    {
        internal static readonly List<ScriptableObject> live = new List<ScriptableObject>();
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            live.Add(so);
            Life.Send(so, "Awake"); Life.Send(so, "OnEnable");
            return so;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, finished, endOfFrame;
        internal int readyFrame;
        internal float resumeAt = float.NegativeInfinity, resumeAtReal = float.NegativeInfinity;
        internal Func<bool> wait;
        internal Coroutine child;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal void Stop() { done = true; UnityHost.coroutines.Remove(this); }

        internal bool Ready(bool endPhase)
        {
            if (done || endPhase != endOfFrame) return false;
            if (child is not null) return child.finished;
            if (Time.frameCount < readyFrame || Time.time < resumeAt || Time.realtimeSinceStartup < resumeAtReal) return false;
            return wait is null || wait();
        }

        internal void Step()
        {
            while (!done)
            {
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, owner); more = false; }
                if (done) return;
                if (!more) { done = finished = true; UnityHost.coroutines.Remove(this); foreach (var w in waiters.ToArray()) if (!w.done && w.child == this) w.Step(); return; }
                var y = routine.Current;
                child = null; wait = null; endOfFrame = false; resumeAt = resumeAtReal = float.NegativeInfinity; readyFrame = Time.frameCount + 1;
                switch (y)
                {
                    case WaitForSeconds ws: resumeAt = Time.time + ws.seconds; break;
                    case WaitForSecondsRealtime wr: resumeAtReal = Time.realtimeSinceStartup + wr.waitTime; break;
                    case WaitForEndOfFrame _: endOfFrame = true; readyFrame = Time.frameCount; break;
                    case Coroutine c: if (c.finished) continue; child = c; c.waiters.Add(this); break;
                    case CustomYieldInstruction cy: if (!cy.keepWaiting) continue; wait = () => !cy.keepWaiting; readyFrame = 0; break;
                    case AsyncOperation op: if (op.isDone) continue; wait = () => op.isDone; readyFrame = 0; break;
                    case IEnumerator e:
                        var n = owner.StartCoroutine(e);
                        if (n is null || n.finished) continue;
                        child = n; n.waiters.Add(this); break;
                }
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        float until = -1;
        public WaitForSecondsRealtime(float time) => waitTime = time;
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1; return false;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> p;
        public WaitUntil(Func<bool> predicate) => p = predicate;
        public override bool keepWaiting => !p();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal Action run;
        Action<AsyncOperation> onDone;
        public bool isDone => done;
        public float progress => done ? 1f : 0.9f;
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed { add { if (done) value(this); else onDone += value; } remove => onDone -= value; }
        internal void Complete() { if (done) return; run?.Invoke(); done = true; onDone?.Invoke(this); }
    }
}
