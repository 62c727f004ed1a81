/*
 * Controller for quest journal items that adds nothing to its base class.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class QuestJournalItemController : QuestJournalItemControllerBase
		{
			#region BASE_METHODS

		    #endregion
		}
}
