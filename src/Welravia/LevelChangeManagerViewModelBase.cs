/*
 * Tracks level changes: CurLevelChangeInfo holds the EventDetailInfo of the change in progress.
 * IsOnLevelChange is a flag computed from it through ComputeIsOnLevelChange, which subclasses
 * override. Bind creates the two properties and four signals, then wires the computation, so it
 * must precede any other call. The Execute methods wrap an optional EventDetailInfo in a fresh
 * command and push it onto the matching signal. Read and Write add nothing beyond the base class,
 * so this class persists neither property.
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


    public class LevelChangeManagerViewModelBase : ViewModel   
    {
        /// <summary>
        /// Handle to the live IsOnLevelChange computation, disposed and replaced each time
        /// ResetIsOnLevelChange runs.
        /// </summary>
        private IDisposable _IsOnLevelChangeDisposable;

        public LevelChangeManagerViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
        
        /// <summary>
        /// Defines the for LevelChangeManagerViewModel
        /// </summary>
        public virtual P<bool> IsOnLevelChangeProperty { get; set; }
        
        /// <summary>
        /// Defines the for LevelChangeManagerViewModel
        /// </summary>
        public virtual P<EventDetailInfo> CurLevelChangeInfoProperty { get; set; }
        
        /// <summary>
        /// IsOnLevelChange Property for LevelChangeManagerViewModel
        /// </summary>
        public virtual bool IsOnLevelChange
        {
            get
            {
                // Throws NullReferenceException before Bind, since the holder is created there.
                return IsOnLevelChangeProperty.Value;
            }
            set
            {
                IsOnLevelChangeProperty.Value = value;
            }
        }
        
        /// <summary>
        /// CurLevelChangeInfo Property for LevelChangeManagerViewModel
        /// </summary>
        public virtual EventDetailInfo CurLevelChangeInfo
        {
            get
            {
                return CurLevelChangeInfoProperty.Value;
            }
            set
            {
                CurLevelChangeInfoProperty.Value = value;
            }
        }
        
        /// <summary>
        /// Signal Defintion for LevelChangeManagerViewModel
        /// </summary>
        public virtual Signal<SetupLevelChangeCommand> SetupLevelChange { get; set; }
        
        /// <summary>
        /// Signal Defintion for LevelChangeManagerViewModel
        /// </summary>
        public virtual Signal<CompleteLevelChangeCommand> CompleteLevelChange { get; set; }
        
        /// <summary>
        /// Signal Defintion for LevelChangeManagerViewModel
        /// </summary>
        public virtual Signal<ResetLevelChangeCommand> ResetLevelChange { get; set; }
        
        /// <summary>
        /// Signal Defintion for LevelChangeManagerViewModel
        /// </summary>
        public virtual Signal<RefreshLevelChangeCommand> RefreshLevelChange { get; set; }
        
        /// <summary>
        /// Binding all properties and signals
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            this.SetupLevelChange = new Signal<SetupLevelChangeCommand>(this);
            this.CompleteLevelChange = new Signal<CompleteLevelChangeCommand>(this);
            this.ResetLevelChange = new Signal<ResetLevelChangeCommand>(this);
            this.RefreshLevelChange = new Signal<RefreshLevelChangeCommand>(this);
            this.IsOnLevelChangeProperty = new P<bool>(this, "IsOnLevelChange");
            this.CurLevelChangeInfoProperty = new P<EventDetailInfo>(this, "CurLevelChangeInfo");
            // Runs last because GetIsOnLevelChangeDependents yields CurLevelChangeInfoProperty.
            // That property must already exist, or a null dependent would be registered.
            ResetIsOnLevelChange();
        }

        /// <summary>
        /// Executes the SetupLevelChange Command on the Current ViewModel
        /// </summary>
        public virtual void ExecuteSetupLevelChange(EventDetailInfo argument)
        {
            // Setup and Refresh both carry an EventDetailInfo as command.Argument, and a null
            // argument is forwarded unchanged.
            var command = new SetupLevelChangeCommand();
            command.Argument = argument;
            SetupLevelChange.OnNext(command);
        }
        
        /// <summary>
        /// Executes the CompleteLevelChange Command on the Current ViewModel
        /// </summary>
        public virtual void ExecuteCompleteLevelChange()
        {
            // Complete and Reset carry no data, but each call still sends a new command instance.
            var command = new CompleteLevelChangeCommand();
            CompleteLevelChange.OnNext(command);
        }
        
        /// <summary>
        /// Executes the ResetLevelChange Command on the Current ViewModel
        /// </summary>
        public virtual void ExecuteResetLevelChange()
        {
            var command = new ResetLevelChangeCommand();
            ResetLevelChange.OnNext(command);
        }
        
        /// <summary>
        /// Executes the RefreshLevelChange Command on the Current ViewModel
        /// </summary>
        public virtual void ExecuteRefreshLevelChange(EventDetailInfo argument)
        {
            var command = new RefreshLevelChangeCommand();
            command.Argument = argument;
            RefreshLevelChange.OnNext(command);
        }
        
        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            // Nothing level-specific is read here. After loading, CurLevelChangeInfo and
            // IsOnLevelChange keep whatever values they already had.
            base.Read(stream);
        }
        
        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // Parameter types match the Execute signatures: EventDetailInfo for the two commands
            // that take an argument, and typeof(void) for the two that do not.
            list.Add(new ViewModelCommandInfo("SetupLevelChange", SetupLevelChange) { ParameterType = typeof(EventDetailInfo) });
            list.Add(new ViewModelCommandInfo("CompleteLevelChange", CompleteLevelChange) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("ResetLevelChange", ResetLevelChange) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("RefreshLevelChange", RefreshLevelChange) { ParameterType = typeof(EventDetailInfo) });
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // The fourth flag is set only on the computed IsOnLevelChange, the same pattern
            // EventManagerViewModelBase uses for IsOnEvent.
            list.Add(new ViewModelPropertyInfo(IsOnLevelChangeProperty, false, false, false, true));
            list.Add(new ViewModelPropertyInfo(CurLevelChangeInfoProperty, false, false, false, false));
        }

        /// <summary>
        /// Only CurLevelChangeInfoProperty is listed. An override of ComputeIsOnLevelChange that
        /// reads other properties must yield them here, or changes to them will not trigger a
        /// recomputation.
        /// </summary>
        public virtual IEnumerable<IObservableProperty> GetIsOnLevelChangeDependents () {
            yield return this.CurLevelChangeInfoProperty;
        }

        public virtual void ResetIsOnLevelChange () {
            // Disposing the previous computation first means repeated calls leave only one live
            // subscription.
            if (_IsOnLevelChangeDisposable != null) _IsOnLevelChangeDisposable.Dispose();
            _IsOnLevelChangeDisposable = IsOnLevelChangeProperty.ToComputed(ComputeIsOnLevelChange, GetIsOnLevelChangeDependents().ToArray())
                .DisposeWith(this);
        }

        public virtual bool ComputeIsOnLevelChange()
        {
            // Defaults to false. LevelChangeManagerViewModel overrides it, so assigning a non-null
            // EventDetailInfo makes IsOnLevelChange true, and clearing it to null makes it false.
            return default(bool);
        }
    }
}
