/*
 * A dashboard debug view that connects a close button to the Close command of its view model.
 * ViewModelType pairs it with DashBoardDebugUIViewModel, and the DashBoardDebugUI cast relies on
 * that pairing. After the base binding, Bind wires the button's click to that command, unless the
 * toggle field below is switched off.
 */
namespace Welravia
{
	using System;
	using UnityEngine;
	using uFrame.Attributes;
	using UnityEngine.UI;
	using uFrame.IOC;
	using uFrame.MVVM;
	using uFrame.MVVM.Bindings;
	using uFrame.MVVM.EventsToCommands;
	using uFrame.MVVM.ViewModels;
	using uFrame.Unity;
	
	
	public partial class DashBoardDebugUIViewBase : BaseDebugUIView
	{
		
		/// <summary>
		/// Hidden in the inspector but still serialized; the former-name attribute keeps values
		/// that were saved under the lower-case spelling.
		/// </summary>
		[UnityEngine.SerializeField()]
		[UnityEngine.HideInInspector()]
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("_Closebutton")]
		[uFrame.MVVM.Attributes.UFGroup("Close")]
		protected UnityEngine.UI.Button _CloseButton;
		
		[uFrame.MVVM.Attributes.UFToggleGroup("Close")]
		[UnityEngine.HideInInspector()]
		public bool _BindClose = true;
		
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
				return typeof(DashBoardDebugUIViewModel);
			}
		}
		
		public DashBoardDebugUIViewModel DashBoardDebugUI
		{
			get
			{
				return ((DashBoardDebugUIViewModel)(this.ViewModelObject));
			}
		}
		
		protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
		{
			base.InitializeViewModel(model);
		}
		
		public override void Bind()
		{
			base.Bind();
			if (_BindClose)
			{
				this.BindButtonToCommand<CloseCommand>(this._CloseButton, this.DashBoardDebugUI.Close);
			}
		}
	}
}
