/*
 * Runs one round of a tap-the-target minigame whose sprites, level design and sound come from the
 * serialized infos list, picked by minigame number. A Touch-category StartMinigameCommand fills
 * the round state and resets the screen. It then publishes a PrepareMinigameCommand, whose start
 * callback arms the timer and enables the start tree after a one-frame variable sync. Success and
 * time-up events count only while the round is active. Success shows the broken sprite, stops both
 * trees and closes after 1.5 seconds, while time-up registers a callback that closes the screen,
 * waits a frame and re-initializes the same round.
 */
using BehaviorDesigner.Runtime;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using UniRx;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.UI;


namespace Welravia
{
  public class TouchMinigameUIView : TouchMinigameUIViewBase
  {
    /// <summary>
    /// Offset for the post-game message key: minigame number 1 gives MinigameMessage_34 and number
    /// 3 gives MinigameMessage_36.
    /// </summary>
    private const int BASE_MINIGAME_MESSAGE_NUMBER = 34;
    /// <summary>
    /// Sets the size of _countNumbers, so Awake needs children Count/1 through Count/9; a missing
    /// one makes Find return null and the .gameObject access throw.
    /// </summary>
    private int _maxTouchCount = 9;
    private StringBuilder _sb;
    [SerializeField]
    private List<TouchGameLevelDesign> infos;
    private string selectedLevel;
    private string _breakingSound;
    private bool _isTouchGameActive;
    private BehaviorDesigner.Runtime.VariableSynchronizer _syncronizer;
    private Behavior _startTree;
    private Behavior _logicTree;
    private int _minigameNumber;
    private Image _targetImage;
    private GameObject _touchGameDirection;
    private GameObject _touchGameTouchGuide;
    private Button _targetButton;
    private GameObject[] _countNumbers;
    private int _goal;
    private float _timer;
    private int _trialCount;

    public TouchMinigameUIView()
    {
    }

    public string SelectedLevel
    {
      get => this.selectedLevel;
      set => this.selectedLevel = value;
    }

    public string BreakingSound
    {
      get => this._breakingSound;
      set => this._breakingSound = value;
    }

    protected override void Awake()
    {
      base.Awake();
      this._sb = new StringBuilder();
      this._syncronizer = this.uiContainer.transform.GetComponent<BehaviorDesigner.Runtime.VariableSynchronizer>();
      // Each Behavior is sorted by Group: group 0 becomes the start tree and group 1 the logic
      // tree. Others are ignored, a repeated group keeps the last one found, and a missing group
      // leaves a null field that throws later.
      foreach (Behavior component in this.uiContainer.GetComponents<Behavior>())
      {
        switch (component.Group)
        {
          case 0:
            this._startTree = component;
            break;
          case 1:
            this._logicTree = component;
            break;
        }
      }
      this._targetImage = this.uiContainer.transform.Find("TouchGame/TouchGameButton/Button").GetComponent<Image>();
      this._touchGameDirection = this.uiContainer.transform.Find("TouchGame/TouchGameDirection").gameObject;
      this._touchGameTouchGuide = this.uiContainer.transform.Find("TouchGame/TouchGameTouchGuide").gameObject;
      this._targetButton = this._targetImage.transform.GetComponent<Button>();
      this._countNumbers = new GameObject[this._maxTouchCount];
      for (int index = 0; index < this._maxTouchCount; ++index)
      {
        // Reuses the builder, so index 0 yields the path "Count/1".
        this._sb.Clear().Append("Count/").Append(index + 1);
        this._countNumbers[index] = this.uiContainer.transform.Find(this._sb.ToString()).gameObject;
      }
    }

    protected override void Initialize()
    {
      base.Initialize();
      this.Localize();
    }

    protected override void SubscribeEvent()
    {
      base.SubscribeEvent();
      // Only Touch-category commands open this view; other categories pass by.
      this.OnEvent<StartMinigameCommand>().Where<StartMinigameCommand>((System.Func<StartMinigameCommand, bool>) (cmd => cmd.MinigameCategory == MinigameCategory.Touch)).Subscribe<StartMinigameCommand>(new System.Action<StartMinigameCommand>(this.PrepareTouchMinigame)).DisposeWith(this);
      this.OnEvent<MinigameSuccessEvent>().Where<MinigameSuccessEvent>((System.Func<MinigameSuccessEvent, bool>) (_ => this._isTouchGameActive)).Subscribe<MinigameSuccessEvent>((System.Action<MinigameSuccessEvent>) (_ =>
      {
        this.StartCoroutine(this.TouchMinigameSuccess());
      })).DisposeWith(this);
      this.OnEvent<MinigameTimeupEvent>().Where<MinigameTimeupEvent>((System.Func<MinigameTimeupEvent, bool>) (_ => this._isTouchGameActive)).Subscribe<MinigameTimeupEvent>((System.Action<MinigameTimeupEvent>) (_ =>
      {
        this.TouchMinigameOver();
      })).DisposeWith(this);
    }

    private void Localize()
    {
    }

    private void SetButtonSprite(bool isBroken)
    {
      // SpriteKey holds two comma-separated keys, intact first and broken second, so "a,b" shows
      // "a" before breaking and "b" after; a key with no comma throws once broken is requested.
      this._targetImage.sprite = !isBroken ? AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(this.infos[this._minigameNumber - 1].SpriteKey.Split(',')[0], ResourceManager.CacheLifeTime.None) : AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(this.infos[this._minigameNumber - 1].SpriteKey.Split(',')[1], ResourceManager.CacheLifeTime.None);
    }

    private void PrepareTouchMinigame(StartMinigameCommand cmd)
    {
      Debug.Log("Prepare Touch Minigame");
      // Set before initializing so the success and time-up filters in SubscribeEvent accept events
      // for this round.
      this._isTouchGameActive = true;
      this._minigameNumber = cmd.MinigameNumber;
      this._timer = cmd.Timer;
      this._trialCount = 0;
      this.SelectedLevel = this.infos[cmd.MinigameNumber - 1].LevelDesign;
      this.BreakingSound = this.infos[cmd.MinigameNumber - 1].BreakingSound;
      this.InitializeTouchMinigame();
    }

    private void InitializeTouchMinigame()
    {
      Debug.Log("Init Touch Minigame");
      this._touchGameDirection.SetActive(false);
      this._touchGameTouchGuide.SetActive(false);
      this.SetButtonSprite(false);
      // The button stays disabled until the prepare handler calls StartTouchMiniGame back.
      this._targetButton.interactable = false;
      this.ExecuteShow();
      this.Publish<PrepareMinigameCommand>(new PrepareMinigameCommand()
      {
        MinigameStartCallback = new System.Action(this.StartTouchMiniGame),
        MessageAfterGameOver = string.Format("MinigameMessage_{0}", BASE_MINIGAME_MESSAGE_NUMBER + this._minigameNumber - 1)
      });
    }

    private IEnumerator TouchGameOverHandler()
    {
      Debug.Log("Touch Game Over");
      // _isTouchGameActive stays true here, so the restarted round still reacts to success and
      // time-up events.
      ++this._trialCount;
      this._startTree.enabled = false;
      this._startTree.DisableBehavior();
      this._logicTree.DisableBehavior();
      TouchMinigameUI.ExecuteClose();
      // One frame passes between closing and re-showing the screen.
      yield return null;
      this.InitializeTouchMinigame();
    }

    private void CallbackWhenMinigameOver() => this.StartCoroutine(this.TouchGameOverHandler());

    /// <summary>
    /// Time-up does not reset anything directly; it stores the handler in
    /// MinigameUIView.CallbackBetweenFade, and the reset runs only when that delegate is invoked.
    /// </summary>
    private void TouchMinigameOver() => MinigameUIView.CallbackBetweenFade = new System.Action(this.CallbackWhenMinigameOver);

    private IEnumerator TouchMinigameSuccess()
    {
      Debug.Log("Touch Minigame Success");
      this.Publish<PlayEffectSoundCommand>(new PlayEffectSoundCommand()
      {
        SoundName = this.BreakingSound
      });
      this.SetButtonSprite(true);
      // Cleared before the wait, so a second success or a time-up during the 1.5 second pause is
      // filtered out.
      this._isTouchGameActive = false;
      this._startTree.enabled = false;
      this._startTree.DisableBehavior();
      this._logicTree.DisableBehavior();
      // Keeps the broken sprite on screen for 1.5 seconds before closing and reporting the finish.
      yield return new WaitForSeconds(1.5f);
      this.ExecuteClose();
      this.Publish<FinishMinigameCommand>(new FinishMinigameCommand());
    }

    private void StartTouchMiniGame()
    {
      Debug.Log("Start TouchMinigame");
      this.Publish<SetMinigameTimerCommand>(new SetMinigameTimerCommand()
      {
        Category = MinigameCategory.Touch,
        Time = this._timer
      });
      this._targetButton.interactable = true;
      this.StartCoroutine(this.SyncBehaviorVariable());
    }

    private IEnumerator SyncBehaviorVariable()
    {
      // The synchronizer runs every frame for exactly one frame and then returns to manual, so
      // variables are copied once before the start tree begins.
      this._syncronizer.UpdateInterval = UpdateIntervalType.EveryFrame;
      yield return null;
      this._syncronizer.UpdateInterval = UpdateIntervalType.Manual;
      this._startTree.enabled = true;
      this._startTree.EnableBehavior();
      this._startTree.Start();
    }

    /// <summary>
    /// Plays the same sound as the success path but reads infos directly, which matches
    /// BreakingSound once a round has been prepared.
    /// </summary>
    public void PlayFx() => this.Publish<PlayEffectSoundCommand>(new PlayEffectSoundCommand()
    {
      SoundName = this.infos[this._minigameNumber - 1].BreakingSound
    });
  }
}
