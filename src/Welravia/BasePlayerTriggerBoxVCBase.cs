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
    public class BasePlayerTriggerBoxVCBase : uFrame.MVVM.Views.ViewComponent
    {	
		public BasePlayerTriggerBoxVCBase()
		{
		}
		
		/// <summary>
		/// The ViewModel element
		/// </summary>
		public virtual BasePlayerViewModel BasePlayer
		{
			get { return (BasePlayerViewModel)View.ViewModelObject; }
		}
		
		/// <summary>
		/// Executes the Refresh command.
		/// </summary>
		public virtual void ExecuteRefresh()
		{
			BasePlayer.Refresh.OnNext(new RefreshCommand()
			{
				Sender = this.BasePlayer
			});
		}
		/// <summary>
		/// Executes the SetObjectStatusWithEffect command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetObjectStatusWithEffect(ObjectStatus arg)
		{
			BasePlayer.SetObjectStatusWithEffect.OnNext(new SetObjectStatusWithEffectCommand()
			{
				Sender = this.BasePlayer, Argument  = arg 
			});
		}
		/// <summary>
		/// Executes the SetObjectStatus command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetObjectStatus(ObjectStatus arg)
		{
			BasePlayer.SetObjectStatus.OnNext(new SetObjectStatusCommand()
			{
				Sender = this.BasePlayer, Argument  = arg 
			});
		}
		/// <summary>
		/// Executes the SetupObject command on the given argument.
		/// </summary>
		/// <param name="arg">The parameter to be passed to the command.</param>
		public virtual void ExecuteSetupObject(GameObject arg)
		{
			BasePlayer.SetupObject.OnNext(new SetupObjectCommand()
			{
				Sender = this.BasePlayer, Argument  = arg 
			});
		}
		/// <summary>
		/// Executes the SetPlayerCharacterType command
		/// </summary>
		/// <param name="command">Command class.</param>
		public virtual void ExecuteSetPlayerCharacterType(SetPlayerCharacterTypeCommand command)
        {
            command.Sender = BasePlayer;
            BasePlayer.SetPlayerCharacterType.OnNext(command);
        } 	
		/// <summary>
		/// Executes the SetObjectStatusWithEffect command
		/// </summary>
		/// <param name="command">Command class.</param>
		public virtual void ExecuteSetObjectStatusWithEffect(SetObjectStatusWithEffectCommand command)
        {
            command.Sender = BasePlayer;
            BasePlayer.SetObjectStatusWithEffect.OnNext(command);
        } 		
    }	
    
}
