/*
 * Generated base of the experiment journal scene root's view: uFrame creates its view model.
 */
namespace Welravia
{
	public class ExperimentJournalSceneRootViewBase : uFrame.MVVM.Views.ViewBase
	{
		/// <summary>
		/// Tells uFrame to create an ExperimentJournalSceneRootViewModel for this view.
		/// </summary>
		public override global::System.Type ViewModelType
		{
			get
			{
				return typeof(ExperimentJournalSceneRootViewModel);
			}
		}
	}
}
