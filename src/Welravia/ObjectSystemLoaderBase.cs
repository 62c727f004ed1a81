/*
 * Registers the object system with the dependency container: for each of seven object kinds (event
 * tile, portal, item, character, NPC, player and base object) Load registers a new view model
 * manager and then the controller instance. Each controller property is injectable, and if nothing
 * was injected its getter asks the container to create an instance on first read and keeps it, so
 * Load registers the same instance the properties return.
 */
namespace Welravia {
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.Registrations;
    using uFrame.MVVM;
    using uFrame.MVVM.Commands;
    using uFrame.MVVM.Events;
    using uFrame.MVVM.Services;
    using uFrame.MVVM.ViewModels;
    using uFrame.IOC;

    public class ObjectSystemLoaderBase : SystemLoader
    {
        
        /// <summary>
        /// Backing field; stays null until injected or first read through BaseEventTileController.
        /// </summary>
        private BaseEventTileController _BaseEventTileController;
        
        private BasePortalController _BasePortalController;
        
        private BaseItemController _BaseItemController;
        
        private BaseCharacterController _BaseCharacterController;
        
        private BaseNPCController _BaseNPCController;
        
        private BasePlayerController _BasePlayerController;
        
        private BaseObjectController _BaseObjectController;
        
        public ObjectSystemLoaderBase()
        {
        }
        
        /// <summary>
        /// The container may assign this property; the getter only creates an instance when none
        /// was assigned.
        /// </summary>
        [Inject()]
        public virtual BaseEventTileController BaseEventTileController
        {
            get
            {
                if ((this._BaseEventTileController == null))
                {
                    // Created once and cached; later reads return this same instance.
                    this._BaseEventTileController = (this.Container.CreateInstance(typeof(BaseEventTileController)) as BaseEventTileController);
                }
                return this._BaseEventTileController;
            }
            set
            {
                this._BaseEventTileController = value;
            }
        }
        
        [Inject()]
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
        
        [Inject()]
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
        
        [Inject()]
        public virtual BaseCharacterController BaseCharacterController
        {
            get
            {
                if ((this._BaseCharacterController == null))
                {
                    this._BaseCharacterController = (this.Container.CreateInstance(typeof(BaseCharacterController)) as BaseCharacterController);
                }
                return this._BaseCharacterController;
            }
            set
            {
                this._BaseCharacterController = value;
            }
        }
        
        [Inject()]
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
        
        [Inject()]
        public virtual BasePlayerController BasePlayerController
        {
            get
            {
                if ((this._BasePlayerController == null))
                {
                    // BasePlayerController is a subclass of BaseCharacterController, yet this is a
                    // separate instance from the one in _BaseCharacterController.
                    this._BasePlayerController = (this.Container.CreateInstance(typeof(BasePlayerController)) as BasePlayerController);
                }
                return this._BasePlayerController;
            }
            set
            {
                this._BasePlayerController = value;
            }
        }
        
        [Inject()]
        public virtual BaseObjectController BaseObjectController
        {
            get
            {
                if ((this._BaseObjectController == null))
                {
                    this._BaseObjectController = (this.Container.CreateInstance(typeof(BaseObjectController)) as BaseObjectController);
                }
                return this._BaseObjectController;
            }
            // Setting null makes the next read create a fresh instance.
            set
            {
                this._BaseObjectController = value;
            }
        }
        
        /// <summary>
        /// Each view model type gets its own new manager, registered just before its controller;
        /// reading the controller property here triggers its lazy creation if it was not injected.
        /// </summary>
        public override void Load()
        {
            this.Container.RegisterViewModelManager<BaseEventTileViewModel>(new ViewModelManager<BaseEventTileViewModel>());
            this.Container.RegisterController<BaseEventTileController>(this.BaseEventTileController);
            this.Container.RegisterViewModelManager<BasePortalViewModel>(new ViewModelManager<BasePortalViewModel>());
            this.Container.RegisterController<BasePortalController>(this.BasePortalController);
            this.Container.RegisterViewModelManager<BaseItemViewModel>(new ViewModelManager<BaseItemViewModel>());
            this.Container.RegisterController<BaseItemController>(this.BaseItemController);
            this.Container.RegisterViewModelManager<BaseCharacterViewModel>(new ViewModelManager<BaseCharacterViewModel>());
            // The character controller registered here is a distinct instance from the player
            // controller registered below, even though the player controller derives from it.
            this.Container.RegisterController<BaseCharacterController>(this.BaseCharacterController);
            this.Container.RegisterViewModelManager<BaseNPCViewModel>(new ViewModelManager<BaseNPCViewModel>());
            this.Container.RegisterController<BaseNPCController>(this.BaseNPCController);
            // Player models get their own manager, separate from the character manager registered
            // above.
            this.Container.RegisterViewModelManager<BasePlayerViewModel>(new ViewModelManager<BasePlayerViewModel>());
            this.Container.RegisterController<BasePlayerController>(this.BasePlayerController);
            // The base object manager and controller come last; the portal controller, which
            // derives from BaseObjectController, was already registered above as its own instance.
            this.Container.RegisterViewModelManager<BaseObjectViewModel>(new ViewModelManager<BaseObjectViewModel>());
            this.Container.RegisterController<BaseObjectController>(this.BaseObjectController);
        }
    }
}
