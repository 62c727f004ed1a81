/*
 * Holds the observable state and command signals for conversation handling: whether a conversation
 * is running, the current conversation info, and references to the quest and direction manager
 * view models. Bind creates every signal and property, then wires IsOnConversation as a computed
 * value that ComputeIsOnConversation derives from CurConversationInfo, and subclasses override
 * that method. The Execute methods wrap their arguments in command structs and push them onto the
 * matching signals. Read and Write carry only the two manager references, and only during deep
 * serialization. FillCommands and FillProperties describe these members to the framework.
 */
namespace Welravia {
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.IOC;
    using UnityEngine;
    using uFrame.Attributes;
    using uFrame.Serialization;
    using uFrame.MVVM.ViewModels;
    using uFrame.MVVM.Services;
    
    
    public class ConversationManagerViewModelBase : uFrame.MVVM.ViewModels.ViewModel {
        
        /// <summary>
        /// Holds the subscription from the latest ToComputed wiring, so ResetIsOnConversation can
        /// dispose it before wiring again and a second call does not leave the earlier wiring in
        /// place.
        /// </summary>
        private System.IDisposable _IsOnConversationDisposable;
        
        /// <summary>
        /// These backing fields stay null until Bind runs, and every wrapper accessor such as
        /// IsOnConversation reads through them, so using those accessors before Bind throws
        /// NullReferenceException.
        /// </summary>
        private P<bool> _IsOnConversationProperty;
        
        private P<ConversationInfo> _CurConversationInfoProperty;
        
        private P<QuestManagerViewModel> _QuestManagerProperty;
        
        private P<DirectionManagerViewModel> _DirectionManagerProperty;
        
        /// <summary>
        /// The signals are also null until Bind runs, so calling an Execute method earlier throws
        /// NullReferenceException.
        /// </summary>
        private Signal<SetupConversationDataCommand> _SetupConversationData;
        
        private Signal<ResetAllConversationDataCommand> _ResetAllConversationData;
        
        private Signal<ResetConversationDataCommand> _ResetConversationData;

        public ConversationManagerViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual P<bool> IsOnConversationProperty {
            get {
                return this._IsOnConversationProperty;
            }
            set {
                this._IsOnConversationProperty = value;
            }
        }
        
        public virtual P<ConversationInfo> CurConversationInfoProperty {
            get {
                return this._CurConversationInfoProperty;
            }
            set {
                this._CurConversationInfoProperty = value;
            }
        }
        
        public virtual P<QuestManagerViewModel> QuestManagerProperty {
            get {
                return this._QuestManagerProperty;
            }
            set {
                this._QuestManagerProperty = value;
            }
        }
        
        public virtual P<DirectionManagerViewModel> DirectionManagerProperty {
            get {
                return this._DirectionManagerProperty;
            }
            set {
                this._DirectionManagerProperty = value;
            }
        }
        
        /// <summary>
        /// Each plain-value accessor reads or writes the Value of its P&lt;T&gt; wrapper rather
        /// than storing anything itself.
        /// </summary>
        public virtual bool IsOnConversation {
            get {
                return this.IsOnConversationProperty.Value;
            }
            set {
                this.IsOnConversationProperty.Value = value;
            }
        }
        
        public virtual ConversationInfo CurConversationInfo {
            get {
                return this.CurConversationInfoProperty.Value;
            }
            set {
                this.CurConversationInfoProperty.Value = value;
            }
        }
        
        public virtual QuestManagerViewModel QuestManager {
            get {
                return this.QuestManagerProperty.Value;
            }
            set {
                this.QuestManagerProperty.Value = value;
            }
        }
        
        public virtual DirectionManagerViewModel DirectionManager {
            get {
                return this.DirectionManagerProperty.Value;
            }
            set {
                this.DirectionManagerProperty.Value = value;
            }
        }
        
        public virtual Signal<SetupConversationDataCommand> SetupConversationData {
            get {
                return this._SetupConversationData;
            }
            set {
                this._SetupConversationData = value;
            }
        }
        
        public virtual Signal<ResetAllConversationDataCommand> ResetAllConversationData {
            get {
                return this._ResetAllConversationData;
            }
            set {
                this._ResetAllConversationData = value;
            }
        }
        
        public virtual Signal<ResetConversationDataCommand> ResetConversationData {
            get {
                return this._ResetConversationData;
            }
            set {
                this._ResetConversationData = value;
            }
        }
        
        /// <summary>
        /// Order matters here: base.Bind runs first, then the signals and properties are created,
        /// and ResetIsOnConversation runs last because it reads _IsOnConversationProperty and the
        /// CurConversationInfo wrapper, which would still be null otherwise.
        /// </summary>
        public override void Bind() {
            base.Bind();
            this.SetupConversationData = new Signal<SetupConversationDataCommand>(this);
            this.ResetAllConversationData = new Signal<ResetAllConversationDataCommand>(this);
            this.ResetConversationData = new Signal<ResetConversationDataCommand>(this);
            // The strings passed here are the names the framework sees for these properties, and
            // they match the public accessor names.
            this._IsOnConversationProperty = new P<bool>(this, "IsOnConversation");
            this._CurConversationInfoProperty = new P<ConversationInfo>(this, "CurConversationInfo");
            this._QuestManagerProperty = new P<QuestManagerViewModel>(this, "QuestManager");
            this._DirectionManagerProperty = new P<DirectionManagerViewModel>(this, "DirectionManager");
            this.ResetIsOnConversation();
        }
        
        /// <summary>
        /// Wraps the info in a SetupConversationDataCommand and emits it on the signal. A null
        /// argument is passed through unchanged.
        /// </summary>
        public virtual void ExecuteSetupConversationData(ConversationInfo argument) {
            this.SetupConversationData.OnNext(new SetupConversationDataCommand() {
                        Argument = argument});
        }
        
        /// <summary>
        /// The two parameterless commands each emit a fresh, empty command struct.
        /// </summary>
        public virtual void ExecuteResetAllConversationData() {
            this.ResetAllConversationData.OnNext(new ResetAllConversationDataCommand());
        }
        
        public virtual void ExecuteResetConversationData() {
            this.ResetConversationData.OnNext(new ResetConversationDataCommand());
        }
        
        /// <summary>
        /// Mirrors Write by using the same two keys, read only when DeepSerialize is true.
        /// IsOnConversation and CurConversationInfo are not restored here. With shallow
        /// serialization neither manager reference is touched, so their existing values stay.
        /// </summary>
        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream) {
            base.Read(stream);
            if ((stream.DeepSerialize == true)) {
                this.QuestManager = stream.DeserializeObject<QuestManagerViewModel>("QuestManager");
            }
            if ((stream.DeepSerialize == true)) {
                this.DirectionManager = stream.DeserializeObject<DirectionManagerViewModel>("DirectionManager");
            }
        }
        
        /// <summary>
        /// Writes the manager view models as nested objects under the keys Read expects, so the key
        /// strings must stay identical in both methods.
        /// </summary>
        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream) {
            base.Write(stream);
            if ((stream.DeepSerialize == true)) {
                stream.SerializeObject("QuestManager", this.QuestManager);
            }
            if ((stream.DeepSerialize == true)) {
                stream.SerializeObject("DirectionManager", this.DirectionManager);
            }
        }
        
        /// <summary>
        /// Each entry pairs a command name with its signal. ParameterType is ConversationInfo for
        /// the setup command and void for the two reset commands.
        /// </summary>
        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("SetupConversationData", this.SetupConversationData) {
                        ParameterType = typeof(ConversationInfo)});
            list.Add(new ViewModelCommandInfo("ResetAllConversationData", this.ResetAllConversationData) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("ResetConversationData", this.ResetConversationData) {
                        ParameterType = typeof(void)});
        }
        
        /// <summary>
        /// Registers all four properties. The two manager references share one flag pattern, and
        /// IsOnConversation sets only its last flag. Adding a property needs an entry here as well
        /// as its creation in Bind.
        /// </summary>
        protected override void FillProperties(System.Collections.Generic.List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_IsOnConversationProperty, false, false, false, true));
            list.Add(new ViewModelPropertyInfo(_CurConversationInfoProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_QuestManagerProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(_DirectionManagerProperty, true, false, false, false));
        }

        /// <summary>
        /// Lists the properties that feed IsOnConversation. It returns only CurConversationInfo,
        /// which is what the subclass computation reads, so it must grow if that computation starts
        /// reading other properties.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<IObservableProperty> GetIsOnConversationDependents() {
            yield return this.CurConversationInfoProperty;
        }
        
        /// <summary>
        /// Disposes any earlier computed wiring, then binds _IsOnConversationProperty to
        /// ComputeIsOnConversation over the array of dependents and registers the new subscription
        /// with this view model through DisposeWith.
        /// </summary>
        public virtual void ResetIsOnConversation() {
            if ((this._IsOnConversationDisposable != null)) {
                this._IsOnConversationDisposable.Dispose();
            }
            this._IsOnConversationDisposable = this._IsOnConversationProperty.ToComputed(new System.Func<bool>(this.ComputeIsOnConversation), this.GetIsOnConversationDependents().ToArray()).DisposeWith(this);
        }
        
        /// <summary>
        /// The base default returns false. ConversationManagerViewModel overrides it to test
        /// CurConversationInfo for null.
        /// </summary>
        public virtual bool ComputeIsOnConversation() {
            return default(bool);
        }
    }
}
