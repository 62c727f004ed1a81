/*
 * Adds nothing to the tutorial manager base controller; all behaviour comes from the base.
 */
using Welravia;
using uFrame.Kernel;
using UnityEngine;
using UniRx;
using UnityEngine.EventSystems;
using uFrame.MVVM;


namespace Welravia
{
    [uFrame.Kernel.uFrameComponent()]
    public class TutorialManagerController : TutorialManagerControllerBase
    {
    }
    
}
