/*
 * Base view for the UI camera. It reports FieldCamControlViewModel as its view model type and
 * exposes the bound object through FieldCamControl, so it binds to the same view model type as the
 * field camera view. Initialization and Bind only forward to ViewBase.
 */
using System;
using UnityEngine;
using Zenject;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.Views;
using uFrame.MVVM.ViewModels;
using uFrame.Kernel;
using UniRx;

namespace Welravia
{
    public class UICamControlViewBase : ViewBase
    {    
		
	
        public UICamControlViewBase () : base () { }


        public override string DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(FieldCamControlViewModel);
            }
        }
        
        public FieldCamControlViewModel FieldCamControl
        {
        	get
        	{
        		return ViewModelObject as FieldCamControlViewModel;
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
