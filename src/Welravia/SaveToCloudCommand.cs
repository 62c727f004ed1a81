/*
 * Empty class: no fields or methods, so only its type is meaningful.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.IOC;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using UniRx;
    
    
    public class SaveToCloudCommand
    {
    }
}
