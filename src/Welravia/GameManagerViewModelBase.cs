/*
 * Holds game-wide state: a reference to the event manager view model, the current and previous
 * GameStatus values, and four observable collections. The collections hold quest object setting
 * strings and portal, character and item GameObjects. Bind creates every property, collection and
 * signal, so it must run before any accessor or Execute call. GameStatus and PrevGameStatus are
 * persisted as integers on every Read and Write, the event manager only under deep serialization,
 * and the collections not at all. Two signals, RemoveItemInGameManagerCollection and
 * ResetCollection, carry commands to whatever subscribes to them.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;
    using uFrame.IOC;
    using System.Collections.Generic;
    using uFrame.Kernel;
    using uFrame.MVVM.Services;


    public class GameManagerViewModelBase : ViewModel   
    {
        public GameManagerViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
        
        /// <summary>
        /// Defines the for GameManagerViewModel
        /// </summary>
        public virtual P<EventManagerViewModel> EventManagerProperty { get; set; }
        
        /// <summary>
        /// Defines the for GameManagerViewModel
        /// </summary>
        public virtual P<GameStatus> GameStatusProperty { get; set; }
        
        /// <summary>
        /// Defines the for GameManagerViewModel
        /// </summary>
        public virtual P<GameStatus> PrevGameStatusProperty { get; set; }
        
        /// <summary>
        /// Defines the for GameManagerViewModel
        /// </summary>
        public virtual ModelCollection<string> QuestObjectSettingCollection { get; set; }
        
        /// <summary>
        /// Defines the for GameManagerViewModel
        /// </summary>
        public virtual ModelCollection<GameObject> PortalCollection { get; set; }
        
        /// <summary>
        /// Defines the for GameManagerViewModel
        /// </summary>
        public virtual ModelCollection<GameObject> CharacterCollection { get; set; }
        
        /// <summary>
        /// Defines the for GameManagerViewModel
        /// </summary>
        public virtual ModelCollection<GameObject> ItemCollection { get; set; }
        
        /// <summary>
        /// EventManager Property for GameManagerViewModel
        /// </summary>
        public virtual EventManagerViewModel EventManager
        {
            get
            {
                // Returns null until an EventManagerViewModel is assigned, and throws if read
                // before Bind creates the holder.
                return EventManagerProperty.Value;
            }
            set
            {
                EventManagerProperty.Value = value;
            }
        }
        
        /// <summary>
        /// GameStatus Property for GameManagerViewModel
        /// </summary>
        public virtual GameStatus GameStatus
        {
            get
            {
                return GameStatusProperty.Value;
            }
            set
            {
                GameStatusProperty.Value = value;
            }
        }
        
        /// <summary>
        /// PrevGameStatus Property for GameManagerViewModel
        /// </summary>
        public virtual GameStatus PrevGameStatus
        {
            get
            {
                return PrevGameStatusProperty.Value;
            }
            set
            {
                // Nothing in this class copies GameStatus into PrevGameStatus when GameStatus
                // changes, so callers must set it themselves.
                PrevGameStatusProperty.Value = value;
            }
        }
        
        /// <summary>
        /// This signal has no parameterless helper; callers build the command and pass it to
        /// Execute(RemoveItemInGameManagerCollectionCommand).
        /// </summary>
        public virtual Signal<RemoveItemInGameManagerCollectionCommand> RemoveItemInGameManagerCollection { get; set; }
        
        public virtual Signal<ResetCollectionCommand> ResetCollection { get; set; }
        
        public override void Bind()
        {
            base.Bind();
            // All signals, properties and collections below replace whatever instances existed
            // before this call.
            this.RemoveItemInGameManagerCollection = new Signal<RemoveItemInGameManagerCollectionCommand>(this);
            this.ResetCollection = new Signal<ResetCollectionCommand>(this);
            this.EventManagerProperty = new P<EventManagerViewModel>(this, "EventManager");
            this.GameStatusProperty = new P<GameStatus>(this, "GameStatus");
            this.PrevGameStatusProperty = new P<GameStatus>(this, "PrevGameStatus");
            // Collections start empty on every Bind, and Read does not restore their contents.
            this.QuestObjectSettingCollection = new ModelCollection<string>(this, "QuestObjectSettingCollection");
            this.PortalCollection = new ModelCollection<GameObject>(this, "PortalCollection");
            this.CharacterCollection = new ModelCollection<GameObject>(this, "CharacterCollection");
            this.ItemCollection = new ModelCollection<GameObject>(this, "ItemCollection");
        }

        /// <summary>
        /// Executes the ResetCollection Command on the Current ViewModel
        /// </summary>
        public virtual void ExecuteResetCollection()
        {
            // A new ResetCollectionCommand is sent on each call. It carries no data, so
            // subscribers learn only that a reset was requested.
            var command = new ResetCollectionCommand();
            ResetCollection.OnNext(command);
        }
        
        public virtual void Execute(RemoveItemInGameManagerCollectionCommand argument)
        {
            // Forwards the caller's command unchanged, with any fields the caller set.
            RemoveItemInGameManagerCollection.OnNext(argument);
        }
        
        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            // Deep Serializing Model Reference Property ViewModel
            if (stream.DeepSerialize)
            {
                EventManager = stream.DeserializeObject<EventManagerViewModel>("EventManager");
            }
            // Enum values are stored as their underlying int, so a saved 2 is read back as
            // (GameStatus)2. Renumbering GameStatus members changes what existing saves mean, and
            // an int with no matching member is still cast without error. These two reads run
            // whether or not DeepSerialize is set.
            this.GameStatus = (GameStatus)stream.DeserializeInt("GameStatus");
            this.PrevGameStatus = (GameStatus)stream.DeserializeInt("PrevGameStatus");
        }
        
        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            // Deep Serializing Model Reference Property ViewModel
            if (stream.DeepSerialize)
            {
                stream.SerializeObject("EventManager", EventManager);
            }
            // Writes the same keys Read expects, and the int casts here must stay symmetric with
            // the casts in Read.
            stream.SerializeInt("GameStatus", ((int)(this.GameStatus)));
            stream.SerializeInt("PrevGameStatus", ((int)(this.PrevGameStatus)));
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            // RemoveItemInGameManagerCollection declares its command type as the parameter because
            // callers pass the whole command. ResetCollection takes no argument, hence
            // typeof(void).
            list.Add(new ViewModelCommandInfo("RemoveItemInGameManagerCollection", RemoveItemInGameManagerCollection) { ParameterType = typeof(RemoveItemInGameManagerCollectionCommand) });
            list.Add(new ViewModelCommandInfo("ResetCollection", ResetCollection) { ParameterType = typeof(void) });
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            // Flag pattern: the first flag is true for the view-model reference, the second for
            // the four collections, and the third for the two GameStatus properties, which are
            // also the ones serialized as ints.
            list.Add(new ViewModelPropertyInfo(EventManagerProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(GameStatusProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(PrevGameStatusProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(QuestObjectSettingCollection, false, true, false, false));
            list.Add(new ViewModelPropertyInfo(PortalCollection, false, true, false, false));
            list.Add(new ViewModelPropertyInfo(CharacterCollection, false, true, false, false));
            list.Add(new ViewModelPropertyInfo(ItemCollection, false, true, false, false));
        }
    }
}
