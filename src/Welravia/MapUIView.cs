/*
 * Sets the map screen's popup type once at startup, sets MapUI.IsActive to true on
 * ShowMapUICommand and to false on CloseMapUICommand. ExecuteSetupMapPiece runs every time the
 * view becomes active, not only on the first time.
 */
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using uFrame.MVVM.Views;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Welravia
{
    public class MapUIView : MapUIViewBase
    {
        protected override void Initialize()
        {
            base.Initialize();

            MapUI.PopupType = PopupType.NewScreen;
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<ShowMapUICommand>()
                .Subscribe(_ =>
                {
                    MapUI.IsActive = true;
                })
                .DisposeWith(this);

            this.OnEvent<CloseMapUICommand>()
                .Subscribe(_ =>
                {
                    MapUI.IsActive = false;
                })
                .DisposeWith(this);
        }

        public override void OnActive()
        {
            base.OnActive();
            
            // Runs on each activation, so every time the map opens it runs the map piece setup
            // again.
            ExecuteSetupMapPiece();
        }
    }
}
