namespace Welravia
{
	using UnityEngine;
	
	/// <summary>
	/// Game message UIView.
	/// </summary>
	public class GameMessageUIView : GameMessageUIViewBase
	{
	}
}
