/*
 * Derives from OpenTeatimeUICommandBase and adds only an empty constructor, so its JSON form is
 * the base's empty object.
 */
using Welravia;
using uFrame.IOC;
using UniRx;
using uFrame.Kernel;
using UnityEngine;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Conventions;
using Bridge;

namespace Welravia
{
    public class OpenTeatimeUICommand : OpenTeatimeUICommandBase {

        
        public OpenTeatimeUICommand()
        {
        }
    }
}
