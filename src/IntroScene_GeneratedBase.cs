/*
 * Defines the intro scene's message structs, the system loader that registers its controllers and
 * view-model managers with the container, and the intro root view's command helpers. The three
 * structs carry no data: Serialize returns the text of an empty JSONClass, and Deserialize ignores
 * its argument. IntroSystemLoader.Load runs the base Load, which registers a manager and then a
 * controller for the popup view model and for the intro root view model. IntroRootViewBase exposes
 * its bound view model as IntroRootViewModel. It pushes Hide, Show, Hidden and Close commands into
 * that view model's command streams, stamping each command with the view model as sender.
 */
using System;
using System.Collections. Generic; using UniRx; using Zenject; using System.Linq; using System.Text; using uFrame.Attributes; using uFrame.Serialization; using uFrame.Builders; using uFrame.MVVM;  using uFrame.MVVM.ViewModels; using uFrame.MVVM.Services; using uFrame.MVVM.Views; using UnityEngine; using uFrame.IOC; using uFrame.ECS; using uFrame.Kernel; using uFrame.MVVM.Bindings;  namespace Welravia {
    /// <summary>
    /// Published by the guide popup when it closes; IntroRootView reacts to it by starting the move
    /// to the main menu.
    /// </summary>
    public struct FinishWelraViaGuidePopupEvent : IJSonSerializable {
        
        public string Serialize() {
            var json = new uFrame.Json.JSONClass();
            return json.ToString();
        }
        public void Deserialize(string @json) {
        }
    }
    public struct OpenTriggerWarningPopupCommand : IJSonSerializable {
        
        public string Serialize() {
            var json = new uFrame.Json.JSONClass();
            return json.ToString();
        }
        public void Deserialize(string @json) {
        }
    }
    /// <summary>
    /// IntroRootView publishes this once the earlier intro popups are settled, and the guide popup
    /// view opens on it.
    /// </summary>
    public struct OpenWelraViaGuidePopupCommand : IJSonSerializable {
        
        public string Serialize() {
            var json = new uFrame.Json.JSONClass();
            return json.ToString();
        }
        public void Deserialize(string @json) {
        }
    }
    public class IntroSystemLoaderBase : uFrame.Kernel.SystemLoader {
        
        private BasePopupUIController _BasePopupUIController;
        
        private IntroRootController _IntroRootController;
        
        [uFrame.IOC.Inject()]
        public virtual BasePopupUIController BasePopupUIController {
            get {
                return this._BasePopupUIController = this._BasePopupUIController ?? Container.CreateInstance(typeof(BasePopupUIController)) as BasePopupUIController;
            }
            set {
                this._BasePopupUIController = value;
            }
        }
        
        [uFrame.IOC.Inject()]
        public virtual IntroRootController IntroRootController {
            get {
                return this._IntroRootController = this._IntroRootController ?? Container.CreateInstance(typeof(IntroRootController)) as IntroRootController;
            }
            set {
                this._IntroRootController = value;
            }
        }
        
        /// <summary>
        /// Each view-model manager is registered before its controller. Reading the controller
        /// properties here is what triggers their lazy creation when nothing was injected.
        /// </summary>
        public override void Load() {
            Container.RegisterViewModelManager<BasePopupUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<BasePopupUIViewModel>());
            Container.RegisterController<BasePopupUIController>(BasePopupUIController);
            Container.RegisterViewModelManager<IntroRootViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<IntroRootViewModel>());
            Container.RegisterController<IntroRootController>(IntroRootController);
        }
    }
    public class IntroSystemLoader : IntroSystemLoaderBase {
        
        public override void Load() {
            base.Load();
        }
    }
    public class IntroRootViewBase : uFrame.MVVM.Views.ViewBase {
        
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        public override Type ViewModelType {
            get {
                return typeof(IntroRootViewModel);
            }
        }
        /// <summary>
        /// Casts ViewModelObject directly, so it throws InvalidCastException when a view model of
        /// another type is bound.
        /// </summary>
        public IntroRootViewModel IntroRoot {
            get {
                return (IntroRootViewModel)this.ViewModelObject;
            }
        }
        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model) {
            base.InitializeViewModel(model);
        }
        
        public override void Bind() {
            base.Bind();
        }
        
        /// <summary>
        /// Each parameterless Execute method builds a fresh command, sets the bound view model as
        /// sender and pushes the command into the matching stream on that view model.
        /// </summary>
        public virtual void ExecuteHide() {
            var command = new HideCommand();
            command.Sender = IntroRoot;
            IntroRoot.Hide.OnNext(command);
        }
        
        public virtual void ExecuteShow() {
            var command = new ShowCommand();
            command.Sender = IntroRoot;
            IntroRoot.Show.OnNext(command);
        }
        
        public virtual void ExecuteHidden() {
            var command = new HiddenCommand();
            command.Sender = IntroRoot;
            IntroRoot.Hidden.OnNext(command);
        }
        
        public virtual void ExecuteClose() {
            var command = new CloseCommand();
            command.Sender = IntroRoot;
            IntroRoot.Close.OnNext(command);
        }
        
        /// <summary>
        /// These overloads take a command built by the caller and overwrite any Sender it already
        /// had with the bound view model.
        /// </summary>
        public virtual void ExecuteHide(HideCommand command) {
            command.Sender = IntroRoot;
            IntroRoot.Hide.OnNext(command);
        }
        
        public virtual void ExecuteShow(ShowCommand command) {
            command.Sender = IntroRoot;
            IntroRoot.Show.OnNext(command);
        }
        
        public virtual void ExecuteHidden(HiddenCommand command) {
            command.Sender = IntroRoot;
            IntroRoot.Hidden.OnNext(command);
        }
        
        public virtual void ExecuteClose(CloseCommand command) {
            command.Sender = IntroRoot;
            IntroRoot.Close.OnNext(command);
        }
    }
}
