/*
 * Base view for the game manager, with the fixed identifier "GameManager". Values serialized on
 * the component seed the view model when it is initialized. The Execute methods stamp a command
 * with this view model as Sender and push it into the matching signal on the view model.
 */
using System;
using UnityEngine;
using Zenject;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.Views;
using uFrame.MVVM.ViewModels;
using uFrame.Kernel;
using UniRx;

namespace Welravia
{
    public class GameManagerViewBase : ViewBase
    {
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties"), SerializeField, HideInInspector]
        public ViewBase _EventManager;
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties"), SerializeField, HideInInspector]
        public GameStatus _GameStatus;
        [uFrame.MVVM.Attributes.UFGroup("View Model Properties"), SerializeField, HideInInspector]
        public GameStatus _PrevGameStatus;

        public GameManagerViewBase () : base () { }


        public override string DefaultIdentifier
        {
            get
            {
                return "GameManager";
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(GameManagerViewModel);
            }
        }
        
        public GameManagerViewModel GameManager
        {
        	get
        	{
        		return ViewModelObject as GameManagerViewModel;
        	}
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            var viewModel = (GameManagerViewModel)model;
            // The referenced view is resolved to its view model through ViewService. An unassigned
            // field leaves EventManager null, and a view bound to another type also yields null
            // through the "as" cast.
            viewModel.EventManager = _EventManager == null ? null : ViewService.FetchViewModel(_EventManager) as EventManagerViewModel;
            // Both statuses are copied from the inspector values, so a fresh view model starts in
            // whatever state is set on the component.
            viewModel.GameStatus = _GameStatus;
            viewModel.PrevGameStatus = _PrevGameStatus;
        }


        public override void Bind()
        {
            base.Bind();
            } 


    	public virtual  void ExecuteResetCollection ()
    	{
    		            // The parameterless overload builds an empty command, then follows the
    		            // same Sender-and-publish path as the overload that takes a command.
    		            var command = new ResetCollectionCommand();
    		command.Sender = GameManager;
    		GameManager.ResetCollection.OnNext(command);
    	}
    
    	public virtual  void ExecuteRemoveItemInGameManagerCollection (RemoveItemInGameManagerCollectionCommand command)
    	{
    		command.Sender = GameManager;
    		            GameManager.RemoveItemInGameManagerCollection.OnNext(command);
    	}
    
    	public virtual  void ExecuteResetCollection (ResetCollectionCommand command)
    	{
    		command.Sender = GameManager;
    		            GameManager.ResetCollection.OnNext(command);
    	}
    }
}
