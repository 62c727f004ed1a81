namespace Welravia
{
	using uFrame.MVVM;
	using uFrame.MVVM.ViewModels;
	
	
	public partial class SelectLuaConsoleCommand : uFrame.MVVM.ViewModels.ViewModelCommand
	{
	}
	
	public partial class SelectSequenceConsoleCommand : uFrame.MVVM.ViewModels.ViewModelCommand
	{
	}
	
	public partial class SelectConvenienceCommand : uFrame.MVVM.ViewModels.ViewModelCommand
	{
	}
	
	public partial class SelectDashBoardCommand : uFrame.MVVM.ViewModels.ViewModelCommand
	{
	}
	
	public partial class SelectDataCommand : uFrame.MVVM.ViewModels.ViewModelCommand
	{
	}
	
	public partial class SelectDialogueCommand : uFrame.MVVM.ViewModels.ViewModelCommand
	{
	}
	
	public partial class SelectLevelSelectionCommand : uFrame.MVVM.ViewModels.ViewModelCommand
	{
	}
}
