/*
 * An empty subclass; all of its item controller behavior comes from the base class.
 */
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class CharacterJournalItemController : CharacterJournalItemControllerBase
	{
	}
}
