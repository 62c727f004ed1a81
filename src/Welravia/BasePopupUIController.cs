/*
 * Empty subclass of BasePopupUIControllerBase, so every member and behaviour comes unchanged from
 * that base class.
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
    public class BasePopupUIController : BasePopupUIControllerBase
    {
  

    }
}
