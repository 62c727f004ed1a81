/*
 * Debug root view that adds a way to show or hide the container of debug buttons.
 */
namespace Welravia
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Serialization;
	using UnityEngine.Assertions;
	using System.Reactive;
	using System.Reactive.Linq;
	using uFrame.Kernel;
	using uFrame.MVVM;
	using uFrame.MVVM.Services;
	using uFrame.IOC;
	using uFrame.MVVM.ViewModels;
	using uFrame.MVVM.Views;
	using uFrame.MVVM.Bindings;
	using uFrame.Serialization;
	using Welravia;
	using uFrame.MVVM.Attributes;

	public class DebugUIRootView : Welravia.DebugUIRootViewBase
	{
		
		public GameObject DebugBtnContainer;

		/// <summary>
		/// Flips the container's own active flag, so each call alternates between shown and hidden
		/// even while a parent is inactive.
		/// </summary>
		public void OnToggleDebugBtnContainer()
		{
			DebugBtnContainer.SetActive(!DebugBtnContainer.activeSelf);
		}
	}
}
