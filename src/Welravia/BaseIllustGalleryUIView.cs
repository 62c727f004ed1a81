/*
 * Declares a gallery view whose behavior comes entirely from BaseIllustGalleryUIViewBase; its
 * constructor adds nothing.
 */
using UnityEngine;
using uFrame.MVVM;
using Welravia.Util;
using UnityEngine.UI;
using uFrame.IOC;
using UniRx;

namespace Welravia
{
    public class BaseIllustGalleryUIView : BaseIllustGalleryUIViewBase
    {
        public BaseIllustGalleryUIView()
        {

        }
    }
}
