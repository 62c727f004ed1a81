/*
 * Adds player state on top of the character view. Three inspector values, the character type and
 * two control-blocking flags, seed the BasePlayer view-model. Only CharacterType is bound to a
 * change callback. The Execute methods stamp this view-model as Sender and publish player commands
 * on its signals. The trigger-box, touch-controller and gossip components come from the same
 * GameObject, looked up lazily.
 */
namespace Welravia {
    
    
    /// <summary>
    /// <para>
    /// <see cref="BasePlayer" />
    /// </para>
    /// </summary>
    public class BasePlayerViewBase : BaseCharacterView {
        
        /// <summary>
        /// Cached components: each property below fills its field through EnsureComponent on first
        /// access if the inspector left it empty.
        /// </summary>
        [UnityEngine.SerializeField()]
        private BasePlayerTriggerBoxVC _BasePlayerTriggerBoxVC;
        
        [UnityEngine.SerializeField()]
        private BasePlayerTouchControllerVC _BasePlayerTouchControllerVC;
        
        [UnityEngine.SerializeField()]
        private BasePlayerGossipVC _BasePlayerGossipVC;
        
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public FellowName _CharacterType;
        
        /// <summary>
        /// Copied into the view-model once during initialization; this class binds no change
        /// callback for BlockControl or ForceBlockControl.
        /// </summary>
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public bool _BlockControl;
        
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public bool _ForceBlockControl;
        
        /// <summary>
        /// Passed as onlyWhenChanged for the CharacterType binding; FormerlySerializedAs keeps
        /// values saved under the older lower-case name.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAs("_CharacterTypeonlyWhenChanged")]
        [UnityEngine.SerializeField()]
        [uFrame.MVVM.Attributes.UFGroup("CharacterType")]
        [UnityEngine.HideInInspector()]
        protected bool _CharacterTypeOnlyWhenChanged;
        
        [uFrame.MVVM.Attributes.UFToggleGroup("CharacterType")]
        [UnityEngine.HideInInspector()]
        public bool _BindCharacterType = true;
        
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        /// <summary>
        /// Must match the cast in the BasePlayer property, or reading BasePlayer throws
        /// InvalidCastException.
        /// </summary>
        public override System.Type ViewModelType {
            get {
                return typeof(BasePlayerViewModel);
            }
        }
        
        public BasePlayerViewModel BasePlayer {
            get {
                return ((BasePlayerViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// Lazy accessors: each returns its cached field or adds or finds the component on this
        /// GameObject and caches it.
        /// </summary>
        public virtual BasePlayerTriggerBoxVC BasePlayerTriggerBoxVC {
            get {
                return (this._BasePlayerTriggerBoxVC ?? (this._BasePlayerTriggerBoxVC = uFrame.MVVM.Bindings.ViewBindings.EnsureComponent<BasePlayerTriggerBoxVC>(this.gameObject)));
            }
        }
        
        public virtual BasePlayerTouchControllerVC BasePlayerTouchControllerVC {
            get {
                return (this._BasePlayerTouchControllerVC ?? (this._BasePlayerTouchControllerVC = uFrame.MVVM.Bindings.ViewBindings.EnsureComponent<BasePlayerTouchControllerVC>(this.gameObject)));
            }
        }
        
        public virtual BasePlayerGossipVC BasePlayerGossipVC {
            get {
                return (this._BasePlayerGossipVC ?? (this._BasePlayerGossipVC = uFrame.MVVM.Bindings.ViewBindings.EnsureComponent<BasePlayerGossipVC>(this.gameObject)));
            }
        }
        
        /// <summary>
        /// The base chain fills its own fields first; only then are the three player values copied
        /// in, so they are not overwritten afterwards.
        /// </summary>
        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model) {
            base.InitializeViewModel(model);
            BasePlayerViewModel typedModel = ((BasePlayerViewModel)(model));
            typedModel.CharacterType = this._CharacterType;
            typedModel.BlockControl = this._BlockControl;
            typedModel.ForceBlockControl = this._ForceBlockControl;
        }
        
        /// <summary>
        /// Subscribes after base.Bind, so inherited bindings are already in place; the
        /// CharacterType subscription depends on _BindCharacterType.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if (this._BindCharacterType) {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<FellowName>(this, this.BasePlayer.CharacterTypeProperty, this.CharacterTypeChanged, this._CharacterTypeOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// Empty hook for subclasses, reached only when _BindCharacterType was true at Bind time.
        /// </summary>
        public virtual void CharacterTypeChanged(FellowName arg1) {
        }
        
        /// <summary>
        /// Forwards a caller-built command after replacing its Sender with this view-model; a null
        /// command throws.
        /// </summary>
        public virtual void ExecuteSetPlayerCharacterType(SetPlayerCharacterTypeCommand command) {
            command.Sender = this.BasePlayer;
            this.BasePlayer.SetPlayerCharacterType.OnNext(command);
        }
        
        public virtual void ExecuteSetObjectStatusWithEffect(SetObjectStatusWithEffectCommand command) {
            command.Sender = this.BasePlayer;
            this.BasePlayer.SetObjectStatusWithEffect.OnNext(command);
        }
        
        /// <summary>
        /// Convenience overload: builds a new SetObjectStatusWithEffectCommand carrying the status
        /// as Argument and publishes it.
        /// </summary>
        public virtual void ExecuteSetObjectStatusWithEffect(ObjectStatus arg) {
            uFrame.MVVM.ViewModels.Signal<SetObjectStatusWithEffectCommand> command = this.BasePlayer.SetObjectStatusWithEffect;
            SetObjectStatusWithEffectCommand command_local = new SetObjectStatusWithEffectCommand();;
            command_local.Sender = this.BasePlayer;
            command_local.Argument = arg;
            command.OnNext(command_local);
        }
    }
}
