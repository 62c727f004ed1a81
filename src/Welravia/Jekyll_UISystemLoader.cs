/*
 * Registers UI controllers with the uFrame dependency-injection container, along with a view-model
 * manager for each controller's view model. The base loader keeps one cached controller per screen
 * in a private field. An injectable virtual property exposes each field, and its getter asks the
 * container for an instance the first time it finds the field empty. The base Load walks forty
 * view-model/controller pairs, registering a fresh ViewModelManager before the matching
 * controller, which it reads through that property. The derived loader runs the base Load first,
 * then registers six more pairs whose controllers it creates inline, with no field or property to
 * cache or replace them.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.MVVM;
    
    
    /// <summary>
    /// <para/>
    /// SystemLoader's are responsible for the initial loading of Systems or
    /// routines in Uframe. In general for every main system there should be
    /// a SystemLoader e.g. UISystemLoader.cs, NetworkSystemLoader.cs etc.
    /// 
    /// A SystemLoader should load all of the classes that are responsible
    /// for that System.
    /// </summary>
    public class Jekyll_UISystemLoaderBase : uFrame.Kernel.SystemLoader
    {
        /// <summary>
        /// Cache for the CurrencyUIController property. It stays null until that getter creates an
        /// instance or the setter stores one. Each private field below plays the same role for its
        /// own controller type, and no two properties share a field.
        /// </summary>
        private global::Welravia.CurrencyUIController _CurrencyUIController;
        
        private global::Welravia.MinigameUIController _MinigameUIController;
        
        private global::Welravia.PromotionUIController _PromotionUIController;
        
        private global::Welravia.PauseUIController _PauseUIController;
        
        /// <summary>
        /// Holds the popup controller that Load registers fifth. Like every field here, it is
        /// written only by its own property's getter or setter.
        /// </summary>
        private global::Welravia.BasePopupUIController _BasePopupUIController;
        
        private global::Welravia.BaseStoryReviewUIController _BaseStoryReviewUIController;
        
        private global::Welravia.MapPieceController _MapPieceController;
        
        private global::Welravia.GameMessageUIController _GameMessageUIController;
        
        private global::Welravia.BaseIllustGalleryUIController _BaseIllustGalleryUIController;
        
        private global::Welravia.QuestJournalItemInfoController _QuestJournalItemInfoController;
        
        private global::Welravia.BaseGameMessageUIController _BaseGameMessageUIController;
        
        private global::Welravia.GameMessagePieceController _GameMessagePieceController;
        
        private global::Welravia.AchievementUIController _AchievementUIController;
        
        private global::Welravia.QuestJournalItemController _QuestJournalItemController;
        
        private global::Welravia.FindPasswordMinigameUIController _FindPasswordMinigameUIController;
        
        private global::Welravia.LetterCursorController _LetterCursorController;
        
        private global::Welravia.KeywordBarController _KeywordBarController;
        
        private global::Welravia.CharacterJournalItemController _CharacterJournalItemController;
        
        private global::Welravia.CharacterJournalController _CharacterJournalController;
        
        private global::Welravia.GameHUDUIController _GameHUDUIController;
        
        private global::Welravia.MakeDrugMinigameUIController _MakeDrugMinigameUIController;
        
        private global::Welravia.IllustGalleryUIController _IllustGalleryUIController;
        
        private global::Welravia.BasketUIController _BasketUIController;
        
        private global::Welravia.StoryReviewUIController _StoryReviewUIController;
        
        private global::Welravia.PuzzleMinigameUIController _PuzzleMinigameUIController;
        
        /// <summary>
        /// BaseUIController is cached exactly like the more specific screens. Each controller type
        /// has its own field, so this loader keeps no instance shared between types.
        /// </summary>
        private global::Welravia.BaseUIController _BaseUIController;
        
        private global::Welravia.QuestJournalController _QuestJournalController;
        
        private global::Welravia.LondonJournalController _LondonJournalController;
        
        private global::Welravia.TutorialUIController _TutorialUIController;
        
        private global::Welravia.TouchMinigameUIController _TouchMinigameUIController;
        
        private global::Welravia.SearchItemMinigameUIController _SearchItemMinigameUIController;
        
        private global::Welravia.LondonJournalItemController _LondonJournalItemController;
        
        private global::Welravia.TimelineUIController _TimelineUIController;
        
        private global::Welravia.BuffUIController _BuffUIController;
        
        private global::Welravia.MapUIController _MapUIController;
        
        private global::Welravia.BaseGameMessagePieceController _BaseGameMessagePieceController;
        
        private global::Welravia.JournalUIController _JournalUIController;
        
        private global::Welravia.ReadLetterMinigameUIController _ReadLetterMinigameUIController;
        
        private global::Welravia.AchievementItemController _AchievementItemController;
        
        /// <summary>
        /// Last of the forty cached controllers. Load registers the controllers in the same order
        /// these fields are declared, ending with this one.
        /// </summary>
        private global::Welravia.IAPShopUIController _IAPShopUIController;
        
        /// <summary>
        /// Builds the controller lazily: a read that finds the cache empty asks the container for a
        /// new CurrencyUIController, and later reads return that same object. The Inject attribute
        /// lets the container assign the property through the setter, and then the getter never has
        /// to create one.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.CurrencyUIController CurrencyUIController
        {
            get
            {
                // A null cache is the only trigger for creation, so assigning null through the
                // setter makes the next read build a fresh instance.
                if ((this._CurrencyUIController == null))
                {
                    // The as-cast turns any object that is not a CurrencyUIController into null.
                    // The field then stays empty and the next read calls CreateInstance again.
                    this._CurrencyUIController = (this.Container.CreateInstance(typeof(global::Welravia.CurrencyUIController)) as global::Welravia.CurrencyUIController);
                }
                return this._CurrencyUIController;
            }
            set
            {
                this._CurrencyUIController = value;
            }
        }
        
        /// <summary>
        /// Load reads this property straight after registering the MinigameUIViewModel manager.
        /// Unless something was injected or assigned earlier, that read is where this controller is
        /// first created.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.MinigameUIController MinigameUIController
        {
            get
            {
                if ((this._MinigameUIController == null))
                {
                    this._MinigameUIController = (this.Container.CreateInstance(typeof(global::Welravia.MinigameUIController)) as global::Welravia.MinigameUIController);
                }
                // Returns the cached object, so code that reads this property after Load gets the
                // very controller instance that was handed to the container.
                return this._MinigameUIController;
            }
            set
            {
                this._MinigameUIController = value;
            }
        }
        
        /// <summary>
        /// Virtual, so a subclass can override it to hand Load a different PromotionUIController.
        /// Load reads through the property rather than the field, which is what lets such an
        /// override reach the registration.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.PromotionUIController PromotionUIController
        {
            get
            {
                if ((this._PromotionUIController == null))
                {
                    this._PromotionUIController = (this.Container.CreateInstance(typeof(global::Welravia.PromotionUIController)) as global::Welravia.PromotionUIController);
                }
                return this._PromotionUIController;
            }
            set
            {
                // Storing a new value only replaces the cached reference. A controller already
                // passed to RegisterController in an earlier Load keeps its registration, because
                // the container was given the old reference.
                this._PromotionUIController = value;
            }
        }
        
        /// <summary>
        /// Two reads in a row with nothing assigned in between make one CreateInstance call and
        /// return one shared PauseUIController.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.PauseUIController PauseUIController
        {
            get
            {
                if ((this._PauseUIController == null))
                {
                    this._PauseUIController = (this.Container.CreateInstance(typeof(global::Welravia.PauseUIController)) as global::Welravia.PauseUIController);
                }
                return this._PauseUIController;
            }
            set
            {
                this._PauseUIController = value;
            }
        }
        
        /// <summary>
        /// The getter fills only _BasePopupUIController, so reading it never creates or touches any
        /// other controller in this loader.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.BasePopupUIController BasePopupUIController
        {
            get
            {
                if ((this._BasePopupUIController == null))
                {
                    this._BasePopupUIController = (this.Container.CreateInstance(typeof(global::Welravia.BasePopupUIController)) as global::Welravia.BasePopupUIController);
                }
                return this._BasePopupUIController;
            }
            set
            {
                this._BasePopupUIController = value;
            }
        }
        
        /// <summary>
        /// BaseStoryReviewUIController and StoryReviewUIController live in separate fields. The
        /// container therefore receives two distinct controller objects, one for each registration.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.BaseStoryReviewUIController BaseStoryReviewUIController
        {
            get
            {
                if ((this._BaseStoryReviewUIController == null))
                {
                    this._BaseStoryReviewUIController = (this.Container.CreateInstance(typeof(global::Welravia.BaseStoryReviewUIController)) as global::Welravia.BaseStoryReviewUIController);
                }
                return this._BaseStoryReviewUIController;
            }
            set
            {
                this._BaseStoryReviewUIController = value;
            }
        }
        
        /// <summary>
        /// Worked case: with nothing injected, the first read finds _MapPieceController null,
        /// creates one controller, stores it and returns it. A second read finds it set and returns
        /// the stored object without calling the container.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.MapPieceController MapPieceController
        {
            get
            {
                if ((this._MapPieceController == null))
                {
                    this._MapPieceController = (this.Container.CreateInstance(typeof(global::Welravia.MapPieceController)) as global::Welravia.MapPieceController);
                }
                return this._MapPieceController;
            }
            set
            {
                this._MapPieceController = value;
            }
        }
        
        /// <summary>
        /// The getter and setter act only on _GameMessageUIController. Reading this property never
        /// registers anything; registration happens only in Load.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.GameMessageUIController GameMessageUIController
        {
            get
            {
                if ((this._GameMessageUIController == null))
                {
                    this._GameMessageUIController = (this.Container.CreateInstance(typeof(global::Welravia.GameMessageUIController)) as global::Welravia.GameMessageUIController);
                }
                return this._GameMessageUIController;
            }
            set
            {
                this._GameMessageUIController = value;
            }
        }
        
        /// <summary>
        /// The type given to CreateInstance and the type in the as-cast both match the property
        /// type, so a successful creation is stored in the matching field.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.BaseIllustGalleryUIController BaseIllustGalleryUIController
        {
            get
            {
                if ((this._BaseIllustGalleryUIController == null))
                {
                    this._BaseIllustGalleryUIController = (this.Container.CreateInstance(typeof(global::Welravia.BaseIllustGalleryUIController)) as global::Welravia.BaseIllustGalleryUIController);
                }
                return this._BaseIllustGalleryUIController;
            }
            set
            {
                this._BaseIllustGalleryUIController = value;
            }
        }
        
        /// <summary>
        /// If the setter stores a value before Load runs, Load registers that value instead of
        /// creating one. This is the way to supply a preconfigured QuestJournalItemInfoController
        /// without subclassing.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.QuestJournalItemInfoController QuestJournalItemInfoController
        {
            get
            {
                if ((this._QuestJournalItemInfoController == null))
                {
                    this._QuestJournalItemInfoController = (this.Container.CreateInstance(typeof(global::Welravia.QuestJournalItemInfoController)) as global::Welravia.QuestJournalItemInfoController);
                }
                return this._QuestJournalItemInfoController;
            }
            set
            {
                this._QuestJournalItemInfoController = value;
            }
        }
        
        /// <summary>
        /// BaseGameMessageUIController is registered separately from GameMessageUIController. Each
        /// keeps its own cached instance and its own view-model manager.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.BaseGameMessageUIController BaseGameMessageUIController
        {
            get
            {
                if ((this._BaseGameMessageUIController == null))
                {
                    // Creation goes through the container rather than a constructor call, so the
                    // container decides how the BaseGameMessageUIController instance is built.
                    this._BaseGameMessageUIController = (this.Container.CreateInstance(typeof(global::Welravia.BaseGameMessageUIController)) as global::Welravia.BaseGameMessageUIController);
                }
                return this._BaseGameMessageUIController;
            }
            set
            {
                this._BaseGameMessageUIController = value;
            }
        }
        
        /// <summary>
        /// Read once by Load, right after the GameMessagePieceViewModel manager is registered. Any
        /// later read returns that cached object until the setter replaces it.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.GameMessagePieceController GameMessagePieceController
        {
            get
            {
                if ((this._GameMessagePieceController == null))
                {
                    this._GameMessagePieceController = (this.Container.CreateInstance(typeof(global::Welravia.GameMessagePieceController)) as global::Welravia.GameMessagePieceController);
                }
                return this._GameMessagePieceController;
            }
            set
            {
                this._GameMessagePieceController = value;
            }
        }
        
        /// <summary>
        /// With an injected value the null test fails on the first read, so no
        /// AchievementUIController is created here at all.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.AchievementUIController AchievementUIController
        {
            get
            {
                if ((this._AchievementUIController == null))
                {
                    this._AchievementUIController = (this.Container.CreateInstance(typeof(global::Welravia.AchievementUIController)) as global::Welravia.AchievementUIController);
                }
                return this._AchievementUIController;
            }
            set
            {
                this._AchievementUIController = value;
            }
        }
        
        /// <summary>
        /// Lazily cached like the other controllers. The virtual modifier lets a subclass return a
        /// QuestJournalItemController from somewhere else without touching the backing field.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.QuestJournalItemController QuestJournalItemController
        {
            get
            {
                if ((this._QuestJournalItemController == null))
                {
                    this._QuestJournalItemController = (this.Container.CreateInstance(typeof(global::Welravia.QuestJournalItemController)) as global::Welravia.QuestJournalItemController);
                }
                return this._QuestJournalItemController;
            }
            set
            {
                this._QuestJournalItemController = value;
            }
        }
        
        /// <summary>
        /// Load registers this controller after the FindPasswordMinigameUIViewModel manager. The
        /// property's value at that moment is what the container keeps.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.FindPasswordMinigameUIController FindPasswordMinigameUIController
        {
            get
            {
                if ((this._FindPasswordMinigameUIController == null))
                {
                    this._FindPasswordMinigameUIController = (this.Container.CreateInstance(typeof(global::Welravia.FindPasswordMinigameUIController)) as global::Welravia.FindPasswordMinigameUIController);
                }
                // Reaching this return always yields the field as it stands: the instance just
                // created, an instance stored earlier, or null if creation produced nothing of
                // this type.
                return this._FindPasswordMinigameUIController;
            }
            set
            {
                this._FindPasswordMinigameUIController = value;
            }
        }
        
        /// <summary>
        /// Each read costs at most one container call. Once the field holds a
        /// LetterCursorController, the getter reduces to a null test and a return.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.LetterCursorController LetterCursorController
        {
            get
            {
                if ((this._LetterCursorController == null))
                {
                    this._LetterCursorController = (this.Container.CreateInstance(typeof(global::Welravia.LetterCursorController)) as global::Welravia.LetterCursorController);
                }
                return this._LetterCursorController;
            }
            set
            {
                this._LetterCursorController = value;
            }
        }
        
        /// <summary>
        /// Setting this property to another KeywordBarController after Load changes what readers of
        /// the property see, but not the controller registered with the container.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.KeywordBarController KeywordBarController
        {
            get
            {
                if ((this._KeywordBarController == null))
                {
                    this._KeywordBarController = (this.Container.CreateInstance(typeof(global::Welravia.KeywordBarController)) as global::Welravia.KeywordBarController);
                }
                return this._KeywordBarController;
            }
            set
            {
                this._KeywordBarController = value;
            }
        }
        
        /// <summary>
        /// CharacterJournalItemController and CharacterJournalController each have their own
        /// property, so the two registrations never receive the same object.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.CharacterJournalItemController CharacterJournalItemController
        {
            get
            {
                if ((this._CharacterJournalItemController == null))
                {
                    this._CharacterJournalItemController = (this.Container.CreateInstance(typeof(global::Welravia.CharacterJournalItemController)) as global::Welravia.CharacterJournalItemController);
                }
                return this._CharacterJournalItemController;
            }
            set
            {
                this._CharacterJournalItemController = value;
            }
        }
        
        /// <summary>
        /// Sixteenth of the forty create-on-first-read properties. Its behaviour on null, on
        /// injection and on override matches the CurrencyUIController property at the top.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.CharacterJournalController CharacterJournalController
        {
            get
            {
                if ((this._CharacterJournalController == null))
                {
                    this._CharacterJournalController = (this.Container.CreateInstance(typeof(global::Welravia.CharacterJournalController)) as global::Welravia.CharacterJournalController);
                }
                return this._CharacterJournalController;
            }
            set
            {
                this._CharacterJournalController = value;
            }
        }
        
        /// <summary>
        /// If Load never runs and nothing reads this property, no GameHUDUIController is ever
        /// created by this loader.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.GameHUDUIController GameHUDUIController
        {
            get
            {
                if ((this._GameHUDUIController == null))
                {
                    this._GameHUDUIController = (this.Container.CreateInstance(typeof(global::Welravia.GameHUDUIController)) as global::Welravia.GameHUDUIController);
                }
                return this._GameHUDUIController;
            }
            set
            {
                this._GameHUDUIController = value;
            }
        }
        
        /// <summary>
        /// An override in a subclass can skip the cache entirely. Load would then register whatever
        /// the override returns for MakeDrugMinigameUIController.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.MakeDrugMinigameUIController MakeDrugMinigameUIController
        {
            get
            {
                if ((this._MakeDrugMinigameUIController == null))
                {
                    this._MakeDrugMinigameUIController = (this.Container.CreateInstance(typeof(global::Welravia.MakeDrugMinigameUIController)) as global::Welravia.MakeDrugMinigameUIController);
                }
                return this._MakeDrugMinigameUIController;
            }
            set
            {
                this._MakeDrugMinigameUIController = value;
            }
        }
        
        /// <summary>
        /// The field starts null, so a new loader always begins without an
        /// IllustGalleryUIController. The first read or the first injection decides which instance
        /// it holds.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.IllustGalleryUIController IllustGalleryUIController
        {
            get
            {
                if ((this._IllustGalleryUIController == null))
                {
                    this._IllustGalleryUIController = (this.Container.CreateInstance(typeof(global::Welravia.IllustGalleryUIController)) as global::Welravia.IllustGalleryUIController);
                }
                return this._IllustGalleryUIController;
            }
            set
            {
                this._IllustGalleryUIController = value;
            }
        }
        
        /// <summary>
        /// Returning the stored reference lets other code share the registered BasketUIController
        /// instead of asking the container to build a second one.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.BasketUIController BasketUIController
        {
            get
            {
                if ((this._BasketUIController == null))
                {
                    // On a successful cast the new controller is stored before the return, so the
                    // same object serves every later read.
                    this._BasketUIController = (this.Container.CreateInstance(typeof(global::Welravia.BasketUIController)) as global::Welravia.BasketUIController);
                }
                return this._BasketUIController;
            }
            set
            {
                this._BasketUIController = value;
            }
        }
        
        /// <summary>
        /// Load registers this controller right after the StoryReviewUIViewModel manager. It is
        /// distinct from the BaseStoryReviewUIController registered earlier in the same call.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.StoryReviewUIController StoryReviewUIController
        {
            get
            {
                if ((this._StoryReviewUIController == null))
                {
                    this._StoryReviewUIController = (this.Container.CreateInstance(typeof(global::Welravia.StoryReviewUIController)) as global::Welravia.StoryReviewUIController);
                }
                return this._StoryReviewUIController;
            }
            set
            {
                this._StoryReviewUIController = value;
            }
        }
        
        /// <summary>
        /// Assigning null through the setter, then calling Load again, makes Load create and
        /// register a new PuzzleMinigameUIController.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.PuzzleMinigameUIController PuzzleMinigameUIController
        {
            get
            {
                if ((this._PuzzleMinigameUIController == null))
                {
                    this._PuzzleMinigameUIController = (this.Container.CreateInstance(typeof(global::Welravia.PuzzleMinigameUIController)) as global::Welravia.PuzzleMinigameUIController);
                }
                return this._PuzzleMinigameUIController;
            }
            set
            {
                this._PuzzleMinigameUIController = value;
            }
        }
        
        /// <summary>
        /// Cached under its own field like every other controller here. The container receives it
        /// only through the registration in Load.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.BaseUIController BaseUIController
        {
            get
            {
                if ((this._BaseUIController == null))
                {
                    this._BaseUIController = (this.Container.CreateInstance(typeof(global::Welravia.BaseUIController)) as global::Welravia.BaseUIController);
                }
                return this._BaseUIController;
            }
            set
            {
                this._BaseUIController = value;
            }
        }
        
        /// <summary>
        /// The getter guarantees at most one live QuestJournalController per loader, unless the
        /// setter replaces it or the as-cast keeps failing.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.QuestJournalController QuestJournalController
        {
            get
            {
                if ((this._QuestJournalController == null))
                {
                    this._QuestJournalController = (this.Container.CreateInstance(typeof(global::Welravia.QuestJournalController)) as global::Welravia.QuestJournalController);
                }
                return this._QuestJournalController;
            }
            set
            {
                this._QuestJournalController = value;
            }
        }
        
        /// <summary>
        /// Same lazy pattern: the container builds the LondonJournalController on demand, and this
        /// loader keeps the only reference it needs in the private field.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.LondonJournalController LondonJournalController
        {
            get
            {
                if ((this._LondonJournalController == null))
                {
                    this._LondonJournalController = (this.Container.CreateInstance(typeof(global::Welravia.LondonJournalController)) as global::Welravia.LondonJournalController);
                }
                return this._LondonJournalController;
            }
            set
            {
                this._LondonJournalController = value;
            }
        }
        
        /// <summary>
        /// Injected, assigned or lazily created, the TutorialUIController that Load registers is
        /// always whatever this getter returns at that moment.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.TutorialUIController TutorialUIController
        {
            get
            {
                if ((this._TutorialUIController == null))
                {
                    this._TutorialUIController = (this.Container.CreateInstance(typeof(global::Welravia.TutorialUIController)) as global::Welravia.TutorialUIController);
                }
                return this._TutorialUIController;
            }
            set
            {
                this._TutorialUIController = value;
            }
        }
        
        /// <summary>
        /// A subclass override of this virtual property is the way to give Load a differently
        /// configured TouchMinigameUIController.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.TouchMinigameUIController TouchMinigameUIController
        {
            get
            {
                if ((this._TouchMinigameUIController == null))
                {
                    this._TouchMinigameUIController = (this.Container.CreateInstance(typeof(global::Welravia.TouchMinigameUIController)) as global::Welravia.TouchMinigameUIController);
                }
                return this._TouchMinigameUIController;
            }
            set
            {
                this._TouchMinigameUIController = value;
            }
        }
        
        /// <summary>
        /// The setter does no validation, so any SearchItemMinigameUIController, including null,
        /// can be stored and later registered by Load.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.SearchItemMinigameUIController SearchItemMinigameUIController
        {
            get
            {
                if ((this._SearchItemMinigameUIController == null))
                {
                    this._SearchItemMinigameUIController = (this.Container.CreateInstance(typeof(global::Welravia.SearchItemMinigameUIController)) as global::Welravia.SearchItemMinigameUIController);
                }
                return this._SearchItemMinigameUIController;
            }
            set
            {
                this._SearchItemMinigameUIController = value;
            }
        }
        
        /// <summary>
        /// LondonJournalItemController is registered after the SearchItemMinigameUIController pair
        /// and before the TimelineUIController pair in Load's fixed order.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.LondonJournalItemController LondonJournalItemController
        {
            get
            {
                if ((this._LondonJournalItemController == null))
                {
                    this._LondonJournalItemController = (this.Container.CreateInstance(typeof(global::Welravia.LondonJournalItemController)) as global::Welravia.LondonJournalItemController);
                }
                return this._LondonJournalItemController;
            }
            set
            {
                this._LondonJournalItemController = value;
            }
        }
        
        /// <summary>
        /// The cached TimelineUIController persists across repeated Load calls. Re-running Load
        /// registers the same object again instead of creating another.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.TimelineUIController TimelineUIController
        {
            get
            {
                if ((this._TimelineUIController == null))
                {
                    this._TimelineUIController = (this.Container.CreateInstance(typeof(global::Welravia.TimelineUIController)) as global::Welravia.TimelineUIController);
                }
                return this._TimelineUIController;
            }
            set
            {
                this._TimelineUIController = value;
            }
        }
        
        /// <summary>
        /// Created at most once on the normal path. The BuffUIController built here is the one Load
        /// passes to the container.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.BuffUIController BuffUIController
        {
            get
            {
                if ((this._BuffUIController == null))
                {
                    this._BuffUIController = (this.Container.CreateInstance(typeof(global::Welravia.BuffUIController)) as global::Welravia.BuffUIController);
                }
                return this._BuffUIController;
            }
            set
            {
                this._BuffUIController = value;
            }
        }
        
        /// <summary>
        /// MapUIController and MapPieceController are separate types with separate caches, so Load
        /// registers two different controller objects for them.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.MapUIController MapUIController
        {
            get
            {
                if ((this._MapUIController == null))
                {
                    this._MapUIController = (this.Container.CreateInstance(typeof(global::Welravia.MapUIController)) as global::Welravia.MapUIController);
                }
                return this._MapUIController;
            }
            set
            {
                this._MapUIController = value;
            }
        }
        
        /// <summary>
        /// Follows the identical cache-or-create rule. A non-null field short-circuits creation for
        /// BaseGameMessagePieceController.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.BaseGameMessagePieceController BaseGameMessagePieceController
        {
            get
            {
                if ((this._BaseGameMessagePieceController == null))
                {
                    this._BaseGameMessagePieceController = (this.Container.CreateInstance(typeof(global::Welravia.BaseGameMessagePieceController)) as global::Welravia.BaseGameMessagePieceController);
                }
                return this._BaseGameMessagePieceController;
            }
            set
            {
                this._BaseGameMessagePieceController = value;
            }
        }
        
        /// <summary>
        /// Load reads JournalUIController here after registering the JournalUIViewModel manager, so
        /// creation happens during Load if it has not already happened.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.JournalUIController JournalUIController
        {
            get
            {
                if ((this._JournalUIController == null))
                {
                    this._JournalUIController = (this.Container.CreateInstance(typeof(global::Welravia.JournalUIController)) as global::Welravia.JournalUIController);
                }
                return this._JournalUIController;
            }
            set
            {
                this._JournalUIController = value;
            }
        }
        
        /// <summary>
        /// If the container cannot produce a ReadLetterMinigameUIController, the as-cast yields
        /// null, the getter returns null, and Load passes that null to RegisterController.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.ReadLetterMinigameUIController ReadLetterMinigameUIController
        {
            get
            {
                if ((this._ReadLetterMinigameUIController == null))
                {
                    this._ReadLetterMinigameUIController = (this.Container.CreateInstance(typeof(global::Welravia.ReadLetterMinigameUIController)) as global::Welravia.ReadLetterMinigameUIController);
                }
                return this._ReadLetterMinigameUIController;
            }
            set
            {
                this._ReadLetterMinigameUIController = value;
            }
        }
        
        /// <summary>
        /// One of the last two controllers Load registers. Its cached instance is reused on every
        /// later read of this property.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.AchievementItemController AchievementItemController
        {
            get
            {
                if ((this._AchievementItemController == null))
                {
                    this._AchievementItemController = (this.Container.CreateInstance(typeof(global::Welravia.AchievementItemController)) as global::Welravia.AchievementItemController);
                }
                return this._AchievementItemController;
            }
            set
            {
                this._AchievementItemController = value;
            }
        }
        
        /// <summary>
        /// Final property. After Load has read all forty properties, every backing field holds a
        /// controller unless a creation produced nothing of the right type.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual global::Welravia.IAPShopUIController IAPShopUIController
        {
            get
            {
                if ((this._IAPShopUIController == null))
                {
                    this._IAPShopUIController = (this.Container.CreateInstance(typeof(global::Welravia.IAPShopUIController)) as global::Welravia.IAPShopUIController);
                }
                return this._IAPShopUIController;
            }
            set
            {
                this._IAPShopUIController = value;
            }
        }
        
        /// <summary>
        /// <para/>
        /// This is used to register / load all of the classes, this is called
        /// when the container is intialized... but can be manually invoked
        /// as well if you need to load this later on.
        /// </summary>
        public override void Load()
        {
            // Every pair registers a new ViewModelManager for the view-model type, then the
            // controller for the same screen. Calling Load a second time builds fresh managers
            // again, while the controllers come back from their cached fields.
            this.Container.RegisterViewModelManager<global::Welravia.CurrencyUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.CurrencyUIViewModel>());
            // Reading the property here instead of the field both triggers lazy creation and
            // honours any injected, assigned or overridden controller.
            this.Container.RegisterController<global::Welravia.CurrencyUIController>(this.CurrencyUIController);
            this.Container.RegisterViewModelManager<global::Welravia.MinigameUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.MinigameUIViewModel>());
            this.Container.RegisterController<global::Welravia.MinigameUIController>(this.MinigameUIController);
            this.Container.RegisterViewModelManager<global::Welravia.PromotionUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.PromotionUIViewModel>());
            this.Container.RegisterController<global::Welravia.PromotionUIController>(this.PromotionUIController);
            this.Container.RegisterViewModelManager<global::Welravia.PauseUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.PauseUIViewModel>());
            this.Container.RegisterController<global::Welravia.PauseUIController>(this.PauseUIController);
            this.Container.RegisterViewModelManager<global::Welravia.BasePopupUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.BasePopupUIViewModel>());
            this.Container.RegisterController<global::Welravia.BasePopupUIController>(this.BasePopupUIController);
            this.Container.RegisterViewModelManager<global::Welravia.BaseStoryReviewUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.BaseStoryReviewUIViewModel>());
            this.Container.RegisterController<global::Welravia.BaseStoryReviewUIController>(this.BaseStoryReviewUIController);
            // The map-piece pair is registered through exactly the same two calls as any full
            // screen. Load treats all forty pairs uniformly.
            this.Container.RegisterViewModelManager<global::Welravia.MapPieceViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.MapPieceViewModel>());
            this.Container.RegisterController<global::Welravia.MapPieceController>(this.MapPieceController);
            this.Container.RegisterViewModelManager<global::Welravia.GameMessageUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.GameMessageUIViewModel>());
            this.Container.RegisterController<global::Welravia.GameMessageUIController>(this.GameMessageUIController);
            this.Container.RegisterViewModelManager<global::Welravia.BaseIllustGalleryUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.BaseIllustGalleryUIViewModel>());
            this.Container.RegisterController<global::Welravia.BaseIllustGalleryUIController>(this.BaseIllustGalleryUIController);
            this.Container.RegisterViewModelManager<global::Welravia.QuestJournalItemInfoViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.QuestJournalItemInfoViewModel>());
            this.Container.RegisterController<global::Welravia.QuestJournalItemInfoController>(this.QuestJournalItemInfoController);
            this.Container.RegisterViewModelManager<global::Welravia.BaseGameMessageUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.BaseGameMessageUIViewModel>());
            this.Container.RegisterController<global::Welravia.BaseGameMessageUIController>(this.BaseGameMessageUIController);
            // Both message-piece types get registered: this one here and the
            // BaseGameMessagePieceViewModel pair near the end. Each has its own manager and
            // controller.
            this.Container.RegisterViewModelManager<global::Welravia.GameMessagePieceViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.GameMessagePieceViewModel>());
            this.Container.RegisterController<global::Welravia.GameMessagePieceController>(this.GameMessagePieceController);
            this.Container.RegisterViewModelManager<global::Welravia.AchievementUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.AchievementUIViewModel>());
            this.Container.RegisterController<global::Welravia.AchievementUIController>(this.AchievementUIController);
            this.Container.RegisterViewModelManager<global::Welravia.QuestJournalItemViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.QuestJournalItemViewModel>());
            this.Container.RegisterController<global::Welravia.QuestJournalItemController>(this.QuestJournalItemController);
            this.Container.RegisterViewModelManager<global::Welravia.FindPasswordMinigameUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.FindPasswordMinigameUIViewModel>());
            this.Container.RegisterController<global::Welravia.FindPasswordMinigameUIController>(this.FindPasswordMinigameUIController);
            this.Container.RegisterViewModelManager<global::Welravia.LetterCursorViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.LetterCursorViewModel>());
            this.Container.RegisterController<global::Welravia.LetterCursorController>(this.LetterCursorController);
            this.Container.RegisterViewModelManager<global::Welravia.KeywordBarViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.KeywordBarViewModel>());
            this.Container.RegisterController<global::Welravia.KeywordBarController>(this.KeywordBarController);
            this.Container.RegisterViewModelManager<global::Welravia.CharacterJournalItemViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.CharacterJournalItemViewModel>());
            this.Container.RegisterController<global::Welravia.CharacterJournalItemController>(this.CharacterJournalItemController);
            this.Container.RegisterViewModelManager<global::Welravia.CharacterJournalViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.CharacterJournalViewModel>());
            this.Container.RegisterController<global::Welravia.CharacterJournalController>(this.CharacterJournalController);
            // Mid-point of the list. Pairs are independent of one another, so their order here
            // decides only the sequence of registration calls.
            this.Container.RegisterViewModelManager<global::Welravia.GameHUDUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.GameHUDUIViewModel>());
            this.Container.RegisterController<global::Welravia.GameHUDUIController>(this.GameHUDUIController);
            this.Container.RegisterViewModelManager<global::Welravia.MakeDrugMinigameUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.MakeDrugMinigameUIViewModel>());
            this.Container.RegisterController<global::Welravia.MakeDrugMinigameUIController>(this.MakeDrugMinigameUIController);
            this.Container.RegisterViewModelManager<global::Welravia.IllustGalleryUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.IllustGalleryUIViewModel>());
            this.Container.RegisterController<global::Welravia.IllustGalleryUIController>(this.IllustGalleryUIController);
            this.Container.RegisterViewModelManager<global::Welravia.BasketUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.BasketUIViewModel>());
            this.Container.RegisterController<global::Welravia.BasketUIController>(this.BasketUIController);
            this.Container.RegisterViewModelManager<global::Welravia.StoryReviewUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.StoryReviewUIViewModel>());
            this.Container.RegisterController<global::Welravia.StoryReviewUIController>(this.StoryReviewUIController);
            this.Container.RegisterViewModelManager<global::Welravia.PuzzleMinigameUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.PuzzleMinigameUIViewModel>());
            this.Container.RegisterController<global::Welravia.PuzzleMinigameUIController>(this.PuzzleMinigameUIController);
            // The base UI view model gets its own manager here, just as each specific screen's
            // view model does.
            this.Container.RegisterViewModelManager<global::Welravia.BaseUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.BaseUIViewModel>());
            this.Container.RegisterController<global::Welravia.BaseUIController>(this.BaseUIController);
            this.Container.RegisterViewModelManager<global::Welravia.QuestJournalViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.QuestJournalViewModel>());
            this.Container.RegisterController<global::Welravia.QuestJournalController>(this.QuestJournalController);
            this.Container.RegisterViewModelManager<global::Welravia.LondonJournalViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.LondonJournalViewModel>());
            this.Container.RegisterController<global::Welravia.LondonJournalController>(this.LondonJournalController);
            this.Container.RegisterViewModelManager<global::Welravia.TutorialUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.TutorialUIViewModel>());
            this.Container.RegisterController<global::Welravia.TutorialUIController>(this.TutorialUIController);
            this.Container.RegisterViewModelManager<global::Welravia.TouchMinigameUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.TouchMinigameUIViewModel>());
            this.Container.RegisterController<global::Welravia.TouchMinigameUIController>(this.TouchMinigameUIController);
            this.Container.RegisterViewModelManager<global::Welravia.SearchItemMinigameUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.SearchItemMinigameUIViewModel>());
            this.Container.RegisterController<global::Welravia.SearchItemMinigameUIController>(this.SearchItemMinigameUIController);
            this.Container.RegisterViewModelManager<global::Welravia.LondonJournalItemViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.LondonJournalItemViewModel>());
            this.Container.RegisterController<global::Welravia.LondonJournalItemController>(this.LondonJournalItemController);
            // Each RegisterViewModelManager call receives a ViewModelManager instance that is
            // constructed here on the spot.
            this.Container.RegisterViewModelManager<global::Welravia.TimelineUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.TimelineUIViewModel>());
            this.Container.RegisterController<global::Welravia.TimelineUIController>(this.TimelineUIController);
            this.Container.RegisterViewModelManager<global::Welravia.BuffUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.BuffUIViewModel>());
            this.Container.RegisterController<global::Welravia.BuffUIController>(this.BuffUIController);
            this.Container.RegisterViewModelManager<global::Welravia.MapUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.MapUIViewModel>());
            this.Container.RegisterController<global::Welravia.MapUIController>(this.MapUIController);
            this.Container.RegisterViewModelManager<global::Welravia.BaseGameMessagePieceViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.BaseGameMessagePieceViewModel>());
            this.Container.RegisterController<global::Welravia.BaseGameMessagePieceController>(this.BaseGameMessagePieceController);
            this.Container.RegisterViewModelManager<global::Welravia.JournalUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.JournalUIViewModel>());
            this.Container.RegisterController<global::Welravia.JournalUIController>(this.JournalUIController);
            this.Container.RegisterViewModelManager<global::Welravia.ReadLetterMinigameUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.ReadLetterMinigameUIViewModel>());
            this.Container.RegisterController<global::Welravia.ReadLetterMinigameUIController>(this.ReadLetterMinigameUIController);
            this.Container.RegisterViewModelManager<global::Welravia.AchievementItemViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.AchievementItemViewModel>());
            this.Container.RegisterController<global::Welravia.AchievementItemController>(this.AchievementItemController);
            // Last pair of the base Load: forty managers and forty controllers have been
            // registered once this and the next call finish.
            this.Container.RegisterViewModelManager<global::Welravia.IAPShopUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.IAPShopUIViewModel>());
            this.Container.RegisterController<global::Welravia.IAPShopUIController>(this.IAPShopUIController);
        }
    }
    
    /// <summary>
    /// Extends the loader above. It reuses all forty registrations from the base and adds six pairs
    /// of its own in its Load override.
    /// </summary>
    public class Jekyll_UISystemLoader : global::Welravia.Jekyll_UISystemLoaderBase
    {
        /// <summary>
        /// <para/>
        /// This is used to register / load all of the classes, this is called
        /// when the container is intialized... but can be manually invoked
        /// as well if you need to load this later on.
        /// </summary>
        public override void Load()
        {
            // Calling the base first registers its forty pairs before the six below. Leaving this
            // call out would register only the six pairs this class adds.
            base.Load();
            // Screens that no generated loader registers: their view-model managers and controllers.
            this.Container.RegisterViewModelManager<global::Welravia.CloudServiceUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.CloudServiceUIViewModel>());
            // Unlike in the base, this controller comes straight from CreateInstance with no
            // cache. Each Load call registers a brand-new CloudServiceUIController, and this class
            // keeps no reference to it.
            this.Container.RegisterController<global::Welravia.CloudServiceUIController>(this.Container.CreateInstance(typeof(global::Welravia.CloudServiceUIController)) as global::Welravia.CloudServiceUIController);
            this.Container.RegisterViewModelManager<global::Welravia.CrownEventPopupUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.CrownEventPopupUIViewModel>());
            // There is no property for this controller, so neither a subclass nor the container
            // can substitute a different CrownEventPopupUIController through this loader, the way
            // base controllers can be replaced.
            this.Container.RegisterController<global::Welravia.CrownEventPopupUIController>(this.Container.CreateInstance(typeof(global::Welravia.CrownEventPopupUIController)) as global::Welravia.CrownEventPopupUIController);
            this.Container.RegisterViewModelManager<global::Welravia.OperaPromotionUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.OperaPromotionUIViewModel>());
            // If CreateInstance returns an object that is not an OperaPromotionUIController, the
            // as-cast yields null, and null is what gets passed to RegisterController.
            this.Container.RegisterController<global::Welravia.OperaPromotionUIController>(this.Container.CreateInstance(typeof(global::Welravia.OperaPromotionUIController)) as global::Welravia.OperaPromotionUIController);
            this.Container.RegisterViewModelManager<global::Welravia.OptionUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.OptionUIViewModel>());
            // The manager is registered before its controller, matching the order used for every
            // pair in the base Load.
            this.Container.RegisterController<global::Welravia.OptionUIController>(this.Container.CreateInstance(typeof(global::Welravia.OptionUIController)) as global::Welravia.OptionUIController);
            this.Container.RegisterViewModelManager<global::Welravia.PromotionPopupUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.PromotionPopupUIViewModel>());
            // PromotionPopupUIController is a separate registration from the base
            // PromotionUIController, with its own view-model manager registered just above.
            this.Container.RegisterController<global::Welravia.PromotionPopupUIController>(this.Container.CreateInstance(typeof(global::Welravia.PromotionPopupUIController)) as global::Welravia.PromotionPopupUIController);
            this.Container.RegisterViewModelManager<global::Welravia.SharingUIViewModel>(new uFrame.MVVM.ViewModels.ViewModelManager<global::Welravia.SharingUIViewModel>());
            // Last registration. When this Load returns, it has made forty-six manager
            // registrations and forty-six controller registrations in total.
            this.Container.RegisterController<global::Welravia.SharingUIController>(this.Container.CreateInstance(typeof(global::Welravia.SharingUIController)) as global::Welravia.SharingUIController);
        }
    }
}
