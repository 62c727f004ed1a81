using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using DG.Tweening;
using Lean.Transition;
using Welravia;
using Welravia.Systems;
using RSG;
using strange.extensions.command;
using UnityEngine;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using uFrame.ViewModel.Interactions;
using UniRx;
using Gizmos = Popcron.Gizmos;

namespace Welravia
{
    /// <summary>
    /// Represents a BaseEventTileView, inherits from BaseObjectView, binds to BaseEventTileViewModel.
    /// </summary>
    public class BaseEventTileViewBase : BaseObjectView
    {
        
        [SerializeField()]
        private BaseEventTileTriggerBoxVC _BaseEventTileTriggerBoxVC;
        
        public override string DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }
        
        public override System.Type ViewModelType
        {
            get
            {
                return typeof(BaseEventTileViewModel);
            }
        }
        
        public BaseEventTileViewModel BaseEventTile
        {
            get
            {
                return ((BaseEventTileViewModel)(ViewModelObject));
            }
        }
        
        public virtual BaseEventTileTriggerBoxVC BaseEventTileTriggerBoxVC
        {
            get
            {
                if ((this._BaseEventTileTriggerBoxVC == null))
                {
                    this._BaseEventTileTriggerBoxVC = ViewBindings.EnsureComponent<BaseEventTileTriggerBoxVC>(this.gameObject);
                }
                return this._BaseEventTileTriggerBoxVC;
            }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
        }
        
        public override void Bind()
        {
            base.Bind();
        }
    }
}
