// Stand-in for UniRx (not UniRx's code): the operators hand on to System.Reactive; the Unity-side observables run on the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    // No Subscribe here: System.ObservableExtensions (namespace System) and the global-namespace class below supply it,
    // so files importing both System and UniRx see one Subscribe only.
    public static class ObservableOperators
    {
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Where(source, predicate);
        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector) => Rx.Select(source, selector);
        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source) => Rx.DistinctUntilChanged(source);
        public static IObservable<IList<T>> Buffer<T>(this IObservable<T> source, int count) => Rx.Buffer(source, count);
        public static IObservable<T> Skip<T>(this IObservable<T> source, int count) => Rx.Skip(source, count);
        public static IObservable<T> First<T>(this IObservable<T> source) => Rx.FirstAsync(source);
        public static IObservable<T> Repeat<T>(this IObservable<T> source) => Rx.Repeat(source);

        public static IObservable<Unit> OnClickAsObservable(this UnityEngine.UI.Button button)
            => Rx.Create<Unit>(o => uFrame.MVVM.Bindings.ViewBindings.OnClick(button, () => o.OnNext(Unit.Default)));

        // Emits the current value on subscribe, then each frame where it differs; completes when a Unity source is destroyed.
        public static IObservable<TP> ObserveEveryValueChanged<TS, TP>(this TS source, Func<TS, TP> selector) where TS : class => Rx.Create<TP>(o =>
        {
            var last = selector(source);
            o.OnNext(last);
            Action tick = null;
            tick = () =>
            {
                if (source is UnityEngine.Object u && u == null) { UnityHost.OnUpdate -= tick; o.OnCompleted(); return; }
                var v = selector(source);
                if (EqualityComparer<TP>.Default.Equals(v, last)) return;
                last = v; o.OnNext(v);
            };
            UnityHost.OnUpdate += tick;
            return Disposable.Create(() => UnityHost.OnUpdate -= tick);
        });

        // A Unit each frame while the component is active and enabled; completes when it is destroyed.
        internal static IObservable<Unit> EveryUpdate(Behaviour owner) => Rx.Create<Unit>(o =>
        {
            Action tick = null;
            tick = () =>
            {
                if (owner == null) { UnityHost.OnUpdate -= tick; o.OnCompleted(); return; }
                if (owner.isActiveAndEnabled) o.OnNext(Unit.Default);
            };
            UnityHost.OnUpdate += tick;
            return Disposable.Create(() => UnityHost.OnUpdate -= tick);
        });
    }
}

// In the global namespace so that it wins, without ambiguity, over System's in every file.
public static class UniRxSubscribeExtensions
{
    public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => System.ObservableExtensions.Subscribe(source, onNext);
}
