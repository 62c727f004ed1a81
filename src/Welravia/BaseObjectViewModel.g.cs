using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using DG.Tweening;
using Lean.Transition;
using Welravia;
using Welravia.Systems;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using uFrame.Serialization;
using uFrame.ViewModel.Interactions;
using UniRx;
using Gizmos = Popcron.Gizmos;

namespace Welravia
{
    /// <summary>
    /// Represents a BaseObjectViewModel, inherits from ViewModel.
    /// </summary>
    public class BaseObjectViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        
        private uFrame.MVVM.ViewModels.P<string> _NameProperty;

        private uFrame.MVVM.ViewModels.P<string> _LocalizedNameProperty;

        private uFrame.MVVM.ViewModels.P<bool> _IsUFrameBindingFinishedProperty;

        private uFrame.MVVM.ViewModels.P<ObjectStatus> _ObjectStatusProperty;

        private uFrame.MVVM.ViewModels.P<ObjectType> _ObjectTypeProperty;
        
        private uFrame.MVVM.ViewModels.Signal<SetObjectStatusCommand> _SetObjectStatus;

        private uFrame.MVVM.ViewModels.Signal<SetupObjectCommand> _SetupObject;

        private uFrame.MVVM.ViewModels.Signal<RefreshCommand> _Refresh;

        public BaseObjectViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<string> NameProperty
        {
            get
            {
                return _NameProperty;
            }
            set
            {
                _NameProperty = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.P<string> LocalizedNameProperty
        {
            get
            {
                return _LocalizedNameProperty;
            }
            set
            {
                _LocalizedNameProperty = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsUFrameBindingFinishedProperty
        {
            get
            {
                return _IsUFrameBindingFinishedProperty;
            }
            set
            {
                _IsUFrameBindingFinishedProperty = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.P<ObjectStatus> ObjectStatusProperty
        {
            get
            {
                return _ObjectStatusProperty;
            }
            set
            {
                _ObjectStatusProperty = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.P<ObjectType> ObjectTypeProperty
        {
            get
            {
                return _ObjectTypeProperty;
            }
            set
            {
                _ObjectTypeProperty = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return NameProperty.Value;
            }
            set
            {
                NameProperty.Value = value;
            }
        }

        public virtual string LocalizedName
        {
            get
            {
                return LocalizedNameProperty.Value;
            }
            set
            {
                LocalizedNameProperty.Value = value;
            }
        }

        public virtual bool IsUFrameBindingFinished
        {
            get
            {
                return IsUFrameBindingFinishedProperty.Value;
            }
            set
            {
                IsUFrameBindingFinishedProperty.Value = value;
            }
        }

        public virtual ObjectStatus ObjectStatus
        {
            get
            {
                return ObjectStatusProperty.Value;
            }
            set
            {
                ObjectStatusProperty.Value = value;
            }
        }

        public virtual ObjectType ObjectType
        {
            get
            {
                return ObjectTypeProperty.Value;
            }
            set
            {
                ObjectTypeProperty.Value = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SetObjectStatusCommand> SetObjectStatus
        {
            get
            {
                return _SetObjectStatus;
            }
            set
            {
                _SetObjectStatus = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SetupObjectCommand> SetupObject
        {
            get
            {
                return _SetupObject;
            }
            set
            {
                _SetupObject = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<RefreshCommand> Refresh
        {
            get
            {
                return _Refresh;
            }
            set
            {
                _Refresh = value;
            }
        }

        public override void Bind()
        {
            base.Bind();
            SetObjectStatus = new uFrame.MVVM.ViewModels.Signal<SetObjectStatusCommand>(this);
            SetupObject = new uFrame.MVVM.ViewModels.Signal<SetupObjectCommand>(this);
            Refresh = new uFrame.MVVM.ViewModels.Signal<RefreshCommand>(this);
            _NameProperty = new uFrame.MVVM.ViewModels.P<string>(this, "Name");
            _LocalizedNameProperty = new uFrame.MVVM.ViewModels.P<string>(this, "LocalizedName");
            _IsUFrameBindingFinishedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsUFrameBindingFinished");
            _ObjectStatusProperty = new uFrame.MVVM.ViewModels.P<ObjectStatus>(this, "ObjectStatus");
            _ObjectTypeProperty = new uFrame.MVVM.ViewModels.P<ObjectType>(this, "ObjectType");
        }

        public virtual void ExecuteSetObjectStatus(ObjectStatus argument)
        {
            SetObjectStatus.OnNext(new SetObjectStatusCommand(){ Argument = argument });
        }

        public virtual void ExecuteSetupObject(UnityEngine.GameObject argument)
        {
            SetupObject.OnNext(new SetupObjectCommand(){ Argument = argument });
        }

        public virtual void ExecuteRefresh()
        {
            Refresh.OnNext(new RefreshCommand());
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            Name = stream.DeserializeString("Name");
            LocalizedName = stream.DeserializeString("LocalizedName");
            IsUFrameBindingFinished = stream.DeserializeBool("IsUFrameBindingFinished");
            ObjectStatus = ((ObjectStatus)(stream.DeserializeInt("ObjectStatus")));
            ObjectType = ((ObjectType)(stream.DeserializeInt("ObjectType")));
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeString("Name", Name);
            stream.SerializeString("LocalizedName", LocalizedName);
            stream.SerializeBool("IsUFrameBindingFinished", IsUFrameBindingFinished);
            stream.SerializeInt("ObjectStatus", ((int)(ObjectStatus)));
            stream.SerializeInt("ObjectType", ((int)(ObjectType)));
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("SetObjectStatus", this.SetObjectStatus) { ParameterType = typeof(ObjectStatus)});
            list.Add(new ViewModelCommandInfo("SetupObject", this.SetupObject) { ParameterType = typeof(UnityEngine.GameObject)});
            list.Add(new ViewModelCommandInfo("Refresh", this.Refresh) { ParameterType = typeof(void)});
        }
        
        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_NameProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_LocalizedNameProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_IsUFrameBindingFinishedProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_ObjectStatusProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(_ObjectTypeProperty, false, false, true, false));
        }
    }

    /// <summary>
    /// Represents a BaseObjectViewModel, inherits from ViewModel.
    /// </summary>
    public class BaseObjectViewModel : BaseObjectViewModelBase
    {
        
        /// <summary>
        /// Default constructor for BaseObjectViewModel
        /// </summary>
        public BaseObjectViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    }
}
