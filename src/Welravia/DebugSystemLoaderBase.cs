/*
 * Registers the debug UI layer with the dependency container when the system loaders run. Each
 * controller property either receives an injected instance or, on its first read, builds one
 * through the container and caches it in its backing field. Load then walks eleven pairs of view
 * model and controller. For each pair it registers a new view model manager, then the controller
 * read from the matching property, and that read triggers the lazy creation. Container must be set
 * before any controller property is read, because every getter uses it.
 */
namespace Welravia
{
	using UnityEngine;
	using uFrame.Attributes;
	using uFrame.IOC;
	using uFrame.Kernel;
	using uFrame.MVVM;
	using uFrame.MVVM.Bindings;
	using uFrame.MVVM.Services;
	using uFrame.MVVM.ViewModels;
	using uFrame.Unity;
	using uFrame.Kernel.Serialization;
	
	
	public partial class DebugSystemLoaderBase : uFrame.Kernel.SystemLoader
	{
		
		/// <summary>
		/// These are the backing fields for the controller properties below. Null means nothing has
		/// been injected or created yet, and the next get fills the field.
		/// </summary>
		private BaseConvenienceDebugUIController _BaseConvenienceDebugUIController;
		
		private BaseUIController _BaseUIController;
		
		private HudDebugUIController _HudDebugUIController;
		
		private BaseDebugUIController _BaseDebugUIController;
		
		private DebugUIRootController _DebugUIRootController;
		
		private DialogueDebugUIController _DialogueDebugUIController;
		
		private SequenceConsoleDebugUIController _SequenceConsoleDebugUIController;
		
		private DashBoardDebugUIController _DashBoardDebugUIController;
		
		private LuaConsoleDebugUIController _LuaConsoleDebugUIController;
		
		private LevelSelectionDebugUIController _LevelSelectionDebugUIController;
		
		private DataDebugUIController _DataDebugUIController;
		
		/// <summary>
		/// The container may assign this property through the Inject attribute. Otherwise the first
		/// get creates an instance with Container.CreateInstance, and later gets return that cached
		/// object. Setting null makes the next get build a fresh one.
		/// </summary>
		[uFrame.IOC.Inject()]
		public virtual BaseConvenienceDebugUIController BaseConvenienceDebugUIController
		{
			get
			{
				// Without this null check every read would create a new controller, so Load and
				// other callers would each hold a different instance.
				if ((this._BaseConvenienceDebugUIController == null))
				{
					this._BaseConvenienceDebugUIController = (this.Container.CreateInstance(typeof(BaseConvenienceDebugUIController)) as BaseConvenienceDebugUIController);
				}
				return this._BaseConvenienceDebugUIController;
			}
			set
			{
				this._BaseConvenienceDebugUIController = value;
			}
		}
		
		[uFrame.IOC.Inject()]
		public virtual BaseUIController BaseUIController
		{
			get
			{
				if ((this._BaseUIController == null))
				{
					this._BaseUIController = (this.Container.CreateInstance(typeof(BaseUIController)) as BaseUIController);
				}
				return this._BaseUIController;
			}
			set
			{
				this._BaseUIController = value;
			}
		}
		
		[uFrame.IOC.Inject()]
		public virtual HudDebugUIController HudDebugUIController
		{
			get
			{
				if ((this._HudDebugUIController == null))
				{
					this._HudDebugUIController = (this.Container.CreateInstance(typeof(HudDebugUIController)) as HudDebugUIController);
				}
				return this._HudDebugUIController;
			}
			set
			{
				this._HudDebugUIController = value;
			}
		}
		
		[uFrame.IOC.Inject()]
		public virtual BaseDebugUIController BaseDebugUIController
		{
			get
			{
				if ((this._BaseDebugUIController == null))
				{
					this._BaseDebugUIController = (this.Container.CreateInstance(typeof(BaseDebugUIController)) as BaseDebugUIController);
				}
				return this._BaseDebugUIController;
			}
			set
			{
				this._BaseDebugUIController = value;
			}
		}
		
		[uFrame.IOC.Inject()]
		public virtual DebugUIRootController DebugUIRootController
		{
			get
			{
				if ((this._DebugUIRootController == null))
				{
					this._DebugUIRootController = (this.Container.CreateInstance(typeof(DebugUIRootController)) as DebugUIRootController);
				}
				return this._DebugUIRootController;
			}
			set
			{
				this._DebugUIRootController = value;
			}
		}
		
		[uFrame.IOC.Inject()]
		public virtual DialogueDebugUIController DialogueDebugUIController
		{
			get
			{
				if ((this._DialogueDebugUIController == null))
				{
					this._DialogueDebugUIController = (this.Container.CreateInstance(typeof(DialogueDebugUIController)) as DialogueDebugUIController);
				}
				return this._DialogueDebugUIController;
			}
			set
			{
				this._DialogueDebugUIController = value;
			}
		}
		
		[uFrame.IOC.Inject()]
		public virtual SequenceConsoleDebugUIController SequenceConsoleDebugUIController
		{
			get
			{
				if ((this._SequenceConsoleDebugUIController == null))
				{
					this._SequenceConsoleDebugUIController = (this.Container.CreateInstance(typeof(SequenceConsoleDebugUIController)) as SequenceConsoleDebugUIController);
				}
				return this._SequenceConsoleDebugUIController;
			}
			set
			{
				this._SequenceConsoleDebugUIController = value;
			}
		}
		
		[uFrame.IOC.Inject()]
		public virtual DashBoardDebugUIController DashBoardDebugUIController
		{
			get
			{
				if ((this._DashBoardDebugUIController == null))
				{
					this._DashBoardDebugUIController = (this.Container.CreateInstance(typeof(DashBoardDebugUIController)) as DashBoardDebugUIController);
				}
				return this._DashBoardDebugUIController;
			}
			set
			{
				this._DashBoardDebugUIController = value;
			}
		}
		
		[uFrame.IOC.Inject()]
		public virtual LuaConsoleDebugUIController LuaConsoleDebugUIController
		{
			get
			{
				if ((this._LuaConsoleDebugUIController == null))
				{
					this._LuaConsoleDebugUIController = (this.Container.CreateInstance(typeof(LuaConsoleDebugUIController)) as LuaConsoleDebugUIController);
				}
				return this._LuaConsoleDebugUIController;
			}
			set
			{
				this._LuaConsoleDebugUIController = value;
			}
		}
		
		[uFrame.IOC.Inject()]
		public virtual LevelSelectionDebugUIController LevelSelectionDebugUIController
		{
			get
			{
				if ((this._LevelSelectionDebugUIController == null))
				{
					this._LevelSelectionDebugUIController = (this.Container.CreateInstance(typeof(LevelSelectionDebugUIController)) as LevelSelectionDebugUIController);
				}
				return this._LevelSelectionDebugUIController;
			}
			set
			{
				this._LevelSelectionDebugUIController = value;
			}
		}
		
		[uFrame.IOC.Inject()]
		public virtual DataDebugUIController DataDebugUIController
		{
			get
			{
				if ((this._DataDebugUIController == null))
				{
					this._DataDebugUIController = (this.Container.CreateInstance(typeof(DataDebugUIController)) as DataDebugUIController);
				}
				return this._DataDebugUIController;
			}
			set
			{
				this._DataDebugUIController = value;
			}
		}
		
		/// <summary>
		/// The eleven pairs are registered in a fixed order, and each controller getter runs on its
		/// own registration line. A controller that was not injected is therefore created only when
		/// its turn comes.
		/// </summary>
		public override void Load()
		{
			// A new ViewModelManager is created for each view model type, so every type gets its
			// own manager in the container.
			this.Container.RegisterViewModelManager<BaseConvenienceDebugUIViewModel>(new ViewModelManager<BaseConvenienceDebugUIViewModel>());
			// Reading the property here runs the lazy getter. The registered controller is either
			// the injected one or a newly created instance that stays cached for later reads.
			this.Container.RegisterController<BaseConvenienceDebugUIController>(this.BaseConvenienceDebugUIController);
			this.Container.RegisterViewModelManager<BaseUIViewModel>(new ViewModelManager<BaseUIViewModel>());
			this.Container.RegisterController<BaseUIController>(this.BaseUIController);
			this.Container.RegisterViewModelManager<HudDebugUIViewModel>(new ViewModelManager<HudDebugUIViewModel>());
			this.Container.RegisterController<HudDebugUIController>(this.HudDebugUIController);
			this.Container.RegisterViewModelManager<BaseDebugUIViewModel>(new ViewModelManager<BaseDebugUIViewModel>());
			this.Container.RegisterController<BaseDebugUIController>(this.BaseDebugUIController);
			// This registers the manager for the root view model, whose collection holds
			// BaseDebugUIViewModel items, together with the root controller.
			this.Container.RegisterViewModelManager<DebugUIRootViewModel>(new ViewModelManager<DebugUIRootViewModel>());
			this.Container.RegisterController<DebugUIRootController>(this.DebugUIRootController);
			this.Container.RegisterViewModelManager<DialogueDebugUIViewModel>(new ViewModelManager<DialogueDebugUIViewModel>());
			this.Container.RegisterController<DialogueDebugUIController>(this.DialogueDebugUIController);
			this.Container.RegisterViewModelManager<SequenceConsoleDebugUIViewModel>(new ViewModelManager<SequenceConsoleDebugUIViewModel>());
			this.Container.RegisterController<SequenceConsoleDebugUIController>(this.SequenceConsoleDebugUIController);
			this.Container.RegisterViewModelManager<DashBoardDebugUIViewModel>(new ViewModelManager<DashBoardDebugUIViewModel>());
			this.Container.RegisterController<DashBoardDebugUIController>(this.DashBoardDebugUIController);
			this.Container.RegisterViewModelManager<LuaConsoleDebugUIViewModel>(new ViewModelManager<LuaConsoleDebugUIViewModel>());
			this.Container.RegisterController<LuaConsoleDebugUIController>(this.LuaConsoleDebugUIController);
			this.Container.RegisterViewModelManager<LevelSelectionDebugUIViewModel>(new ViewModelManager<LevelSelectionDebugUIViewModel>());
			this.Container.RegisterController<LevelSelectionDebugUIController>(this.LevelSelectionDebugUIController);
			this.Container.RegisterViewModelManager<DataDebugUIViewModel>(new ViewModelManager<DataDebugUIViewModel>());
			// The Data pair is registered last. A subclass that overrides Load must call the base
			// method, or none of these eleven registrations happen.
			this.Container.RegisterController<DataDebugUIController>(this.DataDebugUIController);
		}
	}
}
