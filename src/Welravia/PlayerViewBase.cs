/*
 * Generated base of the player view, bound to PlayerViewModel; the rest comes from BasePlayerView.
 */
namespace Welravia
{
    public class PlayerViewBase : BasePlayerView
    {
        public override string DefaultIdentifier
        {
            get { return base.DefaultIdentifier; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(PlayerViewModel); }
        }

        public PlayerViewModel Player
        {
            get { return ((PlayerViewModel)(this.ViewModelObject)); }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }
    }
}
