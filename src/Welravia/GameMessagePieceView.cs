/*
 * Binds the piece's TextMeshPro label, with the localized system-message style, and its
 * CanvasGroup into the GameMessagePiece view model. It shows or hides its GameObject as IsActive
 * changes.
 */
namespace Welravia
{
	using DoozyUI;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;
	using PixelCrushers.DialogueSystem;
	
	/// <summary>
	/// Game message piece view.
	/// </summary>
	public class GameMessagePieceView : GameMessagePieceViewBase
	{
		public override void Initialize()
		{
			Debug.Log("[GameMessagePiece - Initailize]");
			
			GameMessagePiece.TextMessage         = transform.Find("TextMessage").GetComponent<TextMeshProUGUI>();
			AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(GameMessagePiece.TextMessage, GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_System_Message);
			GameMessagePiece.MessageCanvasGroup = GetComponent<CanvasGroup>();
		}
		
		public override void IsActiveChanged(bool active)
		{
			Debug.Log("GameMessagePiece - IsActiveChanged : " + active);

			if (active)
			{
				// An activated piece becomes the last sibling so that it draws above its siblings.
				transform.rectTransform().SetAsLastSibling();
			}

			gameObject.SetActive(active);
		}
	}
}
