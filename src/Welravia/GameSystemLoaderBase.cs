/*
 * Registers the game's view model managers, controllers and two named view model instances with
 * the dependency container. Load pairs each of seven view model types with a new ViewModelManager
 * and registers the matching controller right after it. Each controller comes from a property that
 * creates it through the container on first read and caches it, unless a value was assigned
 * beforehand. The GameManager and EventManager view models are created lazily under fixed
 * identifiers and registered last under those same names, so other code can resolve them by name.
 */
namespace Welravia
{
    using UniRx;
    
    using UnityEngine;
    
    using uFrame.IOC;
    
    using uFrame.Kernel;
    using uFrame.Kernel.Serialization;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;
    
    
    
    
    public class GameSystemLoaderBase : SystemLoader
    {
    
    	/// <summary>
    	/// Backing fields for the two named view models; each stays null until its property is
    	/// first read.
    	/// </summary>
    	private GameManagerViewModel _GameManager;
        private EventManagerViewModel _EventManager;
        public GameSystemLoaderBase()
        {
        }
        
        /// <summary>
        /// Creates the view model on first read with the identifier "GameManager" and returns that
        /// same instance afterwards; there is no setter, so only the getter ever fills the field.
        /// </summary>
        [Inject("GameManager")]
        public virtual GameManagerViewModel GameManager
        {
            get
            {
                if(_GameManager == null)
                {
                    _GameManager = this.CreateViewModel<GameManagerViewModel>("GameManager");
                }
                return _GameManager;
            }
        }
        
        [Inject("EventManager")]
        public virtual EventManagerViewModel EventManager
        {
            get
            {
                if(_EventManager == null)
                {
                    _EventManager = this.CreateViewModel<EventManagerViewModel>("EventManager");
                }
                return _EventManager;
            }
        }
        
        /// <summary>
        /// Controller backing fields; each stays null until its property is read or assigned, and
        /// Load reads every one of them.
        /// </summary>
        private GameManagerController _GameManagerController;
        
        private FieldCamControlController _FieldCamControlController;
        
        private TutorialManagerController _TutorialManagerController;
        
        private EventManagerController _EventManagerController;
        
        private QuestManagerController _QuestManagerController;
        
        private DirectionManagerController _DirectionManagerController;
        
        private LevelChangeManagerController _LevelChangeManagerController;
        
        /// <summary>
        /// The setter lets injection or other code supply a controller. Only when none was supplied
        /// does the getter create one, through the container rather than with new, and then cache
        /// it for later reads.
        /// </summary>
        [Inject()]
        public virtual GameManagerController GameManagerController
        {
            get
            {
                if((_GameManagerController == null))
                {
                    _GameManagerController = (this.Container.CreateInstance(typeof(GameManagerController)) as GameManagerController);
                }
                return _GameManagerController;
            }
            set
            {
                _GameManagerController = value;
            }
        }
        
        [Inject()]
        public virtual FieldCamControlController FieldCamControlController
        {
            get
            {
                if((_FieldCamControlController == null))
                {
                    _FieldCamControlController = (this.Container.CreateInstance(typeof(FieldCamControlController)) as FieldCamControlController);
                }
                return _FieldCamControlController;
            }
            set
            {
                _FieldCamControlController = value;
            }
        }
        
        [Inject()]
        public virtual TutorialManagerController TutorialManagerController
        {
            get
            {
                if((_TutorialManagerController == null))
                {
                    _TutorialManagerController = (this.Container.CreateInstance(typeof(TutorialManagerController)) as TutorialManagerController);
                }
                return _TutorialManagerController;
            }
            set
            {
                _TutorialManagerController = value;
            }
        }
        
        [Inject()]
        public virtual EventManagerController EventManagerController
        {
            get
            {
                if((_EventManagerController == null))
                {
                    _EventManagerController = (this.Container.CreateInstance(typeof(EventManagerController)) as EventManagerController);
                }
                return _EventManagerController;
            }
            set
            {
                _EventManagerController = value;
            }
        }
        
        [Inject()]
        public virtual QuestManagerController QuestManagerController
        {
            get
            {
                if((_QuestManagerController == null))
                {
                    _QuestManagerController = (this.Container.CreateInstance(typeof(QuestManagerController)) as QuestManagerController);
                }
                return _QuestManagerController;
            }
            set
            {
                _QuestManagerController = value;
            }
        }
        
        [Inject()]
        public virtual DirectionManagerController DirectionManagerController
        {
            get
            {
                if((_DirectionManagerController == null))
                {
                    _DirectionManagerController = (this.Container.CreateInstance(typeof(DirectionManagerController)) as DirectionManagerController);
                }
                return _DirectionManagerController;
            }
            set
            {
                _DirectionManagerController = value;
            }
        }
        
        [Inject()]
        public virtual LevelChangeManagerController LevelChangeManagerController
        {
            get
            {
                if((_LevelChangeManagerController == null))
                {
                    _LevelChangeManagerController = (this.Container.CreateInstance(typeof(LevelChangeManagerController)) as LevelChangeManagerController);
                }
                return _LevelChangeManagerController;
            }
            set
            {
                _LevelChangeManagerController = value;
            }
        }
        
        /// <summary>
        /// Each manager is registered before its controller. Reading each controller property here
        /// is what creates the controller if nothing set it earlier.
        /// </summary>
        public override void Load()
        {
            this.Container.RegisterViewModelManager<GameManagerViewModel>(new ViewModelManager<GameManagerViewModel>());
            this.Container.RegisterController<GameManagerController>(this.GameManagerController);
            this.Container.RegisterViewModelManager<FieldCamControlViewModel>(new ViewModelManager<FieldCamControlViewModel>());
            this.Container.RegisterController<FieldCamControlController>(this.FieldCamControlController);
            this.Container.RegisterViewModelManager<TutorialManagerViewModel>(new ViewModelManager<TutorialManagerViewModel>());
            this.Container.RegisterController<TutorialManagerController>(this.TutorialManagerController);
            this.Container.RegisterViewModelManager<EventManagerViewModel>(new ViewModelManager<EventManagerViewModel>());
            this.Container.RegisterController<EventManagerController>(this.EventManagerController);
            this.Container.RegisterViewModelManager<QuestManagerViewModel>(new ViewModelManager<QuestManagerViewModel>());
            this.Container.RegisterController<QuestManagerController>(this.QuestManagerController);
            this.Container.RegisterViewModelManager<DirectionManagerViewModel>(new ViewModelManager<DirectionManagerViewModel>());
            this.Container.RegisterController<DirectionManagerController>(this.DirectionManagerController);
            this.Container.RegisterViewModelManager<LevelChangeManagerViewModel>(new ViewModelManager<LevelChangeManagerViewModel>());
            this.Container.RegisterController<LevelChangeManagerController>(this.LevelChangeManagerController);
            // Only these two view models are registered as named instances, and reading
            // GameManager and EventManager here creates them if they have not been read before.
            // The names match the ones in their Inject attributes and CreateViewModel calls.
            this.Container.RegisterViewModel<GameManagerViewModel>(this.GameManager, "GameManager");
            this.Container.RegisterViewModel<EventManagerViewModel>(this.EventManager, "EventManager");
        }
    }
}
