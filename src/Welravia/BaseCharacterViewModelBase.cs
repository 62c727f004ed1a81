// ReSharper disable All
namespace Welravia {
    using uFrame.Kernel;
    using uFrame.Kernel.Serialization;
    using uFrame.MVVM.ViewModels;
    using System.Collections.Generic;
    using UnityEngine;
    using System.Linq;
    using uFrame.MVVM;
    
    
    /// <summary>
    /// This class is used as a extendable point for the code-generation.
    /// </summary>
    public class BaseCharacterViewModelBase : BaseObjectViewModel {
        
        /// <summary>
        /// These backing observables stay null until Bind creates them. Using the Speed, IsFellow,
        /// MinMoveDistance or NameInDB accessors before Bind throws a NullReferenceException.
        /// </summary>
        private uFrame.MVVM.ViewModels.P<float> _SpeedProperty;
        
        private uFrame.MVVM.ViewModels.P<bool> _IsFellowProperty;
        
        private uFrame.MVVM.ViewModels.P<float> _MinMoveDistanceProperty;
        
        private uFrame.MVVM.ViewModels.P<string> _NameInDBProperty;
        
        /// <summary>
        /// The constructor of the ViewModel.  This is the place where the ViewModel is initialized.
        /// </summary>
        public BaseCharacterViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        /// <summary>
        /// The speed of the character.
        /// </summary>
        public virtual uFrame.MVVM.ViewModels.P<float> SpeedProperty {
            get {
                // Returns the observable wrapper itself, which bindings subscribe to. Speed below
                // reads and writes its Value.
                return this._SpeedProperty;
            }
            set {
                this._SpeedProperty = value;
            }
        }
        
        /// <summary>
        /// Indicate that the character is fellow.
        /// </summary>
        public virtual uFrame.MVVM.ViewModels.P<bool> IsFellowProperty {
            get {
                return this._IsFellowProperty;
            }
            set {
                this._IsFellowProperty = value;
            }
        }
        
        /// <summary>
        /// To make sure that the guardian character is not too close to Dorothy
        /// </summary>
        public virtual uFrame.MVVM.ViewModels.P<float> MinMoveDistanceProperty {
            get {
                return this._MinMoveDistanceProperty;
            }
            set {
                this._MinMoveDistanceProperty = value;
            }
        }
        
        /// <summary>
        /// The unique name in Character_Master.
        /// </summary>
        public virtual uFrame.MVVM.ViewModels.P<string> NameInDBProperty {
            get {
                return this._NameInDBProperty;
            }
            set {
                this._NameInDBProperty = value;
            }
        }
        
        /// <summary>
        /// The speed of the character.
        /// </summary>
        public virtual float Speed {
            get {
                // Reads and writes go through the observable's Value, so bindings watching
                // SpeedProperty see changes made through this plain accessor.
                return this.SpeedProperty.Value;
            }
            set {
                this.SpeedProperty.Value = value;
            }
        }
        
        /// <summary>
        /// Indicate that the character is fellow.
        /// </summary>
        public virtual bool IsFellow {
            get {
                // Like Speed, this goes through the wrapper's Value, so it needs Bind to have run
                // first.
                return this.IsFellowProperty.Value;
            }
            set {
                this.IsFellowProperty.Value = value;
            }
        }
        
        /// <summary>
        /// To make sure that the guardian character is not too close to Dorothy
        /// </summary>
        public virtual float MinMoveDistance {
            get {
                return this.MinMoveDistanceProperty.Value;
            }
            set {
                // No clamping happens here. Any float, including a negative one, is stored and
                // later serialized as given.
                this.MinMoveDistanceProperty.Value = value;
            }
        }
        
        /// <summary>
        /// The unique name in Character_Master.
        /// </summary>
        public virtual string NameInDB {
            get {
                return this.NameInDBProperty.Value;
            }
            set {
                // The string is stored as given. Nothing in this class enforces that the name is
                // unique.
                this.NameInDBProperty.Value = value;
            }
        }
        
        /// <summary>
        /// Bind the data in this view model.  Initialize commands.
        /// </summary>
        public override void Bind() {
            // base.Bind runs first so the BaseObjectViewModel properties exist before these four.
            // The name string given to each P matches the key used for it in Read and Write.
            base.Bind();
            this._SpeedProperty = new uFrame.MVVM.ViewModels.P<float>(this, "Speed");
            this._IsFellowProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsFellow");
            this._MinMoveDistanceProperty = new uFrame.MVVM.ViewModels.P<float>(this, "MinMoveDistance");
            this._NameInDBProperty = new uFrame.MVVM.ViewModels.P<string>(this, "NameInDB");
        }
        
        /// <summary>
        /// Read ViewModel data from a stream.  Used during saving, and initialization
        /// </summary>
        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream) {
            base.Read(stream);
            // Base data is read first, then each field by its key. Each key must match the one
            // Write uses for the value to round-trip.
            this.Speed = stream.DeserializeFloat("Speed");
            this.IsFellow = stream.DeserializeBool("IsFellow");
            this.MinMoveDistance = stream.DeserializeFloat("MinMoveDistance");
            this.NameInDB = stream.DeserializeString("NameInDB");
        }
        
        /// <summary>
        /// Write ViewModel data to a stream.  Used during saving
        /// </summary>
        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream) {
            base.Write(stream);
            // Mirrors Read: base data first, then the same four keys, so a saved model reloads
            // with the same values.
            stream.SerializeFloat("Speed", this.Speed);
            stream.SerializeBool("IsFellow", this.IsFellow);
            stream.SerializeFloat("MinMoveDistance", this.MinMoveDistance);
            stream.SerializeString("NameInDB", this.NameInDB);
        }
        
        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list) {
            // No character-specific commands are added; only the base list is filled.
            base.FillCommands(list);
        }
        
        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            // Registers the four properties after the base ones so uFrame can enumerate them. Each
            // is passed the same four false flags.
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(this._SpeedProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(this._IsFellowProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(this._MinMoveDistanceProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(this._NameInDBProperty, false, false, false, false));
        }
    }
}
