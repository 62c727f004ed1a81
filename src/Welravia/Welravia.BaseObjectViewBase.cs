/*
 * Connects the BaseObject view-model to a Unity component. Inspector-held values seed a new
 * view-model in InitializeViewModel. Bind then subscribes the status, name and SetupObject command
 * to overridable callbacks, and the Execute methods publish commands back on the view-model's
 * signals. InitializeViewModel calls its base first and Bind subscribes after base.Bind, so
 * derived views that chain through these methods keep the same base-first order.
 */
namespace Welravia {
    
    
    /// <summary>
    /// <para>
    /// <see cref="BaseObject" />
    /// </para>
    /// </summary>
    public class BaseObjectViewBase : uFrame.MVVM.Views.ViewBase {
        
        /// <summary>
        /// Backing field for the TriggerIconNewVC property; it can be assigned in the inspector,
        /// otherwise the property fills it on first access.
        /// </summary>
        [UnityEngine.SerializeField()]
        private TriggerIconNewVC _TriggerIconNewVC;
        
        /// <summary>
        /// Starting values for the view-model: InitializeViewModel copies these five fields into a
        /// fresh model once, and nothing else in this class reads them.
        /// </summary>
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public string _Name;
        
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public string _LocalizedName;
        
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public bool _IsUFrameBindingFinished;
        
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public ObjectStatus _ObjectStatus;
        
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public ObjectType _ObjectType;
        
        /// <summary>
        /// Passed as the onlyWhenChanged argument of the ObjectStatus binding; FormerlySerializedAs
        /// keeps scenes saved under the older lower-case field name loading into this field.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAs("_ObjectStatusonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("ObjectStatus")]
        [UnityEngine.HideInInspector()]
        protected bool _ObjectStatusOnlyWhenChanged;
        
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("Name")]
        [UnityEngine.Serialization.FormerlySerializedAs("_NameonlyWhenChanged")]
        [UnityEngine.HideInInspector()]
        protected bool _NameOnlyWhenChanged;
        
        /// <summary>
        /// These toggles are read only in Bind: clearing one skips that subscription, and the
        /// matching callback below is then never driven by this class.
        /// </summary>
        [uFrame.MVVM.Attributes.UFToggleGroup("ObjectStatus")]
        [UnityEngine.HideInInspector()]
        public bool _BindObjectStatus = true;
        
        [uFrame.MVVM.Attributes.UFToggleGroup("Name")]
        [UnityEngine.HideInInspector()]
        public bool _BindName = true;
        
        [uFrame.MVVM.Attributes.UFToggleGroup("SetupObject")]
        [UnityEngine.HideInInspector()]
        public bool _BindSetupObject = true;
        
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        /// <summary>
        /// Tells uFrame which view-model type belongs to this view; the BaseObject property casts
        /// ViewModelObject to the same type, so the two must agree or the cast throws
        /// InvalidCastException.
        /// </summary>
        public override System.Type ViewModelType {
            get {
                return typeof(BaseObjectViewModel);
            }
        }
        
        public BaseObjectViewModel BaseObject {
            get {
                return ((BaseObjectViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// Lazy accessor: returns the cached component, otherwise calls EnsureComponent on this
        /// GameObject and stores the result for later calls.
        /// </summary>
        public virtual TriggerIconNewVC TriggerIconNewVC {
            get {
                return (this._TriggerIconNewVC ?? (this._TriggerIconNewVC = uFrame.MVVM.Bindings.ViewBindings.EnsureComponent<TriggerIconNewVC>(this.gameObject)));
            }
        }
        
        /// <summary>
        /// Base initialization runs first, then the five object fields on the typed model are
        /// overwritten with the inspector values.
        /// </summary>
        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model) {
            base.InitializeViewModel(model);
            BaseObjectViewModel typedModel = ((BaseObjectViewModel)(model));
            typedModel.Name = this._Name;
            typedModel.LocalizedName = this._LocalizedName;
            typedModel.IsUFrameBindingFinished = this._IsUFrameBindingFinished;
            typedModel.ObjectStatus = this._ObjectStatus;
            typedModel.ObjectType = this._ObjectType;
        }
        
        /// <summary>
        /// Each subscription depends on its _Bind toggle; with all three on, status and name
        /// changes reach ObjectStatusChanged and NameChanged, and each executed SetupObject command
        /// reaches SetupObjectExecuted.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if (this._BindObjectStatus) {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<ObjectStatus>(this, this.BaseObject.ObjectStatusProperty, this.ObjectStatusChanged, this._ObjectStatusOnlyWhenChanged);
            }
            if (this._BindName) {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<string>(this, this.BaseObject.NameProperty, this.NameChanged, this._NameOnlyWhenChanged);
            }
            if (this._BindSetupObject) {
                uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted<SetupObjectCommand>(this, this.BaseObject.SetupObject, this.SetupObjectExecuted);
            }
        }
        
        /// <summary>
        /// Empty hooks for subclasses; they run only when the matching binding in Bind was made.
        /// </summary>
        public virtual void ObjectStatusChanged(ObjectStatus arg1) {
        }
        
        public virtual void NameChanged(string arg1) {
        }
        
        public virtual void SetupObjectExecuted(SetupObjectCommand command) {
        }
        
        /// <summary>
        /// Builds a new RefreshCommand whose Sender is this view-model and pushes it through the
        /// Refresh signal.
        /// </summary>
        public virtual void ExecuteRefresh() {
            uFrame.MVVM.ViewModels.Signal<RefreshCommand> command = this.BaseObject.Refresh;
            RefreshCommand command_local = new RefreshCommand();;
            command_local.Sender = this.BaseObject;
            command.OnNext(command_local);
        }
        
        /// <summary>
        /// Overloads that take a ready command overwrite any Sender already on it with this
        /// view-model before publishing, so the command must not be null.
        /// </summary>
        public virtual void ExecuteSetObjectStatus(SetObjectStatusCommand command) {
            command.Sender = this.BaseObject;
            this.BaseObject.SetObjectStatus.OnNext(command);
        }
        
        public virtual void ExecuteSetupObject(SetupObjectCommand command) {
            command.Sender = this.BaseObject;
            this.BaseObject.SetupObject.OnNext(command);
        }
        
        public virtual void ExecuteRefresh(RefreshCommand command) {
            command.Sender = this.BaseObject;
            this.BaseObject.Refresh.OnNext(command);
        }
        
        /// <summary>
        /// Convenience form: wraps the value in a new SetObjectStatusCommand, with Argument set to
        /// arg and Sender set to BaseObject, so callers need not build the command themselves.
        /// </summary>
        public virtual void ExecuteSetObjectStatus(ObjectStatus arg) {
            uFrame.MVVM.ViewModels.Signal<SetObjectStatusCommand> command = this.BaseObject.SetObjectStatus;
            SetObjectStatusCommand command_local = new SetObjectStatusCommand();;
            command_local.Sender = this.BaseObject;
            command_local.Argument = arg;
            command.OnNext(command_local);
        }
        
        /// <summary>
        /// Same pattern for SetupObject: the GameObject becomes the command's Argument, and any
        /// SetupObjectExecuted binding receives it once the command executes.
        /// </summary>
        public virtual void ExecuteSetupObject(UnityEngine.GameObject arg) {
            uFrame.MVVM.ViewModels.Signal<SetupObjectCommand> command = this.BaseObject.SetupObject;
            SetupObjectCommand command_local = new SetupObjectCommand();;
            command_local.Sender = this.BaseObject;
            command_local.Argument = arg;
            command.OnNext(command_local);
        }
    }
}
