/*
 * Turns three game-status commands from the event aggregator into calls to virtual handlers that
 * are empty here. A subclass overrides the handlers it needs: adding an action to the normal
 * status, changing the game status, or returning to the previous status.
 */
using System;
using uFrame.Kernel;
using UnityEngine;
using UniRx;
using UnityEngine.EventSystems;
using uFrame.IOC;


namespace Welravia
{
    
    
    
    public class GameManagerServiceBase : SystemServiceMonoBehavior
    {
        
        public override void Setup()
        {
            base.Setup();
            // Each command type gets its own subscription and handler, so overriding one handler
            // leaves the others empty.
            this.OnEvent<AddActionToNormalStatusActionCommand>().Subscribe(AddActionToNormalStatusActionCommandHandler);
            this.OnEvent<GameStatusChangeCommand>().Subscribe(GameStatusChangeCommandHandler);
            this.OnEvent<GameStatusChangeToPrevStatusCommand>().Subscribe(GameStatusChangeToPrevStatusCommandHandler);
        }
        
        public virtual void AddActionToNormalStatusActionCommandHandler(Welravia.AddActionToNormalStatusActionCommand data)
        {
        }
        
        public virtual void GameStatusChangeCommandHandler(Welravia.GameStatusChangeCommand data)
        {
        }
        
        public virtual void GameStatusChangeToPrevStatusCommandHandler(Welravia.GameStatusChangeToPrevStatusCommand data)
        {
        }
    }
    
}
