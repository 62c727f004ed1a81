/*
 * Controller for quest journal info entries that adds nothing to its base class.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class QuestJournalItemInfoController : QuestJournalItemInfoControllerBase
		{
			#region BASE_METHODS

		    #endregion
		}
}
