/*
 * Service base whose Setup only forwards to SystemServiceMonoBehavior; GameUIService extends that
 * Setup with its game status subscriptions.
 */
using GameDataEditor;
using uFrame.MVVM;
using UniRx;
using UnityEngine.Events;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;

namespace Welravia
{
    public class GameUIServiceBase : SystemServiceMonoBehavior
    {
        public override void Setup()
        {
            base.Setup();
        }
    }
}
