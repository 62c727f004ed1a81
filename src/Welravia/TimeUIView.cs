/*
 * Keeps a time panel in step with Dialogue System Lua state: it tracks the date of the current
 * quest entry, the date of the next one and the level the next entry takes place in. On level
 * start it uses these to decide whether to show a date change. Initialize builds a dictionary of
 * quest items keyed by QuestGameOrder. Game load, quest end, IAP quest events and debug events
 * then recompute _curQuestDateTime, _nextQuestDateTime and _nextStoneLevelName from the
 * LastSavedQuestFullName and CurQuestDate variables. OnLevelStartReady reads those fields, updates
 * the texts, publishes TimeChangedEvent and ShowTimeMessageCommand, and stores the shown date back
 * into CurQuestDate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.IOC;
using UniRx;
using PixelCrushers.DialogueSystem;
using Lua = PixelCrushers.DialogueSystem.Lua;
using GameDataEditor;
using UnityEngine.Assertions;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Welravia
{
  public class TimeUIView : TimeUIViewBase
  {
    private Button _timelineUIButton;
    private Image _timelineUIButtonImage;
    private TextMeshProUGUI _levelName;
    private TextMeshProUGUI _questDate;

    //Stone의 진행: 그임의 Stone 다음 Stone을 진행해야함
    //따라서 TimeUI의 Stone은 항상 LastSavedQuestFullName의 Stone의 다음 Stone이 나오는게 맞음
    private string _nextStoneLevelName;
    /// <summary>
    /// Quest items keyed by their QuestGameOrder field, filled once in Initialize; the next-quest
    /// getters return MinValue or null when a looked-up order is missing here.
    /// </summary>
    private Dictionary<int, Item> _questInOrderOfGameDict = new Dictionary<int, Item>();
    /// <summary>
    /// DateTime.MinValue stands for "no date known"; IsTimeChanged treats a MinValue next date as
    /// no change.
    /// </summary>
    private DateTime _curQuestDateTime = DateTime.MinValue;
    private DateTime _nextQuestDateTime = DateTime.MinValue;
    /// <summary>
    /// Set to true after a load or an IAP state change and cleared after the first full time
    /// message on level start. While true, the message names the date and level; once false,
    /// ShowTimeMessage reports only the span between the two dates.
    /// </summary>
    private bool _shouldShowTimeMessage = true;

    protected override void Awake()
    {
      base.Awake();
      UnityEngine.Debug.Log("Awake");

      // Transform.Find looks up direct children by name, so these child objects must exist under
      // uiContainer, or GetComponent on a null result throws.
      _timelineUIButton = uiContainer.transform.Find("ButtonTimeline").GetComponent<Button>();
      _timelineUIButtonImage = _timelineUIButton.GetComponent<Image>();
      _levelName = uiContainer.transform.Find("TextLevelName").GetComponent<TextMeshProUGUI>();
      _questDate = uiContainer.transform.Find("TextQuestDate").GetComponent<TextMeshProUGUI>();
      // Stays empty until SetQuestDate or the debug handler writes a date.
      _questDate.text = string.Empty;
    }

    public override void Bind()
    {
      base.Bind();

      this.BindButtonToHandler(_timelineUIButton, OnTimelineUIButtonClicked);
    }

    protected override void SubscribeEvent()
    {
      base.SubscribeEvent();

      // Fires when an IAP quest event starts or ends; swaps the button sprite and reloads the date
      // fields.
      OnEvent<IAPQuestEventEvent>().Subscribe(OnIAPQuestEvent).DisposeWith(this);
      // Overwrites only the next date; _nextStoneLevelName is left as it was, so IsTimeChanged
      // still compares against the previously computed stone.
      OnEvent<SetNextQuestDateCommand>().Subscribe(a => _nextQuestDateTime = a.NextQuestDateTime).DisposeWith(this);
      OnEvent<StartShowTimeMessageCommand>().Subscribe(_ => ShowTimeMessage()).DisposeWith(this);
      // Debug builds only, and only for changes of the Event condition type.
      if (Debug.isDebugBuild)
      {
        OnEvent<EventConditionDataChangedFromDebugEvent>()
        .Where(a => a.EventConditionType == EventConditionType.Event)
        .Subscribe(OnEventConditionDataChangedFromDebugEvent)
        .DisposeWith(this);
      }
    }

    protected override void Initialize()
    {
      base.Initialize();
      UnityEngine.Debug.Log("Initialize");
      BuildQuestInOrderOfGameDict();
    }

    #region TimeUI Event
    void OnTimelineUIButtonClicked()
    {
      UnityEngine.Debug.Log("OnTimelineUIButtonClicked");

      // While an IAP quest event runs, the button asks whether to return to the main story instead
      // of opening the timeline; confirming publishes ReturnToMainStoryCommand with IsCanceled
      // set.
      if (JHTools.IsOnIAPQuestEvent())
      {
        //묻고 복귀
        UnityEngine.Debug.Log("OnIAPEvent");
        this.Publish(new ShowModalPopupCommand()
        {
          Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_TimeUI_ReturnMainStory_Header),
          Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_TimeUI_ReturnMainStory_Description),
          YesDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_TimeUI_ReturnMainStory_ReturnButton),
          YesCallback = () =>
        {
          this.Publish(new ReturnToMainStoryCommand() { IsCanceled = true });
        },
          NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close)
        });
      }
      else
      {
        //타임라인
        this.Publish(new OpenTimelineUICommand());
      }
    }
    #endregion

    #region Build QuestInOrderOfGame Dict
    private void BuildQuestInOrderOfGameDict()
    {
      UnityEngine.Debug.Log("BuildQuestInOrderOfGameDict");

      List<Item> questList = new List<Item>();
      // Any item whose name contains "Quest" (case-sensitive) counts as a quest here.
      questList = DialogueManager.MasterDatabase.items.FindAll(item => item.Name.Contains("Quest"));
      // Ascending by QuestGameOrder; List.Sort is unstable, so among items sharing an order, which
      // comes first is not fixed.
      questList.Sort((a, b) => a.LookupInt("QuestGameOrder").CompareTo(b.LookupInt("QuestGameOrder")));

      for (int a = 0; a < questList.Count; a++)
      {
        // On a duplicate QuestGameOrder the first item reached is kept and the rest are skipped.
        if (!_questInOrderOfGameDict.ContainsKey(questList[a].LookupInt("QuestGameOrder")))
          _questInOrderOfGameDict.Add(questList[a].LookupInt("QuestGameOrder"), questList[a]);
      }
    }
    #endregion

    // 퀘스트 엔트리에서 다음 퀘스트 날짜, 다음 스톤 정보등을 얻어내기 위해
    // 다음 퀘스트 엔트리를 구함
    private DateTime GetNextQuestDateTime()
    {
      // Two cases. With no saved quest, or a completed one, it reads Entry_1_Date of the next
      // quest in game order. Otherwise it reads the following entry of the saved quest: a saved
      // quest at entry 2 gives Entry_3_Date. Any missing key or empty date returns MinValue.
      UnityEngine.Debug.Log("GetNextQuestDateTime");

      string lastSavedQuestFullName = DialogueLua.GetVariable("LastSavedQuestFullName").AsString;
      EventDetailInfo lastSavedQuestInfo = null;
      UnityEngine.Debug.Log("lastSavedQuestFullName : " + lastSavedQuestFullName);

      if (!lastSavedQuestFullName.IsNullOrEmptyOrNil())
      {
        lastSavedQuestInfo = new EventDetailInfo(lastSavedQuestFullName);
      }

      string nextQuestDate = null;
      //게임 처음이거나 퀘스트가 끝났을 때
      if (lastSavedQuestFullName.IsNullOrEmptyOrNil() || lastSavedQuestInfo.IsCompleted())
      {
        UnityEngine.Debug.Log("this is last entry");

        //현재 퀘스트의 마지막 엔트리를 하고 있거나,
        //최초 기동이라면 -> LastSavedQuestFullName이 설정이 되어 있지 않기 때문에
        // 레벨 최초 퀘스트로 잡고 다음 퀘스트를 구함
        int curLevelGameOrder = lastSavedQuestFullName.IsNullOrEmptyOrNil() ? 0 : DialogueLua.GetQuestField(lastSavedQuestInfo.MainName, "QuestGameOrder").AsInt;
        int nextQuestGameOrder = GetNextQuestGameOrder(curLevelGameOrder);
        UnityEngine.Debug.Log("nextQuestGameOrder : " + nextQuestGameOrder);

        if (!_questInOrderOfGameDict.ContainsKey(nextQuestGameOrder))
        {
          Debug.LogError("questInOrderOfGameDict doesn't contain this key : " + nextQuestGameOrder);
          return DateTime.MinValue;
        }

        string nextQuestMainName = _questInOrderOfGameDict[nextQuestGameOrder].Name;// 다음 퀘스트 이름

        nextQuestDate = DialogueLua.GetQuestField(nextQuestMainName, "Entry_1_Date").AsString;
        UnityEngine.Debug.Log("nextQuestDate : " + nextQuestDate);

        if (nextQuestDate.IsNullOrEmptyOrNil())
        {
          UnityEngine.Debug.Log("nextQuestDate is null or empty or nil");
          return DateTime.MinValue;
        }
      }
      else
      {
        UnityEngine.Debug.Log("this is not last entry");

        //다음 퀘스트의 날짜를 구함
        int nextEntryNum = lastSavedQuestInfo.EntryNum + 1;
        UnityEngine.Debug.Log("nextEntryNum : " + nextEntryNum);
        nextQuestDate = DialogueLua.GetQuestField(lastSavedQuestInfo.MainName, "Entry_" + nextEntryNum + "_Date").AsString;
        UnityEngine.Debug.Log("nextQuestDate : " + nextQuestDate);
        if (nextQuestDate.IsNullOrEmptyOrNil())
        {
          UnityEngine.Debug.Log("nextQuestDate is null or empty or nil");
          return DateTime.MinValue;
        }
      }

      // Parsed with the invariant culture; a date string in another format makes
      // Convert.ToDateTime throw a FormatException.
      return Convert.ToDateTime(nextQuestDate, CultureInfo.InvariantCulture);
    }

    private string GetNextStoneLevelName()
    {
      // Follows the same two cases as GetNextQuestDateTime but reads Entry_n_Level. It returns
      // null when the next quest is missing, is chapter 100 or has no level.
      UnityEngine.Debug.Log("GetNextStoneLevelName");

      string lastSavedQuestFullName = DialogueLua.GetVariable("LastSavedQuestFullName").AsString;
      EventDetailInfo lastSavedQuestInfo = null;
      UnityEngine.Debug.Log("lastSavedQuestFullName : " + lastSavedQuestFullName);

      if (!lastSavedQuestFullName.IsNullOrEmptyOrNil())
      {
        lastSavedQuestInfo = new EventDetailInfo(lastSavedQuestFullName);
      }

      string nextStoneLevelName = null;
      //게임 처음이거나 퀘스트가 끝났을 때
      if (lastSavedQuestFullName.IsNullOrEmptyOrNil() || lastSavedQuestInfo.IsCompleted())
      {
        UnityEngine.Debug.Log("this is last entry");

        int curLevelGameOrder = lastSavedQuestFullName.IsNullOrEmptyOrNil() ? 0 : DialogueLua.GetQuestField(lastSavedQuestInfo.MainName, "QuestGameOrder").AsInt;
        int nextQuestGameOrder = GetNextQuestGameOrder(curLevelGameOrder);
        UnityEngine.Debug.Log("nextQuestGameOrder : " + nextQuestGameOrder);

        if (!_questInOrderOfGameDict.ContainsKey(nextQuestGameOrder))
        {
          Debug.LogError("questInOrderOfGameDict doesn't contain this key : " + nextQuestGameOrder);
          return null;
        }

        // GetNextQuestGameOrder skips chapter 100 quests, but when none remain it returns cur+1
        // unchanged, which can still land on one; this catches that case.
        if (_questInOrderOfGameDict[nextQuestGameOrder].LookupInt("Chapter") == 100)
        {
          Debug.LogWarning("nextQuestGame is experimentJournal. nextQuestGameOrder : " + nextQuestGameOrder);
          return null;
        }

        string nextQuestMainName = _questInOrderOfGameDict[nextQuestGameOrder].Name;
        nextStoneLevelName = DialogueLua.GetQuestField(nextQuestMainName, "Entry_1_Level").AsString;
      }
      else
      {
        UnityEngine.Debug.Log("this is not last entry");

        int nextEntryNum = lastSavedQuestInfo.EntryNum + 1;
        UnityEngine.Debug.Log("nextEntryNum : " + nextEntryNum);
        nextStoneLevelName = DialogueLua.GetQuestField(lastSavedQuestInfo.MainName, "Entry_" + nextEntryNum + "_Level").AsString;
      }

      if (nextStoneLevelName.IsNullOrEmptyOrNil())
      {
        Debug.LogError("stoneInfo is null or empty or nill. There must be text here");
        return null;
      }

      UnityEngine.Debug.Log("nextstoneLevel : " + nextStoneLevelName);
      return nextStoneLevelName;
    }

    private int GetNextQuestGameOrder(int curQuestGameOrder)
    {
      // Finds the smallest key at or above cur+1 whose Chapter is not 100. With keys 1, 2 (chapter
      // 100) and 3, cur=1 yields 3. If no such key exists, cur+1 is returned as is and may not be
      // a key, which the callers log as an error.
      int nextQuestGameOrder = curQuestGameOrder + 1;

      foreach (int a in _questInOrderOfGameDict.Keys.Where(k => k >= nextQuestGameOrder).OrderBy(k => k))
      {
        if (_questInOrderOfGameDict[a].LookupInt("Chapter") != 100)
        {
          nextQuestGameOrder = a;
          break;
        }
      }
      return nextQuestGameOrder;
    }

    #region ShowTimeMessage
    private void ShowTimeMessage()
    {
      // The message has two modes: with _shouldShowTimeMessage it shows year, month and current
      // location; otherwise it shows how far apart the current and next dates are.
      UnityEngine.Debug.Log("ShowTimeMessage");
      UnityEngine.Debug.LogFormat("curDateTime : {0}, nextDateTime : {1}", _curQuestDateTime, _nextQuestDateTime);

      string timeMessage = string.Empty;

      if (_shouldShowTimeMessage)        //현재 스톤을 다 깬 상태에서 들어온 경우, 현재 스톤의 날짜 정보가 가공되지 않도록 한다
      {
        // A pending time change shows the date being moved to instead of the date being left.
        DateTime datetime = (IsTimeChanged()) ? _nextQuestDateTime : _curQuestDateTime;
        // The location is looked up in the dialogue database by the CurLevelName variable, not by
        // _nextStoneLevelName.
        string stoneLevelName = DialogueLua.GetVariable("CurLevelName").AsString;

        timeMessage = string.Format("{0}{1} {2}{3}, {5}"
                                    , datetime.Year
                                    , AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Year) //"년" 
                                    , datetime.Month
                                    , AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Month)//"월" 
                                    , Environment.NewLine
                                    , DialogueManager.MasterDatabase.GetLocation(stoneLevelName).LocalizedName);
      }
      else
      {
        //timeSpan을 구해 다음 스톤이 잠긴 이유를 표시
        TimeSpan timeSpan = _nextQuestDateTime.Subtract(_curQuestDateTime);

        timeMessage = string.Format("{0}", GetFormattedElapsedTimeText(timeSpan));
      }

      UnityEngine.Debug.Log("timeMessage : " + timeMessage);
      this.Publish(new ShowTimeMessageCommand() { Message = timeMessage });
    }
    #endregion

    #region SetInfos
    private void SetQuestDate()
    {
      // The current date shows only on the first display with no time change; in every other case
      // the next date is shown, because that is the stone that can be played.
      if (_shouldShowTimeMessage && !IsTimeChanged())
      {
        //첫 시작 이거나 같은 스톤으로 갈 때 -> 갈 수 있는 스톤의 이벤트가 없기 때문에 
        _questDate.text = GetLocalizedQuestDate(_curQuestDateTime); //curStone이 아직 안깨진 stone이라는 가정하에 그 스톤의 첫 이벤트
      }
      else
      {
        //다른 스톤으로 바뀔 때 -> 갈 수 있는 스톤의 이벤트를 찾기 위해 nextQuest를 참조
        _questDate.text = GetLocalizedQuestDate(_nextQuestDateTime);
      }
    }

    private void SetLevelName()
    {
      // Same Lua variable that ShowTimeMessage and IsTimeChanged read, so all three agree on the
      // current stone.
      string curStoneLevelName = DialogueLua.GetVariable("CurLevelName").AsString;
      _levelName.text = DialogueManager.MasterDatabase.GetLocation(curStoneLevelName).LocalizedName;
    }

    private DateTime GetCurQuestDateTime()
    {
      // The CurQuestDate variable wins when set; on a fresh game it is empty, so the next quest
      // date is used, which is the first entry of the first playable quest.
      DateTime curQuestDateTime = DateTime.MinValue;

      string curQuestDate = DialogueLua.GetVariable("CurQuestDate").AsString;
      UnityEngine.Debug.Log("curQuestDate : " + curQuestDate);

      if (curQuestDate.IsNullOrEmptyOrNil())
      {
        curQuestDateTime = GetNextQuestDateTime();
      }
      else
      {
        curQuestDateTime = Convert.ToDateTime(curQuestDate, CultureInfo.InvariantCulture);
      }
      return curQuestDateTime;
    }

    private void SetCurQuestDateTime(DateTime datetime)
    {
      _curQuestDateTime = datetime;
      //현재 스톤의 첫 엔트리 날짜로 셋팅
      DialogueLua.SetVariable("CurQuestDate", _curQuestDateTime.ToString("d", CultureInfo.InvariantCulture));
    }
    #endregion

    #region Get FormattedLocalizedText

    private string GetFormattedElapsedTimeText(TimeSpan timeSpan)
    {
      int timeElapsed = 0;

      string timeUnit = string.Empty;
      string laterOrAgo = string.Empty;
      string timeMessage = string.Empty;

      UnityEngine.Debug.Log("timeSpan.days : " + timeSpan.Days);

      // TimeSpan.Days truncates toward zero, so a span of -1.5 days counts as 1 day here.
      int absTimeSpanDay = Mathf.Abs(timeSpan.Days);
      // Days 1-6 use days. Day 0 falls into the week branch and gives 0 weeks. For 7-29 days,
      // integer division gives whole weeks (20 days is 2). For 30-364 days it gives months of 30
      // days (45 days is 1), and from 365 days it gives whole years (800 days is 2).
      if (absTimeSpanDay > 0 && absTimeSpanDay < 7)
      {
        timeElapsed = absTimeSpanDay;

        timeUnit = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Day);
      }
      else if (absTimeSpanDay < 30)
      {
        timeElapsed = absTimeSpanDay / 7;

        timeUnit = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Week);
      }
      else if (absTimeSpanDay >= 30 && absTimeSpanDay < 365)
      {
        timeElapsed = absTimeSpanDay / 30;

        timeUnit = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_TimeMessage_MonthLater);
      }
      else if (absTimeSpanDay >= 365)
      {
        timeElapsed = absTimeSpanDay / 365;

        timeUnit = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Year);
      }

      // Only a positive day count reads as "later"; zero and negative spans both read as "ago".
      if (timeSpan.Days > 0)
      {
        laterOrAgo = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_TimeMessage_Later);
      }
      else
      {
        laterOrAgo = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_TimeMessage_Ago);
      }

      // Number, unit and direction are joined without spaces, so any spacing must come from the
      // localized texts.
      timeMessage = string.Format("{0}{1}{2}", timeElapsed, timeUnit, laterOrAgo);
      return timeMessage;
    }

    private string GetLocalizedQuestDate(DateTime questDate)
    {
      // The date 2020-03-05 renders as 2020, year text, space, 3, month text, space, 5, day text.
      string year = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Year);
      string month = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Month);
      string day = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Day);

      return string.Format("{0}{1} {2}{3} {4}{5}"
                           , questDate.Year, year
                           , questDate.Month, month
                           , questDate.Day, day);
    }
    #endregion

    private bool IsTimeChanged()
    {
      // The date counts as changed only when the next date is known, differs from the current one,
      // and the current stone is the next entry's stone. A null _nextStoneLevelName therefore
      // never matches.
      string curStoneLevelName = DialogueLua.GetVariable("CurLevelName").AsString;
      {
        //현재 보고 있는 스톤이 다음 스톤과 같고 날짜가 서로 다르다면
        return _nextQuestDateTime != DateTime.MinValue && _curQuestDateTime != _nextQuestDateTime && string.Equals(curStoneLevelName, _nextStoneLevelName);
      }
    }

    private DateTime GetQuestDateTime(string questMainName)
    {
      // Always the quest's first entry; used for IAP quests, whose date comes from their start.
      string questDate = DialogueLua.GetQuestField(questMainName, "Entry_1_Date").AsString;
      UnityEngine.Debug.Log("questDate : " + questDate);

      return Convert.ToDateTime(questDate, CultureInfo.InvariantCulture);
    }

    private string GetStoneLevelName(string questMainName)
    {
      string stoneLevelName = DialogueLua.GetQuestField(questMainName, "Entry_1_Level").AsString;
      UnityEngine.Debug.Log("stoneLevelName : " + stoneLevelName);

      return stoneLevelName;
    }

    #region Event Handler
    protected override void OnLevelStartReady(LevelStartReadyEvent data)
    {
      base.OnLevelStartReady(data);

      // Other LevelStartReady states leave the panel untouched.
      if (data.State == LevelStartReadyEventState.Start)
      {
        // Texts and messages are refreshed only on the first start after a reset or when the date
        // moves; otherwise just the level name is set.
        if (_shouldShowTimeMessage || IsTimeChanged())
        {
          this.Publish(new TimeChangedEvent());

          // These run before SetCurQuestDateTime so they still compare the old current date with
          // the next one.
          SetQuestDate();
          SetLevelName();

          ShowTimeMessage();

          // Once the next date is stored as current, IsTimeChanged turns false on later starts
          // until the next date is recomputed.
          SetCurQuestDateTime((!IsTimeChanged()) ? _curQuestDateTime : _nextQuestDateTime);

          // Later starts on the same data then show only the level name, or the elapsed-time
          // message if the time changes again.
          _shouldShowTimeMessage = false;
        }
        else
        {
          SetLevelName();
        }
      }
    }

    protected override void OnLoadGameDataCompleted()
    {
      base.OnLoadGameDataCompleted();

      // Resetting the flag lets the first level start after loading show the full date message.
      _shouldShowTimeMessage = true;
      _curQuestDateTime = GetCurQuestDateTime();
      _nextQuestDateTime = GetNextQuestDateTime();
      _nextStoneLevelName = GetNextStoneLevelName();
    }

    protected override void OnQuestEnd(ConversationEvent data)
    {
      // Ending events and quests inside an IAP event leave the next date and stone alone, so they
      // keep pointing at the main story.
      if (!data.EventInfo.QuestInfo.IsEndingEvent() && !JHTools.IsOnIAPQuestEvent())
      {
        //다음 날짜, 다음 스톤을 갱신
        _nextQuestDateTime = GetNextQuestDateTime();
        _nextStoneLevelName = GetNextStoneLevelName();
      }
    }

    private void OnIAPQuestEvent(IAPQuestEventEvent data)
    {
      //시작완료
      if (data.State == IAPQuestEventState.Start_Success)
      {
        // The button sprite turns into a return-to-main-story button while the IAP quest runs.
        _timelineUIButtonImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GameDataEditor.GDEItemKeys.Game_Sprite_Sprite_UI_Time_ReturnMainStoryButton, ResourceManager.CacheLifeTime.None);

        _shouldShowTimeMessage = true;
        // The IAP quest's first entry date becomes current, and the next date is cleared so
        // IsTimeChanged stays false; _nextStoneLevelName keeps its old value.
        _curQuestDateTime = GetQuestDateTime(data.IAPQuestEventMainName);
        _nextQuestDateTime = DateTime.MinValue;
      }
      else //타임라인 가능한 상황 -> 재인식
      {
        // Any state other than Start_Success restores the timeline sprite and rebuilds all three
        // fields as after a load.
        _timelineUIButtonImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(GameDataEditor.GDEItemKeys.Game_Sprite_Sprite_UI_Time_TimelineButton, ResourceManager.CacheLifeTime.None);

        _shouldShowTimeMessage = true;
        _curQuestDateTime = GetCurQuestDateTime();
        _nextQuestDateTime = GetNextQuestDateTime();
        _nextStoneLevelName = GetNextStoneLevelName();
      }
    }

    private void OnEventConditionDataChangedFromDebugEvent(EventConditionDataChangedFromDebugEvent data)
    {
      UnityEngine.Debug.Log("data.EventDetailInfo.EntryNum : " + data.EventDetailInfo.EntryNum);
      // Leaves everything unchanged when no quest has been saved yet.
      string lastSavedQuestFullName = DialogueLua.GetVariable("LastSavedQuestFullName").AsString;

      //게임 처음이거나 퀘스트가 끝났을 때
      if (lastSavedQuestFullName.IsNullOrEmptyOrNil())
      {
        return;
      }
      EventDetailInfo lastSavedQuestInfo = new EventDetailInfo(lastSavedQuestFullName);

      // The saved entry's own date is tried first; if that entry has none, the first entry date of
      // the quest changed in the debug tool is used.
      string curEventDate = DialogueLua.GetQuestField(lastSavedQuestInfo.MainName, "Entry_" + lastSavedQuestInfo.EntryNum + "_Date").AsString;
      if (curEventDate.IsNullOrEmptyOrNil())
      {
        curEventDate = DialogueLua.GetQuestField(data.EventDetailInfo.MainName, "Entry_1_Date").AsString;

        if (curEventDate.IsNullOrEmptyOrNil())
        {
          Debug.LogError("this event dont have evetDate. quest event must have eventdate");
          return;
        }
      }

      UnityEngine.Debug.Log("curEventDate : " + curEventDate);

      DateTime eventDateTime = Convert.ToDateTime(curEventDate, CultureInfo.InvariantCulture);
      // Writes the date both to the field and to the CurQuestDate variable, and shows it at once,
      // before the next date and stone are recomputed from the updated state.
      SetCurQuestDateTime(eventDateTime);
      _questDate.text = GetLocalizedQuestDate(_curQuestDateTime);

      _nextQuestDateTime = GetNextQuestDateTime();
      _nextStoneLevelName = GetNextStoneLevelName();
    }
    #endregion
  }
}
