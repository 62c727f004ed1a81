/*
 * The game's enums. Many travel as their integer value (JSON, view-model streams) or as their name
 * (Lua fields, GDE strings, conversation titles), so members keep their order and spelling.
 */
namespace Welravia
{
    public enum AcquisitionType { Gold, Achievement, Ending }

    public enum AdsType { }

    public enum BuffType { }

    public enum CharacterDirectionType { None, Four, Eight }

    public enum CollectionType { Character, Item, Portal }

    /// <summary>The first segment of a conversation title, such as Quest in "Quest/Quest_5_1".</summary>
    public enum ConversationType { None, Quest, Direction, LevelChange, Tutorial, Gallery, Minigame, Action, GossipAuto, GossipTouch, GossipTouchPlayer }

    public enum EventConditionType { Event }

    public enum EventProgressType { Linear, Parallel, ConditionalParallel, Optional, Loop }

    /// <summary>The first segment of a quest name ("Quest_5_2") or an event title ("Direction/...").</summary>
    public enum EventType { None, Quest, Direction, LevelChange, Tutorial, Gallery }

    /// <summary>The playable characters; None means "no change" in scene settings.</summary>
    public enum FellowName { None, Utterson, Hyde, Jekyll, Lanyon }

    public enum GameMessageType { LevelGroup, WorldGroup, QuestJournal, Achievement }

    public enum GameStatus { Normal, Event, EventEnd, Popup, Minigame, MainMenu, LevelLoading, LevelLoaded, GameToMainMenu }

    /// <summary>The first segment of a gossip conversation title, such as GossipTouch in "GossipTouch/Poole".</summary>
    public enum GossipType { Gossip, GossipAuto, GossipTouch, GossipTouchPlayer }

    /// <summary>Its name follows "LevelGroup_" in the dialogue database's location names.</summary>
    public enum LevelGroup { None, UttersonsMansion }

    public enum LoadingType { BlackScreen, Hint }

    public enum MinigameCategory { None, Chase, FindPassword, MakeDrug, Puzzle, ReadLetter, Runaway, SearchItem, Touch }

    public enum MinigameGoalType { SetMaxCount, GoalCountUp }

    public enum NormalStatusActionType { PromotionPopup, KickstarterPopup, RateApp, IAPQuestOpen, IllustOpen }

    /// <summary>
    /// The eight facing directions as animation indices, clockwise from the camera-facing Down;
    /// indices above Up (4) are drawn as the mirrored left-hand pose.
    /// </summary>
    public enum ObjectDirection { Down, LeftDown, Left, LeftUp, Up, RightUp, Right, RightDown }

    /// <summary>
    /// Active is an object outside the dialogue database; Status_0 hides the object, and Status_N
    /// (N above 0) selects the object's GDE status data "Name_N", that is (int)status - 1.
    /// </summary>
    public enum ObjectStatus { Active, Status_0, Status_1, Status_2, Status_3, Status_4, Status_5, Status_6, Status_7, Status_8, Status_9 }

    public enum ObjectType { None, Character, Item, Portal, Setting, Tile, Trigger, Position, Position_Entrance, Position_QuestCancel, Dummy, DummyCharacter = Dummy, Minigame, Tutorial }

    public enum PopupType { OnScreen, NewScreen }

    public enum PortalType { Inner, Map }

    public enum PredefinedPopupType { NoEnoughGoToIAPShop, ShortageOfCurrency, Warning }

    public enum SceneTransitionType { None, MenuToGame, GameToMenu, LevelToLevel, WorldToWorld }

    public enum SoundLayer { Menu, Level, Event, Stone }

    public enum SyncMode { None, Backup }

    public enum SyncResult { None, Default, Success, Failed }

    public enum UIDepthChangeType { Push, Pop }
}
