/*
 * Builds a story-review screen from the dialogue database. At Initialize it walks every
 * conversation whose title contains "Quest/" and turns each linked entry chain into a stone's list
 * of speaker lines. It groups stones into quests by the first two underscore-separated parts of
 * their title, and groups quests into chapters by each quest's Chapter field, keeping the result
 * in _chapterDialogueDict. A QuestElement wraps one quest toggle and counts cleared stones from
 * the quest log. Assigning it to a StoneDialogueReviewInterface turns each cleared stone into one
 * rich-text page, shown one at a time with wrapping left and right buttons.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using TMPro;
using uFrame.Kernel;
using UiControls;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Welravia
{
public class BaseStoryReviewUIView : BaseStoryReviewUIViewBase
{




    #region Structs and Classes

    /// <summary>
    /// One spoken line: the speaker's display name, or the literal "Narration" set by
    /// BuildStoneDialogue, and the line text already chosen as localized or plain.
    /// </summary>
    protected struct DialogueElement
    {
        public string actorName;
        public string dialogueText;

        public DialogueElement(string actor, string text)
        {
            actorName = actor;
            dialogueText = text;
        }

    };
    
    
    /// <summary>
    /// Lines of one stone in the order they were reached along the entry chain; questFullName is
    /// the title of the chain's head entry and is what quests are grouped and sorted by.
    /// </summary>
    protected class StoneDialogue
    {
        public string questFullName;
        public List<DialogueElement> dialogueElementList;

        public StoneDialogue()
        {
            dialogueElementList = new List<DialogueElement>();
        }
    };

    /// <summary>
    /// Stones sharing one questMainName key; questMainName is also the quest name passed to
    /// QuestLog, so quest entry n stands for stoneDialogueList[n - 1] once the list is sorted.
    /// </summary>
    protected class QuestDialogue
    {
        public string questMainName;
        public string questTitle;
        public int questEventNum;
        public List<StoneDialogue> stoneDialogueList;
        
        public QuestDialogue()
        {
            stoneDialogueList = new List<StoneDialogue>();
        }
    }

    /// <summary>
    /// Quests whose Chapter quest field holds the same integer.
    /// </summary>
    protected class ChapterDialogue
    {
        public List<QuestDialogue> questDialogueList;

        public ChapterDialogue()
        {
            questDialogueList = new List<QuestDialogue>();
        }
    }

    
    
    /// <summary>
    /// Binds one quest toggle to a QuestDialogue and keeps the stone counts that the review panel
    /// pages through.
    /// </summary>
    protected class QuestElement
    {
        public int stoneCompletedCount;
        public int stoneMaxCount;
        
        private GameObject _gameObject; 
        public Toggle _elementToggle;
        private TextMeshProUGUI _questTitle;
        private QuestDialogue _questDialogueInfo;

        /// <summary>
        /// The toggle must have a child named TextName holding a TextMeshProUGUI, or the lookup
        /// fails.
        /// </summary>
        public QuestElement(Toggle elementToggle)
        {
            _elementToggle = elementToggle;
            _gameObject = elementToggle.gameObject;
            _questTitle = elementToggle.gameObject.transform.Find("TextName").GetComponent<TextMeshProUGUI>();
            
            LocalizeUI();
        }

        public QuestDialogue QuestDialogue
        {
            get => _questDialogueInfo;
            // Assigning null hides and disables the row. Otherwise the counts are reset and
            // recomputed from the quest log: Unassigned masks the title with ??? and blocks
            // selection, Success counts every stone, and Active counts quest entries whose state
            // is Success. Any other state keeps the toggle's current interactable flag and title
            // text and leaves zero completed stones.
            set
            {
                _questDialogueInfo = value;
                if (_questDialogueInfo == null)
                {
                    _elementToggle.interactable = false;
                    _gameObject.SetActive(false);
                }
                else
                {
                    stoneMaxCount = 0;
                    stoneCompletedCount = 0;
                    
                    var questState =  QuestLog.GetQuestState(_questDialogueInfo.questMainName);
                    
                    _gameObject.SetActive(true);

                    stoneMaxCount = _questDialogueInfo.stoneDialogueList.Count;
                    switch (questState)
                    {
                        case QuestState.Unassigned:
                            _elementToggle.interactable = false;
                            _questTitle.text = "???";
                            break;
                        case QuestState.Success:
                            _elementToggle.interactable = true;
                            _questTitle.text = _questDialogueInfo.questTitle;
                            stoneCompletedCount = _questDialogueInfo.stoneDialogueList.Count;
                            break;
                        case QuestState.Active:
                            _elementToggle.interactable = true;
                            _questTitle.text = _questDialogueInfo.questTitle;
                            for (int i = 0; i < stoneMaxCount; ++i)
                            {
                                // Quest entries are numbered from 1, so entry i + 1 stands for
                                // stone i. Example: three stones with entries 1 and 3 successful
                                // give stoneCompletedCount 2.
                                var entryState = QuestLog.GetQuestEntryState(_questDialogueInfo.questMainName, i + 1); 
                                if(entryState == QuestState.Success)
                                    ++stoneCompletedCount;        
                            }
                            break;
                    }
                }
            }
        }

        public void LocalizeUI()
        {
            ResourceManager.Instance.SetTextStyleFromLocalization(_questTitle,
                GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_StoryReview_Content_QuestTitle);
        }
    }
    
    
    /// <summary>
    /// Review panel for one quest: builds one rich-text page per cleared stone and moves between
    /// them. _curPageIndex is 1-based; page n shows _stoneDialogueArray[n - 1].
    /// </summary>
    protected class StoneDialogueReviewInterface
    {
        /// <summary>
        /// TextMeshPro rich-text tags wrapped around narration, speaker names and spoken lines;
        /// names get their own colour so they stand apart from the lines below them.
        /// </summary>
        private const string _TextColorStartTag_Narration = "<color=black>";
        private const string _TextColorStartTag_Actor = "<color=#420000FF>";
        private const string _TextColorStartTag_ActorScript = "<color=black>";
        private const string _TextColorEndTag = "</color>";
        
        GameObject _dialoguePanel;
        TextMeshProUGUI _stoneDialogueText;
        ScrollRect _textScrollRect;
        /// <summary>
        /// Holds the built page strings; GenerateStoneDialogueText writes one per cleared stone,
        /// starting at index 0.
        /// </summary>
        string[] _stoneDialogueArray;
        
        Transform _pageIndicator;
        Button _pageLeftButton;
        Button _pageRightButton;
        TextMeshProUGUI _pageIndexText;
        int _curPageIndex;

        StringBuilder _sb;
        QuestElement _questElement;

        /// <summary>
        /// Looks up the scroll view, text and page-indicator children by fixed paths under the
        /// given panel; the indicator stays hidden until pages are generated.
        /// </summary>
        public StoneDialogueReviewInterface(GameObject gameObject)
        {
            _dialoguePanel = gameObject;
            _textScrollRect = gameObject.transform.Find("ScrollViewDialogue").GetComponent<ScrollRect>();
            _stoneDialogueText = gameObject.transform.Find("ScrollViewDialogue/Viewport/Content/TextDialogue").GetComponent<TextMeshProUGUI>();
            
            _pageIndicator = gameObject.transform.Find("PageIndicator");
            _pageLeftButton = _pageIndicator.Find("ButtonLeft").GetComponent<Button>();
            _pageRightButton = _pageIndicator.Find("ButtonRight").GetComponent<Button>();
            _pageIndexText = _pageIndicator.Find("TextPageIndex").GetComponent<TextMeshProUGUI>();
            _pageIndicator.gameObject.SetActive(false);
            
            _pageLeftButton.onClick.AddListener(()=> OnStonePageLeftClicked());
            _pageRightButton.onClick.AddListener(()=> OnStonePageRightClicked());
            
            _stoneDialogueArray = new string[10];
            _sb = new StringBuilder();
            
            _curPageIndex = 1;
        }
        
        public QuestElement QuestElement
        {
            get => _questElement;
            // The page index must go back to 1 before generating, because
            // GenerateStoneDialogueText writes the n/total label from it; page 1 is then shown
            // with the scroll at the top.
            set
            {
                _questElement = value;
                _curPageIndex = 1;
                _dialoguePanel.SetActive(true);
                GenerateStoneDialogueText();
                ShowStoneDialogue(_curPageIndex);
            }
        }


        /// <summary>
        /// Stones are paged in list order, so the first stoneCompletedCount entries of the sorted
        /// stone list become pages. A blank line separates every change of speaker, and a speaker's
        /// name is written only on the first line or when the speaker changes; narration never gets
        /// a name line. Example: lines by A, A, Narration, B give A's name, two A lines, a blank,
        /// the narration, a blank, B's name and B's line.
        /// </summary>
        protected void GenerateStoneDialogueText()
        {
            // 스톤이 클리어 된 갯수 만 큼 대사 프리 텍스트가 만들어 진다.
            if (_stoneDialogueArray.Length < _questElement.stoneCompletedCount)
                _stoneDialogueArray = new string[_questElement.stoneCompletedCount];
            for (int i = 0; i < _questElement.stoneCompletedCount; ++i)
            {
                // Previous line's speaker within this stone; it starts as null on every page, so
                // the first non-narration speaker always gets a name line.
                string actorBuffer = null;
                _sb.Clear();

                var dialogueElementList = _questElement.QuestDialogue.stoneDialogueList[i].dialogueElementList;
                for (int j = 0; j < dialogueElementList.Count; ++j)
                {
                    DialogueElement dialogueElement = dialogueElementList[j];
                    if (string.Equals(dialogueElement.actorName, "Narration"))
                    {
                        if (!string.IsNullOrEmpty(actorBuffer) && !string.Equals(actorBuffer, dialogueElement.actorName))
                            _sb.AppendLine();
                        
                        _sb.Append(_TextColorStartTag_Narration);
                        _sb.Append(dialogueElement.dialogueText);
                        _sb.Append(_TextColorEndTag);
                        _sb.AppendLine();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(actorBuffer) && !string.Equals(actorBuffer, dialogueElement.actorName))
                            _sb.AppendLine();

                        // True on the first line of a page or when the speaker differs from the
                        // previous line.
                        if (string.IsNullOrEmpty(actorBuffer) || 
                            !string.IsNullOrEmpty(actorBuffer) && !string.Equals(actorBuffer, dialogueElement.actorName))
                        {
                            _sb.Append(_TextColorStartTag_Actor);
                            _sb.Append(dialogueElement.actorName);
                            _sb.Append(_TextColorEndTag);
                            _sb.AppendLine();
                        }

                        _sb.Append(_TextColorStartTag_ActorScript);
                        _sb.Append(dialogueElement.dialogueText);
                        _sb.Append(_TextColorEndTag);
                        _sb.AppendLine();
                    }

                    actorBuffer = dialogueElement.actorName;
                }
                _stoneDialogueArray[i] = _sb.ToString();
            }
            
            _pageIndicator.gameObject.SetActive(true);
            _pageIndexText.text = $"{_curPageIndex}/{this._questElement.stoneCompletedCount}";
        }

        /// <summary>
        /// pageIndex is 1-based. Stopping the scroll's inertia before setting the normalized
        /// position to 1 keeps the new page at its top instead of drifting with the old page's
        /// motion.
        /// </summary>
        protected void ShowStoneDialogue(int pageIndex)
        {
            _stoneDialogueText.text = pageIndex <= _questElement.stoneCompletedCount
                ? _stoneDialogueArray[pageIndex - 1]
                : string.Empty;
            
            _textScrollRect.StopMovement();
            _textScrollRect.verticalNormalizedPosition = 1;
        }

        protected void OnStonePageLeftClicked()
        {
            Debug.LogFormat("{0} -> {1} : ", _curPageIndex, (_curPageIndex - 1));
            Debug.LogFormat("stoneCompletedCount : {0}", _questElement.stoneCompletedCount);
            // Wraps around: stepping left from page 1 lands on the last page, so with 3 cleared
            // stones repeated clicks go 1, 3, 2, 1.
            if (_curPageIndex - 1 < 1)
                _curPageIndex = Mathf.Max(1, _questElement.stoneCompletedCount);
            else
                --_curPageIndex;
            _pageIndexText.text = $"{_curPageIndex}/{this._questElement.stoneCompletedCount}";
            
            ShowStoneDialogue(_curPageIndex);
        }
        
        protected void OnStonePageRightClicked()
        {
            Debug.LogFormat("{0} -> {1} : ", _curPageIndex, (_curPageIndex + 1));
            Debug.LogFormat("stoneCompletedCount : {0}", _questElement.stoneCompletedCount);
            // Wraps the other way: with 3 cleared stones, a click on page 3 goes back to page 1.
            if (_curPageIndex + 1 > _questElement.stoneCompletedCount)
                _curPageIndex = 1;
            else
                ++_curPageIndex;
            _pageIndexText.text = $"{_curPageIndex}/{this._questElement.stoneCompletedCount}";
            
            ShowStoneDialogue(_curPageIndex);
        }

        
        public void LocalizeUI()
        {
            ResourceManager.Instance.SetTextStyleFromLocalization(_stoneDialogueText,
                GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_StoryReview_Popup_Dialogue);
        }
        
        /// <summary>
        /// Clears the text and hides the page indicator but leaves the panel itself active.
        /// </summary>
        public void Reset()
        {
            _pageIndicator.gameObject.SetActive(false);
            _stoneDialogueText.text = string.Empty;
        }
    }

        
    #endregion


    /// <summary>
    /// Extraction runs here, once per Initialize, so the chapter data reflects the dialogue
    /// database at that point.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        
        BaseStoryReviewUI.PopupType = PopupType.OnScreen;

        ExtractDialogueDataFromDialogueDB();
    }


    protected override void SubscribeEvent()
    {
        base.SubscribeEvent();

        // Each OpenStoryReviewUICommand opens this view; DisposeWith ends the subscription
        // together with the view.
        this.OnEvent<OpenStoryReviewUICommand>().Subscribe(_ =>
        {
            ExecuteShow();
        }).DisposeWith(this);
    }


    /// <summary>
    /// Chapter number, read from each quest's Chapter field, mapped to its quests; cleared and
    /// rebuilt by ExtractDialogueDataFromDialogueDB.
    /// </summary>
    protected Dictionary<int, ChapterDialogue> _chapterDialogueDict = new Dictionary<int, ChapterDialogue>();
    
    /// <summary>
    /// Stones from all matching conversations are gathered into one list first, in database order,
    /// because quests and chapters can only be formed once every stone's title is known; the local
    /// quest dictionary lives only for this pass.
    /// </summary>
    protected virtual void ExtractDialogueDataFromDialogueDB()
    {
        Debug.Log("ExtractDialogueDataFromDialogueDB");
        _chapterDialogueDict.Clear();
        
        List<StoneDialogue> stoneDialogueList = new List<StoneDialogue>();
        Dictionary<string, QuestDialogue> questDialogueDict = new Dictionary<string, QuestDialogue>();

        for (int i = 0; i < DialogueManager.MasterDatabase.conversations.Count; i++)
        {
            var conversation = DialogueManager.MasterDatabase.conversations[i];

            // Only conversations whose title contains Quest/ are read; all others are skipped.
            if (!conversation.Title.Contains("Quest/"))
                continue;
            
            DialogueEntry firstDialogueEntry = conversation.GetFirstDialogueEntry();
            BuildStoneDialogue(firstDialogueEntry, stoneDialogueList);
        }
        
        BuildQuestDialogue(stoneDialogueList, questDialogueDict);
        BuildChapterDialogue(questDialogueDict);
        Debug.LogFormat("StoryReviewDataExtract. Chater : {0}, Quest : {1}, Stone : {2}", _chapterDialogueDict.Count, questDialogueDict.Count, stoneDialogueList.Count);
    }

    
    /// <summary>
    /// 다이얼로그 DB 에서 스토리 리뷰용 데이터로 파싱.
    /// Ex.
    /// Quest/1-1_1
    ///         - NARRATION
    ///         - NARRATION
    ///         - STONE1_0001
    ///         - NARRATION
    ///         - STONE1_0002
    ///         - NARRATION
    ///          .
    ///          .
    ///         - STONE1_0054
    /// Quest/1-2_1
    ///         - NARRATION
    ///         - NARRATION
    ///         - STONE1_0055
    ///         - NARRATION
    ///         - STONE1_0056
    ///         - NARRATION
    ///          .
    ///          .
    ///         - STONE1_0112
    ///  
    /// </summary>
    /// <param name="firstDialogueEntry">다이얼로그 DB 에서 퀘스트 넘버 값(1-1)을 기준으로 가져온 첫 번째 엔트리.</param>
    /// <param name="stoneDialogueList">첫 번째 엔트리로부터 그와 연결된 모든 스톤과 스톤 대사들.</param>
    private void BuildStoneDialogue(DialogueEntry firstDialogueEntry, List<StoneDialogue> stoneDialogueList)
    {
        Debug.Log("Build StoneDialogue");
        // Each outgoing link of the start entry is either a group, searched recursively in the
        // same way, or the head of one stone.
        for (int linkIndex = 0; linkIndex < firstDialogueEntry.outgoingLinks.Count; ++linkIndex)
        {
            DialogueEntry entry = DialogueManager.MasterDatabase.GetDialogueEntry(firstDialogueEntry.outgoingLinks[linkIndex]);

            if (entry.isGroup) //NARRATION 그룹과 같이, 그룹으로 묶인 대사들 순회.
            {
                BuildStoneDialogue(entry, stoneDialogueList);
            }
            else
            {
                StoneDialogue stoneDialogueElement = new StoneDialogue();

                // The stone is named after its head entry; every line after it is taken by
                // following the chain.
                stoneDialogueElement.questFullName = entry.Title;
                Debug.Log("entry title : " + entry.Title);
                // Only the first outgoing link is followed, so a branching chain keeps just its
                // first branch after logging a warning; the stone ends at an entry with no links.
                while (entry.outgoingLinks.Count != 0)
                {
                    if(entry.outgoingLinks.Count > 1)
                        Debug.LogWarning("extract exception : more dialogue links / " + entry.Title);
                    entry = DialogueManager.MasterDatabase.GetDialogueEntry(entry.outgoingLinks.First());

                    // Localized text wins when present; entries with no text in either form are
                    // skipped without ending the chain, since entry has already moved forward.
                    string dialogueContext = !string.IsNullOrEmpty(entry.LocalizedDialogueText)
                        ? entry.LocalizedDialogueText
                        : entry.DialogueText;
                    
                    if (string.IsNullOrEmpty(dialogueContext))
                        continue;

                    // Lines with no actor found or with actor ID 999 are labelled Narration, the
                    // exact string the page builder checks for.
                    var actor = DialogueManager.MasterDatabase.GetActor(entry.ActorID);
                    var actorName = actor != null && entry.ActorID != 999
                        ? actor.LocalizedName
                        : "Narration";

                    stoneDialogueElement.dialogueElementList.Add(new DialogueElement(actor: actorName,
                        text: dialogueContext));
                }
                stoneDialogueList.Add(stoneDialogueElement);
            }
        }
    }
    
    /// <summary>
    /// Stone 의 QuestName 값으로 그룹화 한다.
    /// 이를 통해 퀘스트에 연관된 스톤과 대사들을 가시화 시킨다.
    /// </summary>
    /// <param name="stoneDialogueList">구성된 스톤과 대사들.</param>
    /// <param name="questDialogueDict">스톤 QuestFullName 의 일치하는 키 값 별(문자열 분석으로 추측) 스톤들.이를 통해 퀘스트를 유추할 수 있다.</param>
    private void BuildQuestDialogue(List<StoneDialogue> stoneDialogueList, Dictionary<string, QuestDialogue> questDialogueDict)
    {
        Debug.Log("Build QuestDialogue");
        for (int stoneIndex = 0; stoneIndex < stoneDialogueList.Count; ++stoneIndex)
        {
            // The first two underscore-separated parts form the quest key; for example a stone
            // titled A_2_5 joins quest A_2 with questEventNum 2. Titles without an underscore are
            // logged and left out of every quest.
            string[] split = stoneDialogueList[stoneIndex].questFullName.Split('_');
            if (split.Length < 2)
            {
                Debug.LogError("questFullName : " + stoneDialogueList[stoneIndex].questFullName); 
                continue;
            }
            string questMainName = $"{split[0]}_{split[1]}";

            if (!questDialogueDict.ContainsKey(questMainName))
                questDialogueDict.Add(questMainName, new QuestDialogue());

            // These fields are rewritten with the same values for every stone of the quest;
            // int.Parse throws if the second part is not a whole number, and the exception leaves
            // ExtractDialogueDataFromDialogueDB.
            questDialogueDict[questMainName].questEventNum = int.Parse(split[1]);
            questDialogueDict[questMainName].questMainName = questMainName;
            // The title shown on the quest toggle comes from the quest's localized EventName
            // field.
            questDialogueDict[questMainName].questTitle = DialogueLua.GetLocalizedQuestField(questMainName, "EventName").AsString;
            questDialogueDict[questMainName].stoneDialogueList.Add(stoneDialogueList[stoneIndex]);
        }
    }

    private void BuildChapterDialogue(Dictionary<string, QuestDialogue> questDialogueDict)
    {
        Debug.Log("Build ChapterDialogue");
        foreach (var questDialoguePair in questDialogueDict)
        {
            // Quests are grouped by their integer Chapter field, read with the same key used for
            // the quest log.
            int chapter = DialogueLua.GetQuestField(questDialoguePair.Key, "Chapter").AsInt;
            if (!_chapterDialogueDict.ContainsKey(chapter))
                _chapterDialogueDict.Add(chapter, new ChapterDialogue());
            
            _chapterDialogueDict[chapter].questDialogueList.Add(questDialoguePair.Value);
        }

        foreach (var chapterDialoguePair in _chapterDialogueDict)
        {
            for (int i = 0; i < chapterDialoguePair.Value.questDialogueList.Count; ++i)
            {
                // Stones are sorted by title string within each quest, which fixes both the page
                // order and the stone-to-entry mapping used for Active quests; string order
                // matches numeric order only for equal-width numbers, such as 0009 before 0010.
                chapterDialoguePair.Value.questDialogueList[i].stoneDialogueList.Sort((x, y) =>
                    x.questFullName.CompareTo(y.questFullName));
            }
        }
    }


}
}
