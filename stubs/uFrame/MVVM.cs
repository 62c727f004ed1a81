// Stand-in for uFrame MVVM: view models, P<T> properties, Signal<T> commands, collections, controllers, managers (not uFrame's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;

namespace uFrame.MVVM
{
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.MVVM.ViewModels;

    public interface IJSonSerializable
    {
        string Serialize();
        void Deserialize(string json);
    }

    public abstract class Controller : IDisposableContainer
    {
        IEventAggregator aggregator;
        IUFrameContainer container;
        readonly List<IDisposable> disposer = new List<IDisposable>();
        [Inject] public IEventAggregator EventAggregator { get => aggregator ?? uFrameKernel.EventAggregator; set => aggregator = value; }
        [Inject] public IUFrameContainer Container { get => container ?? uFrameKernel.Container; set => container = value; }
        public ICollection<IDisposable> Disposer => disposer;
        public virtual void Setup() { }
        public virtual void Initialize(ViewModel viewModel) => viewModel.controller = this;
        public virtual void DisposingViewModel(ViewModel viewModel) { }
        public virtual ViewModel CreateEmpty() => null;
        public virtual ViewModel Create(string identifier)
        {
            var vm = CreateEmpty();
            vm.Identifier = identifier;
            Initialize(vm);
            return vm;
        }
        public IObservable<T> OnEvent<T>() => EventAggregator.GetEvent<T>();
        public void Publish<T>(T evt) => EventAggregator.Publish(evt);
    }

    public static class MVVMKernelExtensions
    {
        public static void RegisterViewModelManager<TViewModel>(IUFrameContainer container, IViewModelManager<TViewModel> manager) where TViewModel : ViewModel => container.RegisterViewModelManager(manager);
        public static void RegisterController<TController>(IUFrameContainer container, TController controller) where TController : Controller => container.RegisterController(controller);
        public static void RegisterViewModel<TViewModel>(IUFrameContainer container, TViewModel viewModel, string identifier) where TViewModel : ViewModel => container.RegisterViewModel(viewModel, identifier);

        internal static string ShortName(Type t) => t.Name.EndsWith("ViewModel") ? t.Name.Substring(0, t.Name.Length - 9) : t.Name;

        // The controller of a view model type is the one registered as <Name>Controller, for the type or its nearest base.
        public static Controller FindController(IUFrameContainer container, Type viewModelType)
        {
            for (var t = viewModelType; t != null && t != typeof(ViewModel); t = t.BaseType)
                if (container.Resolve(typeof(Controller), ShortName(t) + "Controller") is Controller c) return c;
            return null;
        }

        // A new view model of the type, made by its controller when it has one, and initialized by it (at once, or
        // by the kernel once every loader has registered its instances: a loader's singletons).
        public static ViewModel CreateViewModel(IUFrameContainer container, Type viewModelType, string identifier, bool initializeNow = true)
        {
            var controller = FindController(container, viewModelType);
            if (controller != null) container.Inject(controller); // a loader may create view models before the kernel injects all
            var vm = controller?.CreateEmpty();
            if (vm == null || vm.GetType() != viewModelType) vm = (ViewModel)container.CreateInstance(viewModelType);
            vm.Identifier = string.IsNullOrEmpty(identifier) ? Guid.NewGuid().ToString() : identifier;
            if (initializeNow) controller?.Initialize(vm); else uFrameKernel.InitializeOnBoot(vm);
            return vm;
        }
    }
}

namespace uFrame.MVVM.ViewModels
{
    using uFrame.Kernel;
    using uFrame.Kernel.Serialization;

    public interface IObservableProperty
    {
        IDisposable SubscribeChanged(Action<object> changed);
    }

    // A view model property: setting Value always notifies its subscribers.
    public class P<T> : ISubject<T>, IObservableProperty
    {
        readonly Subject<T> changed = new Subject<T>();
        T value;
        public P() { }
        public P(T value) => this.value = value;
        public P(ViewModel owner, string propertyName) { }
        public T LastValue { get; private set; }
        public T Value
        {
            get => value;
            set { LastValue = this.value; this.value = value; changed.OnNext(value); }
        }
        public IDisposable Subscribe(IObserver<T> observer) => changed.Subscribe(observer);
        public IDisposable SubscribeChanged(Action<object> action) => changed.Subscribe(System.Reactive.Observer.Create<T>(v => action(v)));
        public void OnNext(T v) => Value = v;
        public void OnError(Exception error) => changed.OnError(error);
        public void OnCompleted() => changed.OnCompleted();

        // Value = compute() now and whenever a dependent changes, until the result is disposed.
        public IDisposable ToComputed(Func<T> compute, params IObservableProperty[] dependents)
        {
            Value = compute();
            var subs = new CompositeDisposable();
            foreach (var d in dependents) if (d != null) subs.Add(d.SubscribeChanged(_ => Value = compute()));
            return subs;
        }
        public override string ToString() => value?.ToString();
    }

    public class ViewModelCommand
    {
        public ViewModel Sender { get; set; }
        public object Argument { get; set; }
    }

    // A command: OnNext fills in the sender, calls the Action the controller bound, then tells the subscribers.
    public class Signal<T> : ISubject<T>
    {
        readonly Subject<T> executed = new Subject<T>();
        public Signal(ViewModel viewModel) => ViewModel = viewModel;
        public ViewModel ViewModel { get; }
        public System.Action<T> Action { get; set; }
        public void OnNext(T command)
        {
            if (command is ViewModelCommand c && c.Sender == null) c.Sender = ViewModel;
            Action?.Invoke(command);
            executed.OnNext(command);
        }
        public void OnError(Exception error) => executed.OnError(error);
        public void OnCompleted() => executed.OnCompleted();
        public IDisposable Subscribe(IObserver<T> observer) => executed.Subscribe(observer);
    }

    // A list that reports its changes (Clear reports the removed items).
    public class ModelCollection<T> : Collection<T>, INotifyCollectionChanged, IObservableProperty
    {
        public ModelCollection() { }
        public ModelCollection(ViewModel owner, string propertyName) { }
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public void AddRange(IEnumerable<T> items) { foreach (var i in items.ToArray()) Add(i); }
        public IDisposable SubscribeChanged(Action<object> changed)
        {
            NotifyCollectionChangedEventHandler h = (s, e) => changed(e);
            CollectionChanged += h;
            return Disposable.Create(() => CollectionChanged -= h);
        }
        void Raise(NotifyCollectionChangedAction action, IList items) => CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action, items));
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Raise(NotifyCollectionChangedAction.Add, new[] { item }); }
        protected override void RemoveItem(int index) { var old = this[index]; base.RemoveItem(index); Raise(NotifyCollectionChangedAction.Remove, new[] { old }); }
        protected override void SetItem(int index, T item)
        {
            var old = this[index]; base.SetItem(index, item);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, old, index));
        }
        protected override void ClearItems() { var old = this.ToArray(); base.ClearItems(); if (old.Length > 0) Raise(NotifyCollectionChangedAction.Remove, old); }
    }

    // FillCommands/FillProperties entries of the generated view models; nothing reads them.
    public class ViewModelCommandInfo
    {
        public ViewModelCommandInfo(string name, object signal) { }
        public Type ParameterType { get; set; }
    }

    public class ViewModelPropertyInfo
    {
        public ViewModelPropertyInfo(IObservableProperty property, bool isElementProperty, bool isCollectionProperty, bool isEnum, bool isComputed = false) { }
    }

    public interface IViewModelManager : IEnumerable<ViewModel>
    {
        void Add(ViewModel viewModel);
        void Remove(ViewModel viewModel);
        IEnumerable<ViewModel> ViewModels { get; }
        IEnumerable<T> OfType<T>();
    }
    public interface IViewModelManager<T> : IViewModelManager { new IEnumerable<T> ViewModels { get; } }

    public class ViewModelManager<T> : IViewModelManager<T>
    {
        readonly List<ViewModel> items = new List<ViewModel>();
        public void Add(ViewModel viewModel) { if (!items.Contains(viewModel)) items.Add(viewModel); }
        public void Remove(ViewModel viewModel) => items.Remove(viewModel);
        IEnumerable<ViewModel> IViewModelManager.ViewModels => items;
        public IEnumerable<T> ViewModels => Enumerable.OfType<T>(items);
        public IEnumerable<TV> OfType<TV>() => Enumerable.OfType<TV>(items);
        public IEnumerator<ViewModel> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // Bind runs in the constructor: the generated subclasses create their P<T>, Signal<T> and collections there.
    public abstract class ViewModel : IDisposableContainer, IUFSerializable, IDisposable
    {
        readonly List<IDisposable> disposer = new List<IDisposable>();
        IEventAggregator aggregator;
        internal uFrame.MVVM.Controller controller;
        protected ViewModel() : this(null) { }
        protected ViewModel(IEventAggregator aggregator)
        {
            this.aggregator = aggregator;
            Bind();
        }
        IEventAggregator Aggregator => aggregator ?? uFrameKernel.EventAggregator;
        public string Identifier { get; set; }
        public ICollection<IDisposable> Disposer => disposer;
        public virtual void Bind() { }
        public virtual void Read(ISerializerStream stream) => Identifier = stream.DeserializeString("Identifier") ?? Identifier;
        public virtual void Write(ISerializerStream stream) => stream.SerializeString("Identifier", Identifier);
        protected virtual void FillCommands(List<ViewModelCommandInfo> list) { }
        protected virtual void FillProperties(List<ViewModelPropertyInfo> list) { }
        public IObservable<T> OnEvent<T>() => Aggregator.GetEvent<T>();
        public void Publish<T>(T evt) => Aggregator.Publish(evt);
        // Hands a command to this view model's signal of the same command type.
        public void Execute(ViewModelCommand command)
        {
            var signalType = typeof(Signal<>).MakeGenericType(command.GetType());
            var signal = GetType().GetProperties().FirstOrDefault(p => p.PropertyType == signalType)?.GetValue(this);
            signalType.GetMethod("OnNext").Invoke(signal, new object[] { command });
        }
        public virtual void Dispose()
        {
            var c = controller; controller = null;
            c?.DisposingViewModel(this);
            var all = disposer.ToArray(); disposer.Clear();
            foreach (var d in all) d.Dispose();
        }
    }
}

namespace uFrame.MVVM.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class UFGroup : Attribute { public UFGroup(string name) => Name = name; public string Name { get; } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class UFToggleGroup : Attribute { public UFToggleGroup(string name) => Name = name; public string Name { get; } }
}
