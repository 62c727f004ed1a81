/*
 * View component helpers that target any object view model: each Execute method sends a Refresh,
 * SetObjectStatus or SetupObject command through the bound model's signal with the model as
 * Sender. Overloads taking a value build the command; overloads taking a command reuse it after
 * overwriting its Sender.
 */
namespace Welravia {
    using uFrame.MVVM.Views;
    using UniRx;
    using UnityEngine;
    using uFrame.MVVM;
    using uFrame.MVVM.Commands;
    using uFrame.IOC;

    public class TriggerIconNewVCBase : ViewComponent
    {
        
        public virtual BaseObjectViewModel BaseObject
        {
            get
            {
                // The cast throws if the view's model is not a BaseObjectViewModel.
                return ((BaseObjectViewModel)(View.ViewModelObject));
            }
        }
        
        public virtual void ExecuteRefresh()
        {
            uFrame.MVVM.ViewModels.Signal<RefreshCommand> signal = BaseObject.Refresh;
            RefreshCommand command = new RefreshCommand();
            command.Sender = BaseObject;
            signal.OnNext(command);
        }
        
        public virtual void ExecuteSetObjectStatus(ObjectStatus arg)
        {
            uFrame.MVVM.ViewModels.Signal<SetObjectStatusCommand> signal = BaseObject.SetObjectStatus;
            SetObjectStatusCommand command = new SetObjectStatusCommand();
            command.Sender = BaseObject;
            command.Argument = arg;
            signal.OnNext(command);
        }
        
        public virtual void ExecuteSetupObject(GameObject arg)
        {
            uFrame.MVVM.ViewModels.Signal<SetupObjectCommand> signal = BaseObject.SetupObject;
            SetupObjectCommand command = new SetupObjectCommand();
            command.Sender = BaseObject;
            // Passing null matches what Refresh does in BaseObjectController, which re-runs setup
            // without a game object.
            command.Argument = arg;
            signal.OnNext(command);
        }
        
        public virtual void ExecuteSetObjectStatus(SetObjectStatusCommand command)
        {
            command.Sender = BaseObject;
            BaseObject.SetObjectStatus.OnNext(command);
        }
        
        public virtual void ExecuteSetupObject(SetupObjectCommand command)
        {
            command.Sender = BaseObject;
            BaseObject.SetupObject.OnNext(command);
        }
        
        public virtual void ExecuteRefresh(RefreshCommand command)
        {
            // The caller's command is changed in place before it is sent.
            command.Sender = BaseObject;
            BaseObject.Refresh.OnNext(command);
        }
    }
}
