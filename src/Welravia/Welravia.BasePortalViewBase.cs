/*
 * Adds portal state to the object view. The type, unlock flag and level parameter from the
 * inspector seed the BasePortal view-model. Only IsUnlocked is bound to a change callback.
 * SetupNextLevel commands are published on the view-model's signal, and the trigger-box component
 * is fetched lazily from the same GameObject.
 */
namespace Welravia {
    
    
    /// <summary>
    /// <para>
    /// <see cref="BasePortal" />
    /// </para>
    /// </summary>
    public class BasePortalViewBase : BaseObjectView {
        
        [UnityEngine.SerializeField()]
        private BasePortalTriggerBoxVC _BasePortalTriggerBoxVC;
        
        /// <summary>
        /// _Type and _LevelParameter are only copied into the view-model during initialization; no
        /// callback here follows later changes to them.
        /// </summary>
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public PortalType _Type;
        
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public bool _IsUnlocked;
        
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public string _LevelParameter;
        
        /// <summary>
        /// Passed as onlyWhenChanged for the IsUnlocked binding; FormerlySerializedAs keeps values
        /// saved under the older lower-case name.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAs("_IsUnlockedonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("IsUnlocked")]
        [UnityEngine.HideInInspector()]
        protected bool _IsUnlockedOnlyWhenChanged;
        
        [uFrame.MVVM.Attributes.UFToggleGroup("IsUnlocked")]
        [UnityEngine.HideInInspector()]
        public bool _BindIsUnlocked = true;
        
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        /// <summary>
        /// Must agree with the cast in the BasePortal property, or reading BasePortal throws
        /// InvalidCastException.
        /// </summary>
        public override System.Type ViewModelType {
            get {
                return typeof(BasePortalViewModel);
            }
        }
        
        public BasePortalViewModel BasePortal {
            get {
                return ((BasePortalViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// Returns the cached trigger box, or adds or finds it on this GameObject through
        /// EnsureComponent and caches it.
        /// </summary>
        public virtual BasePortalTriggerBoxVC BasePortalTriggerBoxVC {
            get {
                return (this._BasePortalTriggerBoxVC ?? (this._BasePortalTriggerBoxVC = uFrame.MVVM.Bindings.ViewBindings.EnsureComponent<BasePortalTriggerBoxVC>(this.gameObject)));
            }
        }
        
        /// <summary>
        /// Base fields first, then the three portal values from the inspector.
        /// </summary>
        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model) {
            base.InitializeViewModel(model);
            BasePortalViewModel typedModel = ((BasePortalViewModel)(model));
            typedModel.Type = this._Type;
            typedModel.IsUnlocked = this._IsUnlocked;
            typedModel.LevelParameter = this._LevelParameter;
        }
        
        /// <summary>
        /// Adds the IsUnlocked subscription after the inherited ones, provided _BindIsUnlocked is
        /// set.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if (this._BindIsUnlocked) {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<bool>(this, this.BasePortal.IsUnlockedProperty, this.IsUnlockedChanged, this._IsUnlockedOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// Empty hook for subclasses, driven only by the IsUnlocked binding.
        /// </summary>
        public virtual void IsUnlockedChanged(bool arg1) {
        }
        
        /// <summary>
        /// Parameterless form: creates a SetupNextLevelCommand with only Sender set. The overload
        /// below forwards a caller-built command after stamping Sender.
        /// </summary>
        public virtual void ExecuteSetupNextLevel() {
            uFrame.MVVM.ViewModels.Signal<SetupNextLevelCommand> command = this.BasePortal.SetupNextLevel;
            SetupNextLevelCommand command_local = new SetupNextLevelCommand();;
            command_local.Sender = this.BasePortal;
            command.OnNext(command_local);
        }
        
        public virtual void ExecuteSetupNextLevel(SetupNextLevelCommand command) {
            command.Sender = this.BasePortal;
            this.BasePortal.SetupNextLevel.OnNext(command);
        }
    }
}
