// Stand-in for uFrame MVVM views: view model resolution, binding helpers, view components (not uFrame's code).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace uFrame.MVVM.Views
{
    using uFrame.Kernel;
    using uFrame.MVVM.Bindings;
    using uFrame.MVVM.Events;
    using uFrame.MVVM.Services;
    using uFrame.MVVM.ViewModels;

    // Once the kernel is loaded: injected, view model fetched (InitializeViewModel when this view made it), PreBind/Bind/AfterBind, KernelLoaded.
    public class ViewBase : uFrameComponent
    {
        [SerializeField] string _id;
        string autoId;
        ViewModel viewModel;
        bool ready, ownsModel;
        readonly List<IDisposable> bindings = new List<IDisposable>();

        public virtual Type ViewModelType => typeof(ViewModel);
        public virtual string DefaultIdentifier => null;
        internal bool HasAutoIdentifier => string.IsNullOrEmpty(_id) && string.IsNullOrEmpty(DefaultIdentifier);
        public string Identifier
        {
            get => !string.IsNullOrEmpty(_id) ? _id : !string.IsNullOrEmpty(DefaultIdentifier) ? DefaultIdentifier : autoId ??= Guid.NewGuid().ToString();
            set => _id = value;
        }
        public bool IsBound { get; private set; }
        public ViewModel ViewModelObject
        {
            get => viewModel;
            set { if (IsBound) Unbind(); viewModel = value; ownsModel = false; if (ready && value != null) BindAll(); }
        }
        internal void SetModel(ViewModel model, bool owns) { viewModel = model; ownsModel = owns; }

        public Scene ParentScene => GetComponentInParent<Scene>() ?? gameObject.scene.GetRootGameObjects().Select(g => g.GetComponentInChildren<Scene>()).FirstOrDefault(s => s != null);

        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual void Update() { }

        internal override void OnKernelReady()
        {
            uFrameKernel.Container.Inject(this);
            ready = true;
            ViewService.FetchViewModel(this);
            BindAll();
            KernelLoaded();
            Publish(new ViewCreatedEvent { View = this });
        }
        void BindAll() { PreBind(); Bind(); AfterBind(); IsBound = true; }

        protected internal virtual void InitializeViewModel(ViewModel model) { }
        protected virtual void PreBind() { }
        public virtual void Bind() { }
        public virtual void AfterBind() { }
        public virtual void Unbind()
        {
            var all = bindings.ToArray(); bindings.Clear(); IsBound = false;
            foreach (var b in all) b.Dispose();
        }
        protected override void OnDestroy()
        {
            if (IsBound) Unbind();
            base.OnDestroy();
            if (ownsModel) viewModel?.Dispose();
        }

        public IDisposable AddBinding(IDisposable binding) { bindings.Add(binding); return binding; }
        public IDisposable BindButtonToHandler(Button button, Action handler) => AddBinding(ViewBindings.OnClick(button, handler));
        public IDisposable BindToggleToHandler(Toggle toggle, Action<bool> handler) => AddBinding(ViewBindings.OnValue(toggle.onValueChanged, handler));
        public IDisposable BindSliderToHandler(Slider slider, Action<float> handler) => AddBinding(ViewBindings.OnValue(slider.onValueChanged, handler));
        public IDisposable BindButtonToCommand<T>(Button button, Signal<T> command) where T : new() => BindButtonToHandler(button, () => command.OnNext(new T()));

        // Keeps one view per view model of the collection under parent; viewFirst: the views already there fill the collection first (each reported as added).
        public IDisposable BindToViewCollection<T>(ModelCollection<T> collection, Func<ViewModel, ViewBase> createView, Action<ViewBase> added, Action<ViewBase> removed, Transform parent, bool viewFirst = false) where T : ViewModel
        {
            if (parent == null) parent = transform;
            var views = new Dictionary<ViewModel, ViewBase>();
            void Add(ViewModel vm)
            {
                if (vm == null || views.ContainsKey(vm)) return;
                var v = createView(vm);
                if (v == null) return;
                v.transform.SetParent(parent, false);
                views[vm] = v; added?.Invoke(v);
            }
            void Remove(ViewModel vm)
            {
                if (vm == null || !views.TryGetValue(vm, out var v)) return;
                views.Remove(vm); removed?.Invoke(v);
                if (v != null) Destroy(v.gameObject);
            }
            if (viewFirst)
                for (int i = 0; i < parent.childCount; i++)
                    if (parent.GetChild(i).GetComponent<ViewBase>() is ViewBase v && v != null && ViewService.FetchViewModel(v) is T vm)
                    {
                        views[vm] = v;
                        if (!collection.Contains(vm)) collection.Add(vm);
                        added?.Invoke(v);
                    }
            foreach (var vm in collection.ToArray()) Add(vm);
            NotifyCollectionChangedEventHandler h = (s, e) =>
            {
                if (e.OldItems != null) foreach (ViewModel vm in e.OldItems) Remove(vm);
                if (e.NewItems != null) foreach (ViewModel vm in e.NewItems) Add(vm);
            };
            collection.CollectionChanged += h;
            return AddBinding(Disposable.Create(() => collection.CollectionChanged -= h));
        }

        // The prefab is Resources/<view model name without "ViewModel">; it gets a <that name>View component if it has no view.
        public ViewBase InstantiateView(ViewModel model)
        {
            var name = MVVMKernelExtensions.ShortName(model.GetType());
            var prefab = Resources.Load<GameObject>(name);
            GameObject go;
            if (prefab != null) go = Instantiate(prefab, transform);
            else { go = new GameObject(name); go.transform.SetParent(transform, false); }
            var view = go.GetComponent<ViewBase>();
            if (view == null && TypeFinder.Find(name + "View", typeof(ViewBase)) is Type t) view = (ViewBase)go.AddComponent(t);
            if (view != null) view.ViewModelObject = model;
            return view;
        }
    }

    public class ViewComponent : uFrameComponent
    {
        ViewBase view;
        public ViewBase View { get => view != null ? view : view = GetComponent<ViewBase>(); set => view = value; }
        public virtual void Awake() { }
    }

    static class TypeFinder
    {
        static readonly Dictionary<(string, Type), Type> cache = new Dictionary<(string, Type), Type>();
        internal static Type Find(string name, Type baseType)
        {
            if (cache.TryGetValue((name, baseType), out var found)) return found;
            found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).FirstOrDefault(t => t.Name == name && baseType.IsAssignableFrom(t) && !t.IsAbstract);
            return cache[(name, baseType)] = found;
        }
        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}

namespace uFrame.MVVM.Bindings
{
    using uFrame.MVVM.ViewModels;
    using uFrame.MVVM.Views;

    public static class ViewBindings
    {
        internal static IDisposable OnClick(Button button, Action handler)
        {
            UnityAction call = () => handler();
            button.onClick.AddListener(call);
            return Disposable.Create(() => button.onClick.RemoveListener(call));
        }
        internal static IDisposable OnValue<T>(UnityEvent<T> evt, Action<T> handler)
        {
            UnityAction<T> call = v => handler(v);
            evt.AddListener(call);
            return Disposable.Create(() => evt.RemoveListener(call));
        }
        // Calls changed with the current value at once, then on each change (onlyWhenChanged: only when the value differs from the last).
        public static IDisposable BindProperty<T>(ViewBase view, P<T> property, Action<T> changed, bool onlyWhenChanged = true)
        {
            changed(property.Value);
            return view.AddBinding(property.Subscribe(Observer.Create<T>(v =>
            {
                if (!onlyWhenChanged || !EqualityComparer<T>.Default.Equals(property.LastValue, v)) changed(v);
            })));
        }
        public static IDisposable BindCommandExecuted<T>(ViewBase view, Signal<T> command, Action<T> executed) => view.AddBinding(command.Subscribe(Observer.Create(executed)));
        public static T EnsureComponent<T>(GameObject go) where T : Component => go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}

namespace uFrame.MVVM.Services
{
    using uFrame.Kernel;
    using uFrame.MVVM.ViewModels;
    using uFrame.MVVM.Views;

    public static class ViewService
    {
        // The view's model: the one it has, else the one registered under its identifier, else a new one (InitializeViewModel is then called).
        public static ViewModel FetchViewModel(ViewBase view)
        {
            if (view.ViewModelObject != null) return view.ViewModelObject;
            var container = uFrameKernel.Container;
            var auto = view.HasAutoIdentifier;
            var id = view.Identifier;
            if (!auto && container.Resolve(view.ViewModelType, id) is ViewModel found)
            {
                view.SetModel(found, false);
                return found;
            }
            var vm = MVVMKernelExtensions.CreateViewModel(container, view.ViewModelType, id);
            if (!auto)
            {
                container.RegisterInstance(view.ViewModelType, vm, id);
                container.RegisterInstance<ViewModel>(vm, id);
            }
            view.SetModel(vm, auto);
            view.InitializeViewModel(vm);
            return vm;
        }
    }
}

namespace uFrame.MVVM.Events
{
    public class ViewCreatedEvent { public uFrame.MVVM.Views.ViewBase View { get; set; } }
}

// In the global namespace so that files importing no uFrame namespace still find them.
public static class uFrameGlobalExtensions
{
    public static IDisposable DisposeWith(this IDisposable disposable, uFrame.Kernel.IDisposableContainer container) => uFrame.Kernel.DisposableContainerExtensions.DisposeWith(disposable, container);
    public static IDisposable BindButtonToHandler(this Button button, Action handler) => uFrame.MVVM.Bindings.ViewBindings.OnClick(button, handler);
    public static IDisposable BindButtonToHandler(this Button button, uFrame.MVVM.Views.ViewBase view, Action handler) => view.BindButtonToHandler(button, handler);
    public static IDisposable BindToggleToHandler(this Toggle toggle, Action<bool> handler) => uFrame.MVVM.Bindings.ViewBindings.OnValue(toggle.onValueChanged, handler);
    public static IDisposable BindToggleToHandler(this Toggle toggle, uFrame.MVVM.Views.ViewBase view, Action<bool> handler) => view.BindToggleToHandler(toggle, handler);
}
