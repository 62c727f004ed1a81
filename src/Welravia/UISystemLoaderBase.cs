/*
 * Registers the UI layer with the uFrame kernel: Load gives each of eleven view model types a
 * fresh ViewModelManager and registers its controller in Container. Every controller is reached
 * through an injectable property backed by a private field. An instance supplied through injection
 * or the setter is used as is; otherwise the getter builds one with Container.CreateInstance on
 * first read. Load reads every property, so each backing field has been filled by a read before
 * Load returns, and later reads return that same cached instance.
 */
using GameDataEditor;
using uFrame.MVVM;
using UniRx;
using UnityEngine.Events;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;

namespace Welravia
{
    public class UISystemLoaderBase : uFrame.Kernel.SystemLoader
    {
        /// <summary>
        /// Backing fields for the controller properties below; each stays null until injection, a
        /// setter or the first get fills it.
        /// </summary>
        private Welravia.BaseQuestPopupUIController _BaseQuestPopupUIController;
        
        private Welravia.BaseIllustItemController _BaseIllustItemController;
        
        private Welravia.BaseStoryReviewUIController _BaseStoryReviewUIController;
        
        private Welravia.BaseModalPopupUIController _BaseModalPopupUIController;
        
        private Welravia.BaseGameMessagePieceController _BaseGameMessagePieceController;
        
        private Welravia.BaseSystemMessageUIController _BaseSystemMessageUIController;
        
        private Welravia.BasePopupUIController _BasePopupUIController;
        
        private Welravia.BaseGameMessageUIController _BaseGameMessageUIController;
        
        private Welravia.BaseUIController _BaseUIController;
        
        private Welravia.BaseLanguageUIController _BaseLanguageUIController;
        
        private Welravia.BaseIllustGalleryUIController _BaseIllustGalleryUIController;
        
        /// <summary>
        /// Injection may fill this property; if it has not, the first get creates the controller
        /// through the container and caches it, so every reader shares one instance.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseQuestPopupUIController BaseQuestPopupUIController
        {
            get
            {
                // Creation depends only on this null test, and the result is cast with as, so a
                // created object of another type would leave the field null and the next get would
                // try again.
                if((_BaseQuestPopupUIController == null))
                {
                    _BaseQuestPopupUIController = Container.CreateInstance(typeof(Welravia.BaseQuestPopupUIController), null) as Welravia.BaseQuestPopupUIController;
                }
                return _BaseQuestPopupUIController;
            }
            set
            {
                // Assigning replaces the cached controller; assigning null makes the next get
                // create a new one.
                _BaseQuestPopupUIController = value;
            }
        }

        /// <summary>
        /// BaseIllustGalleryUIController declares an injected field of this type and uses it to
        /// create and initialize every gallery item view model.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseIllustItemController BaseIllustItemController
        {
            get
            {
                if((_BaseIllustItemController == null))
                {
                    _BaseIllustItemController = Container.CreateInstance(typeof(Welravia.BaseIllustItemController), null) as Welravia.BaseIllustItemController;
                }
                return _BaseIllustItemController;
            }
            set
            {
                _BaseIllustItemController = value;
            }
        }

        /// <summary>
        /// The story review controller declares no members of its own, so this property supplies
        /// only its base class's behaviour to the registration below.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseStoryReviewUIController BaseStoryReviewUIController
        {
            get
            {
                if((_BaseStoryReviewUIController == null))
                {
                    _BaseStoryReviewUIController = Container.CreateInstance(typeof(Welravia.BaseStoryReviewUIController), null) as Welravia.BaseStoryReviewUIController;
                }
                return _BaseStoryReviewUIController;
            }
            set
            {
                _BaseStoryReviewUIController = value;
            }
        }

        /// <summary>
        /// Same lazy pattern for the modal popup controller, whose initialization only forwards to
        /// its base.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseModalPopupUIController BaseModalPopupUIController
        {
            get
            {
                if((_BaseModalPopupUIController == null))
                {
                    _BaseModalPopupUIController = Container.CreateInstance(typeof(Welravia.BaseModalPopupUIController), null) as Welravia.BaseModalPopupUIController;
                }
                return _BaseModalPopupUIController;
            }
            set
            {
                _BaseModalPopupUIController = value;
            }
        }

        /// <summary>
        /// Follows the same create-on-first-get rule as the properties above and is registered in
        /// Load beside BaseGameMessagePieceViewModel.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseGameMessagePieceController BaseGameMessagePieceController
        {
            get
            {
                if((_BaseGameMessagePieceController == null))
                {
                    _BaseGameMessagePieceController = Container.CreateInstance(typeof(Welravia.BaseGameMessagePieceController), null) as Welravia.BaseGameMessagePieceController;
                }
                return _BaseGameMessagePieceController;
            }
            set
            {
                _BaseGameMessagePieceController = value;
            }
        }

        /// <summary>
        /// The system message controller is built the same way; its initialize override adds
        /// nothing to the base.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseSystemMessageUIController BaseSystemMessageUIController
        {
            get
            {
                if((_BaseSystemMessageUIController == null))
                {
                    _BaseSystemMessageUIController = Container.CreateInstance(typeof(Welravia.BaseSystemMessageUIController), null) as Welravia.BaseSystemMessageUIController;
                }
                return _BaseSystemMessageUIController;
            }
            set
            {
                _BaseSystemMessageUIController = value;
            }
        }

        /// <summary>
        /// Popup controller with no members beyond its base, created lazily like the others.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BasePopupUIController BasePopupUIController
        {
            get
            {
                if((_BasePopupUIController == null))
                {
                    _BasePopupUIController = Container.CreateInstance(typeof(Welravia.BasePopupUIController), null) as Welravia.BasePopupUIController;
                }
                return _BasePopupUIController;
            }
            set
            {
                _BasePopupUIController = value;
            }
        }

        /// <summary>
        /// Registered in Load right after the BasePopupUIViewModel pair, paired with
        /// BaseGameMessageUIViewModel.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseGameMessageUIController BaseGameMessageUIController
        {
            get
            {
                if((_BaseGameMessageUIController == null))
                {
                    _BaseGameMessageUIController = Container.CreateInstance(typeof(Welravia.BaseGameMessageUIController), null) as Welravia.BaseGameMessageUIController;
                }
                return _BaseGameMessageUIController;
            }
            set
            {
                _BaseGameMessageUIController = value;
            }
        }

        /// <summary>
        /// This controller's Close override fires the hidden command and clears IsActive, so view
        /// models closed through it end up inactive.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseUIController BaseUIController
        {
            get
            {
                if((_BaseUIController == null))
                {
                    _BaseUIController = Container.CreateInstance(typeof(Welravia.BaseUIController), null) as Welravia.BaseUIController;
                }
                return _BaseUIController;
            }
            set
            {
                _BaseUIController = value;
            }
        }

        /// <summary>
        /// The language controller, created on first read like the rest and handed to
        /// RegisterController in Load.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseLanguageUIController BaseLanguageUIController
        {
            get
            {
                if((_BaseLanguageUIController == null))
                {
                    _BaseLanguageUIController = Container.CreateInstance(typeof(Welravia.BaseLanguageUIController), null) as Welravia.BaseLanguageUIController;
                }
                return _BaseLanguageUIController;
            }
            set
            {
                _BaseLanguageUIController = value;
            }
        }

        /// <summary>
        /// Gallery controller; it depends on an injected BaseIllustItemController, and Load
        /// registers the item controller pair before this one.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual BaseIllustGalleryUIController BaseIllustGalleryUIController
        {
            get
            {
                if((_BaseIllustGalleryUIController == null))
                {
                    _BaseIllustGalleryUIController = Container.CreateInstance(typeof(Welravia.BaseIllustGalleryUIController), null) as Welravia.BaseIllustGalleryUIController;
                }
                return _BaseIllustGalleryUIController;
            }
            set
            {
                _BaseIllustGalleryUIController = value;
            }
        }

        /// <summary>
        /// Registers each view model type's manager immediately before its controller, in a fixed
        /// order of eleven pairs. Reading each property here is what creates any controller that
        /// was not injected.
        /// </summary>
        public override void Load()
        {
            // A new ViewModelManager is constructed for every type on each call to Load, whereas
            // the controllers are the cached property instances.
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BaseQuestPopupUIViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BaseQuestPopupUIViewModel>());
            // Passing this.BaseQuestPopupUIController goes through the getter, so the controller
            // is created here if nothing supplied one earlier.
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BaseQuestPopupUIController>(Container, this.BaseQuestPopupUIController);
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BaseIllustItemViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BaseIllustItemViewModel>());
            // The item controller registered here has the type that the gallery controller's
            // injected field asks for.
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BaseIllustItemController>(Container, this.BaseIllustItemController);
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BaseStoryReviewUIViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BaseStoryReviewUIViewModel>());
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BaseStoryReviewUIController>(Container, this.BaseStoryReviewUIController);
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BaseModalPopupUIViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BaseModalPopupUIViewModel>());
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BaseModalPopupUIController>(Container, this.BaseModalPopupUIController);
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BaseGameMessagePieceViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BaseGameMessagePieceViewModel>());
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BaseGameMessagePieceController>(Container, this.BaseGameMessagePieceController);
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BaseSystemMessageUIViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BaseSystemMessageUIViewModel>());
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BaseSystemMessageUIController>(Container, this.BaseSystemMessageUIController);
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BasePopupUIViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BasePopupUIViewModel>());
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BasePopupUIController>(Container, this.BasePopupUIController);
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BaseGameMessageUIViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BaseGameMessageUIViewModel>());
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BaseGameMessageUIController>(Container, this.BaseGameMessageUIController);
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BaseUIViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BaseUIViewModel>());
            // BaseUIViewModel is paired with BaseUIController, whose Close override is the one
            // that marks view models inactive.
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BaseUIController>(Container, this.BaseUIController);
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BaseLanguageUIViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BaseLanguageUIViewModel>());
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BaseLanguageUIController>(Container, this.BaseLanguageUIController);
            uFrame.MVVM.MVVMKernelExtensions.RegisterViewModelManager<BaseIllustGalleryUIViewModel>(Container, new uFrame.MVVM.ViewModels.ViewModelManager<BaseIllustGalleryUIViewModel>());
            uFrame.MVVM.MVVMKernelExtensions.RegisterController<BaseIllustGalleryUIController>(Container, this.BaseIllustGalleryUIController);
        }
    }
}
