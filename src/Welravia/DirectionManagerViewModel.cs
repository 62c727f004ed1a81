/*
 * Holds the state of a direction being played and the commands that drive it. Bind creates four
 * command signals and two observable properties, then makes IsOnDirection a computed value of
 * CurDirectionInfo, so the flag follows the info rather than being set on its own. The Execute
 * methods wrap their argument in a command object and publish it on the matching signal for
 * subscribers to handle. The derived class supplies the rule, so IsOnDirection is true exactly
 * while CurDirectionInfo is not null.
 */
namespace Welravia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    using UniRx;
    
    using UnityEngine;
    
    using uFrame.IOC;
    
    using uFrame.Kernel;
    using uFrame.Kernel.Serialization;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;
    
    
    
    
    public class DirectionManagerViewModelBase : ViewModel
    {
    
        /// <summary>
        /// Subscription that keeps IsOnDirection computed. ResetIsOnDirection keeps it so it can
        /// dispose the old subscription before building a new one, which stops two computations
        /// from writing the same property.
        /// </summary>
        private IDisposable _IsOnDirectionDisposable;
        
        private P<bool> _IsOnDirectionProperty;
        
        private P<EventDetailInfo> _CurDirectionInfoProperty;

        private Signal<SetupDirectionCommand> _SetupDirection;
        
        private Signal<CompleteDirectionCommand> _CompleteDirection;

        private Signal<ResetDirectionCommand> _ResetDirection;
        
        private Signal<RefreshDirectionCommand> _RefreshDirection;
		public DirectionManagerViewModelBase(IEventAggregator aggregator) : 
		        base(aggregator)
		{
		}
		/// <summary>
		/// Null until Bind runs, as are the other property and the four signals, so reading
		/// IsOnDirection or executing a command before Bind throws a NullReferenceException.
		/// </summary>
		public virtual P<bool> IsOnDirectionProperty
		{
			get
			{
				return _IsOnDirectionProperty;
			}
			set
			{
				_IsOnDirectionProperty = value;
			}
		}
		public virtual P<EventDetailInfo> CurDirectionInfoProperty
		{
			get
			{
				return _CurDirectionInfoProperty;
			}
			set
			{
				_CurDirectionInfoProperty = value;
			}
		}
		public virtual bool IsOnDirection
		{
			get
			{
				return this.IsOnDirectionProperty.Value;
			}
			set
			{
				this.IsOnDirectionProperty.Value = value;
			}
		}
		public virtual EventDetailInfo CurDirectionInfo
		{
			get
			{
				return this.CurDirectionInfoProperty.Value;
			}
			set
			{
				this.CurDirectionInfoProperty.Value = value;
			}
		}
		public virtual Signal<SetupDirectionCommand> SetupDirection
		{
			get
			{
				return _SetupDirection;
			}
			set
			{
				_SetupDirection = value;
			}
		}
		public virtual Signal<CompleteDirectionCommand> CompleteDirection
		{
			get
			{
				return _CompleteDirection;
			}
			set
			{
				_CompleteDirection = value;
			}
		}
		public virtual Signal<ResetDirectionCommand> ResetDirection
		{
			get
			{
				return _ResetDirection;
			}
			set
			{
				_ResetDirection = value;
			}
		}
		public virtual Signal<RefreshDirectionCommand> RefreshDirection
		{
			get
			{
				return _RefreshDirection;
			}
			set
			{
				_RefreshDirection = value;
			}
		}
        public override void Bind()
        {
            base.Bind();
            this.SetupDirection = new Signal<SetupDirectionCommand>(this);
            this.CompleteDirection = new Signal<CompleteDirectionCommand>(this);
            this.ResetDirection = new Signal<ResetDirectionCommand>(this);
            this.RefreshDirection = new Signal<RefreshDirectionCommand>(this);
            // The properties must exist before ResetIsOnDirection below, because that method reads
            // CurDirectionInfoProperty as its dependency; calling it earlier would pass a null
            // dependent.
            this._IsOnDirectionProperty = new P<bool>(this, "IsOnDirection");
            this._CurDirectionInfoProperty = new P<EventDetailInfo>(this, "CurDirectionInfo");
            this.ResetIsOnDirection();

        }
        
        /// <summary>
        /// Builds the command with the given info and publishes it on SetupDirection. This method
        /// does not change CurDirectionInfo itself; that is left to whatever handles the signal.
        /// </summary>
        public virtual void ExecuteSetupDirection(EventDetailInfo argument)
        {
            var eventData = new SetupDirectionCommand();
            eventData.Argument = argument;
            SetupDirection.OnNext(eventData);
        }
        
        public virtual void ExecuteCompleteDirection()
        {
            CompleteDirection.OnNext(new CompleteDirectionCommand());
        }
        
        public virtual void ExecuteResetDirection()
        {
            ResetDirection.OnNext(new ResetDirectionCommand());
        }
        
        public virtual void ExecuteRefreshDirection(EventDetailInfo argument)
        {
            var eventData = new RefreshDirectionCommand();
            eventData.Argument = argument;
            RefreshDirection.OnNext(eventData);
        }
        
        /// <summary>
        /// Delegates to the base only, so this class reads and writes neither IsOnDirection nor
        /// CurDirectionInfo to the stream.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
        }
        
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
        }
        
        /// <summary>
        /// Declares the four commands with their parameter types; the two with no payload are
        /// listed with typeof(void).
        /// </summary>
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("SetupDirection", this.SetupDirection) { ParameterType = typeof(EventDetailInfo) });
            list.Add(new ViewModelCommandInfo("CompleteDirection", this.CompleteDirection) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("ResetDirection", this.ResetDirection) { ParameterType = typeof(void) });
            list.Add(new ViewModelCommandInfo("RefreshDirection", this.RefreshDirection) { ParameterType = typeof(EventDetailInfo) });
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // The last flag is true only for IsOnDirection, which is the computed property;
            // CurDirectionInfo is a plain stored one.
            list.Add(new ViewModelPropertyInfo(this._IsOnDirectionProperty, false, false, false, true));
            list.Add(new ViewModelPropertyInfo(this._CurDirectionInfoProperty, false, false, false, false));
        }
            

        /// <summary>
        /// Lists the properties whose changes make IsOnDirection recompute. A new dependency used
        /// in ComputeIsOnDirection but not yielded here would leave the flag stale.
        /// </summary>
        public virtual IEnumerable<IObservableProperty> GetIsOnDirectionDependents() 
        {
            yield return CurDirectionInfoProperty;
        }


        /// <summary>
        /// Can run more than once. Each call disposes the previous computed subscription, builds a
        /// new one from the current dependents list, and ties it to this view model's lifetime with
        /// DisposeWith.
        /// </summary>
        public virtual void ResetIsOnDirection()
        {
            if ((_IsOnDirectionDisposable != null))
            {
                _IsOnDirectionDisposable.Dispose();
            }
            this._IsOnDirectionDisposable = this._IsOnDirectionProperty.ToComputed(this.ComputeIsOnDirection, this.GetIsOnDirectionDependents().ToArray()).DisposeWith(this);
        }
        
        /// <summary>
        /// The base rule yields false, so without an override IsOnDirection stays false whatever
        /// the info holds.
        /// </summary>
        public virtual bool ComputeIsOnDirection()
        {
            return false;
        }
    }
    
    
    /// <summary>
    /// ViewModel DirectionManager
    /// </summary>
    public class DirectionManagerViewModel : DirectionManagerViewModelBase
    {
    
        public DirectionManagerViewModel(IEventAggregator aggregator) : 
                base(aggregator)
        {
        }

    	/// <summary>
    	/// For example, setting CurDirectionInfo to a non-null info makes IsOnDirection true, and
    	/// setting it back to null makes it false, through the computed binding made in
    	/// ResetIsOnDirection.
    	/// </summary>
    	public override bool ComputeIsOnDirection()
    	{
    	    return CurDirectionInfo != null;
    	}

    }
}
