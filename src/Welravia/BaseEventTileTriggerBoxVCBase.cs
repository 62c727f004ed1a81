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
    public class BaseEventTileTriggerBoxVCBase : uFrame.MVVM.Views.ViewComponent
    {	
		public BaseEventTileTriggerBoxVCBase()
		{
		}
		
		/// <summary>
		/// The ViewModel element
		/// </summary>
		public virtual BaseEventTileViewModel BaseEventTile
		{
			get { return (BaseEventTileViewModel)View.ViewModelObject; }
		}
		
		/// <summary>
		/// Executes the Refresh command.
		/// </summary>
		public virtual void ExecuteRefresh()
		{
			BaseEventTile.Refresh.OnNext(new RefreshCommand()
			{
				Sender = this.BaseEventTile
			});
		}
		/// <summary>
		/// Executes the SetObjectStatus command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetObjectStatus(ObjectStatus arg)
		{
			BaseEventTile.SetObjectStatus.OnNext(new SetObjectStatusCommand()
			{
				Sender = this.BaseEventTile, Argument  = arg 
			});
		}
		/// <summary>
		/// Executes the SetupObject command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetupObject(GameObject arg)
		{
			BaseEventTile.SetupObject.OnNext(new SetupObjectCommand()
			{
				Sender = this.BaseEventTile, Argument  = arg 
			});
		}		
    }	
    
}
