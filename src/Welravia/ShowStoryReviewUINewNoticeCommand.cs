/*
 * Command struct without data; Serialize returns an empty JSON object, and Deserialize leaves the
 * struct as it was.
 */
namespace Welravia
{
	using UnityEngine;
	using uFrame.IOC;
	using uFrame.Attributes;
	using uFrame.Kernel;
	using uFrame.MVVM;
	using UniRx;


	public struct ShowStoryReviewUINewNoticeCommand : uFrame.MVVM.IJSonSerializable
	{
		public string Serialize()
		{
			uFrame.Json.JSONClass jsonClass = new uFrame.Json.JSONClass();
			return jsonClass.ToString();
		}
		
		public void Deserialize(string json)
		{
		}
	}
}
