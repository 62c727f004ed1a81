/*
 * Intro root controller that adds nothing: view model initialization passes straight to
 * IntroRootControllerBase, which registers the model.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using UniRx;
using System;
using uFrame.IOC;
using uFrame.Kernel;
using Random = UnityEngine.Random;
namespace Welravia {
    public class IntroRootController : IntroRootControllerBase {
        public IntroRootController() { }
        public override void InitializeIntroRoot(IntroRootViewModel viewModel)
        {
            base.InitializeIntroRoot(viewModel);
        }
    }
}
