/*
 * Command payload classes that the view models publish on their signals. Each derives from
 * ViewModelCommand and adds only plain properties with backing fields, with no logic or checks.
 * Classes with no properties serve purely as markers that something should happen, while the
 * others carry the info a handler needs. For example, ExecuteSetupDirection puts its
 * EventDetailInfo into SetupDirectionCommand.Argument before publishing.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.MVVM.ViewModels;
    
    
    /// <summary>
    /// Carries three pieces of data at once: the event info plus separate detail infos for the
    /// quest and the direction. Any of them can be left null, since nothing here checks them.
    /// </summary>
    public class RefreshAllEventDataCommand : ViewModelCommand
    {
        
        private EventInfo _EventInfo;
        
        private EventDetailInfo _QuestInfo;

        private EventDetailInfo _DirectionInfo;
        
        public EventInfo EventInfo
        {
            get
            {
                return _EventInfo;
            }
            set
            {
                _EventInfo = value;
            }
        }

        public EventDetailInfo QuestInfo
        {
            get
            {
                return _QuestInfo;
            }
            set
            {
                _QuestInfo = value;
            }
        }

        public EventDetailInfo DirectionInfo
        {
            get
            {
                return _DirectionInfo;
            }
            set
            {
                _DirectionInfo = value;
            }
        }
    }
    
    /// <summary>
    /// Pairs a CollectionType with the GameObject to remove from that collection; both are simple
    /// settable values.
    /// </summary>
    public class RemoveItemInGameManagerCollectionCommand : ViewModelCommand
    {
        
        private CollectionType _CollectionType;
        
        private UnityEngine.GameObject _Item;
        
        public CollectionType CollectionType
        {
            get
            {
                return _CollectionType;
            }
            set
            {
                _CollectionType = value;
            }
        }
        
        public UnityEngine.GameObject Item
        {
            get
            {
                return _Item;
            }
            set
            {
                _Item = value;
            }
        }
    }

    /// <summary>
    /// Carries its EventDetailInfo in Argument, the same way the quest and direction setup commands
    /// do.
    /// </summary>
    public class SetupLevelChangeCommand : ViewModelCommand
    {
        
        private EventDetailInfo _Argument;
        
        public EventDetailInfo Argument
        {
            get
            {
                return _Argument;
            }
            set
            {
                _Argument = value;
            }
        }
    }
    
    public class CompleteLevelChangeCommand : ViewModelCommand
    {
    }
    
    public class ResetLevelChangeCommand : ViewModelCommand
    {
    }
    
    /// <summary>
    /// Unlike the detail commands, its Argument is a whole EventInfo rather than an
    /// EventDetailInfo.
    /// </summary>
    public class SetupEventDataCommand : ViewModelCommand
    {
        
        private EventInfo _Argument;
        
        public EventInfo Argument
        {
            get
            {
                return _Argument;
            }
            set
            {
                _Argument = value;
            }
        }
    }
    
    public class ResetCollectionCommand : ViewModelCommand
    {
    }
    
    public class RefreshQuestCommand : ViewModelCommand
    {
        
        private EventDetailInfo _Argument;
        
        public EventDetailInfo Argument
        {
            get
            {
                return _Argument;
            }
            set
            {
                _Argument = value;
            }
        }
    }
    
    /// <summary>
    /// Filled by DirectionManagerViewModelBase.ExecuteSetupDirection. RefreshDirectionCommand below
    /// is built the same way by ExecuteRefreshDirection.
    /// </summary>
    public class SetupDirectionCommand : ViewModelCommand
    {
        
        private EventDetailInfo _Argument;
        
        public EventDetailInfo Argument
        {
            get
            {
                return _Argument;
            }
            set
            {
                _Argument = value;
            }
        }
    }
    
    public class ResetQuestCommand : ViewModelCommand
    {
    }
    
    public class ResetAllEventDataCommand : ViewModelCommand
    {
    }
    
    /// <summary>
    /// Has no payload and is published by ExecuteCompleteDirection; ResetDirectionCommand plays the
    /// same role for ExecuteResetDirection.
    /// </summary>
    public class CompleteDirectionCommand : ViewModelCommand
    {
    }
    
    public class ResetDirectionCommand : ViewModelCommand
    {
    }
    
    public class CompleteQuestCommand : ViewModelCommand
    {
    }
    
    public class SetupQuestCommand : ViewModelCommand
    {
        
        private EventDetailInfo _Argument;
        
        public EventDetailInfo Argument
        {
            get
            {
                return _Argument;
            }
            set
            {
                _Argument = value;
            }
        }
    }
    
    public class RefreshLevelChangeCommand : ViewModelCommand
    {
        
        private EventDetailInfo _Argument;
        
        public EventDetailInfo Argument
        {
            get
            {
                return _Argument;
            }
            set
            {
                _Argument = value;
            }
        }
    }
    
    public class ResetEventDataCommand : ViewModelCommand
    {
    }
    
    public class RefreshDirectionCommand : ViewModelCommand
    {
        
        private EventDetailInfo _Argument;
        
        public EventDetailInfo Argument
        {
            get
            {
                return _Argument;
            }
            set
            {
                _Argument = value;
            }
        }
    }
    
    /// <summary>
    /// Another marker command that carries no data.
    /// </summary>
    public class CancelQuestCommand : ViewModelCommand
    {
    }
}
