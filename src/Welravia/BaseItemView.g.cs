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
    /// Represents a BaseItemView, inherits from BaseObjectView, binds to BaseItemViewModel.
    /// </summary>
    public class BaseItemViewBase : BaseObjectView
    {
        
        [SerializeField()]
        private BaseItemTriggerBoxVC _BaseItemTriggerBoxVC;
        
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
                return typeof(BaseItemViewModel);
            }
        }
        
        public BaseItemViewModel BaseItem
        {
            get
            {
                return ((BaseItemViewModel)(ViewModelObject));
            }
        }
        
        public virtual BaseItemTriggerBoxVC BaseItemTriggerBoxVC
        {
            get
            {
                if ((this._BaseItemTriggerBoxVC == null))
                {
                    this._BaseItemTriggerBoxVC = ViewBindings.EnsureComponent<BaseItemTriggerBoxVC>(this.gameObject);
                }
                return this._BaseItemTriggerBoxVC;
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
