/*
 * Shows and hides the game UI canvas as the game status changes: a return from the game to the
 * main menu disables it, and reaching MainMenu enables it again.
 */
using GameDataEditor;
using System.Linq;
using uFrame.MVVM;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;

namespace Welravia
{
    public class GameUIService : GameUIServiceBase
    {
        Canvas _gameUICanvas;

        public Canvas GameUICanvas
        {
            get
            {
                // The canvas is found by tag once and cached; while nothing is cached, each access
                // repeats the search.
                if (_gameUICanvas == null)
                {
                    GameObject gameUICanvasObj = GameObject.FindWithTag("GameUICanvas");
                    if (gameUICanvasObj == null)
                    {
                        Debug.LogError("could not find tag GameUICanvas");
                        // Returns null after logging; the handlers below dereference the result,
                        // so an object tagged GameUICanvas must exist when a status event arrives.
                        return null;
                    }

                    _gameUICanvas = gameUICanvasObj.GetComponent<Canvas>();
                }
                
                return _gameUICanvas;
            }
        }

        public override void Setup()
        {
            base.Setup();

            this.OnEvent<GameStatusChangedEvent>().Where(a => a.Status == GameStatus.GameToMainMenu).Subscribe(_ =>
            {
                GameUICanvas.enabled = false;
            }).DisposeWith(this);

            this.OnEvent<GameStatusChangedEvent>().Where(a => a.Status == GameStatus.MainMenu).Subscribe(_ =>
            {
                GameUICanvas.enabled = true;
            }).DisposeWith(this);
        }
    }
}
