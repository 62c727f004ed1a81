/*
 * Loader whose Load only calls the base. Registration of the level manager, journal, ending and
 * loading controllers and their view model managers is therefore unchanged. Extra registrations
 * belong in Load after the base call.
 */
using Invert.Core.GraphDesigner;
using Invert.uFrame.MVVM.Screens;
using Invert.Core;
using UniRx;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using uFrame.Attributes;
using uFrame.Injection;
using uFrame.Kernel;
using uFrame.Serialization;
using UnityEngine;
using Invert.uFrame.MVVM.Events;
using Invert.uFrame.MVVM;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Models;
using uFrame.MVVM.Services;
using uFrame.MVVM.Testing;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Views;
using uFrame.IOC;

namespace Welravia
{
    public class Jekyll_SceneTransitionSystemLoader : Jekyll_SceneTransitionSystemLoaderBase
    {
        /// <summary>
        /// Dropping this call would leave none of the base registrations in the container.
        /// </summary>
        public override void Load()
        {
            base.Load();
        }
    }
}
