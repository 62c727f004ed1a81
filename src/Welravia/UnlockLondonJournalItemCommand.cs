/*
 * Unlocks a London journal item by GDE key.
 */
namespace Welravia
{
    public class UnlockLondonJournalItemCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
        private string _ItemGDEKey;

        public string ItemGDEKey { get { return _ItemGDEKey; } set { _ItemGDEKey = value; } }
    }
}
