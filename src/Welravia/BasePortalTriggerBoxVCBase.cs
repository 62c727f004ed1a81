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
    public class BasePortalTriggerBoxVCBase : uFrame.MVVM.Views.ViewComponent
    {	
		public BasePortalTriggerBoxVCBase()
		{
		}
		
		/// <summary>
		/// The ViewModel element
		/// </summary>
		public virtual BasePortalViewModel BasePortal
		{
			get { return (BasePortalViewModel)View.ViewModelObject; }
		}
		
		/// <summary>
		/// Executes the SetupNextLevel command
		/// </summary>
		public virtual void ExecuteSetupNextLevel()
        {
            BasePortal.SetupNextLevel.OnNext(new SetupNextLevelCommand()
            {
                Sender = BasePortal
            });
        } 
		/// <summary>
		/// Executes the Refresh command.
		/// </summary>
		public virtual void ExecuteRefresh()
		{
			BasePortal.Refresh.OnNext(new RefreshCommand()
			{
				Sender = this.BasePortal
			});
		}
		/// <summary>
		/// Executes the SetObjectStatus command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetObjectStatus(ObjectStatus arg)
		{
			BasePortal.SetObjectStatus.OnNext(new SetObjectStatusCommand()
			{
				Sender = this.BasePortal, Argument  = arg 
			});
		}
		/// <summary>
		/// Executes the SetupObject command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetupObject(GameObject arg)
		{
			BasePortal.SetupObject.OnNext(new SetupObjectCommand()
			{
				Sender = this.BasePortal, Argument  = arg 
			});
		}		
		/// <summary>
		/// Executes the SetupNextLevel command
		/// </summary>
		/// <param name="command">Command class.</param>
		public virtual void ExecuteSetupNextLevel(SetupNextLevelCommand command)
        {
            command.Sender = BasePortal;
            BasePortal.SetupNextLevel.OnNext(command);
        } 	
    }	
    
}
