/*
 * Keeps the game manager's character, item and portal collections in step with the level. All
 * three are emptied when a level scene setup starts, and single entries are removed on command.
 * Initialization links the game manager view model to the controller's event manager view model.
 */
using System;
using Welravia;
using uFrame.Kernel;
using UnityEngine;
using UniRx;
using UnityEngine.EventSystems;
using uFrame.MVVM;


namespace Welravia
{
    [uFrame.Kernel.uFrameComponent()]
    public class GameManagerController : GameManagerControllerBase
    {
        public override void Setup()
        {
            base.Setup();
            // Clearing on SetupStart only: events in other setup states leave the collections
            // untouched.
            this.OnEvent<LevelSceneSetupEvent>().Where(a => a.State == LevelSceneSetupEventState.SetupStart).Subscribe((_) => { ResetCollection(GameManager); }).DisposeWith(GameManager);
            this.OnEvent<RemoveItemInGameManagerCollectionCommand>().Subscribe(a => { GameManager.Execute(a); }).DisposeWith(GameManager);
        }

        public override void InitializeGameManager(Welravia.GameManagerViewModel gameManager)
        {
            base.InitializeGameManager(gameManager);
            Debug.Log("[InitializeGameManager]");
            // The game manager refers to the same EventManager instance that the event controllers
            // act on.
            gameManager.EventManager = EventManager;
        }

        public override void ResetCollection(Welravia.GameManagerViewModel gameManager)
        {
            base.ResetCollection(gameManager);
            gameManager.CharacterCollection.Clear();
            gameManager.ItemCollection.Clear();
            gameManager.PortalCollection.Clear();
        }

        public override void RemoveItemInGameManagerCollection(Welravia.GameManagerViewModel gameManager, Welravia.RemoveItemInGameManagerCollectionCommand data)
        {
            base.RemoveItemInGameManagerCollection(gameManager, data);
            // CollectionType picks which collection loses data.Item. Any other collection type
            // removes nothing.
            if (data.CollectionType == CollectionType.Character)
            {
                gameManager.CharacterCollection.Remove(data.Item);
            }
            else if (data.CollectionType == CollectionType.Item)
            {
                gameManager.ItemCollection.Remove(data.Item);
            }
            else if (data.CollectionType == CollectionType.Portal)
            {
                gameManager.PortalCollection.Remove(data.Item);
            }
        }
    }
    
}
