/*
 * Subscribes FindValidConversationCommand to a virtual handler that does nothing here, leaving any
 * actual handling to an overriding subclass.
 */
using System;
using uFrame.Kernel;
using UnityEngine;
using UniRx;
using UnityEngine.EventSystems;
using uFrame.IOC;


namespace Welravia
{
    
    
    
    public class EventManagerServiceBase : SystemServiceMonoBehavior
    {
        
        public override void Setup()
        {
            base.Setup();
            this.OnEvent<FindValidConversationCommand>().Subscribe(FindValidConversationCommandHandler);
        }
        
        public virtual void FindValidConversationCommandHandler(Welravia.FindValidConversationCommand data)
        {
        }
    }
    
}
