namespace Welravia
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Serialization;
	using UnityEngine.Assertions;
	using System.Reactive;
	using System.Reactive.Linq;
	using uFrame.Kernel;
	using uFrame.MVVM;
	using uFrame.MVVM.Services;
	using uFrame.IOC;
	using uFrame.MVVM.ViewModels;
	using uFrame.MVVM.Views;
	using uFrame.MVVM.Bindings;
	using uFrame.Serialization;
	using Welravia;
	using uFrame.MVVM.Attributes;

	public class LuaConsoleDebugUIViewBase : BaseDebugUIView

	{
		
		[FormerlySerializedAs("_Closebutton")]
		[SerializeField]
		[UFGroup("Close")]
		[HideInInspector]
		protected UnityEngine.UI.Button _CloseButton;
		
		[UFToggleGroup("Close")]
		[HideInInspector]
		public  bool _BindClose = true;
		

		/// <summary>
		/// The default identifier for this view
		/// </summary>
		public override string DefaultIdentifier 
		{
    		get 
    		{
        		return base.DefaultIdentifier;
    		}
		}
		
		/// <summary>
		/// The type of the view-model that this view accepts
		/// </summary>
		public override Type ViewModelType
		{
			get { return typeof(LuaConsoleDebugUIViewModel); }
		}

		/// <summary>
		/// Gets the view-model object that this view is bound to.
		/// </summary>
		public LuaConsoleDebugUIViewModel LuaConsoleDebugUI
		{
			get { return (LuaConsoleDebugUIViewModel)ViewModelObject; }
		}
		
		/// <summary>
		/// Initializes the specified view-model.
		/// </summary>
		/// <param name="model">The view-model.</param>
		/// <remarks>
		/// When this view's view-model is set by the view-model registry this method is called.  
		/// In this method you register any event listeners you'll need.
		/// </remarks>
		protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
		{
			base.InitializeViewModel(model);
		}

		/// <summary>
		/// This method is called whenver this view's view-model is set or changed.
		/// </summary>
		/// <remarks>
		/// Binding to the view-model and its properties is done in this method.
		/// </remarks>
		public override void Bind()
		{
			base.Bind();
			if (_BindClose)
			{
				this.BindButtonToCommand<CloseCommand>(this._CloseButton, LuaConsoleDebugUI.Close);
			}
		}
		
	}
}
