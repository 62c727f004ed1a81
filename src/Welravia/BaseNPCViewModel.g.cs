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
    /// Represents a BaseNPCViewModel, inherits from BaseCharacterViewModel.
    /// </summary>
    public class BaseNPCViewModelBase : BaseCharacterViewModel
    {
        
        private uFrame.MVVM.ViewModels.P<TMPro.TextMeshProUGUI> _TextNameProperty;

        public BaseNPCViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<TMPro.TextMeshProUGUI> TextNameProperty
        {
            get
            {
                return _TextNameProperty;
            }
            set
            {
                _TextNameProperty = value;
            }
        }

        public virtual TMPro.TextMeshProUGUI TextName
        {
            get
            {
                return TextNameProperty.Value;
            }
            set
            {
                TextNameProperty.Value = value;
            }
        }

        public override void Bind()
        {
            base.Bind();
            _TextNameProperty = new uFrame.MVVM.ViewModels.P<TMPro.TextMeshProUGUI>(this, "TextName");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }
        
        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_TextNameProperty, false, false, false, false));
        }
    }

    /// <summary>
    /// Represents a BaseNPCViewModel, inherits from BaseCharacterViewModel.
    /// </summary>
    public class BaseNPCViewModel : BaseNPCViewModelBase
    {
        
        /// <summary>
        /// Default constructor for BaseNPCViewModel
        /// </summary>
        public BaseNPCViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    }
}
