using System;
using System.Collections;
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
    /// Represents a BasePlayerViewModel, inherits from BaseCharacterViewModel.
    /// </summary>
    public class BasePlayerViewModelBase : BaseCharacterViewModel
    {
        
        private System.IDisposable _IsControllableDisposable;

        private uFrame.MVVM.ViewModels.P<bool> _IsControllableProperty;

        private uFrame.MVVM.ViewModels.P<FellowName> _CharacterTypeProperty;

        private uFrame.MVVM.ViewModels.P<bool> _BlockControlProperty;

        private uFrame.MVVM.ViewModels.P<bool> _ForceBlockControlProperty;
        
        private uFrame.MVVM.ViewModels.Signal<SetPlayerCharacterTypeCommand> _SetPlayerCharacterType;

        private uFrame.MVVM.ViewModels.Signal<SetObjectStatusWithEffectCommand> _SetObjectStatusWithEffect;

        public BasePlayerViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsControllableProperty
        {
            get
            {
                return _IsControllableProperty;
            }
            set
            {
                _IsControllableProperty = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.P<FellowName> CharacterTypeProperty
        {
            get
            {
                return _CharacterTypeProperty;
            }
            set
            {
                _CharacterTypeProperty = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> BlockControlProperty
        {
            get
            {
                return _BlockControlProperty;
            }
            set
            {
                _BlockControlProperty = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> ForceBlockControlProperty
        {
            get
            {
                return _ForceBlockControlProperty;
            }
            set
            {
                _ForceBlockControlProperty = value;
            }
        }

        public virtual bool IsControllable
        {
            get
            {
                return IsControllableProperty.Value;
            }
            set
            {
                IsControllableProperty.Value = value;
            }
        }

        public virtual FellowName CharacterType
        {
            get
            {
                return CharacterTypeProperty.Value;
            }
            set
            {
                CharacterTypeProperty.Value = value;
            }
        }

        public virtual bool BlockControl
        {
            get
            {
                return BlockControlProperty.Value;
            }
            set
            {
                BlockControlProperty.Value = value;
            }
        }

        public virtual bool ForceBlockControl
        {
            get
            {
                return ForceBlockControlProperty.Value;
            }
            set
            {
                ForceBlockControlProperty.Value = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SetPlayerCharacterTypeCommand> SetPlayerCharacterType
        {
            get
            {
                return _SetPlayerCharacterType;
            }
            set
            {
                _SetPlayerCharacterType = value;
            }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SetObjectStatusWithEffectCommand> SetObjectStatusWithEffect
        {
            get
            {
                return _SetObjectStatusWithEffect;
            }
            set
            {
                _SetObjectStatusWithEffect = value;
            }
        }

        public override void Bind()
        {
            base.Bind();
            SetPlayerCharacterType = new uFrame.MVVM.ViewModels.Signal<SetPlayerCharacterTypeCommand>(this);
            SetObjectStatusWithEffect = new uFrame.MVVM.ViewModels.Signal<SetObjectStatusWithEffectCommand>(this);
            _IsControllableProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsControllable");
            _CharacterTypeProperty = new uFrame.MVVM.ViewModels.P<FellowName>(this, "CharacterType");
            _BlockControlProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "BlockControl");
            _ForceBlockControlProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "ForceBlockControl");
            ResetIsControllable();
        }

        public virtual void ExecuteSetObjectStatusWithEffect(ObjectStatus argument)
        {
            SetObjectStatusWithEffect.OnNext(new SetObjectStatusWithEffectCommand(){ Argument = argument });
        }

        public virtual void Execute(SetPlayerCharacterTypeCommand argument)
        {
            SetPlayerCharacterType.OnNext(argument);
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            CharacterType = ((FellowName)(stream.DeserializeInt("CharacterType")));
            BlockControl = stream.DeserializeBool("BlockControl");
            ForceBlockControl = stream.DeserializeBool("ForceBlockControl");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("CharacterType", ((int)(CharacterType)));
            stream.SerializeBool("BlockControl", BlockControl);
            stream.SerializeBool("ForceBlockControl", ForceBlockControl);
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("SetPlayerCharacterType", this.SetPlayerCharacterType) { ParameterType = typeof(SetPlayerCharacterTypeCommand)});
            list.Add(new ViewModelCommandInfo("SetObjectStatusWithEffect", this.SetObjectStatusWithEffect) { ParameterType = typeof(ObjectStatus)});
        }
        
        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_IsControllableProperty, false, false, false, true));
            list.Add(new ViewModelPropertyInfo(_CharacterTypeProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(_BlockControlProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_ForceBlockControlProperty, false, false, false, false));
        }

        public virtual System.Collections.Generic.IEnumerable<uFrame.MVVM.ViewModels.IObservableProperty> GetIsControllableDependents()
        {
            yield return this.ForceBlockControlProperty;
            yield return this.BlockControlProperty;
            yield break;
        }

        public virtual void ResetIsControllable()
        {
            if ((this._IsControllableDisposable != null))
            {
                this._IsControllableDisposable.Dispose();
            }
            _IsControllableDisposable = _IsControllableProperty.ToComputed(this.ComputeIsControllable, this.GetIsControllableDependents().ToArray()).DisposeWith(this);
        }

        public virtual bool ComputeIsControllable()
        {
            return false;
        }
    }

    /// <summary>
    /// Represents a BasePlayerViewModel, inherits from BaseCharacterViewModel.
    /// </summary>
    public class BasePlayerViewModel : BasePlayerViewModelBase
    {
        
        /// <summary>
        /// Default constructor for BasePlayerViewModel
        /// </summary>
        public BasePlayerViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
        
        public override bool ComputeIsControllable()
        {
            return (!this.BlockControl 
                        && (!this.ForceBlockControl == true));
        }
    }
}
