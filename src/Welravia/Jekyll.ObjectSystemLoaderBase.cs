/*
 * Registers ten controllers with the dependency container, each paired with a fresh view model
 * manager for the view model type it serves. Each controller is held in a property that the
 * container may inject. If nothing was injected, the getter builds an instance through
 * Container.CreateInstance on first read and caches it in the backing field. Load reads every
 * property in turn, so that read is where any missing controller gets created. Because the getters
 * go through Container, reading them before the loader's container is set throws
 * NullReferenceException.
 */
namespace Welravia
{
    public partial class Jekyll_ObjectSystemLoaderBase : uFrame.Kernel.SystemLoader
    {
        /// <summary>
        /// Backing fields for the ten controller properties; null means the controller was neither
        /// injected nor created yet.
        /// </summary>
        private BaseEventTileController _BaseEventTileController;
        
        private NPCController _NPCController;
        
        private BaseItemController _BaseItemController;
        
        private EventTileController _EventTileController;
        
        private ItemController _ItemController;
        
        private BasePlayerController _BasePlayerController;
        
        private PlayerController _PlayerController;
        
        private PortalController _PortalController;
        
        private BaseNPCController _BaseNPCController;
        
        private BasePortalController _BasePortalController;
        
        public Jekyll_ObjectSystemLoaderBase()
        {
        }
        
        /// <summary>
        /// The container may assign this through the setter; otherwise the getter creates and
        /// caches an instance on first read.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseEventTileController BaseEventTileController
        {
            get
            {
                if ((this._BaseEventTileController == null))
                {
                    // The as cast yields null rather than throwing if the created object is not a
                    // BaseEventTileController; the field then stays null, and the next read calls
                    // CreateInstance again.
                    this._BaseEventTileController = (this.Container.CreateInstance(typeof(BaseEventTileController)) as BaseEventTileController);
                }
                return this._BaseEventTileController;
            }
            set
            {
                this._BaseEventTileController = value;
            }
        }
        
        /// <summary>
        /// NPCController follows the same inject-or-create-on-first-read pattern; once cached,
        /// every later read returns the same instance.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual NPCController NPCController
        {
            get
            {
                if ((this._NPCController == null))
                {
                    // CreateInstance is asked for the concrete NPCController type, so the cached
                    // object is that class and not one of its bases.
                    this._NPCController = (this.Container.CreateInstance(typeof(NPCController)) as NPCController);
                }
                return this._NPCController;
            }
            set
            {
                this._NPCController = value;
            }
        }
        
        [uFrame.IOC.Inject()]
        public virtual BaseItemController BaseItemController
        {
            get
            {
                if ((this._BaseItemController == null))
                {
                    this._BaseItemController = (this.Container.CreateInstance(typeof(BaseItemController)) as BaseItemController);
                }
                return this._BaseItemController;
            }
            set
            {
                this._BaseItemController = value;
            }
        }
        
        [uFrame.IOC.Inject()]
        public virtual EventTileController EventTileController
        {
            get
            {
                if ((this._EventTileController == null))
                {
                    this._EventTileController = (this.Container.CreateInstance(typeof(EventTileController)) as EventTileController);
                }
                return this._EventTileController;
            }
            set
            {
                this._EventTileController = value;
            }
        }
        
        /// <summary>
        /// Assigning this before Load replaces the lazily created ItemController, and Load then
        /// registers the assigned instance instead.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual ItemController ItemController
        {
            get
            {
                if ((this._ItemController == null))
                {
                    this._ItemController = (this.Container.CreateInstance(typeof(ItemController)) as ItemController);
                }
                return this._ItemController;
            }
            set
            {
                this._ItemController = value;
            }
        }
        
        /// <summary>
        /// BasePlayerController gets its own instance here, separate from the PlayerController
        /// below even though PlayerControllerBase derives from BasePlayerController.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BasePlayerController BasePlayerController
        {
            get
            {
                if ((this._BasePlayerController == null))
                {
                    this._BasePlayerController = (this.Container.CreateInstance(typeof(BasePlayerController)) as BasePlayerController);
                }
                return this._BasePlayerController;
            }
            set
            {
                this._BasePlayerController = value;
            }
        }
        
        [uFrame.IOC.Inject()]
        public virtual PlayerController PlayerController
        {
            get
            {
                if ((this._PlayerController == null))
                {
                    this._PlayerController = (this.Container.CreateInstance(typeof(PlayerController)) as PlayerController);
                }
                return this._PlayerController;
            }
            set
            {
                this._PlayerController = value;
            }
        }
        
        [uFrame.IOC.Inject()]
        public virtual PortalController PortalController
        {
            get
            {
                if ((this._PortalController == null))
                {
                    this._PortalController = (this.Container.CreateInstance(typeof(PortalController)) as PortalController);
                }
                return this._PortalController;
            }
            set
            {
                this._PortalController = value;
            }
        }
        
        /// <summary>
        /// Cached separately from NPCController, so the two are distinct objects although
        /// NPCController inherits from BaseNPCController.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseNPCController BaseNPCController
        {
            get
            {
                if ((this._BaseNPCController == null))
                {
                    this._BaseNPCController = (this.Container.CreateInstance(typeof(BaseNPCController)) as BaseNPCController);
                }
                return this._BaseNPCController;
            }
            set
            {
                this._BaseNPCController = value;
            }
        }
        
        [uFrame.IOC.Inject()]
        public virtual BasePortalController BasePortalController
        {
            get
            {
                if ((this._BasePortalController == null))
                {
                    this._BasePortalController = (this.Container.CreateInstance(typeof(BasePortalController)) as BasePortalController);
                }
                return this._BasePortalController;
            }
            set
            {
                this._BasePortalController = value;
            }
        }
        
        /// <summary>
        /// Each pair of calls registers a new, empty manager for one view model type and then the
        /// controller for that type. Reading the controller property here triggers its lazy
        /// creation if the container did not inject it.
        /// </summary>
        public override void Load()
        {
            // A new ViewModelManager is built on every call to Load rather than reused from an
            // earlier call.
            this.Container.RegisterViewModelManager<BaseEventTileViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<BaseEventTileViewModel>());
            // Reading this.BaseEventTileController here fixes which instance, injected or newly
            // created, is registered.
            this.Container.RegisterController<BaseEventTileController>(this.BaseEventTileController);
            this.Container.RegisterViewModelManager<NPCViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<NPCViewModel>());
            this.Container.RegisterController<NPCController>(this.NPCController);
            this.Container.RegisterViewModelManager<BaseItemViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<BaseItemViewModel>());
            this.Container.RegisterController<BaseItemController>(this.BaseItemController);
            this.Container.RegisterViewModelManager<EventTileViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<EventTileViewModel>());
            this.Container.RegisterController<EventTileController>(this.EventTileController);
            this.Container.RegisterViewModelManager<ItemViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<ItemViewModel>());
            // ItemController is registered under its own type, separately from the
            // BaseItemController registered above, so each keeps its own instance.
            this.Container.RegisterController<ItemController>(this.ItemController);
            this.Container.RegisterViewModelManager<BasePlayerViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<BasePlayerViewModel>());
            this.Container.RegisterController<BasePlayerController>(this.BasePlayerController);
            this.Container.RegisterViewModelManager<PlayerViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<PlayerViewModel>());
            this.Container.RegisterController<PlayerController>(this.PlayerController);
            this.Container.RegisterViewModelManager<PortalViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<PortalViewModel>());
            this.Container.RegisterController<PortalController>(this.PortalController);
            this.Container.RegisterViewModelManager<BaseNPCViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<BaseNPCViewModel>());
            // BaseNPCController and NPCController are registered as separate instances even though
            // NPCControllerBase derives from BaseNPCController.
            this.Container.RegisterController<BaseNPCController>(this.BaseNPCController);
            this.Container.RegisterViewModelManager<BasePortalViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<BasePortalViewModel>());
            this.Container.RegisterController<BasePortalController>(this.BasePortalController);
        }
    }
}
