/*
 * Runs three on-screen message channels: up to three game messages shown at once, one level
 * message and one time message. Game messages arrive through EnqueueGameMessageCommand into a
 * waiting queue. When a level start finishes or the game returns to Normal status,
 * StartGameMessage runs ShowGameMessage. That sorts the waiting batch by type, moves it to a
 * showing queue and starts one WriteGameMessage task per free slot, each borrowing an inactive
 * message piece. The level and time channels each restart their own single task, and game-status
 * and level events pause, resume or reset every channel through the shared Task fields.
 */
namespace Welravia
{
    using DG.Tweening;
    using UnityEngine;
    using GameDataEditor;
    using uFrame.IOC;
    using uFrame.Kernel;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using TMPro;
    using UniRx;
    using WelraviaMessenger;
    using Definitions;
    using System;
    using Welravia.Util;
    using System.Text;
    using System.Linq;

    public class BaseGameMessageUIView : BaseGameMessageUIViewBase
    {
        [Inject("GameManager")]
        public GameManagerViewModel gameManager;

        /// <summary>
        /// Cap on game messages shown at once: ShowGameMessage adds to _showingGameMessageTaskDic
        /// only while it holds fewer than this, and Awake caches this many children of
        /// GameMessageUI.
        /// </summary>
        const int MAX_GAME_MESSAGE_SIZE = 3;

        // GAME MESSAGE COLOR
        const string GAME_MESSAGE_COLOR_QUESTJOURNAL_PREFIX = "<color=orange>";
        /// <summary>
        /// Rich-text color tags that CreateGameMessage wraps around the quoted message text, closed
        /// by the suffix tag below.
        /// </summary>
        const string GAME_MESSAGE_COLOR_ACHIEVEMENT_PREFIX = "<color=#6BB5DA>";
        const string GAME_MESSAGE_COLOR_LEVELGROUP_PREFIX = "<color=#4FE17B>";
        const string GAME_MESSAGE_COLOR_QUESTEND_PREFIX = "<color=#CF8EF8>";
        const string GAME_MESSAGE_COLOR_SUFFIX = "</color>";

        // ================================================== GAME MESSAGE ===============================================

        Transform _gameMessageUI;

        // 시스템 메시지 표시 시간
        float _gameMessageDurationTime = 3f;
        /// <summary>
        /// Fade-out speed in WriteGameMessage: alpha drops by deltaTime divided by this each frame,
        /// so a value of 1 takes about one second to go from alpha 1 to 0.
        /// </summary>
        float _gameMessageCanvasFadeOutDurationTime = 1f;

        List<GameObject> _gameMessageGameObjectList = new List<GameObject>();

        Coroutine _gameMessageFadeOutCoroutine;

        Coroutine _gameMessageCoroutine;

        /// <summary>
        /// Messages currently on screen, mapped to the Task running their WriteGameMessage; Count
        /// is the number of occupied slots, and each WriteGameMessage removes its own entry when
        /// its fade ends, which frees a slot.
        /// </summary>
        Dictionary<GameMessageInfo, Task> _showingGameMessageTaskDic = new Dictionary<GameMessageInfo, Task>();

        /// <summary>
        /// New messages collect in the waiting queue at any time; ShowGameMessage reorders it and
        /// empties it into the showing queue, which it then drains one entry per frame as slots
        /// free.
        /// </summary>
        Queue<KeyValuePair<GameMessageInfo, Task>> _waitingGameMessageQueue = new Queue<KeyValuePair<GameMessageInfo, Task>>();
        Queue<KeyValuePair<GameMessageInfo, Task>> _showingGameMessageQueue = new Queue<KeyValuePair<GameMessageInfo, Task>>();

        /// <summary>
        /// Single Task running ShowGameMessage, created on first use and reused through Restart
        /// afterward.
        /// </summary>
        Task _showGameMessageTask;

        // ================================================= LEVEL MESSAGE ===============================================

        Transform _levelMessageUI;
        TextMeshProUGUI _levelMessage;
        CanvasGroup _levelMessageContainerCanvasGroup;

        // 시스템 메시지 표시 시간
        float _levelMessageDurationTime = 3.5f;
        /// <summary>
        /// ShowLevelMessage uses these for its three stages: a 1 s fade-in, a 3.5 s hold, then a 1
        /// s fade-out.
        /// </summary>
        float _levelMessageCanvasFadeInDurationTime = 1f;
        float _levelMessageCanvasFadeOutDurationTime = 1f;

        Task _showLevelMessageTask;

        // ================================================= TIME MESSAGE ===============================================

        Transform _timeMessageUI;
        TextMeshProUGUI _timeMessage;
        CanvasGroup _timeMessageContainerCanvasGroup;

        // 시스템 메시지 표시 시간
        float _timeMessageDurationTime = 3.5f;
        /// <summary>
        /// ShowTimeMessage uses the same timeline as the level message: a 1 s fade-in, a 3.5 s hold
        /// and a 1 s fade-out.
        /// </summary>
        float _timeMessageCanvasFadeInDurationTime = 1f;
        float _timeMessageCanvasFadeOutDurationTime = 1f;

        Task _showTimeMessageTask;

        protected override void Awake()
        {
            base.Awake();

            // These Find calls fix the required child names under uiContainer; Transform.Find
            // returns null for a missing name, and the GetChild or GetComponent call that follows
            // would then throw.
            _gameMessageUI = uiContainer.transform.Find("GameMessageUI");

            // Requires GameMessageUI to have at least MAX_GAME_MESSAGE_SIZE children; GetChild
            // throws for an index past the child count.
            for (int i = 0; i < MAX_GAME_MESSAGE_SIZE; ++i) {
                _gameMessageGameObjectList.Add(_gameMessageUI.GetChild(i).gameObject);
            }

            // ================================================= LEVEL MESSAGE ===============================================

            _levelMessageUI = uiContainer.transform.Find("LevelMessageUI");
            _levelMessageContainerCanvasGroup = _levelMessageUI.Find("LevelMessageContainer").GetComponent<CanvasGroup>();
            _levelMessage = _levelMessageContainerCanvasGroup.transform.Find("TextLevelMessage").GetComponent<TextMeshProUGUI>();

            // ================================================= TIME MESSAGE ===============================================

            _timeMessageUI = uiContainer.transform.Find("TimeMessageUI");
            _timeMessageContainerCanvasGroup = _timeMessageUI.Find("TimeMessageContainer").GetComponent<CanvasGroup>();
            _timeMessage = _timeMessageContainerCanvasGroup.transform.Find("TextTimeMessage").GetComponent<TextMeshProUGUI>();
        }

        // 모든 게임 오브젝트 대상
        public override void GameMessagePieceCollectionAdded(uFrame.MVVM.Views.ViewBase view)
        {
            base.GameMessagePieceCollectionAdded(view);

            // The as-cast yields null for a view that is not a BaseGameMessagePieceView, so every
            // view added to this collection is expected to be one.
            var messagePieceView = view as BaseGameMessagePieceView;

            messagePieceView.Initialize();
        }

        public override void OnInactive()
        {
            // Clears every channel when the view goes inactive, so no task resumes from stale
            // state.
            ResetAllMessage();
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // Both subscriptions are disposed with this view, so commands sent after it is
            // destroyed are not handled.
            this.OnEvent<EnqueueGameMessageCommand>()
                .Subscribe(command => EnqueueToWaitingGameMessage(command.MessageInfo))
                .DisposeWith(this);

            this.OnEvent<ShowTimeMessageCommand>()
                .Subscribe(command => StartTimeMessage(command.Message))
                .DisposeWith(this);
        }

        // ================================================= GAME MESSAGE ===============================================

        IEnumerator StartGameMessage()
        {
            Debug.Log("StartGameMessage");
            
            // Yields once before touching the UI; PauseGameMessage stops this coroutine through
            // _gameMessageCoroutine, so a pause issued in the meantime is not undone by the
            // SetActive below.
            yield return new WaitForSeconds(0.00f);

            _gameMessageUI.gameObject.SetActive(true);

            // With new messages waiting, ShowGameMessage is started or restarted to take them in;
            // otherwise the existing scheduler task is only resumed.
            if (_waitingGameMessageQueue.Count > 0) {
                if (_showGameMessageTask == null) {
                    _showGameMessageTask = new Task(ShowGameMessage());
                }
                else {
                    _showGameMessageTask.Restart(ShowGameMessage());
                }
            }
            else {
                if (_showGameMessageTask != null) {
                    _showGameMessageTask.Unpause();
                }
            }
            
            // Resumes every write task that PauseGameMessage paused, so on-screen messages
            // continue their hold or fade from where they stopped.
            var gameMessageTaskEnumerator = _showingGameMessageTaskDic.GetEnumerator();
            while(gameMessageTaskEnumerator.MoveNext()) {
                gameMessageTaskEnumerator.Current.Value.Unpause();
            }
        }

        IEnumerator ShowGameMessage()
        {
            Debug.Log("ShowGameMessage");

            // Merges the whole waiting batch into the showing queue once per run; messages
            // enqueued after this line stay waiting until the next StartGameMessage.
            EnqueueWaitingGameMsgQueueToShowingSysMsgQueue();

            Debug.LogFormat("waitingMessageQueue.count : {0}, showingSystemMessageQueue.count : {1} _showingGameMessageTaskDic : {2}"
                , _waitingGameMessageQueue.Count, _showingGameMessageQueue.Count, _showingGameMessageTaskDic.Count);
            
            // Runs only while status is Normal; under any other status it leaves the loop and
            // stops its own task, and unstarted entries remain in _showingGameMessageQueue for the
            // next run.
            while (gameManager.GameStatus == GameStatus.Normal 
                && (_showingGameMessageQueue.Count > 0 || _showingGameMessageTaskDic.Count > 0)) {
                // At most one message takes a slot per frame. Example: with 5 queued and an empty
                // dictionary, frames 1 to 3 start three messages, then the loop idles until a
                // WriteGameMessage removes its entry.
                if (_showingGameMessageQueue.Count > 0 && _showingGameMessageTaskDic.Count < MAX_GAME_MESSAGE_SIZE) {
                    Debug.Log("showingSystemMessageQueue.Count > 0 && _currentShowingSystemMessageCnt < 4");
                    
                    // A GameMessageInfo already on screen is logged and discarded rather than
                    // started a second time; either way the head is dequeued so the loop cannot
                    // stall on it.
                    if (_showingGameMessageTaskDic.ContainsKey(_showingGameMessageQueue.Peek().Key)) {
                        Debug.LogError("An element with the same key already exists in the dictionary. : " + _showingGameMessageQueue.Peek().Key.Message);
                    }
                    else {
                        _showingGameMessageTaskDic.Add(_showingGameMessageQueue.Peek().Key, _showingGameMessageQueue.Peek().Value);
                        _showingGameMessageQueue.Peek().Value.Start();
                    }
                    _showingGameMessageQueue.Dequeue();

                    Debug.LogFormat("showingSystemMessageTaskDic.count : {0}, showingSystemMessageQueue.count : {1}"
                        , _showingGameMessageTaskDic.Count, _showingGameMessageQueue.Count);
                }
                yield return null;
            }
            
            _showGameMessageTask.Stop();
        }

        // 실제로 시스템 메시지를 출력
        IEnumerator WriteGameMessage(GameMessageInfo data)
        {
            Debug.Log("WriteSystemMessage");
            Debug.Log("Message : " + data.Message);

            var elepsedTime = 0f;

            // Borrows a free piece, already marked active, for the whole life of this write.
            var messagePiece = GetEmptyGameMessagePiece();
            messagePiece.TextMessage.text = CreateGameMessage(data.MessageType, data.Message);
            messagePiece.MessageCanvasGroup.alpha = 1f;

            // Holds at full alpha for _gameMessageDurationTime seconds, counted in frame time.
            while (elepsedTime <= _gameMessageDurationTime) {
                yield return null;
                elepsedTime += Time.deltaTime;
            }

            // Fades in frame time until alpha is no longer above 0.
            while (messagePiece.MessageCanvasGroup.alpha > 0f) {
                messagePiece.MessageCanvasGroup.alpha -= Time.deltaTime / _gameMessageCanvasFadeOutDurationTime;
                yield return null;
            }

            // Releasing the piece and removing the entry is what frees a slot for ShowGameMessage;
            // if this task is stopped before reaching here, neither step happens.
            messagePiece.IsActive = false;
            _showingGameMessageTaskDic.Remove(data);
        }

        void CreateWaitingGameMessageQueue() {
            Debug.Log("CreateWaitingGameMessageQueue");

            // Copies the queue into a list so it can be filtered by type.
            List<KeyValuePair<GameMessageInfo, Task>> waitingMsgQueueList = new List<KeyValuePair<GameMessageInfo, Task>>(_waitingGameMessageQueue);

            List<KeyValuePair<GameMessageInfo, Task>> newWaitingMessageQueueList = new List<KeyValuePair<GameMessageInfo, Task>>();

            // Rebuilds the queue grouped in the order Achievement, LevelGroup, QuestJournal,
            // keeping arrival order within each group; an entry of any other type is not copied
            // and drops out. Example: arrivals Q1, A1, L1, A2 become A1, A2, L1, Q1.
            newWaitingMessageQueueList.AddRange(waitingMsgQueueList.FindAll( data => data.Key.MessageType == GameMessageType.Achievement ));
            newWaitingMessageQueueList.AddRange(waitingMsgQueueList.FindAll( data => data.Key.MessageType == GameMessageType.LevelGroup ));
            newWaitingMessageQueueList.AddRange(waitingMsgQueueList.FindAll( data => data.Key.MessageType == GameMessageType.QuestJournal ));

            _waitingGameMessageQueue = new Queue<KeyValuePair<GameMessageInfo, Task>>(newWaitingMessageQueueList);
        }

        // waitingSystemMessageQueue를 showingSystemMessageQueue으로 옮김
        void EnqueueWaitingGameMsgQueueToShowingSysMsgQueue()
        {
            Debug.Log("EnqueueWaitingSysMsgQueueToShowingSysMsgQueue");

            CreateWaitingGameMessageQueue();

            while (_waitingGameMessageQueue.Count > 0) {
                _showingGameMessageQueue.Enqueue(_waitingGameMessageQueue.Dequeue());
            }
        }

        // waitingSystemMessageQueue에 systemMessage insert하는 함수
        void EnqueueToWaitingGameMessage(GameMessageInfo data)
        {
            Debug.Log("EnqueueSystemMessage");
            Debug.LogFormat("MessageType : {0}, Message : {1}",
                data.MessageType, data.Message);

            // 데이터 Enqueue
            _waitingGameMessageQueue.Enqueue(new KeyValuePair<GameMessageInfo, Task>(data, new Task(WriteGameMessage(data), false)));

            Debug.Log("waitingMessageQueue.count : " + _waitingGameMessageQueue.Count);
        }

        // 사용하지 않고 있는 system message ui를 반환하는 함수
        BaseGameMessagePieceViewModel GetEmptyGameMessagePiece()
        {
            Debug.Log("GetEmptyGameMessagePiece");

            // Takes the first piece with IsActive false and marks it active, so a concurrent write
            // cannot take the same piece; WriteGameMessage sets the flag back to false after its
            // fade.
            var returnMessage = BaseGameMessageUI.GameMessagePieceCollection.FirstOrDefault(piece => piece.IsActive == false);
            if (returnMessage == null) {
                Debug.LogError("should find available message GameObject at least");
            }

            returnMessage.IsActive = true;
            return returnMessage;
        }

        string CreateGameMessage(GameMessageType gameMessageType, string data)
        {
            string message = null;
            
            string messageTypePrefix = null;
            string messageType = null;

            message = data;
            
            // Any type other than these three leaves the prefix and label null;
            // StringBuilder.Append of a null string adds nothing, so such a message renders as the
            // quoted text followed by only the closing tag.
            if (gameMessageType == GameMessageType.LevelGroup) {
                messageTypePrefix = GAME_MESSAGE_COLOR_LEVELGROUP_PREFIX;
                messageType = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_GameMessage_LevelGroup);
            }
            else if(gameMessageType == GameMessageType.QuestJournal) {
                messageTypePrefix = GAME_MESSAGE_COLOR_QUESTJOURNAL_PREFIX;
                messageType = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_GameMessage_QuestJournal);
            }
            else if(gameMessageType == GameMessageType.Achievement) {
                messageTypePrefix = GAME_MESSAGE_COLOR_ACHIEVEMENT_PREFIX;
                messageType = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_GameMessage_Achievement);
            }

            // Example: LevelGroup with data Forest yields <color=#4FE17B>'Forest'</color> followed
            // by the localized LevelGroup label, so only the quoted text is colored.
            StringBuilder returnMessage = new StringBuilder();
            returnMessage.Append(messageTypePrefix);
            returnMessage.Append("'"); 
            returnMessage.Append(message); 
            returnMessage.Append("'"); 
            returnMessage.Append(GAME_MESSAGE_COLOR_SUFFIX);
            returnMessage.Append(messageType);
            
            return returnMessage.ToString();
        }

        void ResetGameMessagePiece() {
            Debug.Log("ResetSystemMessageText");

            // Resets each piece through its view model command.
            for(int i = 0; i < BaseGameMessageUI.GameMessagePieceCollection.Count; ++i) {
                BaseGameMessageUI.GameMessagePieceCollection[i].ExecuteResetGameMessagePiece();
            }
        }

        void ResetGameMessage()
        {
            Debug.Log("ResetSystemMessage");

            ResetGameMessagePiece();

            // Stops the scheduler first so it cannot start more writes while the active ones are
            // stopped and the collections are cleared below.
            if (_showGameMessageTask != null) {
                _showGameMessageTask.Stop();
            }

            if (_gameMessageFadeOutCoroutine != null) {
                StopCoroutine(_gameMessageFadeOutCoroutine);
            }
            _gameMessageFadeOutCoroutine = null;

            // Write tasks are stopped before the dictionary is cleared; a stopped WriteGameMessage
            // never reaches its own Remove, so the Clear below is what empties the slots.
            var gameMessageTaskEnumerator = _showingGameMessageTaskDic.GetEnumerator();
            while(gameMessageTaskEnumerator.MoveNext()) {
                gameMessageTaskEnumerator.Current.Value.Stop();
            }

            _waitingGameMessageQueue.Clear();
            _showingGameMessageQueue.Clear();
            _showingGameMessageTaskDic.Clear();
        }

        void PauseGameMessage()
        {
            Debug.Log("PauseGameMessage");
            
            // Stops a StartGameMessage that has not yet passed its first yield, so it cannot
            // reactivate the UI or unpause tasks after this pause.
            if (_gameMessageCoroutine != null) {
                StopCoroutine(_gameMessageCoroutine);   
            }
            _gameMessageUI.gameObject.SetActive(false);

            if (_showGameMessageTask != null) {
                // Pausing rather than stopping keeps each task's place, so StartGameMessage can
                // later resume the scheduler and every on-screen write.
                _showGameMessageTask.Pause();
            }

            var gameMessageTaskEnumerator = _showingGameMessageTaskDic.GetEnumerator();
            while(gameMessageTaskEnumerator.MoveNext()) {
                gameMessageTaskEnumerator.Current.Value.Pause();
            }
        }
    
        #region LEVEL MESSAGE

        void StartLevelMessage(string message)
        {
            Debug.Log("StartLevelMessage");

            // Opens the parent UI if needed so the level message can be seen.
            if (!BaseGameMessageUI.IsActive) {
                BaseGameMessageUI.IsActive = true;
            }

            _levelMessageUI.gameObject.SetActive(true);
            
            // One Task is reused: a new message restarts it with a fresh ShowLevelMessage and
            // replaces whatever message was holding or fading.
            if (_showLevelMessageTask == null) {
                _showLevelMessageTask = new Task(ShowLevelMessage(message));
            }
            else {
                _showLevelMessageTask.Restart(ShowLevelMessage(message));
            }
        }

        IEnumerator ShowLevelMessage(string message) 
        {
            Debug.Log("ShowLevelMessage : " + message);

            _levelMessage.text = message;
            
            // Each stage waits for the previous one to finish, so the text stays visible through
            // the fade-in and the hold before it fades out.
            yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeIn(_levelMessageContainerCanvasGroup, _levelMessageCanvasFadeInDurationTime));

            yield return new WaitForSeconds(_levelMessageDurationTime);

            yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeOut(_levelMessageContainerCanvasGroup, _levelMessageCanvasFadeOutDurationTime));    
        }

        void PauseLevelMessage()
        {
            Debug.Log("PauseLevelMessage");

            // Hiding and pausing together keep the message from advancing its timeline while
            // unseen; UnpauseLevelMessage undoes both steps.
            _levelMessageUI.gameObject.SetActive(false);

            if (_showLevelMessageTask != null) {
                _showLevelMessageTask.Pause();
            }
        }

        void UnpauseLevelMessage()
        {
            Debug.Log("UnpauseLevelMessage");

            _levelMessageUI.gameObject.SetActive(true);

            if (_showLevelMessageTask != null) {
                _showLevelMessageTask.Unpause();
            }
        }

        void ResetLevelMessage()
        {
            Debug.Log("ResetLevelMessage");

            _levelMessageUI.gameObject.SetActive(false);
            // Alpha goes to 0 because a task stopped mid-fade would otherwise leave the canvas
            // partly visible the next time it is shown.
            _levelMessageContainerCanvasGroup.alpha = 0f;

            if (_showLevelMessageTask != null) {
                _showLevelMessageTask.Stop();
            }
            
            _levelMessage.text = string.Empty;
        }
        #endregion
        
        #region TIME MESSAGE

        void StartTimeMessage(string message)
        {
            Debug.Log("StartTimeMessage");

            if (!BaseGameMessageUI.IsActive) {
                BaseGameMessageUI.IsActive = true;
            }

            _timeMessageUI.gameObject.SetActive(true);

            // Same single reused task as the level channel: a new time message restarts it and
            // replaces the current one.
            if (_showTimeMessageTask == null) {
                _showTimeMessageTask = new Task(ShowTimeMessage(message));
            }
            else {
                _showTimeMessageTask.Restart(ShowTimeMessage(message));
            }
        }

        IEnumerator ShowTimeMessage(string message) 
        {
            _timeMessage.text = message;
            
            // Fade-in, hold and fade-out run in sequence, each waiting for the previous one.
            yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeIn(_timeMessageContainerCanvasGroup, _timeMessageCanvasFadeInDurationTime));

            yield return new WaitForSeconds(_timeMessageDurationTime);

            yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeOut(_timeMessageContainerCanvasGroup, _timeMessageCanvasFadeOutDurationTime));    
        }

        void PauseTimeMessage()
        {
            Debug.Log("PauseTimeMessage");

            // Hides the container and pauses the task together; UnpauseTimeMessage reverses both
            // steps.
            _timeMessageUI.gameObject.SetActive(false);

            if (_showTimeMessageTask != null) {
                _showTimeMessageTask.Pause();
            }
        }

        void UnpauseTimeMessage()
        {
            Debug.Log("UnpauseTimeMessage");

            _timeMessageUI.gameObject.SetActive(true);

            if (_showTimeMessageTask != null) {
                _showTimeMessageTask.Unpause();
            }
        }

        void ResetTimeMessage()
        {
            Debug.Log("ResetTimeMessage");

            _timeMessageUI.gameObject.SetActive(false);
            // Resets alpha so a fade cut short by Stop leaves nothing visible.
            _timeMessageContainerCanvasGroup.alpha = 0f;

            if (_showTimeMessageTask != null) {
                _showTimeMessageTask.Stop();
            }
            
            _timeMessage.text = string.Empty;
        }
        #endregion

        void ResetAllMessage()
        {
            Debug.Log("ResetAllMessage");

            // Resets all three channels; it runs on inactivation, on game-data reset and on return
            // to the main menu.
            ResetGameMessage();
            ResetLevelMessage();
            ResetTimeMessage();
        }

        protected override void OnResetGameData(ResetGameDataCommand command)
        {
            base.OnResetGameData(command);
            
            ResetAllMessage();
        }

        protected override void OnLevelStartReady(LevelStartReadyEvent data)
        {
            base.OnLevelStartReady(data);
            
            // Game messages start only at the End phase of level-start readiness; other phases are
            // ignored.
            if (data.State == LevelStartReadyEventState.End) {
                _gameMessageCoroutine = StartCoroutine(StartGameMessage());
            }
        }

        protected override void OnLevelEndReady(LevelEndReadyEvent data)
        {
            base.OnLevelEndReady(data);

            // At the start of level-end readiness, game messages are paused and kept for later,
            // while level and time messages are discarded.
            if (data.State == LevelEndReadyEventState.Start) {
                PauseGameMessage();
                ResetLevelMessage();
                ResetTimeMessage();
            }
        }

        protected override void OnGameStatusGameToMainMenuChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusGameToMainMenuChanged(data);

            // Everything is reset before ExecuteClose, so no message task outlives the return to
            // the main menu.
            ResetAllMessage();
            ExecuteClose();
        }

        protected override void OnGameStatusNormalChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusNormalChanged(data);

            // 게임 처음 시작했을 때
            if (!BaseGameMessageUI.IsActive) {
                BaseGameMessageUI.IsActive = true;
            }

            // Every return to Normal runs StartGameMessage, which resumes or restarts the
            // scheduler, and the level and time messages resume alongside it.
            _gameMessageCoroutine = StartCoroutine(StartGameMessage());

            UnpauseLevelMessage();
            UnpauseTimeMessage();
        }

        protected override void OnGameStatusEventChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusEventChanged(data);

            // Event status pauses game and level messages but leaves the time message running.
            PauseGameMessage();
            PauseLevelMessage();
        }

        protected override void OnGameStatusPopupChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusPopupChanged(data);

            // Coming from Event or Popup, nothing more is paused here, so a time message that
            // Event left running keeps running during the popup.
            if (data.PrevStatus != GameStatus.Event && data.PrevStatus != GameStatus.Popup) {
                PauseGameMessage();
                PauseLevelMessage();
                PauseTimeMessage();
            }
        }
    }
}
