// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent listener lists (not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<Delegate> calls = new List<Delegate>();
        internal List<Delegate> Calls => calls ??= new List<Delegate>();
        public void RemoveAllListeners() => Calls.Clear();
        internal void Add(Delegate d) { if (d != null) Calls.Add(d); }
        internal void Remove(Delegate d) { var i = Calls.LastIndexOf(d); if (i >= 0) Calls.RemoveAt(i); }
    }
    [Serializable] public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { foreach (var d in Calls.ToArray()) try { ((UnityAction)d)(); } catch (Exception e) { Debug.LogException(e); } }
    }
    [Serializable] public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 a) { foreach (var d in Calls.ToArray()) try { ((UnityAction<T0>)d)(a); } catch (Exception e) { Debug.LogException(e); } }
    }
}
