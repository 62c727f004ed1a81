using UnityEngine.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;

using Welravia.MenuControl.Settings;


using UniRx;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Bindings;

namespace Welravia
{
    public class BaseNPCTriggerBoxVCBase : uFrame.MVVM.Views.ViewComponent
    {	
		public BaseNPCTriggerBoxVCBase()
		{
		}
		
		/// <summary>
		/// The ViewModel element
		/// </summary>
		public virtual BaseNPCViewModel BaseNPC
		{
			get { return (BaseNPCViewModel)View.ViewModelObject; }
		}
		
		/// <summary>
		/// Executes the Refresh command.
		/// </summary>
		public virtual void ExecuteRefresh()
		{
			BaseNPC.Refresh.OnNext(new RefreshCommand()
			{
				Sender = this.BaseNPC
			});
		}
		/// <summary>
		/// Executes the SetObjectStatus command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetObjectStatus(ObjectStatus arg)
		{
			BaseNPC.SetObjectStatus.OnNext(new SetObjectStatusCommand()
			{
				Sender = this.BaseNPC, Argument  = arg 
			});
		}
		/// <summary>
		/// Executes the SetupObject command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetupObject(GameObject arg)
		{
			BaseNPC.SetupObject.OnNext(new SetupObjectCommand()
			{
				Sender = this.BaseNPC, Argument  = arg 
			});
		}		
    }	
    
}
