/*
 * Controller for the timeline UI that adds nothing to its base class.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class TimelineUIController : TimelineUIControllerBase
		{
			#region BASE_METHODS

		    #endregion
		}
}
