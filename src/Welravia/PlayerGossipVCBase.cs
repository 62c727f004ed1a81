/*
 * Lets a view component fire Player commands on the view model bound to its view. Each Execute
 * method builds a command and sets the current Player as its sender. Where the command takes an
 * argument, the method sets that too, then publishes the command with OnNext on the matching
 * signal.
 */
namespace Welravia
{
    public partial class PlayerGossipVCBase : uFrame.MVVM.Views.ViewComponent
    {
        
        public PlayerGossipVCBase()
        {
        }
        
        public virtual PlayerViewModel Player
        {
            get
            {
                // The cast throws InvalidCastException if the view is bound to a non-Player view
                // model, and reading Player with no view attached throws NullReferenceException.
                return ((PlayerViewModel)(this.View.ViewModelObject));
            }
        }
        
        public virtual void ExecuteRefresh()
        {
            // Player is read twice per Execute call, once for the signal and once for Sender, so
            // both use the view model the view holds at that moment.
            uFrame.MVVM.ViewModels.Signal<RefreshCommand> signalToSend = this.Player.Refresh;
            RefreshCommand command = new RefreshCommand();
            command.Sender = this.Player;
            signalToSend.OnNext(command);
        }
        
        public virtual void ExecuteSetObjectStatusWithEffect(ObjectStatus arg)
        {
            uFrame.MVVM.ViewModels.Signal<SetObjectStatusWithEffectCommand> signalToSend = this.Player.SetObjectStatusWithEffect;
            SetObjectStatusWithEffectCommand command = new SetObjectStatusWithEffectCommand();
            command.Sender = this.Player;
            command.Argument = arg;
            signalToSend.OnNext(command);
        }
        
        public virtual void ExecuteSetObjectStatus(ObjectStatus arg)
        {
            uFrame.MVVM.ViewModels.Signal<SetObjectStatusCommand> signalToSend = this.Player.SetObjectStatus;
            SetObjectStatusCommand command = new SetObjectStatusCommand();
            command.Sender = this.Player;
            command.Argument = arg;
            signalToSend.OnNext(command);
        }
        
        public virtual void ExecuteSetupObject(UnityEngine.GameObject arg)
        {
            uFrame.MVVM.ViewModels.Signal<SetupObjectCommand> signalToSend = this.Player.SetupObject;
            SetupObjectCommand command = new SetupObjectCommand();
            command.Sender = this.Player;
            command.Argument = arg;
            signalToSend.OnNext(command);
        }
    }
}
