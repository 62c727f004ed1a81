// Stand-in for uFrame's IOC container: instances and mappings by type and name, [Inject] members, constructor injection (not uFrame's code).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace uFrame.IOC
{
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class InjectAttribute : Attribute
    {
        public InjectAttribute() { }
        public InjectAttribute(string name) => Name = name;
        public string Name { get; }
    }

    public interface IUFrameContainer
    {
        void RegisterInstance(Type type, object instance, string name = null);
        void RegisterInstance<T>(T instance, string name = null);
        object Resolve(Type type, string name = null);
        T Resolve<T>(string name = null);
        IEnumerable<object> ResolveAll(Type type);
        IEnumerable<T> ResolveAll<T>();
        void Inject(object obj);
        void InjectAll();
        object CreateInstance(Type type, params object[] args);
        void RegisterViewModelManager<TViewModel>(IViewModelManager<TViewModel> manager) where TViewModel : ViewModel;
        void RegisterController<TController>(TController controller) where TController : Controller;
        void RegisterViewModel<TViewModel>(TViewModel viewModel, string identifier) where TViewModel : ViewModel;
    }

    public class UFrameContainer : IUFrameContainer
    {
        readonly List<(Type type, string name, object instance)> instances = new List<(Type, string, object)>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static string Key(string name) => string.IsNullOrEmpty(name) ? null : name;

        public void RegisterInstance(Type type, object instance, string name = null)
        {
            name = Key(name);
            instances.RemoveAll(e => e.type == type && e.name == name);
            instances.Add((type, name, instance));
        }
        public void RegisterInstance<T>(T instance, string name = null) => RegisterInstance(typeof(T), instance, name);

        // An instance registered under the type and name; else, for a name, any instance of that type under the name.
        public object Resolve(Type type, string name = null)
        {
            name = Key(name);
            foreach (var e in instances) if (e.type == type && e.name == name) return e.instance;
            if (name != null) foreach (var e in instances) if (e.name == name && type.IsInstanceOfType(e.instance)) return e.instance;
            return null;
        }
        public T Resolve<T>(string name = null) => Resolve(typeof(T), name) is T t ? t : default;

        public IEnumerable<object> ResolveAll(Type type) => instances.Where(e => e.type == type).Select(e => e.instance).Distinct().ToList();
        public IEnumerable<T> ResolveAll<T>() => ResolveAll(typeof(T)).OfType<T>();

        public void Inject(object obj)
        {
            if (obj == null) return;
            for (var t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMembers(Members))
                {
                    if (!(Attribute.GetCustomAttribute(m, typeof(InjectAttribute), true) is InjectAttribute a)) continue;
                    if (m is FieldInfo f) { if (Resolve(f.FieldType, a.Name) is object v) f.SetValue(obj, v); }
                    else if (m is PropertyInfo p && p.CanWrite && p.GetIndexParameters().Length == 0) { if (Resolve(p.PropertyType, a.Name) is object v) p.SetValue(obj, v); }
                }
        }
        public void InjectAll() { foreach (var o in instances.Select(e => e.instance).Distinct().ToArray()) Inject(o); }

        // Takes the constructor with the most parameters and resolves each (the callers pass no arguments).
        public object CreateInstance(Type type, params object[] args)
        {
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            var obj = ctor == null ? Activator.CreateInstance(type, true) : ctor.Invoke(ctor.GetParameters().Select(p =>
                Resolve(p.ParameterType, p.GetCustomAttribute<InjectAttribute>()?.Name) ?? (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)).ToArray());
            Inject(obj);
            return obj;
        }

        // A manager is injected by the view model's name without "ViewModel" ([Inject("QuestJournal")] IViewModelManager).
        public void RegisterViewModelManager<TViewModel>(IViewModelManager<TViewModel> manager) where TViewModel : ViewModel
        {
            RegisterInstance<IViewModelManager>(manager, MVVMKernelExtensions.ShortName(typeof(TViewModel)));
            RegisterInstance<IViewModelManager<TViewModel>>(manager);
        }
        public void RegisterController<TController>(TController controller) where TController : Controller
        {
            RegisterInstance<Controller>(controller, typeof(TController).Name);
            RegisterInstance<TController>(controller);
        }
        public void RegisterViewModel<TViewModel>(TViewModel viewModel, string identifier) where TViewModel : ViewModel
        {
            RegisterInstance<TViewModel>(viewModel, identifier);
            RegisterInstance<ViewModel>(viewModel, identifier);
        }
    }
}
