/*
 * Pushes a ShowDirectlyCommand into the bound view model's ShowDirectly signal, setting the model
 * as the command's sender. The command is either newly built or supplied by the caller. Both paths
 * read the model through GameHUDUI, so a GameHUDUIViewModel must be bound first.
 */
using System;
using System.Reactive.Linq;
using UnityEngine;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using Welravia.IoC;
using Welravia;
namespace Welravia {
    public class AdsHUDViewBase : BaseUIView {
        
        public AdsHUDViewBase() {
        }
        
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(GameHUDUIViewModel);
            }
        }
        
        /// <summary>
        /// Casts the bound model on every read, so a model of any other type throws
        /// InvalidCastException here.
        /// </summary>
        public GameHUDUIViewModel GameHUDUI {
            get {
                return ((GameHUDUIViewModel)(this.ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model) {
            base.InitializeViewModel(model);
        }
        
        public override void Bind() {
            base.Bind();
        }
        
        /// <summary>
        /// Builds a fresh command each call, so no state carries between calls.
        /// </summary>
        public virtual void ExecuteShowDirectly() {
            uFrame.MVVM.ViewModels.Signal<ShowDirectlyCommand> signal = this.GameHUDUI.ShowDirectly;
            ShowDirectlyCommand data = new ShowDirectlyCommand();
            data.Sender = this.GameHUDUI;
            signal.OnNext(data);
        }
        
        /// <summary>
        /// Mutates the caller's command in place, overwriting any Sender it already held.
        /// </summary>
        public virtual void ExecuteShowDirectly(ShowDirectlyCommand command) {
            command.Sender = this.GameHUDUI;
            this.GameHUDUI.ShowDirectly.OnNext(command);
        }
    }
}
