// Stand-in for Behavior Designer's shared variables, global variables, external behaviours and variable synchroniser; not Opsive's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using BTask = BehaviorDesigner.Runtime.Tasks.Task;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public string Name { get; set; }
        public bool IsShared { get; set; }
        public bool IsGlobal { get; set; }
        public bool IsNone => (IsShared || IsGlobal) && string.IsNullOrEmpty(Name);
        public abstract object GetValue();
        public abstract void SetValue(object value);
        internal SharedVariable Copy()
        {
            var v = (SharedVariable)MemberwiseClone();
            if (GetValue() is IList l && !(l is Array)) v.SetValue(Activator.CreateInstance(l.GetType(), l));
            return v;
        }
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        public T Value { get; set; }
        public override object GetValue() => Value;
        public override void SetValue(object value) => Value = value == null ? default : value is T t ? t : (T)Convert.ChangeType(value, typeof(T));
        public override string ToString() => Value == null ? "(null)" : Value.ToString();
    }

    public class SharedGameObject : SharedVariable<GameObject> { public static implicit operator SharedGameObject(GameObject v) => new SharedGameObject { Value = v }; }
    public class SharedGameObjectList : SharedVariable<List<GameObject>> { public SharedGameObjectList() => Value = new List<GameObject>(); public static implicit operator SharedGameObjectList(List<GameObject> v) => new SharedGameObjectList { Value = v }; }
    public class SharedString : SharedVariable<string> { public static implicit operator SharedString(string v) => new SharedString { Value = v }; }
    public class SharedStringList : SharedVariable<List<string>> { public SharedStringList() => Value = new List<string>(); public static implicit operator SharedStringList(List<string> v) => new SharedStringList { Value = v }; }
    public class SharedInt : SharedVariable<int> { public static implicit operator SharedInt(int v) => new SharedInt { Value = v }; }
    public class SharedFloat : SharedVariable<float> { public static implicit operator SharedFloat(float v) => new SharedFloat { Value = v }; }
    public class SharedBool : SharedVariable<bool> { public static implicit operator SharedBool(bool v) => new SharedBool { Value = v }; }
    public class SharedVector3 : SharedVariable<Vector3> { public static implicit operator SharedVector3(Vector3 v) => new SharedVector3 { Value = v }; }
    public class SharedVector3List : SharedVariable<List<Vector3>> { public SharedVector3List() => Value = new List<Vector3>(); public static implicit operator SharedVector3List(List<Vector3> v) => new SharedVector3List { Value = v }; }
    public class SharedRect : SharedVariable<Rect> { public static implicit operator SharedRect(Rect v) => new SharedRect { Value = v }; }
    public class SharedColor : SharedVariable<Color> { public static implicit operator SharedColor(Color v) => new SharedColor { Value = v }; }

    static class VariableList
    {
        internal static SharedVariable Get(List<SharedVariable> list, string name) => list.Find(v => v.Name == name);
        internal static void Set(List<SharedVariable> list, string name, SharedVariable item)
        {
            item.Name = name;
            int i = list.FindIndex(v => v.Name == name);
            if (i >= 0) list[i] = item; else list.Add(item);
        }
    }

    public class GlobalVariables : ScriptableObject
    {
        static GlobalVariables instance;
        public static GlobalVariables Instance => instance != null ? instance : instance = CreateInstance<GlobalVariables>();
        public List<SharedVariable> Variables = new List<SharedVariable>();
        public SharedVariable GetVariable(string name) => VariableList.Get(Variables, name);
        public void SetVariable(string name, SharedVariable item) { item.IsGlobal = true; VariableList.Set(Variables, name, item); }
    }

    // A tree kept apart from any object (editor asset in Behavior Designer): its tasks and variables are copied into each tree that uses it.
    public class ExternalBehavior : ScriptableObject
    {
        public List<BTask> Tasks = new List<BTask>();
        public List<SharedVariable> Variables = new List<SharedVariable>();
    }

    public enum UpdateIntervalType { EveryFrame, SpecifySeconds, Manual }

    // One value copied between a tree variable and a component member (property or field) or another tree's variable.
    [Serializable]
    public class SynchronizedVariable
    {
        public bool setVariable;
        public Behavior behavior;
        public string variableName;
        public bool global;
        public Component targetComponent;
        public string targetName;
        public bool targetGlobal;
    }

    public class VariableSynchronizer : MonoBehaviour
    {
        [field: SerializeField] public UpdateIntervalType UpdateInterval { get; set; } = UpdateIntervalType.EveryFrame;
        [field: SerializeField] public float UpdateIntervalSeconds { get; set; }
        public List<SynchronizedVariable> synchronizedVariables = new List<SynchronizedVariable>();
        float nextTick;

        void Update()
        {
            if (UpdateInterval == UpdateIntervalType.EveryFrame || UpdateInterval == UpdateIntervalType.SpecifySeconds && Time.time >= nextTick)
            {
                nextTick = Time.time + UpdateIntervalSeconds;
                Tick();
            }
        }

        public void Tick()
        {
            foreach (var s in synchronizedVariables)
            {
                var v = s.global ? GlobalVariables.Instance.GetVariable(s.variableName) : s.behavior?.GetVariable(s.variableName);
                if (v == null || s.targetComponent == null) continue;
                if (s.targetComponent is Behavior tb)
                {
                    var t = s.targetGlobal ? GlobalVariables.Instance.GetVariable(s.targetName) : tb.GetVariable(s.targetName);
                    if (t == null) continue;
                    if (s.setVariable) v.SetValue(t.GetValue()); else t.SetValue(v.GetValue());
                    continue;
                }
                const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var type = s.targetComponent.GetType();
                var p = type.GetProperty(s.targetName, F);
                var f = p == null ? type.GetField(s.targetName, F) : null;
                if (s.setVariable) v.SetValue(p != null ? p.GetValue(s.targetComponent) : f?.GetValue(s.targetComponent));
                else if (p != null) p.SetValue(s.targetComponent, v.GetValue());
                else f?.SetValue(s.targetComponent, v.GetValue());
            }
        }
    }
}
