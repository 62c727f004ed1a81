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
using TMPro;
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
    /// Represents a BaseNPCView, inherits from BaseCharacterView, binds to BaseNPCViewModel.
    /// </summary>
    public class BaseNPCViewBase : BaseCharacterView
    {
        
        [SerializeField()]
        private BaseNPCAutoGossipTriggerBoxVC _BaseNPCAutoGossipTriggerBoxVC;
        
        [SerializeField()]
        private BaseNPCTriggerBoxVC _BaseNPCTriggerBoxVC;
        
        [SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public TMPro.TextMeshProUGUI _TextName;
        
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
                return typeof(BaseNPCViewModel);
            }
        }
        
        public BaseNPCViewModel BaseNPC
        {
            get
            {
                return ((BaseNPCViewModel)(ViewModelObject));
            }
        }
        
        public virtual BaseNPCAutoGossipTriggerBoxVC BaseNPCAutoGossipTriggerBoxVC
        {
            get
            {
                if ((this._BaseNPCAutoGossipTriggerBoxVC == null))
                {
                    this._BaseNPCAutoGossipTriggerBoxVC = ViewBindings.EnsureComponent<BaseNPCAutoGossipTriggerBoxVC>(this.gameObject);
                }
                return this._BaseNPCAutoGossipTriggerBoxVC;
            }
        }
        
        public virtual BaseNPCTriggerBoxVC BaseNPCTriggerBoxVC
        {
            get
            {
                if ((this._BaseNPCTriggerBoxVC == null))
                {
                    this._BaseNPCTriggerBoxVC = ViewBindings.EnsureComponent<BaseNPCTriggerBoxVC>(this.gameObject);
                }
                return this._BaseNPCTriggerBoxVC;
            }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            BaseNPCViewModel x = ((BaseNPCViewModel)(model));
            x.TextName = _TextName;
        }
        
        public override void Bind()
        {
            base.Bind();
        }
    }
}
