/*
 * A struct message with no fields. It serializes to the text of an empty JSONClass, and its
 * Deserialize ignores the input.
 */
using UniRx;
using UnityEngine;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Views;
namespace Welravia
{
	public struct ShowTimelineUINewNoticeCommand : IJSonSerializable
	{
		/// <summary>
		/// Always returns the text of a new, empty JSONClass.
		/// </summary>
		public string Serialize()
		{
			var json = new uFrame.Json.JSONClass();
			return json.ToString();
		}

		public void Deserialize(string json)
		{
		}
	}
}
