/*
 * Holds the event manager's observable state and command signals: the current EventInfo, a flag
 * saying whether an event is running, and references to the level-change, quest and direction
 * manager view models. Bind creates every property and signal, then wires IsOnEvent as a value
 * computed from CurEventInfo through ComputeIsOnEvent, which subclasses override. The Execute
 * methods wrap their arguments in command objects and push them onto the matching signal. Read and
 * Write persist the three manager references only when the stream asks for deep serialization.
 * Bind must run before any accessor, Execute method or serialization call, because until then
 * every property and signal is null.
 */
namespace Welravia
{
    using System;
    using UnityEngine;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;
    using uFrame.IOC;
    using System.Collections.Generic;
    using uFrame.Kernel;
    using System.Linq;
    using uFrame.MVVM.Services;


    /// <summary>
    /// Each value follows one pattern: Bind creates a P&lt;T&gt; holder, and a plain accessor reads
    /// or writes its Value, so every write goes through the observable holder.
    /// </summary>
    public class EventManagerViewModelBase : ViewModel   
    {
        /// <summary>
        /// Handle to the live IsOnEvent computation. It is kept so ResetIsOnEvent can dispose the
        /// old computation before it builds a new one.
        /// </summary>
        private IDisposable _IsOnEventDisposable;

        public EventManagerViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
        
        /// <summary>
        /// Defines the for EventManagerViewModel
        /// </summary>
        public virtual P<bool> IsOnEventProperty { get; set; }
        
        /// <summary>
        /// Defines the for EventManagerViewModel
        /// </summary>
        public virtual P<LevelChangeManagerViewModel> LevelChangeManagerProperty { get; set; }
        
        /// <summary>
        /// Defines the for EventManagerViewModel
        /// </summary>
        public virtual P<EventInfo> CurEventInfoProperty { get; set; }
        
        /// <summary>
        /// Defines the for EventManagerViewModel
        /// </summary>
        public virtual P<QuestManagerViewModel> QuestManagerProperty { get; set; }
        
        /// <summary>
        /// Defines the for EventManagerViewModel
        /// </summary>
        public virtual P<DirectionManagerViewModel> DirectionManagerProperty { get; set; }
        
        /// <summary>
        /// IsOnEvent Property for EventManagerViewModel
        /// </summary>
        public virtual bool IsOnEvent
        {
            get
            {
                // Throws NullReferenceException if read before Bind, since IsOnEventProperty is
                // still null until then.
                return IsOnEventProperty.Value;
            }
            set
            {
                // ResetIsOnEvent binds IsOnEvent to ComputeIsOnEvent, so a value set here can be
                // overwritten when CurEventInfo next changes.
                IsOnEventProperty.Value = value;
            }
        }
        
        /// <summary>
        /// LevelChangeManager Property for EventManagerViewModel
        /// </summary>
        public virtual LevelChangeManagerViewModel LevelChangeManager
        {
            get
            {
                return LevelChangeManagerProperty.Value;
            }
            set
            {
                LevelChangeManagerProperty.Value = value;
            }
        }
        
        /// <summary>
        /// CurEventInfo Property for EventManagerViewModel
        /// </summary>
        public virtual EventInfo CurEventInfo
        {
            get
            {
                return CurEventInfoProperty.Value;
            }
            set
            {
                CurEventInfoProperty.Value = value;
            }
        }
        
        /// <summary>
        /// QuestManager Property for EventManagerViewModel
        /// </summary>
        public virtual QuestManagerViewModel QuestManager
        {
            get
            {
                return QuestManagerProperty.Value;
            }
            set
            {
                QuestManagerProperty.Value = value;
            }
        }
        
        /// <summary>
        /// DirectionManager Property for EventManagerViewModel
        /// </summary>
        public virtual DirectionManagerViewModel DirectionManager
        {
            get
            {
                return DirectionManagerProperty.Value;
            }
            set
            {
                DirectionManagerProperty.Value = value;
            }
        }
        
        /// <summary>
        /// Signal Defintion for EventManagerViewModel
        /// </summary>
        public virtual Signal<SetupEventDataCommand> SetupEventData { get; set; }
        
        /// <summary>
        /// Signal Defintion for EventManagerViewModel
        /// </summary>
        public virtual Signal<ResetAllEventDataCommand> ResetAllEventData { get; set; }
        
        /// <summary>
        /// Signal Defintion for EventManagerViewModel
        /// </summary>
        public virtual Signal<RefreshAllEventDataCommand> RefreshAllEventData { get; set; }
        
        /// <summary>
        /// Signal Defintion for EventManagerViewModel
        /// </summary>
        public virtual Signal<ResetEventDataCommand> ResetEventData { get; set; }
        
        /// <summary>
        /// Binding all properties and signals
        /// </summary>
        public override void Bind()
        {
            // Base binding runs first, then the signals and properties below are created fresh,
            // replacing any instances from an earlier call.
            base.Bind();
            this.SetupEventData = new Signal<SetupEventDataCommand>(this);
            this.ResetAllEventData = new Signal<ResetAllEventDataCommand>(this);
            this.RefreshAllEventData = new Signal<RefreshAllEventDataCommand>(this);
            this.ResetEventData = new Signal<ResetEventDataCommand>(this);
            // The name strings match the accessor names, and for the manager references they also
            // match the keys Read and Write use.
            this.IsOnEventProperty = new P<bool>(this, "IsOnEvent");
            this.LevelChangeManagerProperty = new P<LevelChangeManagerViewModel>(this, "LevelChangeManager");
            this.CurEventInfoProperty = new P<EventInfo>(this, "CurEventInfo");
            this.QuestManagerProperty = new P<QuestManagerViewModel>(this, "QuestManager");
            this.DirectionManagerProperty = new P<DirectionManagerViewModel>(this, "DirectionManager");
            // Must come after CurEventInfoProperty is created: ResetIsOnEvent reads it through
            // GetIsOnEventDependents, and an earlier call would register a null dependent.
            ResetIsOnEvent();
        }

        /// <summary>
        /// Executes the SetupEventData Command on the Current ViewModel
        /// </summary>
        public virtual void ExecuteSetupEventData(EventInfo argument)
        {
            // Wraps the EventInfo in a new command, so SetupEventData subscribers receive it as
            // command.Argument. A null argument is passed through unchanged.
            var command = new SetupEventDataCommand();
            command.Argument = argument;
            SetupEventData.OnNext(command);
        }
        
        /// <summary>
        /// Executes the ResetAllEventData Command on the Current ViewModel
        /// </summary>
        public virtual void ExecuteResetAllEventData()
        {
            // The command carries no data, but each call still sends a new instance.
            var command = new ResetAllEventDataCommand();
            ResetAllEventData.OnNext(command);
        }
        
        /// <summary>
        /// Executes the ResetEventData Command on the Current ViewModel
        /// </summary>
        public virtual void ExecuteResetEventData()
        {
            var command = new ResetEventDataCommand();
            ResetEventData.OnNext(command);
        }
        
        /// <summary>
        /// Unlike the other Execute methods, this takes a command built by the caller and forwards
        /// it as is. Any fields the caller set reach subscribers directly.
        /// </summary>
        public virtual void Execute(RefreshAllEventDataCommand argument)
        {
            RefreshAllEventData.OnNext(argument);
        }
        
        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            // Manager references are restored only on a deep read; on a shallow read the current
            // references stay. IsOnEvent and CurEventInfo are never read, so after loading
            // IsOnEvent reflects whatever CurEventInfo already holds.
            base.Read(stream);
            // Deep Serializing Model Reference Property ViewModel
            if (stream.DeepSerialize)
            {
                // The keys here must match the ones Write uses for the same properties.
                LevelChangeManager = stream.DeserializeObject<LevelChangeManagerViewModel>("LevelChangeManager");
            }
            // Deep Serializing Model Reference Property ViewModel
            if (stream.DeepSerialize)
            {
                QuestManager = stream.DeserializeObject<QuestManagerViewModel>("QuestManager");
            }
            // Deep Serializing Model Reference Property ViewModel
            if (stream.DeepSerialize)
            {
                DirectionManager = stream.DeserializeObject<DirectionManagerViewModel>("DirectionManager");
            }
        }
        
        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            // Mirrors Read: the three manager view models are written only under DeepSerialize,
            // and the event fields are left out.
            base.Write(stream);
            // Deep Serializing Model Reference Property ViewModel
            if (stream.DeepSerialize)
            {
                stream.SerializeObject("LevelChangeManager", LevelChangeManager);
            }
            // Deep Serializing Model Reference Property ViewModel
            if (stream.DeepSerialize)
            {
                stream.SerializeObject("QuestManager", QuestManager);
            }
            // Deep Serializing Model Reference Property ViewModel
            if (stream.DeepSerialize)
            {
                stream.SerializeObject("DirectionManager", DirectionManager);
            }
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            // Registers each signal under its name with its parameter type. typeof(void) marks the
            // two commands whose Execute method takes no argument. RefreshAllEventData declares
            // its own command type because its Execute receives the whole command.
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("SetupEventData", SetupEventData) { ParameterType = typeof(EventInfo) });
            list.Add(new ViewModelCommandInfo("ResetAllEventData", ResetAllEventData) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("RefreshAllEventData", RefreshAllEventData) { ParameterType = typeof(RefreshAllEventDataCommand) });
            list.Add(new ViewModelCommandInfo("ResetEventData", ResetEventData) { ParameterType = typeof(void) });
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // In these entries, the first flag is true only for the properties that hold view
            // models, and the last flag only for the computed IsOnEvent.
            list.Add(new ViewModelPropertyInfo(IsOnEventProperty, false, false, false, true));
            list.Add(new ViewModelPropertyInfo(LevelChangeManagerProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(CurEventInfoProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(QuestManagerProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(DirectionManagerProperty, true, false, false, false));
        }

        /// <summary>
        /// Only CurEventInfoProperty is listed. An override of ComputeIsOnEvent that reads other
        /// properties must yield them here too, or changes to them will not trigger a
        /// recomputation.
        /// </summary>
        public virtual IEnumerable<IObservableProperty> GetIsOnEventDependents () {
            yield return this.CurEventInfoProperty;
        }

        public virtual void ResetIsOnEvent () {
            // Disposing the previous computation first means repeated calls leave only one live
            // subscription.
            if (_IsOnEventDisposable != null) _IsOnEventDisposable.Dispose();
            // ToArray takes the dependents as they are at this moment. DisposeWith ties the
            // subscription to this view model, so it ends when the view model is disposed.
            _IsOnEventDisposable = IsOnEventProperty.ToComputed(ComputeIsOnEvent, GetIsOnEventDependents().ToArray())
                .DisposeWith(this);
        }

        public virtual bool ComputeIsOnEvent()
        {
            // Defaults to false. EventManagerViewModel overrides it, so assigning any non-null
            // EventInfo to CurEventInfo makes IsOnEvent true, and setting it back to null makes it
            // false.
            return default(bool);
        }
    }
}
