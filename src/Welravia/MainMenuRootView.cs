/*
 * Root view of the main menu. Once the kernel is loaded it publishes the main-menu game status,
 * selects the menu screen and attaches the UI camera to the parent canvas. It then announces the
 * end of scene setup and starts menu music. Screen switching follows the view model's
 * CurrentScreenType but is held off by IsUFrameBindingFinished, which AfterBind sets and Unbind
 * clears along with the screen list.
 */
using Mz.Audio.Entitiess;
using System;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Events;
using uFrame.MVVM.Services;
using UniRx;
using UnityEngine;

namespace Welravia
{
    public class MainMenuRootView : MainMenuRootViewBase
    {
        private Canvas _canvasMainMenu;

        public override void AfterBind()
        {
            base.AfterBind();
            MainMenuRoot.IsUFrameBindingFinished = true;
        }

        public override void Unbind()
        {
            base.Unbind();
            MainMenuRoot.IsUFrameBindingFinished = false;
            MainMenuRoot.Screens.Clear();
        }

        void SetupMainMenuCanvas()
        {
            _canvasMainMenu = transform.parent.GetComponent<Canvas>();
            // Needs a Canvas on the parent and an object tagged UICamera that carries a Camera; if
            // either is absent this line throws.
            _canvasMainMenu.worldCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Debug.Log("KernelLoaded");
            this.Publish(new GameStatusChangeCommand() { NextStatus = GameStatus.MainMenu });

            MainMenuRoot.CurrentScreenType = typeof(MenuScreenViewModel);

            SetupMainMenuCanvas();
            this.Publish(new SceneSetupEvent() { State = SceneSetupEventState.End });
            Debug.Log("SceneSetupEventState.End");

            this.Publish(new SetMusicCommand() { PlayPoint = "NewGame", SoundLayer = SoundLayer.Menu });
            this.Publish<RefreshMusicCommand>(null);
        }

        public override void CurrentScreenTypeChanged(Type value)
        {
            base.CurrentScreenTypeChanged(value);
            // Changes arriving before AfterBind or after Unbind are dropped, so no screen is
            // toggled while the view is not bound.
            if (!MainMenuRoot.IsUFrameBindingFinished)
            {
                return;
            }
            
            Debug.Log("CurrentScreenTypeChanged " + (value == null ? "null" : value.Name));
            ChangeMainMenuScreen(value);
        }

        void ChangeMainMenuScreen(Type screenType)
        {
            Debug.Log(string.Format("Screen type changed to {0}", screenType == null ? "null" : screenType.Name));
            SubMainMenuScreenViewModel screen = null;
            for (int i = 0; i < MainMenuRoot.Screens.Count; i++)
            {
                // Matching is by exact type, so a subclass of screenType does not count. With two
                // screens of the same type the later one is activated, and a null type deactivates
                // every screen.
                if (MainMenuRoot.Screens[i].GetType() != screenType)
                {
                    if (MainMenuRoot.Screens[i].IsActive)
                    {
                        MainMenuRoot.Screens[i].IsActive = false;
                    }
                    continue;
                }
                
                Debug.Log("open screen : " + MainMenuRoot.Screens[i].GetType());
                screen = MainMenuRoot.Screens[i];
            }
            if (screen != null)
            {
                screen.IsActive = true;
            }
        }
    }
}
