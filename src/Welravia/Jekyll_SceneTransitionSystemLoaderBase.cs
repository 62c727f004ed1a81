/*
 * Registers in the uFrame container one view model manager and one controller for each of six view
 * model types, plus one shared LevelManagerViewModel under the name "LevelManager". Every
 * controller property creates its instance lazily through Container.CreateInstance on first read,
 * unless a setter or injection has already supplied one. Load reads each property, so every
 * controller exists once Load returns. Base and derived controller pairs, such as LoadingSceneRoot
 * and BaseLoadingSceneRoot, are separate instances.
 */
namespace Welravia {
    using Welravia;
    using UniRx;
    using UnityEngine;
    using uFrame.Kernel;
    using uFrame.MVVM.Models;
    using uFrame.MVVM.Services;
    using uFrame.MVVM.ViewModels;
    using uFrame.Serialization;
    using uFrame.Kernel.Serialization;
    using uFrame.MVVM;
    using uFrame.Kernel;
    using uFrame.Attributes;
    using uFrame.MVVM.Testing;
    using uFrame.MVVM.Views;
    using Invert.uFrame.MVVM;
    using Invert.uFrame.MVVM.Events;
    using Invert.uFrame.MVVM.Screens;
    using Invert.Core;
    using Invert.Core.GraphDesigner;
    using uFrame.Injection;
    using uFrame.IOC;

    public class Jekyll_SceneTransitionSystemLoaderBase
 : SystemLoader
    {   
        /// <summary>
        /// Null until LevelManager is first read. The property has no setter, so this is filled
        /// only by that getter.
        /// </summary>
        private LevelManagerViewModel _LevelManager;

        private LevelManagerController _LevelManagerController;

        private ExperimentJournalSceneRootController _ExperimentJournalSceneRootController;

        private EndingController _EndingController;

        private LoadingSceneRootController _LoadingSceneRootController;

        private BaseLoadingSceneRootController _BaseLoadingSceneRootController;

        private BaseLevelManagerController _BaseLevelManagerController;
        
        
        /// <summary>
        /// The first read creates the view model with identifier "LevelManager", and later reads
        /// return the same object. Load registers this same instance under the same name, so
        /// anything resolving "LevelManager" from the container gets it.
        /// </summary>
        [InjectAttribute("LevelManager")]
        public virtual LevelManagerViewModel LevelManager
        {
            get
            {
                if ((this._LevelManager == null))
                {
                    this._LevelManager = this.CreateViewModel<LevelManagerViewModel>("LevelManager");
                }
                return this._LevelManager;
            }
        }

        /// <summary>
        /// Every controller property follows this pattern. The setter lets an injected or
        /// substitute instance replace the default, and the getter creates one only when the field
        /// is null. Setting null therefore makes the next read build a fresh controller.
        /// </summary>
        [InjectAttribute()]
        public virtual LevelManagerController LevelManagerController
        {
            get
            {
                if ((this._LevelManagerController == null))
                {
                    this._LevelManagerController = (LevelManagerController)Container.CreateInstance(typeof(LevelManagerController));
                }
                return this._LevelManagerController;
            }
            set
            {
                this._LevelManagerController = value;
            }
        }

        [InjectAttribute()]
        public virtual ExperimentJournalSceneRootController ExperimentJournalSceneRootController
        {
            get
            {
                if ((this._ExperimentJournalSceneRootController == null))
                {
                    this._ExperimentJournalSceneRootController = (ExperimentJournalSceneRootController)Container.CreateInstance(typeof(ExperimentJournalSceneRootController));
                }
                return this._ExperimentJournalSceneRootController;
            }
            set
            {
                this._ExperimentJournalSceneRootController = value;
            }
        }

        [InjectAttribute()]
        public virtual EndingController EndingController
        {
            get
            {
                if ((this._EndingController == null))
                {
                    this._EndingController = (EndingController)Container.CreateInstance(typeof(EndingController));
                }
                return this._EndingController;
            }
            set
            {
                this._EndingController = value;
            }
        }

        [InjectAttribute()]
        public virtual LoadingSceneRootController LoadingSceneRootController
        {
            get
            {
                if ((this._LoadingSceneRootController == null))
                {
                    this._LoadingSceneRootController = (LoadingSceneRootController)Container.CreateInstance(typeof(LoadingSceneRootController));
                }
                return this._LoadingSceneRootController;
            }
            set
            {
                this._LoadingSceneRootController = value;
            }
        }

        [InjectAttribute()]
        public virtual BaseLoadingSceneRootController BaseLoadingSceneRootController
        {
            get
            {
                if ((this._BaseLoadingSceneRootController == null))
                {
                    this._BaseLoadingSceneRootController = (BaseLoadingSceneRootController)Container.CreateInstance(typeof(BaseLoadingSceneRootController));
                }
                return this._BaseLoadingSceneRootController;
            }
            set
            {
                this._BaseLoadingSceneRootController = value;
            }
        }

        [InjectAttribute()]
        public virtual BaseLevelManagerController BaseLevelManagerController
        {
            get
            {
                if ((this._BaseLevelManagerController == null))
                {
                    this._BaseLevelManagerController = (BaseLevelManagerController)Container.CreateInstance(typeof(BaseLevelManagerController));
                }
                return this._BaseLevelManagerController;
            }
            set
            {
                this._BaseLevelManagerController = value;
            }
        }

        
        /// <summary>
        /// Each type's view model manager is registered just before its controller. The controllers
        /// come from the properties, so an instance set before Load is registered instead of a new
        /// one. For example, a LevelManagerController assigned earlier is kept; otherwise one is
        /// created here and cached in its field.
        /// </summary>
        public override void Load()
        {
            Container.RegisterViewModelManager<LevelManagerViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<LevelManagerViewModel>());
            Container.RegisterController<LevelManagerController>(this.LevelManagerController);
            Container.RegisterViewModelManager<ExperimentJournalSceneRootViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<ExperimentJournalSceneRootViewModel>());
            Container.RegisterController<ExperimentJournalSceneRootController>(this.ExperimentJournalSceneRootController);
            Container.RegisterViewModelManager<EndingViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<EndingViewModel>());
            Container.RegisterController<EndingController>(this.EndingController);
            Container.RegisterViewModelManager<LoadingSceneRootViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<LoadingSceneRootViewModel>());
            Container.RegisterController<LoadingSceneRootController>(this.LoadingSceneRootController);
            Container.RegisterViewModelManager<BaseLoadingSceneRootViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<BaseLoadingSceneRootViewModel>());
            Container.RegisterController<BaseLoadingSceneRootController>(this.BaseLoadingSceneRootController);
            Container.RegisterViewModelManager<BaseLevelManagerViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<BaseLevelManagerViewModel>());
            Container.RegisterController<BaseLevelManagerController>(this.BaseLevelManagerController);
            // Reading LevelManager here creates the view model if nothing read it earlier. It is
            // then registered under the same "LevelManager" name the property uses.
            Container.RegisterViewModel<LevelManagerViewModel>(this.LevelManager, "LevelManager");
        }
    }
}
