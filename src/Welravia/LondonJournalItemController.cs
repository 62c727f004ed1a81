/*
 * Controller for London journal items that adds nothing to its base class.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class LondonJournalItemController : LondonJournalItemControllerBase
		{
			#region BASE_METHODS

		    #endregion
		}
}
