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
    /// Represents a BaseCharacterView, inherits from BaseObjectView, binds to BaseCharacterViewModel.
    /// </summary>
    public class BaseCharacterViewBase : BaseObjectView
    {
        
        [SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public float _Speed;
        
        [SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public bool _IsFellow;

        [UnityEngine.HideInInspector()]
        [uFrame.MVVM.Attributes.UFToggleGroup("Speed")]
        public bool _BindSpeed = true;

        [SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("Speed")]
        [UnityEngine.Serialization.FormerlySerializedAs("_SpeedonlyWhenChanged")]
        [UnityEngine.HideInInspector()]
        protected bool _SpeedOnlyWhenChanged;

        [SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public float _MinMoveDistance;

        [SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public string _NameInDB;
        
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
                return typeof(BaseCharacterViewModel);
            }
        }
        
        public BaseCharacterViewModel BaseCharacter
        {
            get
            {
                return ((BaseCharacterViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            BaseCharacterViewModel x = ((BaseCharacterViewModel)(model));
            x.Speed = _Speed;
            x.IsFellow = _IsFellow;
            x.MinMoveDistance = _MinMoveDistance;
            x.NameInDB = _NameInDB;
        }
        
        public override void Bind()
        {
            base.Bind();
            if (_BindSpeed)
            {
                ViewBindings.BindProperty<float>(this, ((BaseCharacterViewModel)(ViewModelObject)).SpeedProperty, SpeedChanged, _SpeedOnlyWhenChanged);
            }
        }
        
        public virtual void SpeedChanged(float arg1)
        {
        }
    }
}
