using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using DG.Tweening;
using Lean.Transition;
using Welravia;
using Welravia.Systems;
using RSG;
using strange.extensions.command;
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
    /// Represents a BasePortalViewModel, inherits from BaseObjectViewModel.
    /// </summary>
    public class BasePortalViewModelBase : BaseObjectViewModel
    {
        
        private uFrame.MVVM.ViewModels.P<PortalType> _TypeProperty;

        private uFrame.MVVM.ViewModels.P<bool> _IsUnlockedProperty;

        private uFrame.MVVM.ViewModels.P<string> _LevelParameterProperty;

        private uFrame.MVVM.ViewModels.ModelCollection<LevelInfo> _NextLevelCollections;
        
        private uFrame.MVVM.ViewModels.Signal<SetupNextLevelCommand> _SetupNextLevel;

        public BasePortalViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<PortalType> TypeProperty
        {
            get
            {
                return _TypeProperty;
            }
            set
            {
                _TypeProperty = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsUnlockedProperty
        {
            get
            {
                return _IsUnlockedProperty;
            }
            set
            {
                _IsUnlockedProperty = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.P<string> LevelParameterProperty
        {
            get
            {
                return _LevelParameterProperty;
            }
            set
            {
                _LevelParameterProperty = value;
            }
        }

        public virtual PortalType Type
        {
            get
            {
                return TypeProperty.Value;
            }
            set
            {
                TypeProperty.Value = value;
            }
        }

        public virtual bool IsUnlocked
        {
            get
            {
                return IsUnlockedProperty.Value;
            }
            set
            {
                IsUnlockedProperty.Value = value;
            }
        }

        public virtual string LevelParameter
        {
            get
            {
                return LevelParameterProperty.Value;
            }
            set
            {
                LevelParameterProperty.Value = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.ModelCollection<LevelInfo> NextLevelCollections
        {
            get
            {
                return _NextLevelCollections;
            }
            set
            {
                _NextLevelCollections = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SetupNextLevelCommand> SetupNextLevel
        {
            get
            {
                return _SetupNextLevel;
            }
            set
            {
                _SetupNextLevel = value;
            }
        }

        public override void Bind()
        {
            base.Bind();
            SetupNextLevel = new uFrame.MVVM.ViewModels.Signal<SetupNextLevelCommand>(this);
            _TypeProperty = new uFrame.MVVM.ViewModels.P<PortalType>(this, "Type");
            _IsUnlockedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsUnlocked");
            _LevelParameterProperty = new uFrame.MVVM.ViewModels.P<string>(this, "LevelParameter");
            _NextLevelCollections = new uFrame.MVVM.ViewModels.ModelCollection<LevelInfo>(this, "NextLevelCollections");
        }

        public virtual void ExecuteSetupNextLevel()
        {
            SetupNextLevel.OnNext(new SetupNextLevelCommand());
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            Type = ((PortalType)(stream.DeserializeInt("Type")));
            IsUnlocked = stream.DeserializeBool("IsUnlocked");
            LevelParameter = stream.DeserializeString("LevelParameter");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("Type", ((int)(Type)));
            stream.SerializeBool("IsUnlocked", IsUnlocked);
            stream.SerializeString("LevelParameter", LevelParameter);
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("SetupNextLevel", this.SetupNextLevel) { ParameterType = typeof(void)});
        }
        
        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_TypeProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(_IsUnlockedProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_LevelParameterProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_NextLevelCollections, false, true, false, false));
        }
    }

    /// <summary>
    /// Represents a BasePortalViewModel, inherits from BaseObjectViewModel.
    /// </summary>
    public class BasePortalViewModel : BasePortalViewModelBase
    {
        
        /// <summary>
        /// Default constructor for BasePortalViewModel
        /// </summary>
        public BasePortalViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    }
}
