using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using uFrame.MVVM.Bindings;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using UniRx;

namespace Welravia
{
	public partial class LetterCursorView : LetterCursorViewBase
	{
		/// <summary>
		/// Bars are looked up as KeywordBars/Bar_1 to Bar_6.
		/// </summary>
		const int    MAX_KEYWORDBAR_COUNT    = 6;
		const float  CURSOR_START_X_POS      = -325f;

		/// <summary>
		/// Each entry is a comma-separated list of per-line speed steps, picked by MiniGameNumber -
		/// 1.
		/// </summary>
		[SerializeField]
		List<string> _speedsPerQuest;

		const float                DEFAULT_CURSOR_SPEED   = 800f;
		[SerializeField]
		List<LinePosition>         _linePosition;
		[SerializeField]
		List<LinePosition>         _memoLinePosition;

		int                        _miniGameNumber;
		int                        _letterLength;
		int                        _lineNum;
		string[]                   _speedPerLine;
		float                      _duration;
		Vector3                    _curPos;
		Vector3                    _targetPos;
		Vector3                    _firstStartPos;
		float                      _speed;
			                       
		Transform[]                _keywordBars;
		RectTransform              _curKeywordBarRectTransform;
		RectTransform              _cursorRectTransform;
		Rect                       _curKeywordBarRect;
		Rect                       _cursorRect;
		int                        _curKeywordBarNumber;
		/// <summary>
		/// Set when the current bar is touched, and used up when the cursor leaves that bar.
		/// </summary>
		bool                       _curKeywordBarTouchClear = false;

		IDisposable _touchSuccessStream;
		IDisposable _passByMeStream;
		IDisposable _touchedElseWhereStream;
		IDisposable _rectOverlapStream;
		IDisposable _updateRectStream;
		IDisposable _minigameSuccessEventHook;

		Coroutine   _WaitForPrepareCoroutine;

		/// <summary>
		/// True from the over-UI event until the touch-up event.
		/// </summary>
		bool _hasReceiveTouch = false;

		/// <summary>
		/// Gates both the success and failure checks, so each touch or pass-by is judged at most
		/// once.
		/// </summary>
		bool _touchUnlocked = false;

		public int MiniGameNumber
		{
			get { return _miniGameNumber; }
			set { _miniGameNumber = value; }
		}
		public int LetterLength
		{
			get { return _letterLength; }
			set { _letterLength = value; }
		}

		void Awake()
		{
			_keywordBars = new Transform[MAX_KEYWORDBAR_COUNT];
			for (int i = 0; i < MAX_KEYWORDBAR_COUNT; i++)
			{
				_keywordBars[i] = transform.parent.Find(string.Format("KeywordBars/Bar_{0}", i + 1));
			}

			_cursorRectTransform = GetComponent<RectTransform>();

			_firstStartPos = Vector3.zero;
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			EasyTouch.On_UIElementTouchUp += UITouchUp;
			EasyTouch.On_OverUIElement += UITouchDown;

			_touchUnlocked = false;
			_curKeywordBarTouchClear = false;

			// Rebuilds the cursor rect whenever its anchored position changes, deferred to the end
			// of the frame.
			_updateRectStream = _cursorRectTransform.ObserveEveryValueChanged(recttrans => recttrans.anchoredPosition3D).
				Where( _ => gameObject.activeInHierarchy).
				Subscribe(_ => {
					StartCoroutine(UpdateCursorRect());
				});

			_rectOverlapStream = UpdateAsObservable().
				Select(_ => {
					return _cursorRect.Overlaps(_curKeywordBarRect);
				}).
				DistinctUntilChanged().
				Subscribe(_ => {
					Debug.LogFormat("Overlaps {0} : {1}", _curKeywordBarRectTransform.gameObject.name, _cursorRect.Overlaps(_curKeywordBarRect));
				});

			// This would fire on every frame while all three conditions hold. Clearing
			// _touchUnlocked limits it to one success.
			_touchSuccessStream = UpdateAsObservable().
				Where(_ => _cursorRect.Overlaps(_curKeywordBarRect) && _hasReceiveTouch && _touchUnlocked).
				Subscribe(_ => {
					Debug.Log("Clear/ KeywordBar Name : " + _curKeywordBarRectTransform.gameObject.name);
					Publish(new PlayEffectSoundCommand { SoundName = "PaperFlip_03" });
					StartCoroutine(PlayTouchClearDirection());
					_curKeywordBarTouchClear = true;
					_touchUnlocked = false;
				});

			// DistinctUntilChanged emits only when the overlap state flips. Skip(1) drops the
			// first state, and Buffer(2) then emits once per two flips, that is, when the cursor
			// has entered and then left the bar.
			_passByMeStream = UpdateAsObservable().
				Select(_ => {
					return _cursorRect.Overlaps(_curKeywordBarRect);
				}).
				DistinctUntilChanged().
				Skip(1).
				Buffer(2).
				Repeat().
				Subscribe(_ => {
					if (_curKeywordBarTouchClear)
					{
						Debug.LogFormat("{0} touch Clear", _curKeywordBarRectTransform.gameObject.name);
						_curKeywordBarTouchClear = false;
						_touchUnlocked = true;
						
						// After the sixth bar the index reaches 6 and no new bar is set, so later
						// checks keep the last bar's rect.
						_curKeywordBarNumber++;
						if (_curKeywordBarNumber < MAX_KEYWORDBAR_COUNT)
						{
							SetCurrentKeywordBar(_curKeywordBarNumber);
						}
					}
					else
					{
						_touchUnlocked = false;
						Debug.Log("Fail/ pass through KeywordBar : " + _curKeywordBarRectTransform.gameObject.name);
						StartCoroutine(ReadLetterFail());
					}
				});

			_touchedElseWhereStream = UpdateAsObservable().
				Where(_ => CheckTouchElseWhere() && _touchUnlocked).
				Subscribe(_ => {
					_touchUnlocked = false;
					Debug.Log("Fail/ Touched elsewhere : " + _curKeywordBarRectTransform.gameObject.name);
					StartCoroutine(ReadLetterFail());
				});

			// Stops all judging once the letter is finished.
			_minigameSuccessEventHook = this.OnEvent<MinigameSuccessEvent>().
				Subscribe(_ => {
					_touchUnlocked = false;
				});
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			EasyTouch.On_UIElementTouchUp -= UITouchUp;
			EasyTouch.On_OverUIElement -= UITouchDown;

			// Drops a touch that was held when the view was disabled.
			_hasReceiveTouch = false;

			_passByMeStream.Dispose();
			_touchSuccessStream.Dispose();
			_touchedElseWhereStream.Dispose();
			_rectOverlapStream.Dispose();
			_updateRectStream.Dispose();
			_minigameSuccessEventHook.Dispose();
		}

		protected override void OnDestroy()
		{
			EasyTouch.On_UIElementTouchUp -= UITouchUp;
			EasyTouch.On_OverUIElement -= UITouchDown;
		}

		void UITouchUp(Gesture gesture)
		{
			_hasReceiveTouch = false;
		}

		void UITouchDown(Gesture gesture)
		{
			_hasReceiveTouch = true;
		}

		public override void AfterBind()
		{
			base.AfterBind();

			LetterCursor.IsUframeBindingFinished = true;
		}

		public void StartCursorMove()
		{
			_touchUnlocked = true;
			Move();
		}

		public void ResetCursor()
		{
			Debug.Log("ResetCursor");
			_cursorRectTransform.anchoredPosition3D = _firstStartPos;
			_lineNum = -1;
			_curPos = Vector3.zero;
			_duration = 0;
			_firstStartPos = Vector3.zero;

			// With "0,1,2" the lines run at 800, 850 and 900.
			_speedPerLine = _speedsPerQuest[MiniGameNumber - 1].Split(',');

			_curKeywordBarNumber = 0;
			SetCurrentKeywordBar(0);

			OnCursorMoveComplete();
		}

		public void Stop()
		{
			Debug.Log("Stop cursor");
			_cursorRectTransform.DOKill(false);

			_curPos = transform.localPosition;
			// Recomputes the duration from the remaining distance, so a later Move keeps the same
			// speed.
			_duration = (Mathf.Abs(_curPos.x - _targetPos.x) / ((1f / Application.targetFrameRate) * _speed)) / 10;

			_cursorRectTransform.DOPunchScale(new Vector3(0.4f, 0.4f, 0.4f), 1f, 5, 0f).SetAutoKill(true);
		}

		public void Move()
		{
			// Once every line is done, a further call does nothing.
			if (_lineNum >= LetterLength)
			{
				return;
			}

			Debug.Log("Move cursor");

			// Each finished line sets up the next one, then chains another Move.
			transform.DOLocalMove(_targetPos, _duration).
					SetEase(Ease.Linear).
					OnComplete(() => {
						OnCursorMoveComplete();
						Move();
					}).
					SetAutoKill(true);
		}

		IEnumerator WaitForPrepare()
		{
			_touchUnlocked = false;

			yield return new WaitForSeconds(3f);
			_touchUnlocked = true;
			Debug.Log("Touch Unlocked");
		}

		void OnCursorMoveComplete()
		{
			_lineNum++;

			if (_lineNum >= LetterLength)
			{
				transform.DOKill();

				// These are zeroed only after the last line, just before success is published.
				LetterLength = 0;
				MiniGameNumber = 0;

				Publish(new MinigameSuccessEvent());
				return;
			}

			List<LinePosition> LinePositionList = new List<LinePosition>();
			LinePositionList = LetterLength != 0 ? _linePosition : _memoLinePosition;

			_curPos = new Vector3(CURSOR_START_X_POS, LinePositionList[_lineNum].YPosition, 0);
			if (_lineNum == 0)
			{
				_firstStartPos = _curPos;
			}

			_cursorRectTransform.anchoredPosition3D = _curPos;
			_targetPos = new Vector3(LinePositionList[_lineNum].EndXPosition, LinePositionList[_lineNum].YPosition, 0);

			// Each speed step adds 50. For example, a step of 2 gives 900.
			_speed = DEFAULT_CURSOR_SPEED + (50 * int.Parse(_speedPerLine[_lineNum]));

			// At 60 fps and speed 800, each frame covers 13.33 units. A 400-unit line gives 400 /
			// 13.33 = 30, divided by 10 = 3 seconds.
			_duration = (Mathf.Abs(_curPos.x - _targetPos.x) / ((1f / Application.targetFrameRate) * _speed)) / 10;
		}

		void SetCurrentKeywordBar(int index)
		{
			_curKeywordBarRectTransform = _keywordBars[index].GetComponent<RectTransform>();

			// For an inactive bar touch is locked, and the previous bar's rect stays in use.
			if (_curKeywordBarRectTransform.gameObject.activeInHierarchy)
			{
				Debug.LogFormat("Set Current KeywordBar : {0}", _curKeywordBarRectTransform.gameObject.name);

				// RectTransform to Rect
				RectTransformToRect(_curKeywordBarRectTransform, false, out _curKeywordBarRect);
			}
			else
			{
				_touchUnlocked = false;
				return;
			}
		}

		bool CheckTouchElseWhere()
		{
			if (_hasReceiveTouch && _touchUnlocked && !_cursorRect.Overlaps(_curKeywordBarRect))
			{
				return true;
			}

			return false;
		}

		IEnumerator PlayTouchClearDirection()
		{
			Stop();
			// The bar's own view plays the fade while the cursor pauses.
			_curKeywordBarRectTransform.transform.GetComponent<KeywordBarView>().PlayTouchedDirection();

			yield return new WaitForSeconds(0.5f);

			Move();
		}

		IEnumerator ReadLetterFail()
		{
			Debug.Log("Letter Minigame fail");
			Stop();
			_touchUnlocked = false;

			yield return new WaitForSeconds(0.5f);

			Publish(new ReadLetterFailEvent());
		}

		void RectTransformToRect(RectTransform rectTrans, bool isItCursor, out Rect result)
		{
			result = new Rect(0, 0, 0, 0);
		
			// The cursor's width is halved and a bar's is cut by 10, while both lose 50 from their
			// height.
			float width = (isItCursor ? rectTrans.rect.width / 2 : rectTrans.rect.width - 10);
			float height = rectTrans.rect.height - 50f;

			ConvertPivot(rectTrans, isItCursor, out Vector3 rectMidPoint);

			// Both kinds of rect get the same (500, 300) offset, so their overlap test stays
			// consistent.
			result.x = rectMidPoint.x + 500;
			result.y = rectMidPoint.y + 300;

			result.width = width;
			result.height = height;
		}

		IEnumerator UpdateCursorRect()
		{
			// Waiting to the end of the frame uses the position set during that frame.
			yield return new WaitForEndOfFrame();

			RectTransformToRect(_cursorRectTransform, true, out _cursorRect);
		}
	}
}
