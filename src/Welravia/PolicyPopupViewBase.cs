/*
 * Popup view base bound to IntroRootViewModel. Identifier, view-model setup and binding all pass
 * straight through to BasePopupUIView, and the bound model is exposed under a typed property.
 */
using UnityEngine.Events;
using System;
using uFrame.MVVM.Views;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM;
using uFrame.Kernel;
using UnityEngine;

namespace Welravia
{
    public class PolicyPopupViewBase : BasePopupUIView
    {
        public override string DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }

        /// <summary>
        /// Gets the type for the ViewModel for this view
        /// </summary>
        public override Type ViewModelType
        {
            get
            {
                return typeof(IntroRootViewModel);
            }
        }

        public IntroRootViewModel IntroRoot
        {
            get
            {
                // The cast throws if the bound view model is not an IntroRootViewModel, the type
                // that ViewModelType declares.
                return (IntroRootViewModel)ViewModelObject;
            }
        }

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }



    }
}
