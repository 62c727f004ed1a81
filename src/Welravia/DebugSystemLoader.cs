/*
 * Extends the debug system loader; its Load runs the base registrations first, so any setup added
 * after that call finds them in place.
 */
namespace Welravia
{
	using UnityEngine;
	using uFrame.Attributes;
	using uFrame.IOC;
	using uFrame.Kernel;
	using uFrame.MVVM;
	using uFrame.MVVM.Bindings;
	using uFrame.MVVM.Services;
	using uFrame.MVVM.ViewModels;
	using uFrame.Unity;
	using uFrame.Kernel.Serialization;
	
	
	public partial class DebugSystemLoader : DebugSystemLoaderBase
	{
		public override void Load()
		{
			base.Load();
		}
	}
}
