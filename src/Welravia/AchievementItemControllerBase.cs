/*
 * Tracks AchievementItem view models for a uFrame controller. The manager injected under
 * "AchievementItem" holds them: Initialize adds each one after the base setup, and
 * DisposingViewModel removes it again, so the manager mirrors the live view models.
 * CreateAchievementItem and CreateEmpty supply new instances, and AchievementItemViewModels
 * exposes the manager's contents as typed models.
 */
namespace Welravia
{
    using System;
    using System.Linq;
    using UnityEngine;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using uFrame.MVVM.ViewModels;
    using uFrame.IOC;
    
    public class AchievementItemControllerBase : Controller
    {
        
        private IViewModelManager _AchievementItemViewModelManager;
        
        [Inject("AchievementItem")]
        public IViewModelManager AchievementItemViewModelManager
        {
            get
            {
                return _AchievementItemViewModelManager;
            }
            set
            {
                _AchievementItemViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<AchievementItemViewModel> AchievementItemViewModels
        {
            get
            {
                // OfType is deferred, so each enumeration reflects the manager's current contents
                // and skips entries of any other type.
                return AchievementItemViewModelManager.OfType<AchievementItemViewModel>();
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException if the controller is handed a view model of
            // another type, and then the model is never added to the manager.
            InitializeAchievementItem(((AchievementItemViewModel)(viewModel)));
        }

        public virtual AchievementItemViewModel CreateAchievementItem()
        {
            // A fresh GUID string per call gives each created view model its own identifier.
            return ((AchievementItemViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty()
        {
            return new AchievementItemViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeAchievementItem(AchievementItemViewModel viewModel)
        {
            AchievementItemViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            AchievementItemViewModelManager.Remove(viewModel);
        }
    }
}
