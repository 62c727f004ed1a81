/*
 * Generated view base of the illustration gallery: sends ResetIllust and UnlockIllust.
 */

namespace Welravia
{
    public class BaseIllustGalleryUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseIllustGalleryUIViewModel); }
        }

        public BaseIllustGalleryUIViewModel BaseIllustGalleryUI
        {
            get { return (BaseIllustGalleryUIViewModel)ViewModelObject; }
        }

        public virtual void ExecuteResetIllust()
        {
            var command = new ResetIllustCommand();
            command.Sender = BaseIllustGalleryUI;
            BaseIllustGalleryUI.ResetIllust.OnNext(command);
        }

        public virtual void ExecuteUnlockIllust(UnlockIllustCommand command)
        {
            command.Sender = BaseIllustGalleryUI;
            BaseIllustGalleryUI.UnlockIllust.OnNext(command);
        }
    }
}
