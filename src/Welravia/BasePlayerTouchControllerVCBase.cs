/*
 * Gives a player view's component shortcuts for sending commands to its bound player model. Each
 * Execute method puts the model in the command's Sender and pushes the command through the model's
 * matching signal; the ObjectStatus and GameObject overloads create the command, while the command
 * overloads reuse the caller's object.
 */
namespace Welravia {
    using uFrame.MVVM.Views;
    using UniRx;
    using UnityEngine;
    using uFrame.MVVM;
    using uFrame.MVVM.Commands;
    using uFrame.IOC;

    public class BasePlayerTouchControllerVCBase : ViewComponent
    {
        
        public virtual BasePlayerViewModel BasePlayer
        {
            get
            {
                // Resolved on each call from the view's current model; a model of another type
                // makes the cast throw.
                return ((BasePlayerViewModel)(View.ViewModelObject));
            }
        }
        
        public virtual void ExecuteRefresh()
        {
            uFrame.MVVM.ViewModels.Signal<RefreshCommand> signal = BasePlayer.Refresh;
            RefreshCommand command = new RefreshCommand();
            command.Sender = BasePlayer;
            signal.OnNext(command);
        }
        
        public virtual void ExecuteSetObjectStatusWithEffect(ObjectStatus arg)
        {
            uFrame.MVVM.ViewModels.Signal<SetObjectStatusWithEffectCommand> signal = BasePlayer.SetObjectStatusWithEffect;
            SetObjectStatusWithEffectCommand command = new SetObjectStatusWithEffectCommand();
            command.Sender = BasePlayer;
            command.Argument = arg;
            // BasePlayerControllerBase wires this signal to SetObjectStatusWithEffectHandler,
            // which passes the Argument on to SetObjectStatusWithEffect.
            signal.OnNext(command);
        }
        
        public virtual void ExecuteSetObjectStatus(ObjectStatus arg)
        {
            uFrame.MVVM.ViewModels.Signal<SetObjectStatusCommand> signal = BasePlayer.SetObjectStatus;
            SetObjectStatusCommand command = new SetObjectStatusCommand();
            command.Sender = BasePlayer;
            command.Argument = arg;
            signal.OnNext(command);
        }
        
        public virtual void ExecuteSetupObject(GameObject arg)
        {
            uFrame.MVVM.ViewModels.Signal<SetupObjectCommand> signal = BasePlayer.SetupObject;
            SetupObjectCommand command = new SetupObjectCommand();
            command.Sender = BasePlayer;
            command.Argument = arg;
            signal.OnNext(command);
        }
        
        public virtual void ExecuteSetPlayerCharacterType(SetPlayerCharacterTypeCommand command)
        {
            // The caller's command object is modified in place: its Sender is overwritten before
            // sending.
            command.Sender = BasePlayer;
            BasePlayer.SetPlayerCharacterType.OnNext(command);
        }
        
        public virtual void ExecuteSetObjectStatusWithEffect(SetObjectStatusWithEffectCommand command)
        {
            command.Sender = BasePlayer;
            BasePlayer.SetObjectStatusWithEffect.OnNext(command);
        }
    }
}
