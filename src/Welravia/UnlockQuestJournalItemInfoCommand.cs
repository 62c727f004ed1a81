/*
 * Unlocks a quest journal entry by GDE key. Its senders set ShouldShowMessage; the handler reads only the key.
 */
namespace Welravia
{
    public class UnlockQuestJournalItemInfoCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
        private string _ItemInfoGDEKey;
        private bool _ShouldShowMessage;

        public string ItemInfoGDEKey { get { return _ItemInfoGDEKey; } set { _ItemInfoGDEKey = value; } }

        public bool ShouldShowMessage { get { return _ShouldShowMessage; } set { _ShouldShowMessage = value; } }
    }
}
