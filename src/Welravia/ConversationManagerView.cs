/*
 * Concrete conversation manager view whose view model setup and binding defer entirely to
 * ConversationManagerViewBase; changes in behaviour belong in these overrides.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using TMPro;
using Welravia.BezierSystem;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UniRx;
using uFrame.IOC;
using uFrame.MVVM.ViewModels;

using DG.Tweening;


namespace Welravia
{
    public class ConversationManagerView : ConversationManagerViewBase
    {
        public ConversationManagerView() {
        }

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
        }

        public override void Bind() {
            base.Bind();
        }
    }
}
