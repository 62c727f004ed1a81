/*
 * Generated loader of the main menu system: it registers the main menu root, the menu screens and
 * the first menu screen, each view model manager before its controller, and the one MainMenuRoot
 * instance the menu's views and controllers share. Each controller comes from injection or is
 * created through the container on first read.
 */
namespace Welravia
{
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;

    public class MainMenuSystemLoaderBase : SystemLoader
    {
        private MainMenuRootViewModel _MainMenuRoot;

        private MainMenuRootController _MainMenuRootController;

        private SubMainMenuScreenController _SubMainMenuScreenController;

        private MenuScreenController _MenuScreenController;

        [Inject("MainMenuRoot")]
        public virtual MainMenuRootViewModel MainMenuRoot
        {
            get
            {
                if (_MainMenuRoot == null)
                {
                    _MainMenuRoot = this.CreateViewModel<MainMenuRootViewModel>("MainMenuRoot");
                }
                return _MainMenuRoot;
            }
            set
            {
                _MainMenuRoot = value;
            }
        }

        [Inject()]
        public virtual MainMenuRootController MainMenuRootController
        {
            get
            {
                if (_MainMenuRootController == null)
                {
                    _MainMenuRootController = this.Container.CreateInstance(typeof(MainMenuRootController)) as MainMenuRootController;
                }
                return _MainMenuRootController;
            }
            set
            {
                _MainMenuRootController = value;
            }
        }

        [Inject()]
        public virtual SubMainMenuScreenController SubMainMenuScreenController
        {
            get
            {
                if (_SubMainMenuScreenController == null)
                {
                    _SubMainMenuScreenController = this.Container.CreateInstance(typeof(SubMainMenuScreenController)) as SubMainMenuScreenController;
                }
                return _SubMainMenuScreenController;
            }
            set
            {
                _SubMainMenuScreenController = value;
            }
        }

        [Inject()]
        public virtual MenuScreenController MenuScreenController
        {
            get
            {
                if (_MenuScreenController == null)
                {
                    _MenuScreenController = this.Container.CreateInstance(typeof(MenuScreenController)) as MenuScreenController;
                }
                return _MenuScreenController;
            }
            set
            {
                _MenuScreenController = value;
            }
        }

        public override void Load()
        {
            this.Container.RegisterViewModelManager<MainMenuRootViewModel>(new ViewModelManager<MainMenuRootViewModel>());
            this.Container.RegisterController<MainMenuRootController>(this.MainMenuRootController);
            this.Container.RegisterViewModelManager<SubMainMenuScreenViewModel>(new ViewModelManager<SubMainMenuScreenViewModel>());
            this.Container.RegisterController<SubMainMenuScreenController>(this.SubMainMenuScreenController);
            this.Container.RegisterViewModelManager<MenuScreenViewModel>(new ViewModelManager<MenuScreenViewModel>());
            this.Container.RegisterController<MenuScreenController>(this.MenuScreenController);
            this.Container.RegisterViewModel<MainMenuRootViewModel>(this.MainMenuRoot, "MainMenuRoot");
        }
    }
}
