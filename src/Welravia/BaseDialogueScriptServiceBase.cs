/*
 * A system service whose setup only runs the base service setup and adds no subscriptions or state
 * of its own.
 */
using uFrame.Kernel;
using UnityEngine;
using UniRx;
using UnityEngine.EventSystems;
using uFrame.IOC;


namespace Welravia
{
    public class BaseDialogueScriptServiceBase : SystemServiceMonoBehavior
    {
        
        public override void Setup()
        {
            base.Setup();
        }
    }
    
}
