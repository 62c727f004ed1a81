/*
 * Links a scene view to a ConversationManagerViewModel. When the model is initialized, inspector
 * fields seed its current conversation info and its quest and direction managers. Each Execute
 * method builds a command, stamps this view's model as Sender and pushes the command into the
 * model's matching command. The controller binds those commands to its handlers, so these methods
 * are how the view triggers setup and resets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using TMPro;
using Welravia.BezierSystem;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using System;
using UniRx;
using uFrame.IOC;

using DG.Tweening;
using uFrame.MVVM.Views;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.MVVM.Attributes;


namespace Welravia
{
    public class ConversationManagerViewBase : ViewBase
    {
        /// <summary>
        /// Hidden serialized value that InitializeViewModel copies onto the view model.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.HideInInspector]
        [UFGroup("View Model Properties")]
    public ConversationInfo _CurConversationInfo;

        /// <summary>
        /// Views whose own view models become the model's QuestManager and DirectionManager.
        /// </summary>
        [HideInInspector]
        [UFGroup("View Model Properties")]
        [UnityEngine.SerializeField()]
        public ViewBase _QuestManager;

        [HideInInspector]
        [UFGroup("View Model Properties")]
        [UnityEngine.SerializeField()]
        public ViewBase _DirectionManager;

        /// <summary>
        /// Creates a new <see cref="ConversationManagerViewBase"/> instance.
        /// </summary>
        public ConversationManagerViewBase() {
        }

        /// <summary>
        /// Matches the "ConversationManager" key that the controller and service inject by.
        /// </summary>
        public override System.String DefaultIdentifier {
            get {
                return ("ConversationManager");
            }
        }

        /// <summary>
        /// Tells ViewBase which view model type this view works with.
        /// </summary>
        public override System.Type ViewModelType {
            get {
                return typeof(ConversationManagerViewModel);
            }
        }

        /// <summary>
        /// Gets the ViewModel for the view.  It is instantiated in the base ViewBase class.
        /// </summary>
        public ConversationManagerViewModel ConversationManager {
            get {
                return ((ConversationManagerViewModel)(this.ViewModelObject));
            }
        }

        /// <summary>
        /// This method allows viewmodels to be initialized by the view.  This allows for view specific properties to be bound.
        /// </summary>
        protected override void InitializeViewModel(ViewModel model) {
            // A missing view leaves the reference null, and a view whose model is not the expected
            // type also yields null through the as-cast.
            base.InitializeViewModel(model);
            ((ConversationManagerViewModel)(model)).CurConversationInfo = this._CurConversationInfo;
            ((ConversationManagerViewModel)(model)).QuestManager = (this._QuestManager != null? (uFrame.MVVM.Services.ViewService.FetchViewModel(this._QuestManager) as QuestManagerViewModel) : null);
            ((ConversationManagerViewModel)(model)).DirectionManager = (this._DirectionManager != null? (uFrame.MVVM.Services.ViewService.FetchViewModel(this._DirectionManager) as DirectionManagerViewModel) : null);
        }

        public override void Bind() {
            base.Bind();
        }

        /// <summary>
        /// Builds an argument-free command and delivers it through OnNext to the model's command,
        /// whose Action the controller binds to ResetAllConversationData.
        /// </summary>
        public virtual void ExecuteResetAllConversationData() {
            var command = new ResetAllConversationDataCommand();
            command.Sender = ((ConversationManagerViewModel)(this.ConversationManager));
            ((ConversationManagerViewModel)(this.ConversationManager)).ResetAllConversationData.OnNext(command);
        }

        public virtual void ExecuteResetConversationData() {
            var command = new ResetConversationDataCommand();
            command.Sender = ((ConversationManagerViewModel)(this.ConversationManager));
            ((ConversationManagerViewModel)(this.ConversationManager)).ResetConversationData.OnNext(command);
        }

        public virtual void ExecuteSetupConversationData(SetupConversationDataCommand command) {
            command.Sender = ((ConversationManagerViewModel)(this.ConversationManager));
            ((ConversationManagerViewModel)(this.ConversationManager)).SetupConversationData.OnNext(command);
        }

        /// <summary>
        /// Overloads that take a command overwrite its Sender with this view's model, so a Sender
        /// set by the caller is discarded.
        /// </summary>
        public virtual void ExecuteResetAllConversationData(ResetAllConversationDataCommand command) {
            command.Sender = ((ConversationManagerViewModel)(this.ConversationManager));
            ((ConversationManagerViewModel)(this.ConversationManager)).ResetAllConversationData.OnNext(command);
        }

        public virtual void ExecuteResetConversationData(ResetConversationDataCommand command) {
            command.Sender = ((ConversationManagerViewModel)(this.ConversationManager));
            ((ConversationManagerViewModel)(this.ConversationManager)).ResetConversationData.OnNext(command);
        }

        /// <summary>
        /// Wraps arg as the command's Argument, which the controller's handler passes on to
        /// SetupConversationData.
        /// </summary>
        public virtual void ExecuteSetupConversationData(ConversationInfo arg) {
            var command = new SetupConversationDataCommand();
            command.Sender = ((ConversationManagerViewModel)(this.ConversationManager));
            command.Argument = arg;
            ((ConversationManagerViewModel)(this.ConversationManager)).SetupConversationData.OnNext(command);
        }
    }
}
