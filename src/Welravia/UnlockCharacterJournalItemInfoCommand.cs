/*
 * Unlocks a character journal entry by GDE key. Its senders set ShouldShowMessage; the handler reads only the key.
 */
namespace Welravia
{
    public class UnlockCharacterJournalItemInfoCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
        private string _ItemGDEKey;
        private bool _ShouldShowMessage;

        public string ItemGDEKey { get { return _ItemGDEKey; } set { _ItemGDEKey = value; } }

        public bool ShouldShowMessage { get { return _ShouldShowMessage; } set { _ShouldShowMessage = value; } }
    }
}
