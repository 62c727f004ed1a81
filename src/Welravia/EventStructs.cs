using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using TMPro;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UniRx;
using Cysharp.Threading.Tasks;
using uFrame.IOC;
using DG.Tweening;

using uFrame.MVVM.Services;
using uFrame.MVVM;
using uFrame.MVVM.EventsToCommands;
using uFrame.MVVM.ViewModels;

namespace Welravia
{
    #region Structure
    #endregion
}
