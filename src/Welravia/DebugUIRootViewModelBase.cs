/*
 * Holds the debug root's state: a collection of debug panel view models and seven parameterless
 * selection signals. Bind creates every signal and the collection, so the Execute methods, Read,
 * Write and the Fill methods all depend on Bind having run first. Each Execute method pushes a new
 * command object through its signal. FillCommands and FillProperties list the signals and the
 * collection by name for the framework. Read and Write touch the collection only when the stream
 * requests deep serialization.
 */
namespace Welravia
{
	using System.Collections.Generic;
	using UnityEngine;
	using uFrame.IOC;
	using uFrame.Kernel;
	using uFrame.MVVM;
	using uFrame.MVVM.Bindings;
	using uFrame.MVVM.Services;
	using uFrame.MVVM.ViewModels;
	using uFrame.Unity;
	using uFrame.Kernel.Serialization;
	
	
	public partial class DebugUIRootViewModelBase : uFrame.MVVM.ViewModels.ViewModel
	{
		
		/// <summary>
		/// Stays null until Bind assigns it. The public setter can replace it, and Read, Write and
		/// FillProperties then use whichever instance is current.
		/// </summary>
		private uFrame.MVVM.ViewModels.ModelCollection<BaseDebugUIViewModel> _Collections;
		
		/// <summary>
		/// There is one signal for each selection command, and each stays null until Bind creates
		/// it with this view model as its owner.
		/// </summary>
		private uFrame.MVVM.ViewModels.Signal<SelectLuaConsoleCommand> _SelectLuaConsole;
		
		private uFrame.MVVM.ViewModels.Signal<SelectSequenceConsoleCommand> _SelectSequenceConsole;
		
		private uFrame.MVVM.ViewModels.Signal<SelectConvenienceCommand> _SelectConvenience;
		
		private uFrame.MVVM.ViewModels.Signal<SelectDashBoardCommand> _SelectDashBoard;
		
		private uFrame.MVVM.ViewModels.Signal<SelectDataCommand> _SelectData;
		
		private uFrame.MVVM.ViewModels.Signal<SelectDialogueCommand> _SelectDialogue;
		
		private uFrame.MVVM.ViewModels.Signal<SelectLevelSelectionCommand> _SelectLevelSelection;
		
		public DebugUIRootViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
				base(aggregator)
		{
		}
		
		public virtual uFrame.MVVM.ViewModels.ModelCollection<BaseDebugUIViewModel> Collections
		{
			get
			{
				return this._Collections;
			}
			set
			{
				this._Collections = value;
			}
		}
		
		public virtual uFrame.MVVM.ViewModels.Signal<SelectLuaConsoleCommand> SelectLuaConsole
		{
			get
			{
				return this._SelectLuaConsole;
			}
			set
			{
				this._SelectLuaConsole = value;
			}
		}
		
		public virtual uFrame.MVVM.ViewModels.Signal<SelectSequenceConsoleCommand> SelectSequenceConsole
		{
			get
			{
				return this._SelectSequenceConsole;
			}
			set
			{
				this._SelectSequenceConsole = value;
			}
		}
		
		public virtual uFrame.MVVM.ViewModels.Signal<SelectConvenienceCommand> SelectConvenience
		{
			get
			{
				return this._SelectConvenience;
			}
			set
			{
				this._SelectConvenience = value;
			}
		}
		
		public virtual uFrame.MVVM.ViewModels.Signal<SelectDashBoardCommand> SelectDashBoard
		{
			get
			{
				return this._SelectDashBoard;
			}
			set
			{
				this._SelectDashBoard = value;
			}
		}
		
		public virtual uFrame.MVVM.ViewModels.Signal<SelectDataCommand> SelectData
		{
			get
			{
				return this._SelectData;
			}
			set
			{
				this._SelectData = value;
			}
		}
		
		public virtual uFrame.MVVM.ViewModels.Signal<SelectDialogueCommand> SelectDialogue
		{
			get
			{
				return this._SelectDialogue;
			}
			set
			{
				this._SelectDialogue = value;
			}
		}
		
		public virtual uFrame.MVVM.ViewModels.Signal<SelectLevelSelectionCommand> SelectLevelSelection
		{
			get
			{
				return this._SelectLevelSelection;
			}
			set
			{
				this._SelectLevelSelection = value;
			}
		}
		
		public override void Bind()
		{
			base.Bind();
			// The signals are rebuilt on every Bind, so a subscriber to an earlier signal object
			// does not see commands sent through the new one.
			this.SelectLuaConsole = new uFrame.MVVM.ViewModels.Signal<SelectLuaConsoleCommand>(this);
			this.SelectSequenceConsole = new uFrame.MVVM.ViewModels.Signal<SelectSequenceConsoleCommand>(this);
			this.SelectConvenience = new uFrame.MVVM.ViewModels.Signal<SelectConvenienceCommand>(this);
			this.SelectDashBoard = new uFrame.MVVM.ViewModels.Signal<SelectDashBoardCommand>(this);
			this.SelectData = new uFrame.MVVM.ViewModels.Signal<SelectDataCommand>(this);
			this.SelectDialogue = new uFrame.MVVM.ViewModels.Signal<SelectDialogueCommand>(this);
			this.SelectLevelSelection = new uFrame.MVVM.ViewModels.Signal<SelectLevelSelectionCommand>(this);
			// The collection is named "Collections", the same key that Read and Write use. It is
			// assigned to the field, which bypasses the virtual property setter.
			this._Collections = new uFrame.MVVM.ViewModels.ModelCollection<BaseDebugUIViewModel>(this, "Collections");
		}
		
		/// <summary>
		/// Calling this before Bind throws a NullReferenceException, because the signal is still
		/// null. Each call sends a new, empty SelectLuaConsoleCommand to the signal's subscribers.
		/// </summary>
		public virtual void ExecuteSelectLuaConsole()
		{
			this.SelectLuaConsole.OnNext(new SelectLuaConsoleCommand());
		}
		
		public virtual void ExecuteSelectSequenceConsole()
		{
			this.SelectSequenceConsole.OnNext(new SelectSequenceConsoleCommand());
		}
		
		public virtual void ExecuteSelectConvenience()
		{
			this.SelectConvenience.OnNext(new SelectConvenienceCommand());
		}
		
		public virtual void ExecuteSelectDashBoard()
		{
			this.SelectDashBoard.OnNext(new SelectDashBoardCommand());
		}
		
		public virtual void ExecuteSelectData()
		{
			this.SelectData.OnNext(new SelectDataCommand());
		}
		
		public virtual void ExecuteSelectDialogue()
		{
			this.SelectDialogue.OnNext(new SelectDialogueCommand());
		}
		
		/// <summary>
		/// The last of the seven Execute methods; they differ only in the signal and the command
		/// type they use.
		/// </summary>
		public virtual void ExecuteSelectLevelSelection()
		{
			this.SelectLevelSelection.OnNext(new SelectLevelSelectionCommand());
		}
		
		/// <summary>
		/// Only a deep-serializing stream touches the collection; a shallow read leaves the current
		/// items in place.
		/// </summary>
		public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
		{
			base.Read(stream);
			if (stream.DeepSerialize)
			{
				// Clearing first makes the read replace the items rather than append to them. A
				// collection holding two panels, read from a stream that holds three, ends with
				// those three, not five.
				this.Collections.Clear();
				this.Collections.AddRange(stream.DeserializeObjectArray<BaseDebugUIViewModel>("Collections"));
			}
		}
		
		public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
		{
			base.Write(stream);
			if (stream.DeepSerialize)
			{
				// The collection is written under the same "Collections" key that Read looks up,
				// so a deep write followed by a deep read restores the items.
				stream.SerializeArray<BaseDebugUIViewModel>("Collections", this.Collections);
			}
		}
		
		protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
		{
			base.FillCommands(list);
			// ParameterType void marks each command as taking no argument, which matches the empty
			// command objects the Execute methods send.
			list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SelectLuaConsole", this.SelectLuaConsole){ParameterType = typeof(void)});
			list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SelectSequenceConsole", this.SelectSequenceConsole){ParameterType = typeof(void)});
			list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SelectConvenience", this.SelectConvenience){ParameterType = typeof(void)});
			list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SelectDashBoard", this.SelectDashBoard){ParameterType = typeof(void)});
			list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SelectData", this.SelectData){ParameterType = typeof(void)});
			list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SelectDialogue", this.SelectDialogue){ParameterType = typeof(void)});
			list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SelectLevelSelection", this.SelectLevelSelection){ParameterType = typeof(void)});
		}
		
		protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
		{
			base.FillProperties(list);
			// This uses the backing field directly, so it must run after Bind, or the entry points
			// to a null collection.
			list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(this._Collections, true, true, false, false));
		}
	}
}
