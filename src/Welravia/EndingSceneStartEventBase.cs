using System.Collections. Generic;
using uFrame.Attributes;
using uFrame.Serialization;
using uFrame.Builders;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Services;
using uFrame.MVVM.Views;
using UnityEngine;
using uFrame.IOC;
using uFrame.ECS;
using UniRx;
using uFrame.Kernel;
using Zenject;
using uFrame.MVVM.Bindings; 
namespace Welravia
{
	public class EndingSceneStartEventBase : IJSonSerializable
	{
		/// <summary>
		/// This method can be used to serialize an object.  Use it for saving game data.
		/// </summary>
		public virtual string Serialize()
		{
			var json = new uFrame.Json.JSONClass();
			return json.ToString();
		}
		/// <summary>
		/// This method can be used to deserialize a object
		/// </summary>
		public virtual void Deserialize(string json)
		{
		}
	}
	/// <summary>
	/// Event: EndingSceneStartEvent
	/// </summary>
	public class EndingSceneStartEvent : EndingSceneStartEventBase
	{
	}
}
