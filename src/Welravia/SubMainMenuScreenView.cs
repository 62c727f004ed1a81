/*
 * Thin view over SubMainMenuScreenViewBase whose two overrides only call the base, leaving binding
 * and view model setup to the base class.
 */
using UnityEngine;
using uFrame.MVVM;

using uFrame.MVVM.ViewModels;
using uFrame.IOC;

namespace Welravia {
    public class SubMainMenuScreenView : SubMainMenuScreenViewBase {
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
        }
        
        public override void Bind() {
            base.Bind();
        }
    }
}
