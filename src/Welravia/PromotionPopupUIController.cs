/*
 * Controller for the promotion popup whose initializer only runs the base initialization, so setup
 * is exactly what PromotionPopupUIControllerBase does.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.MVVM;
    using uFrame.Kernel;
    
    
    public class PromotionPopupUIController : PromotionPopupUIControllerBase
    {
        public PromotionPopupUIController()
        {
        }
        
        public override void InitializePromotionPopupUI(PromotionPopupUIViewModel viewModel)
        {
            base.InitializePromotionPopupUI(viewModel);
        }
    }
}
