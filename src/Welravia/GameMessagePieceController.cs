/*
 * An empty subclass that takes all of its behavior from the base controller.
 */
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class GameMessagePieceController : GameMessagePieceControllerBase
	{
	}
}
