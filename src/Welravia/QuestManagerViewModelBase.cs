/*
 * View model state for quests: the current quest info, a derived IsOnQuest flag, and five command
 * signals. Bind must run before any other member is used, because it creates every signal and
 * property that the accessors and Execute methods dereference. The Execute methods wrap their
 * argument in a new command and publish it through the matching signal. IsOnQuest is not set
 * directly; ResetIsOnQuest binds it to ComputeIsOnQuest with CurQuestInfoProperty as its
 * dependency. FillCommands and FillProperties describe these members to the framework.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModestTree;
using Zenject;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using UniRx;

namespace Welravia
{
    public class QuestManagerViewModelBase : ViewModel
    {
        /// <summary>
        /// Holds the subscription that keeps IsOnQuest computed, so that a later reset can dispose
        /// it.
        /// </summary>
        private IDisposable _IsOnQuestDisposable;
        private P<bool> _IsOnQuestProperty;
        private P<EventDetailInfo> _CurQuestInfoProperty;
        private Signal<RefreshQuestCommand> _RefreshQuest;
        private Signal<ResetQuestCommand> _ResetQuest;
        private Signal<CompleteQuestCommand> _CompleteQuest;
        private Signal<SetupQuestCommand> _SetupQuest;
        private Signal<CancelQuestCommand> _CancelQuest;

        public QuestManagerViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual P<bool> IsOnQuestProperty
        {
            get { return _IsOnQuestProperty; }
            set { _IsOnQuestProperty = value; }
        }
        
        public virtual P<EventDetailInfo> CurQuestInfoProperty
        {
            get { return _CurQuestInfoProperty; }
            set { _CurQuestInfoProperty = value; }
        }

        /// <summary>
        /// Reads and writes go through IsOnQuestProperty, so they are valid only after Bind has
        /// created it.
        /// </summary>
        public virtual bool IsOnQuest
        {
            get
            {
                return IsOnQuestProperty.Value;
            }
            set
            {
                IsOnQuestProperty.Value = value;
            }
        }

        public virtual EventDetailInfo CurQuestInfo
        {
            get
            {
                return CurQuestInfoProperty.Value;
            }
            set
            {
                CurQuestInfoProperty.Value = value;
            }
        }
        public virtual Signal<RefreshQuestCommand> RefreshQuest
        {
            get { return _RefreshQuest; }
            set { _RefreshQuest = value; }
        }
        
        public virtual Signal<ResetQuestCommand> ResetQuest
        {
            get { return _ResetQuest; }
            set { _ResetQuest = value; }
        }
        
        public virtual Signal<CompleteQuestCommand> CompleteQuest
        {
            get { return _CompleteQuest; }
            set { _CompleteQuest = value; }
        }
        
        public virtual Signal<SetupQuestCommand> SetupQuest
        {
            get { return _SetupQuest; }
            set { _SetupQuest = value; }
        }
        
        public virtual Signal<CancelQuestCommand> CancelQuest
        {
            get { return _CancelQuest; }
            set { _CancelQuest = value; }
        }

        public override void Bind()
        {
            base.Bind();
            RefreshQuest = new Signal<RefreshQuestCommand>(this);
            ResetQuest = new Signal<ResetQuestCommand>(this);
            CompleteQuest = new Signal<CompleteQuestCommand>(this);
            SetupQuest = new Signal<SetupQuestCommand>(this);
            CancelQuest = new Signal<CancelQuestCommand>(this);
            // The properties are created before ResetIsOnQuest, because it computes into
            // _IsOnQuestProperty and depends on CurQuestInfoProperty.
            _IsOnQuestProperty = new P<bool>(this, "IsOnQuest");
            _CurQuestInfoProperty = new P<EventDetailInfo>(this, "CurQuestInfo");
            ResetIsOnQuest();
        }

        public virtual void ExecuteRefreshQuest(EventDetailInfo argument)
        {
            // Each call sends a new command carrying the given quest info, which may be null.
            RefreshQuest.OnNext(new RefreshQuestCommand(){Argument = argument});
        }
        
        public virtual void ExecuteResetQuest()
        {
            ResetQuest.OnNext(new ResetQuestCommand(){});
        }
        
        public virtual void ExecuteCompleteQuest()
        {
            CompleteQuest.OnNext(new CompleteQuestCommand(){});
        }
        
        public virtual void ExecuteSetupQuest(EventDetailInfo argument)
        {
            SetupQuest.OnNext(new SetupQuestCommand(){Argument = argument});
        }
        
        public virtual void ExecuteCancelQuest()
        {
            CancelQuest.OnNext(new CancelQuestCommand(){});
        }

        public override void Read(ISerializerStream stream)
        {
            // Read and Write only call the base, so neither quest property is serialized by this
            // class.
            base.Read(stream);
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            
            // Commands without an argument are registered with typeof(void) as the parameter type.
            list.Add(new ViewModelCommandInfo("RefreshQuest", RefreshQuest) { ParameterType = typeof(EventDetailInfo), });
            
            list.Add(new ViewModelCommandInfo("ResetQuest", ResetQuest) { ParameterType = typeof(void), });
            
            list.Add(new ViewModelCommandInfo("CompleteQuest", CompleteQuest) { ParameterType = typeof(void), });
            
            list.Add(new ViewModelCommandInfo("SetupQuest", SetupQuest) { ParameterType = typeof(EventDetailInfo), });
            
            list.Add(new ViewModelCommandInfo("CancelQuest", CancelQuest) { ParameterType = typeof(void), });
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_IsOnQuestProperty, false, false, false, true));
            list.Add(new ViewModelPropertyInfo(_CurQuestInfoProperty, false, false, false, false));
        }

        /// <summary>
        /// Lists the properties whose changes should trigger a recomputation of IsOnQuest.
        /// </summary>
        public virtual IEnumerable<IObservableProperty> GetIsOnQuestDependents()
        {
            yield return CurQuestInfoProperty;
            yield break;
        }
        
        public virtual void ResetIsOnQuest()
        {
            // Disposing the previous subscription first keeps repeated resets from stacking up
            // computations.
            if (_IsOnQuestDisposable != null)
            {
                _IsOnQuestDisposable.Dispose();
            }

            _IsOnQuestDisposable = _IsOnQuestProperty.ToComputed(() => ComputeIsOnQuest(),GetIsOnQuestDependents().ToArray()).DisposeWith(this);
        }

        /// <summary>
        /// The base rule always yields false; subclasses override it to derive the flag.
        /// </summary>
        public virtual bool ComputeIsOnQuest()
        {
            return false;
        }
    }
    
}
