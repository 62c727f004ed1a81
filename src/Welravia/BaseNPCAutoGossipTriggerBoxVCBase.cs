/*
 * View component helpers that build a command, set the NPC view model as its Sender, and push it
 * through the matching signal on that model, so whatever handler the controller wired for Refresh,
 * SetObjectStatus or SetupObject runs for this NPC.
 */
namespace Welravia {
    using uFrame.MVVM.Views;
    using UniRx;
    using UnityEngine;
    using uFrame.MVVM;
    using uFrame.MVVM.Commands;
    using uFrame.IOC;

    public class BaseNPCAutoGossipTriggerBoxVCBase : ViewComponent
    {
        
        public virtual BaseNPCViewModel BaseNPC
        {
            get
            {
                // The view's bound model must be a BaseNPCViewModel, or this cast throws.
                return ((BaseNPCViewModel)(View.ViewModelObject));
            }
        }
        
        public virtual void ExecuteRefresh()
        {
            uFrame.MVVM.ViewModels.Signal<RefreshCommand> signal = BaseNPC.Refresh;
            RefreshCommand command = new RefreshCommand();
            // Controller handlers read Sender to know which model to act on.
            command.Sender = BaseNPC;
            signal.OnNext(command);
        }
        
        public virtual void ExecuteSetObjectStatus(ObjectStatus arg)
        {
            uFrame.MVVM.ViewModels.Signal<SetObjectStatusCommand> signal = BaseNPC.SetObjectStatus;
            SetObjectStatusCommand command = new SetObjectStatusCommand();
            command.Sender = BaseNPC;
            command.Argument = arg;
            signal.OnNext(command);
        }
        
        public virtual void ExecuteSetupObject(GameObject arg)
        {
            uFrame.MVVM.ViewModels.Signal<SetupObjectCommand> signal = BaseNPC.SetupObject;
            SetupObjectCommand command = new SetupObjectCommand();
            command.Sender = BaseNPC;
            command.Argument = arg;
            signal.OnNext(command);
        }
    }
}
