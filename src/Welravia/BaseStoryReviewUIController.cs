/*
 * Declares no members, so this story review controller behaves exactly as
 * BaseStoryReviewUIControllerBase does.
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
    public class BaseStoryReviewUIController : BaseStoryReviewUIControllerBase
    {
  
    }
}
