// Stand-in for Behavior Designer's task model (Task, Action, Conditional, Interrupt, BehaviorReference, attributes); not Opsive's code.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    public abstract class Task
    {
        public Behavior Owner { get; set; }
        protected GameObject gameObject => Owner != null ? Owner.gameObject : null;
        protected Transform transform => Owner != null ? Owner.transform : null;

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() => TaskStatus.Success;
        public virtual void OnEnd() { }
        public virtual void OnBehaviorComplete() { }
        public virtual void OnReset() { }

        protected T GetComponent<T>() => gameObject.GetComponent<T>();
        protected GameObject GetDefaultGameObject(GameObject go) => go == null ? gameObject : go;
        protected Coroutine StartCoroutine(IEnumerator routine) => Owner.StartCoroutine(routine);

        internal Task Copy() { var t = (Task)MemberwiseClone(); t.Owner = null; return t; }
    }

    public abstract class Action : Task { }
    public abstract class Conditional : Task { }

    // Runs its children in order; DoInterrupt stops them at once and makes the interrupt report the given status.
    public class Interrupt : Task
    {
        public List<Task> Children = new List<Task>();
        TaskStatus? interrupted;
        TaskRunner run;
        public void DoInterrupt(TaskStatus status) { interrupted = status; run?.Abort(); }
        public override void OnStart() { interrupted = null; run = new TaskRunner(Children); }
        public override TaskStatus OnUpdate() => interrupted ?? (Children.Count == 0 ? TaskStatus.Running : run.Tick());
        public override void OnEnd() { run?.Abort(); interrupted = null; }
    }

    // Runs the tasks of the external behaviours it names as a part of the owner's tree.
    public abstract class BehaviorReference : Action
    {
        public ExternalBehavior[] externalBehaviors;
        public virtual ExternalBehavior[] GetExternalBehaviors() => externalBehaviors;
        internal List<Task> subtasks = new List<Task>();
        TaskRunner run;
        public override void OnStart() => run = new TaskRunner(subtasks);
        public override TaskStatus OnUpdate() => run.Tick();
        public override void OnEnd() => run?.Abort();
    }

    // Runs a list of tasks one after another: OnStart, OnUpdate until not Running, OnEnd; stops at the first Failure.
    internal sealed class TaskRunner
    {
        readonly List<Task> tasks;
        int index;
        bool started;
        TaskStatus? result;
        public TaskRunner(List<Task> tasks) => this.tasks = tasks;
        public TaskStatus Tick()
        {
            while (result == null && index < tasks.Count)
            {
                var t = tasks[index];
                if (!started) { started = true; t.OnStart(); }
                var s = t.OnUpdate();
                if (result != null) break;
                if (s == TaskStatus.Running) return s;
                started = false;
                t.OnEnd();
                if (s == TaskStatus.Failure) result = s; else index++;
            }
            return result ??= TaskStatus.Success;
        }
        public void Abort()
        {
            if (result != null) return;
            result = TaskStatus.Inactive;
            if (started) { started = false; tasks[index].OnEnd(); }
        }
    }

    // Editor annotations: nothing reads them at run time.
    [AttributeUsage(AttributeTargets.Class)] public class TaskCategoryAttribute : Attribute { public TaskCategoryAttribute(string category) { } }
    [AttributeUsage(AttributeTargets.Class)] public class TaskDescriptionAttribute : Attribute { public TaskDescriptionAttribute(string description) { } }
    [AttributeUsage(AttributeTargets.Class)] public class TaskIconAttribute : Attribute { public TaskIconAttribute(string iconPath) { } }
    [AttributeUsage(AttributeTargets.Class)] public class HelpURLAttribute : Attribute { public HelpURLAttribute(string url) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RequiredFieldAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequiredComponentAttribute : Attribute { public RequiredComponentAttribute(Type componentType) { } }
}
