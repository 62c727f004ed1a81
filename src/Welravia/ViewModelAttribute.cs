/*
 * Names, on a view or a view-model class, the type it belongs with: the view model a view shows,
 * or the controller that handles a view model's commands. RootViewModel, below, is the one that
 * ChapterSceneRootView's attribute names.
 */
using System;

namespace Welravia
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ViewModelAttribute : Attribute
    {
        public Type Type { get; private set; }

        public ViewModelAttribute(Type type)
        {
            Type = type;
        }
    }

    /// <summary>The view model of a scene root view that only lays out its scene and holds no state.</summary>
    public class RootViewModel : uFrame.MVVM.ViewModels.ViewModel
    {
    }
}
