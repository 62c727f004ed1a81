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
    public class BaseItemTriggerBoxVCBase : uFrame.MVVM.Views.ViewComponent
    {	
		public BaseItemTriggerBoxVCBase()
		{
		}
		
		/// <summary>
		/// The ViewModel element
		/// </summary>
		public virtual BaseItemViewModel BaseItem
		{
			get { return (BaseItemViewModel)View.ViewModelObject; }
		}
		
		/// <summary>
		/// Executes the Refresh command.
		/// </summary>
		public virtual void ExecuteRefresh()
		{
			BaseItem.Refresh.OnNext(new RefreshCommand()
			{
				Sender = this.BaseItem
			});
		}
		/// <summary>
		/// Executes the SetObjectStatus command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetObjectStatus(ObjectStatus arg)
		{
			BaseItem.SetObjectStatus.OnNext(new SetObjectStatusCommand()
			{
				Sender = this.BaseItem, Argument  = arg 
			});
		}
		/// <summary>
		/// Executes the SetupObject command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetupObject(GameObject arg)
		{
			BaseItem.SetupObject.OnNext(new SetupObjectCommand()
			{
				Sender = this.BaseItem, Argument  = arg 
			});
		}		
    }	
    
}
