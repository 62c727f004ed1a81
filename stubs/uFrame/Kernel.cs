// Stand-in for the uFrame kernel: boot order, system loaders, services and the event aggregator (not uFrame's code).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using UnityEngine;

namespace uFrame.Kernel
{
    using uFrame.IOC;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;

    public interface IEventAggregator
    {
        IObservable<TEvent> GetEvent<TEvent>();
        void Publish<TEvent>(TEvent evt);
    }

    public class EventAggregator : IEventAggregator
    {
        readonly Dictionary<Type, (object subject, Action<object> push)> subjects = new Dictionary<Type, (object, Action<object>)>();

        public IObservable<T> GetEvent<T>()
        {
            if (!subjects.TryGetValue(typeof(T), out var s))
            {
                var subject = new Subject<T>();
                subjects[typeof(T)] = s = (subject, o => subject.OnNext((T)o));
            }
            return (IObservable<T>)s.subject;
        }

        // Reaches the subscribers of the event's own type and of every type it derives from.
        public void Publish<T>(T evt)
        {
            var type = (object)evt == null ? typeof(T) : evt.GetType();
            foreach (var kv in subjects.ToArray()) if (kv.Key.IsAssignableFrom(type)) kv.Value.push(evt);
        }
    }

    public interface IDisposableContainer { ICollection<IDisposable> Disposer { get; } }

    public static class DisposableContainerExtensions
    {
        public static IDisposable DisposeWith(this IDisposable disposable, IDisposableContainer container)
        {
            container.Disposer.Add(disposable);
            return disposable;
        }
    }

    [AttributeUsage(AttributeTargets.Class)] public class uFrameComponentAttribute : Attribute { }

    // A MonoBehaviour that waits for the kernel: on Start (or once the kernel has booted) it is injected and gets KernelLoaded.
    public class uFrameComponent : MonoBehaviour, IDisposableContainer
    {
        readonly List<IDisposable> disposer = new List<IDisposable>();
        public ICollection<IDisposable> Disposer => disposer;
        public IObservable<T> OnEvent<T>() => uFrameKernel.EventAggregator.GetEvent<T>();
        public void Publish<T>(T evt) => uFrameKernel.EventAggregator.Publish(evt);
        public IObservable<System.Reactive.Unit> UpdateAsObservable() => UniRx.ObservableOperators.EveryUpdate(this);
        protected virtual void Start() => uFrameKernel.WhenLoaded(this);
        internal virtual void OnKernelReady() { uFrameKernel.Container.Inject(this); KernelLoaded(); }
        public virtual void KernelLoaded() { }
        protected virtual void OnDestroy()
        {
            var all = disposer.ToArray(); disposer.Clear();
            foreach (var d in all) d.Dispose();
        }
    }

    public class SystemServiceMonoBehavior : uFrameComponent
    {
        public virtual void Setup() { }
        public virtual void Loaded() { }
    }

    public interface IService { }
    public class Service : SystemServiceMonoBehavior, IService { protected virtual void OnSetup() { } }

    public class SystemLoader : MonoBehaviour
    {
        IUFrameContainer container;
        IEventAggregator aggregator;
        [Inject] public IUFrameContainer Container { get => container ?? uFrameKernel.Container; set => container = value; }
        [Inject] public IEventAggregator EventAggregator { get => aggregator ?? uFrameKernel.EventAggregator; set => aggregator = value; }
        public virtual void Load() { }
        public TViewModel CreateViewModel<TViewModel>(string identifier) where TViewModel : ViewModel
            => (TViewModel)MVVMKernelExtensions.CreateViewModel(Container, typeof(TViewModel), identifier, uFrameKernel.IsKernelLoaded);
    }

    // The kernel object: its Start boots the system loaders and services found on it and its children.
    public class uFrameKernel : MonoBehaviour
    {
        static IUFrameContainer container;
        static IEventAggregator aggregator;
        static readonly List<uFrameComponent> waiting = new List<uFrameComponent>();
        static readonly List<ViewModel> uninitialized = new List<ViewModel>();
        static uFrameKernel() => UnityHost.OnReset += () => { Instance = null; container = null; aggregator = null; IsKernelLoaded = false; waiting.Clear(); uninitialized.Clear(); };
        internal static void InitializeOnBoot(ViewModel vm) => uninitialized.Add(vm);

        public static uFrameKernel Instance { get; private set; }
        public static bool IsKernelLoaded { get; private set; }
        public static IUFrameContainer Container => container ??= new UFrameContainer();
        public static IEventAggregator EventAggregator => aggregator ??= new EventAggregator();
        public IObservable<T> OnEvent<T>() => EventAggregator.GetEvent<T>();
        public void Publish<T>(T evt) => EventAggregator.Publish(evt);

        internal static void WhenLoaded(uFrameComponent c) { if (IsKernelLoaded) Try(c.OnKernelReady, c); else waiting.Add(c); }

        protected virtual void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        protected virtual void Start()
        {
            if (IsKernelLoaded) return;
            var c = Container;
            c.RegisterInstance<uFrameKernel>(this);
            c.RegisterInstance<IUFrameContainer>(c);
            c.RegisterInstance<IEventAggregator>(EventAggregator);
            if (GetComponentInChildren<SceneManagementService>() == null) gameObject.AddComponent<SceneManagementService>();
            foreach (var loader in GetComponentsInChildren<SystemLoader>())
            {
                c.Inject(loader);
                Debug.Log("uFrameKernel: loading " + loader.GetType().Name);
                Try(loader.Load, loader);
            }
            var services = GetComponentsInChildren<SystemServiceMonoBehavior>();
            foreach (var s in services) c.RegisterInstance(s.GetType(), s);
            c.InjectAll();
            foreach (var vm in uninitialized.ToArray()) { var ctl = MVVMKernelExtensions.FindController(c, vm.GetType()); if (ctl != null) Try(() => { c.Inject(ctl); ctl.Initialize(vm); }, this); }
            uninitialized.Clear();
            foreach (var ctl in c.ResolveAll<Controller>().ToArray()) Try(ctl.Setup, this);
            foreach (var s in services) { Debug.Log("uFrameKernel: setting up " + s.GetType().Name); Try(s.Setup, s); }
            foreach (var s in services) Try(s.Loaded, s);
            IsKernelLoaded = true;
            var ready = waiting.ToArray(); waiting.Clear();
            foreach (var w in ready) if (w != null) Try(w.OnKernelReady, w);
        }

        static void Try(Action a, UnityEngine.Object context)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e, context); }
        }
    }
}
