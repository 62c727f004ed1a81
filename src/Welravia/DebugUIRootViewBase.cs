/*
 * Base view for the debug UI root. It exposes serialized buttons and a collection parent, and in
 * Bind it wires each enabled button to the matching Select command stream on DebugUIRootViewModel
 * and mirrors the Collections list as child views. Each binding group is switched by a hidden
 * _BindX flag that defaults to true. The Execute methods fire the same commands from code: they
 * stamp the bound view-model as Sender and then push the command into its stream. All of this
 * reaches the view-model through DebugUIRoot, so a view-model of that type must already be bound.
 */
namespace Welravia
{
	using System;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Serialization;
	using UnityEngine.Assertions;
	using System.Reactive;
	using System.Reactive.Linq;
	using uFrame.Kernel;
	using uFrame.MVVM;
	using uFrame.MVVM.Services;
	using uFrame.IOC;
	using uFrame.MVVM.ViewModels;
	using uFrame.MVVM.Views;
	using uFrame.MVVM.Bindings;
	using uFrame.Serialization;
	using Welravia;
	using uFrame.MVVM.Attributes;

	public class DebugUIRootViewBase : uFrame.MVVM.Views.ViewBase

	{
		
		/// <summary>
		/// Button for the SelectConvenience command. FormerlySerializedAs keeps values saved under
		/// the older "_SelectConveniencebutton" field name, and the same pattern holds for the
		/// other buttons below.
		/// </summary>
		[SerializeField]
		[UFGroup("SelectConvenience")]
		[HideInInspector]
		[FormerlySerializedAs("_SelectConveniencebutton")]
		protected UnityEngine.UI.Button _SelectConvenienceButton;
		
		/// <summary>
		/// Parent transform for the views created from DebugUIRoot.Collections.
		/// </summary>
		[UFGroup("Collections")]
		[FormerlySerializedAs("_Collectionsparent")]
		[SerializeField]
		[HideInInspector]
		protected UnityEngine.Transform _CollectionsParent;
		
		/// <summary>
		/// Passed unchanged as the last argument of BindToViewCollection in Bind.
		/// </summary>
		[SerializeField]
		[UFGroup("Collections")]
		[HideInInspector]
		[FormerlySerializedAs("_CollectionsviewFirst")]
		protected bool _CollectionsViewFirst;
		
		[UFGroup("SelectSequenceConsole")]
		[SerializeField]
		[HideInInspector]
		[FormerlySerializedAs("_SelectSequenceConsolebutton")]
		protected UnityEngine.UI.Button _SelectSequenceConsoleButton;
		
		[UFGroup("SelectDialogue")]
		[SerializeField]
		[HideInInspector]
		[FormerlySerializedAs("_SelectDialoguebutton")]
		protected UnityEngine.UI.Button _SelectDialogueButton;
		
		[UFGroup("SelectData")]
		[SerializeField]
		[HideInInspector]
		[FormerlySerializedAs("_SelectDatabutton")]
		protected UnityEngine.UI.Button _SelectDataButton;
		
		[UFGroup("SelectDashBoard")]
		[SerializeField]
		[HideInInspector]
		[FormerlySerializedAs("_SelectDashBoardbutton")]
		protected UnityEngine.UI.Button _SelectDashBoardButton;
		
		[UFGroup("SelectLuaConsole")]
		[SerializeField]
		[HideInInspector]
		[FormerlySerializedAs("_SelectLuaConsolebutton")]
		protected UnityEngine.UI.Button _SelectLuaConsoleButton;
		
		[UFGroup("SelectLevelSelection")]
		[SerializeField]
		[HideInInspector]
		[FormerlySerializedAs("_SelectLevelSelectionbutton")]
		protected UnityEngine.UI.Button _SelectLevelSelectionButton;
		
		/// <summary>
		/// Each _BindX flag defaults to true and gates one block in Bind; setting it to false in
		/// serialized data leaves that button or collection unbound.
		/// </summary>
		[UFToggleGroup("SelectConvenience")]
		[HideInInspector]
		public  bool _BindSelectConvenience = true;
		
		[UFToggleGroup("Collections")]
		[HideInInspector]
		public  bool _BindCollections = true;
		
		[UFToggleGroup("SelectSequenceConsole")]
		[HideInInspector]
		public  bool _BindSelectSequenceConsole = true;
		
		[UFToggleGroup("SelectDialogue")]
		[HideInInspector]
		public  bool _BindSelectDialogue = true;
		
		[UFToggleGroup("SelectData")]
		[HideInInspector]
		public  bool _BindSelectData = true;
		
		[UFToggleGroup("SelectDashBoard")]
		[HideInInspector]
		public  bool _BindSelectDashBoard = true;
		
		[UFToggleGroup("SelectLuaConsole")]
		[HideInInspector]
		public  bool _BindSelectLuaConsole = true;
		
		[UFToggleGroup("SelectLevelSelection")]
		[HideInInspector]
		public  bool _BindSelectLevelSelection = true;
		

		/// <summary>
		/// The default identifier for this view
		/// </summary>
		public override string DefaultIdentifier 
		{
    		get 
    		{
        		return base.DefaultIdentifier;
    		}
		}
		
		/// <summary>
		/// The type of the view-model that this view accepts
		/// </summary>
		public override Type ViewModelType
		{
			get { return typeof(DebugUIRootViewModel); }
		}

		/// <summary>
		/// Gets the view-model object that this view is bound to.
		/// </summary>
		public DebugUIRootViewModel DebugUIRoot
		{
			// Plain cast: it returns null when no view-model is bound and throws
			// InvalidCastException if a different view-model type is bound, so Bind and the
			// Execute methods depend on a DebugUIRootViewModel being set.
			get { return (DebugUIRootViewModel)ViewModelObject; }
		}
		
		/// <summary>
		/// Initializes the specified view-model.
		/// </summary>
		/// <param name="model">The view-model.</param>
		/// <remarks>
		/// When this view's view-model is set by the view-model registry this method is called.  
		/// In this method you register any event listeners you'll need.
		/// </remarks>
		protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
		{
			base.InitializeViewModel(model);
		}

		/// <summary>
		/// This method is called whenver this view's view-model is set or changed.
		/// </summary>
		/// <remarks>
		/// Binding to the view-model and its properties is done in this method.
		/// </remarks>
		public override void Bind()
		{
			// Base bindings come first, then each enabled group in turn; the groups are
			// independent, so disabling one does not affect the rest.
			base.Bind();
			if (_BindSelectConvenience)
			{
				// A click sends a SelectConvenienceCommand into the view-model's SelectConvenience
				// stream. The other button blocks follow the same shape with their own command
				// types.
				this.BindButtonToCommand<SelectConvenienceCommand>(this._SelectConvenienceButton, DebugUIRoot.SelectConvenience);
			}
			if (_BindCollections)
			{
				// Keeps one child view per BaseDebugUIViewModel in Collections.
				// CollectionsCreateView builds each view under _CollectionsParent, and
				// CollectionsAdded or CollectionsRemoved run as items come and go.
				this.BindToViewCollection<BaseDebugUIViewModel>(DebugUIRoot.Collections, CollectionsCreateView, CollectionsAdded, CollectionsRemoved, _CollectionsParent , _CollectionsViewFirst);
			}
			if (_BindSelectSequenceConsole)
			{
				this.BindButtonToCommand<SelectSequenceConsoleCommand>(this._SelectSequenceConsoleButton, DebugUIRoot.SelectSequenceConsole);
			}
			if (_BindSelectDialogue)
			{
				this.BindButtonToCommand<SelectDialogueCommand>(this._SelectDialogueButton, DebugUIRoot.SelectDialogue);
			}
			if (_BindSelectData)
			{
				this.BindButtonToCommand<SelectDataCommand>(this._SelectDataButton, DebugUIRoot.SelectData);
			}
			if (_BindSelectDashBoard)
			{
				this.BindButtonToCommand<SelectDashBoardCommand>(this._SelectDashBoardButton, DebugUIRoot.SelectDashBoard);
			}
			if (_BindSelectLuaConsole)
			{
				this.BindButtonToCommand<SelectLuaConsoleCommand>(this._SelectLuaConsoleButton, DebugUIRoot.SelectLuaConsole);
			}
			if (_BindSelectLevelSelection)
			{
				this.BindButtonToCommand<SelectLevelSelectionCommand>(this._SelectLevelSelectionButton, DebugUIRoot.SelectLevelSelection);
			}
		}
		
		/// <summary>
		/// Used to create views for items in the Collections collection.
		/// </summary>
		public virtual ViewBase CollectionsCreateView(ViewModel viewModel)
		{
			// Lets uFrame create the view that matches the view-model; override this to choose a
			// different view.
			return InstantiateView(viewModel);
		}
		
		/// <summary>
		/// Called when a new view has been created for a view-model in the Collections collection.
		/// </summary>
		public virtual void CollectionsAdded(ViewBase view)
		{
		}
		
		/// <summary>
		/// Called when a view is removed from the Collections collection.
		/// </summary>
		public virtual void CollectionsRemoved(ViewBase view)
		{
		}
		
		/// <summary>
		/// Fires the command without a button click. A new command is created, its Sender is set to
		/// the bound view-model, and OnNext pushes it into the same stream the button is bound to.
		/// The six other parameterless Execute methods repeat this for their own commands.
		/// </summary>
		public virtual void ExecuteSelectLuaConsole()
		{
			var command = new SelectLuaConsoleCommand();
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectLuaConsole.OnNext(command);
		}
		
		public virtual void ExecuteSelectSequenceConsole()
		{
			var command = new SelectSequenceConsoleCommand();
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectSequenceConsole.OnNext(command);
		}
		
		public virtual void ExecuteSelectConvenience()
		{
			var command = new SelectConvenienceCommand();
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectConvenience.OnNext(command);
		}
		
		public virtual void ExecuteSelectDashBoard()
		{
			var command = new SelectDashBoardCommand();
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectDashBoard.OnNext(command);
		}
		
		public virtual void ExecuteSelectData()
		{
			var command = new SelectDataCommand();
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectData.OnNext(command);
		}
		
		public virtual void ExecuteSelectDialogue()
		{
			var command = new SelectDialogueCommand();
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectDialogue.OnNext(command);
		}
		
		public virtual void ExecuteSelectLevelSelection()
		{
			var command = new SelectLevelSelectionCommand();
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectLevelSelection.OnNext(command);
		}
		
		
		/// <summary>
		/// Overload for a caller-built command. Sender is always overwritten with this view's
		/// view-model, so any Sender the caller set is lost; the same holds for the overloads that
		/// follow.
		/// </summary>
		public virtual void ExecuteSelectLuaConsole(SelectLuaConsoleCommand command)
		{
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectLuaConsole.OnNext(command);
		}
		
		public virtual void ExecuteSelectSequenceConsole(SelectSequenceConsoleCommand command)
		{
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectSequenceConsole.OnNext(command);
		}
		
		public virtual void ExecuteSelectConvenience(SelectConvenienceCommand command)
		{
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectConvenience.OnNext(command);
		}
		
		public virtual void ExecuteSelectDashBoard(SelectDashBoardCommand command)
		{
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectDashBoard.OnNext(command);
		}
		
		public virtual void ExecuteSelectData(SelectDataCommand command)
		{
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectData.OnNext(command);
		}
		
		public virtual void ExecuteSelectDialogue(SelectDialogueCommand command)
		{
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectDialogue.OnNext(command);
		}
		
		public virtual void ExecuteSelectLevelSelection(SelectLevelSelectionCommand command)
		{
			command.Sender = this.DebugUIRoot;
			DebugUIRoot.SelectLevelSelection.OnNext(command);
		}
		
	}
}
