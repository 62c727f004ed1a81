/// <summary>
/// Unified constants related to ACTk.
/// </summary>
/** @cond */
namespace CodeStage.AntiCheat.Common
{
	/// <summary>
	/// Internal constants of the anti-cheat kit: its version string and log prefix.
	/// </summary>
	internal class ACTkConstants
	{
		internal const string VERSION = "1.5.6.1";
		internal const string LOG_PREFIX = "[ACTk] ";
	}
}
/** @endcond */
