/*
 * Wires three uFrame MVVM systems into the container and defines their view models and views. For
 * each of the level manager, loading scene root and chapter scene root, Load registers a
 * ViewModelManager and a controller. Each controller comes from injection or is created on first
 * read. Each view model keeps its bindable values in P<T> fields created in Bind, exposes plain
 * wrappers over them, and saves chosen values through Read and Write. Each view keeps hidden
 * serialized fields that InitializeViewModel copies into its view model, so values set on the
 * scene object become the starting state.
 */
using System.Collections.Generic;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Views;
using uFrame.IOC;
using UnityEngine;
using uFrame.Kernel;
using System;
using uFrame.MVVM.Attributes;

namespace Welravia
{
	public class SceneTransitionSystemLoaderBase : SystemLoader 
	{
		/// <summary>
		/// Backing fields for the three controllers; each stays null until injection sets it or its
		/// getter creates one.
		/// </summary>
		private BaseLevelManagerController _BaseLevelManagerController;
		private BaseLoadingSceneRootController _BaseLoadingSceneRootController;
		private ChapterSceneRootController _ChapterSceneRootController;
		
		[Inject]
		public virtual BaseLevelManagerController BaseLevelManagerController
		{
			get
			{
				// Creates the controller through the container on first read when nothing was
				// injected, so reading this property in Load still yields an instance to register.
				if (_BaseLevelManagerController == null)
				{
					_BaseLevelManagerController = Container.CreateInstance(typeof (BaseLevelManagerController)) as BaseLevelManagerController;
				}
				return _BaseLevelManagerController;
			}
			set
			{
				_BaseLevelManagerController = value;
			}
		}
		
		[Inject]
		public virtual BaseLoadingSceneRootController BaseLoadingSceneRootController
		{
			get
			{
				if (_BaseLoadingSceneRootController == null)
				{
					// Same lazy creation as the level manager controller: it is built through the
					// container only when the field is still null.
					_BaseLoadingSceneRootController = Container.CreateInstance(typeof (BaseLoadingSceneRootController)) as BaseLoadingSceneRootController;
				}
				return _BaseLoadingSceneRootController;
			}
			set
			{
				_BaseLoadingSceneRootController = value;
			}
		}
		
		[Inject]
		public virtual ChapterSceneRootController ChapterSceneRootController
		{
			get
			{
				if (_ChapterSceneRootController == null)
				{
					// Same lazy creation again; the created instance is kept, so later reads
					// return that same controller.
					_ChapterSceneRootController = Container.CreateInstance(typeof (ChapterSceneRootController)) as ChapterSceneRootController;
				}
				return _ChapterSceneRootController;
			}
			set
			{
				_ChapterSceneRootController = value;
			}
		}
		
		/// <summary>
		/// Registers the three systems as pairs, each view model manager right before its
		/// controller. Reading the controller properties here is what triggers their lazy creation.
		/// </summary>
		public override void Load()
		{
			Container.RegisterViewModelManager<BaseLevelManagerViewModel>(new ViewModelManager<BaseLevelManagerViewModel>());
			Container.RegisterController<BaseLevelManagerController>(this.BaseLevelManagerController);
			Container.RegisterViewModelManager<BaseLoadingSceneRootViewModel>(new ViewModelManager<BaseLoadingSceneRootViewModel>());
			Container.RegisterController<BaseLoadingSceneRootController>(this.BaseLoadingSceneRootController);
			Container.RegisterViewModelManager<ChapterSceneRootViewModel>(new ViewModelManager<ChapterSceneRootViewModel>());
			Container.RegisterController<ChapterSceneRootController>(this.ChapterSceneRootController);
		}
	}
	
	public class SceneTransitionSystemLoader : SceneTransitionSystemLoaderBase
	{
		/// <summary>
		/// Runs the base registration unchanged.
		/// </summary>
		public override void Load()
		{
			base.Load();
		}
	}
	
	/// <summary>
	/// View model for a level manager, holding the level scene and the first-level-since-play flag
	/// as bindable properties.
	/// </summary>
	public class BaseLevelManagerViewModelBase : ViewModel
	{
		
		/// <summary>
		/// LevelScene and IsFirstLevelSincePlay below read through these fields, so those wrappers
		/// work only once Bind has created them.
		/// </summary>
		private P<LevelScene> _LevelSceneProperty;
		
		private P<bool> _IsFirstLevelSincePlayProperty;
		
		public BaseLevelManagerViewModelBase(IEventAggregator aggregator) : 
			base(aggregator)
		{
		}
		
		/// <summary>
		/// The setter replaces the whole bindable property object, and the LevelScene wrapper then
		/// reads and writes through the new one.
		/// </summary>
		public virtual P<LevelScene> LevelSceneProperty
		{
			get
			{
				return _LevelSceneProperty;
			}
			set
			{
				_LevelSceneProperty = value;
			}
		}
		
		public virtual P<bool> IsFirstLevelSincePlayProperty
		{
			get
			{
				return _IsFirstLevelSincePlayProperty;
			}
			set
			{
				_IsFirstLevelSincePlayProperty = value;
			}
		}
		
		/// <summary>
		/// Plain access to the current value, passing through LevelSceneProperty.Value in both
		/// directions.
		/// </summary>
		public virtual  LevelScene LevelScene
		{
			get
			{
				return LevelSceneProperty.Value;
			}
			set
			{
				LevelSceneProperty.Value = value;
			}
		}
		
		public virtual  bool IsFirstLevelSincePlay
		{
			get
			{
				return IsFirstLevelSincePlayProperty.Value;
			}
			set
			{
				IsFirstLevelSincePlayProperty.Value = value;
			}
		}
		
		public override void Bind()
		{
		    base.Bind();
			// The names given here match the wrapper properties, LevelScene and
			// IsFirstLevelSincePlay.
			_LevelSceneProperty = new P<LevelScene>(this, "LevelScene");
			_IsFirstLevelSincePlayProperty = new P<bool>(this, "IsFirstLevelSincePlay");
		}
		
		/// <summary>
		/// Only IsFirstLevelSincePlay is restored; LevelScene is not part of the saved stream.
		/// </summary>
		public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
		{
		    base.Read(stream);
		    IsFirstLevelSincePlay = stream.DeserializeBool("IsFirstLevelSincePlay");
		}
		
		/// <summary>
		/// Writes the single key Read expects, after the base class's own data.
		/// </summary>
		public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
		{
		    base.Write(stream);
		    stream.SerializeBool("IsFirstLevelSincePlay", IsFirstLevelSincePlay);
		}
		
		protected override void FillCommands(global::System.Collections.Generic.List<ViewModelCommandInfo> list)
		{
			base.FillCommands(list);
			
		}
		
		/// <summary>
		/// Adds both bindable properties after the base class's entries, level scene first and flag
		/// second, all four flags false.
		/// </summary>
		protected override void FillProperties(global::System.Collections.Generic.List<ViewModelPropertyInfo> list)
		{
			base.FillProperties(list);
			
			list.Add(new ViewModelPropertyInfo(_LevelSceneProperty, false, false, false, false));
			list.Add(new ViewModelPropertyInfo(_IsFirstLevelSincePlayProperty, false, false, false, false));
		}
	}
	
	public class BaseLevelManagerViewModel : BaseLevelManagerViewModelBase
	{
		public BaseLevelManagerViewModel(IEventAggregator aggregator) : 
			base(aggregator)
		{
		}
	}
	

	/// <summary>
	/// View model for the loading scene root, with a Progress float and an IsLevelLoaded flag as
	/// bindable properties.
	/// </summary>
	public class BaseLoadingSceneRootViewModelBase : ViewModel
	{
		
		/// <summary>
		/// Created in Bind; the Progress and IsLevelLoaded wrappers read through these fields, so
		/// they work only after Bind.
		/// </summary>
		private P<float> _ProgressProperty;
		
		private P<bool> _IsLevelLoadedProperty;
		
		public BaseLoadingSceneRootViewModelBase(IEventAggregator aggregator) : 
			base(aggregator)
		{
		}
		
		public virtual P<float> ProgressProperty
		{
			get
			{
				return _ProgressProperty;
			}
			set
			{
				_ProgressProperty = value;
			}
		}
		
		public virtual P<bool> IsLevelLoadedProperty
		{
			get
			{
				return _IsLevelLoadedProperty;
			}
			set
			{
				_IsLevelLoadedProperty = value;
			}
		}
		
		/// <summary>
		/// Plain access to the progress value through ProgressProperty.Value.
		/// </summary>
		public virtual  float Progress
		{
			get
			{
				return ProgressProperty.Value;
			}
			set
			{
				ProgressProperty.Value = value;
			}
		}
		
		public virtual  bool IsLevelLoaded
		{
			get
			{
				return IsLevelLoadedProperty.Value;
			}
			set
			{
				IsLevelLoadedProperty.Value = value;
			}
		}
		
		public override void Bind()
		{
		    base.Bind();
			// The names given here match the wrapper properties, Progress and IsLevelLoaded.
			_ProgressProperty = new P<float>(this, "Progress");
			_IsLevelLoadedProperty = new P<bool>(this, "IsLevelLoaded");
		}
		
		/// <summary>
		/// Both values are restored, in the same order Write saves them.
		/// </summary>
		public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
		{
		    base.Read(stream);
		    Progress = stream.DeserializeFloat("Progress");
		    IsLevelLoaded = stream.DeserializeBool("IsLevelLoaded");
		}
		
		public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
		{
		    base.Write(stream);
		    stream.SerializeFloat("Progress", Progress);
		    stream.SerializeBool("IsLevelLoaded", IsLevelLoaded);
		}
		
		protected override void FillCommands(global::System.Collections.Generic.List<ViewModelCommandInfo> list)
		{
			base.FillCommands(list);
			
		}
		
		/// <summary>
		/// Adds both bindable properties after the base class's entries, Progress first.
		/// </summary>
		protected override void FillProperties(global::System.Collections.Generic.List<ViewModelPropertyInfo> list)
		{
			base.FillProperties(list);
			
			list.Add(new ViewModelPropertyInfo(_ProgressProperty, false, false, false, false));
			list.Add(new ViewModelPropertyInfo(_IsLevelLoadedProperty, false, false, false, false));
		}
	}
	
	public class BaseLoadingSceneRootViewModel : BaseLoadingSceneRootViewModelBase
	{
		public BaseLoadingSceneRootViewModel(IEventAggregator aggregator) : 
			base(aggregator)
		{
		}
	}
	

	/// <summary>
	/// View model with no properties of its own; every override here only calls the base class.
	/// </summary>
	public class ChapterSceneRootViewModelBase : ViewModel
	{
		
		public ChapterSceneRootViewModelBase(IEventAggregator aggregator) : 
			base(aggregator)
		{
		}
		
		public override void Bind()
		{
		    base.Bind();
		}
		
		public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
		{
		    base.Read(stream);
		}
		
		public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
		{
		    base.Write(stream);
		}
		
		protected override void FillCommands(global::System.Collections.Generic.List<ViewModelCommandInfo> list)
		{
			base.FillCommands(list);
			
		}
		
		protected override void FillProperties(global::System.Collections.Generic.List<ViewModelPropertyInfo> list)
		{
			base.FillProperties(list);
			
		}
	}
	
	public class ChapterSceneRootViewModel : ChapterSceneRootViewModelBase
	{
		public ChapterSceneRootViewModel(IEventAggregator aggregator) : 
			base(aggregator)
		{
		}
	}
	
	/// <summary>
	/// View for the level manager. Its two hidden serialized fields hold starting values that
	/// InitializeViewModel copies into the view model.
	/// </summary>
	public class BaseLevelManagerViewBase : ViewBase
	{
		[HideInInspector()]
        [UFGroup("View Model Properties")]
        [SerializeField()]
        public LevelScene _LevelScene;

        [SerializeField()]
        [HideInInspector()]
        [UFGroup("View Model Properties")]
        public bool _IsFirstLevelSincePlay;
		/// <summary>
		/// Keeps the base identifier unchanged.
		/// </summary>
		public override string DefaultIdentifier
		{
			get
			{
				return base.DefaultIdentifier;
			}
		}
		
		/// <summary>
		/// Tells uFrame which view model type to create for this view.
		/// </summary>
		public override global::System.Type ViewModelType
		{
			get
			{
				return typeof(BaseLevelManagerViewModel);
			}
		}
		
		/// <summary>
		/// Typed access to the bound view model through an explicit cast, which throws if
		/// ViewModelObject is of another type.
		/// </summary>
		public BaseLevelManagerViewModel BaseLevelManager
		{
			get
			{
				return ((BaseLevelManagerViewModel)(ViewModelObject));
			}
		}
		
		/// <summary>
		/// Runs the base setup first, then overwrites both view model values with the serialized
		/// fields.
		/// </summary>
		protected override void InitializeViewModel(ViewModel model)
		{
			base.InitializeViewModel(model);
			BaseLevelManagerViewModel baseLevelManager = (BaseLevelManagerViewModel)model;
			baseLevelManager.LevelScene = _LevelScene;
			baseLevelManager.IsFirstLevelSincePlay = _IsFirstLevelSincePlay;
		}
		
		public override void Bind()
		{
		    base.Bind();
		}
	}
	
	/// <summary>
	/// View for the loading scene root; its hidden serialized progress and loaded flag seed the
	/// view model.
	/// </summary>
	public class BaseLoadingSceneRootViewBase : ViewBase
	{
		public override string DefaultIdentifier
		{
			get
			{
				return base.DefaultIdentifier;
			}
		}

        /// <summary>
        /// Hidden in the inspector but still serialized, so a value stored on the object reaches
        /// the view model through InitializeViewModel.
        /// </summary>
        [SerializeField()]
        [HideInInspector()]
        [UFGroup("View Model Properties")]
        public float _Progress;
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public bool _IsLevelLoaded;
		
		/// <summary>
		/// Tells uFrame to create a BaseLoadingSceneRootViewModel for this view.
		/// </summary>
		public override global::System.Type ViewModelType
		{
			get
			{
				return typeof(BaseLoadingSceneRootViewModel);
			}
		}
		
		public BaseLoadingSceneRootViewModel BaseLoadingSceneRoot
		{
			get
			{
				return ((BaseLoadingSceneRootViewModel)(ViewModelObject));
			}
		}
		
		/// <summary>
		/// Runs the base setup, then copies Progress and IsLevelLoaded from the serialized fields
		/// into the view model.
		/// </summary>
		protected override void InitializeViewModel(ViewModel model)
		{
			base.InitializeViewModel(model);
			BaseLoadingSceneRootViewModel baseLoadingSceneRoot = (BaseLoadingSceneRootViewModel)model;
			baseLoadingSceneRoot.Progress = _Progress;
			baseLoadingSceneRoot.IsLevelLoaded = _IsLevelLoaded;
		}
		
		public override void Bind()
		{
		    base.Bind();
		}
	}
	
	/// <summary>
	/// View for the chapter scene root; it has no fields to copy, so its overrides only call the
	/// base class.
	/// </summary>
	public class ChapterSceneRootViewBase : ViewBase
	{
		public override string DefaultIdentifier
		{
			get
			{
				return base.DefaultIdentifier;
			}
		}
		
		/// <summary>
		/// Tells uFrame to create a ChapterSceneRootViewModel for this view.
		/// </summary>
		public override global::System.Type ViewModelType
		{
			get
			{
				return typeof(ChapterSceneRootViewModel);
			}
		}
		
		public ChapterSceneRootViewModel ChapterSceneRoot
		{
			get
			{
				return ((ChapterSceneRootViewModel)(ViewModelObject));
			}
		}
		
		/// <summary>
		/// Only the base setup runs, because the chapter view model has no properties to fill.
		/// </summary>
		protected override void InitializeViewModel(ViewModel model)
		{
			base.InitializeViewModel(model);
		}
		
		public override void Bind()
		{
		    base.Bind();
		}
	}
}
