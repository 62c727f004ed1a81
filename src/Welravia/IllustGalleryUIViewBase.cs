/*
 * Generated view base of IllustGalleryUI, with the game manager it reads.
 */

namespace Welravia
{
    public class IllustGalleryUIViewBase : BaseIllustGalleryUIView
    {
        [uFrame.IOC.Inject("GameManager")]
        public GameManagerViewModel GameManager { get; set; }

        public override System.Type ViewModelType
        {
            get { return typeof(IllustGalleryUIViewModel); }
        }

        public IllustGalleryUIViewModel IllustGalleryUI
        {
            get { return (IllustGalleryUIViewModel)ViewModelObject; }
        }
    }
}
