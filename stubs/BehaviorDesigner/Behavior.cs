// Stand-in for Behavior Designer's Behavior/BehaviorTree components: a tree is the ordered list of tasks it is given, run on the frame loop; not Opsive's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BTask = BehaviorDesigner.Runtime.Tasks.Task;

namespace BehaviorDesigner.Runtime
{
    // The tasks and variables of one tree. A UnityEngine.Object, so that Instantiate shares it and the copy takes its own clone on Awake.
    public sealed class BehaviorSource : UnityEngine.Object
    {
        public List<BTask> Tasks = new List<BTask>();
        public List<SharedVariable> Variables = new List<SharedVariable>();
        internal Behavior owner;

        internal static BehaviorSource Copy(List<BTask> tasks, List<SharedVariable> variables, Behavior owner)
        {
            var map = new Dictionary<BTask, BTask>();
            var copy = new BehaviorSource { owner = owner, Variables = variables.Select(v => v.Copy()).ToList() };
            copy.Tasks = tasks.Select(t => copy.CopyTask(t, map)).ToList();
            return copy;
        }

        // Local variables are copied; shared ones become this copy's variable of the same name; global ones stay.
        SharedVariable CopyVariable(SharedVariable v)
        {
            if (v.IsGlobal) return v;
            if (!v.IsShared || string.IsNullOrEmpty(v.Name)) return v.Copy();
            var mine = VariableList.Get(Variables, v.Name);
            if (mine == null) Variables.Add(mine = v.Copy());
            return mine;
        }

        BTask CopyTask(BTask t, Dictionary<BTask, BTask> map)
        {
            if (t == null) return null;
            if (map.TryGetValue(t, out var done)) return done;
            var c = map[t] = t.Copy();
            foreach (var f in Fields(c.GetType()))
            {
                var v = f.GetValue(c);
                if (v is SharedVariable sv) { var n = CopyVariable(sv); if (f.FieldType.IsInstanceOfType(n)) f.SetValue(c, n); }
                else if (v is BTask bt) f.SetValue(c, CopyTask(bt, map));
                else if (v is IList l && TaskElement(f.FieldType) != null)
                {
                    var n = l is Array a ? (IList)Array.CreateInstance(a.GetType().GetElementType(), a.Length) : (IList)Activator.CreateInstance(l.GetType());
                    for (int i = 0; i < l.Count; i++) { var e = CopyTask((BTask)l[i], map); if (n is Array) n[i] = e; else n.Add(e); }
                    f.SetValue(c, n);
                }
            }
            return c;
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(BTask); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
        }

        internal static Type TaskElement(Type t)
        {
            var e = t.IsArray ? t.GetElementType() : t.IsGenericType && typeof(IList).IsAssignableFrom(t) ? t.GetGenericArguments()[0] : null;
            return e != null && typeof(BTask).IsAssignableFrom(e) ? e : null;
        }
    }

    public abstract class Behavior : MonoBehaviour
    {
        [SerializeField] BehaviorSource source;
        [SerializeField] ExternalBehavior externalBehavior;
        [field: SerializeField] public string BehaviorName { get; set; } = "Behavior";
        [field: SerializeField] public int Group { get; set; }
        [field: SerializeField] public bool StartWhenEnabled { get; set; } = true;
        [field: SerializeField] public bool PauseWhenDisabled { get; set; }
        [field: SerializeField] public bool RestartWhenComplete { get; set; }
        public TaskStatus ExecutionStatus { get; private set; } = TaskStatus.Inactive;

        BehaviorSource Source { get { if (source == null) source = new BehaviorSource { owner = this }; return source; } }
        public List<BTask> Tasks => Source.Tasks;
        public List<SharedVariable> Variables => Source.Variables;

        public ExternalBehavior ExternalBehavior
        {
            get => externalBehavior;
            set
            {
                bool was = running || paused;
                if (was) DisableBehavior();
                externalBehavior = value;
                if (value != null) source = BehaviorSource.Copy(value.Tasks, value.Variables, this);
                prepared = false;
                if (was) EnableBehavior();
            }
        }

        bool prepared, running, paused, startedOnce;
        TaskRunner runner;
        List<BTask> all = new List<BTask>();
        readonly Dictionary<string, System.Action> events0 = new Dictionary<string, System.Action>();
        readonly Dictionary<string, Delegate> events1 = new Dictionary<string, Delegate>();

        void Awake()
        {
            if (source != null && source.owner != this) source = BehaviorSource.Copy(source.Tasks, source.Variables, this);
            if (externalBehavior != null && source == null) ExternalBehavior = externalBehavior;
        }

        public void Start()
        {
            startedOnce = true;
            if (StartWhenEnabled) EnableBehavior();
        }

        void OnEnable() { if (paused) EnableBehavior(); else if (startedOnce && StartWhenEnabled) EnableBehavior(); }
        void OnDisable() => DisableBehavior(PauseWhenDisabled);
        void OnDestroy() => DisableBehavior();

        void Update()
        {
            if (!running) return;
            var r = runner;
            var s = r.Tick();
            if (r != runner || !running || s == TaskStatus.Running) return;
            running = false;
            ExecutionStatus = s;
            foreach (var t in all) t.OnBehaviorComplete();
            if (RestartWhenComplete) EnableBehavior();
        }

        public void EnableBehavior()
        {
            if (running) return;
            if (paused) { paused = false; running = true; return; }
            if (!prepared) Prepare();
            runner = new TaskRunner(Tasks);
            ExecutionStatus = TaskStatus.Running;
            running = true;
        }

        public void DisableBehavior() => DisableBehavior(false);
        public void DisableBehavior(bool pause)
        {
            if (pause) { if (running) { running = false; paused = true; } return; }
            if (!running && !paused) return;
            running = paused = false;
            runner.Abort();
            ExecutionStatus = TaskStatus.Inactive;
            foreach (var t in all) t.OnBehaviorComplete();
        }

        // Sets each task's owner, links its shared variables to the tree's (or the global) ones by name, then calls OnAwake once.
        void Prepare()
        {
            prepared = true;
            all = new List<BTask>();
            foreach (var t in Tasks) Visit(t);
            foreach (var t in all) t.OnAwake();
        }

        void Visit(BTask t)
        {
            if (t == null || all.Contains(t)) return;
            all.Add(t);
            t.Owner = this;
            if (t is BehaviorReference br && br.subtasks.Count == 0)
                foreach (var ext in br.GetExternalBehaviors() ?? new ExternalBehavior[0])
                {
                    if (ext == null) continue;
                    var copy = BehaviorSource.Copy(ext.Tasks, ext.Variables, this);
                    foreach (var v in copy.Variables) if (GetVariable(v.Name) == null) Variables.Add(v);
                    br.subtasks.AddRange(copy.Tasks);
                }
            foreach (var f in BehaviorSource.Fields(t.GetType()))
            {
                if (typeof(SharedVariable).IsAssignableFrom(f.FieldType))
                {
                    var v = (SharedVariable)f.GetValue(t);
                    if (v == null) { if (!f.FieldType.IsAbstract) f.SetValue(t, Activator.CreateInstance(f.FieldType)); continue; }
                    if (string.IsNullOrEmpty(v.Name) || !v.IsShared && !v.IsGlobal) continue;
                    var known = v.IsGlobal ? GlobalVariables.Instance.GetVariable(v.Name) : GetVariable(v.Name);
                    if (known == null) { if (v.IsGlobal) GlobalVariables.Instance.SetVariable(v.Name, v); else Variables.Add(v); }
                    else if (f.FieldType.IsInstanceOfType(known)) f.SetValue(t, known);
                }
                else if (f.GetValue(t) is BTask sub) Visit(sub);
                else if (BehaviorSource.TaskElement(f.FieldType) != null && f.GetValue(t) is IList l) foreach (BTask s in l) Visit(s);
            }
        }

        public SharedVariable GetVariable(string name) => VariableList.Get(Variables, name);
        public void SetVariable(string name, SharedVariable item) { item.IsShared = true; VariableList.Set(Variables, name, item); }

        public void RegisterEvent(string name, System.Action handler) { events0.TryGetValue(name, out var h); events0[name] = h + handler; }
        public void RegisterEvent<T>(string name, System.Action<T> handler) { events1.TryGetValue(name, out var h); events1[name] = Delegate.Combine(h, handler); }
        public void SendEvent(string name) => Raise(name, null, false);
        public void SendEvent<T>(string name, T arg) => Raise(name, arg, true);

        void Raise(string name, object arg, bool hasArg)
        {
            if (events0.TryGetValue(name, out var h0)) h0?.Invoke();
            if (!events1.TryGetValue(name, out var h1) || h1 == null) return;
            foreach (var d in h1.GetInvocationList())
            {
                var p = d.Method.GetParameters()[0].ParameterType;
                d.DynamicInvoke(hasArg && (arg == null || p.IsInstanceOfType(arg)) ? arg : p.IsValueType ? Activator.CreateInstance(p) : null);
            }
        }
    }

    public class BehaviorTree : Behavior { }
}
