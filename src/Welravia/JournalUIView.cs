/*
 * Runs the journal screen with its character, quest and London tabs. Awake finds the child UI
 * under uiContainer, and Bind wires the close button, the three tab toggles and the achievement
 * button. Open commands show the journal and switch one toggle on. That toggle's handler then
 * shows the matching sub-view found on the same GameObject, hides the tab's notice badge and
 * brightens its label. Unlock commands only set pending flags, which CheckAndShowNotice turns into
 * visible badges each time the journal becomes active. Closing switches every toggle off, so the
 * next open command is again an off-to-on change that reaches the handler.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using UniRx;
using DG.Tweening;

namespace Welravia
{
    public class JournalUIView : JournalUIViewBase
    {
        GameObject _toggleGroupUI;
        Button _buttonCloseJournal;

        Toggle _characterToggle;
        Toggle _questToggle;
        Toggle _londonToggle;

        GameObject _characterJournalNotice;
        GameObject _questJournalNotice;
        GameObject _londonJournalNotice;
        /// <summary>
        /// Index 0 is the character tab, 1 the quest tab and 2 the London tab; the three toggle
        /// handlers depend on this order.
        /// </summary>
        TextMeshProUGUI[] _toggleLabel;
        /// <summary>
        /// Pending badge flags: the unlock subscriptions set them and CheckAndShowNotice consumes
        /// them.
        /// </summary>
        bool _shouldShowCharacterNotice;
        bool _shouldShowQuestNotice;
        bool _shouldShowLondonNotice;

        LondonJournalUIView _londonUIView;
        QuestJournalUIView _questUIView;
        CharacterJournalUIView _characterUIView;

        Button _achievementButton;

        protected override void Awake()
        {
            base.Awake();

            _toggleGroupUI = uiContainer.transform.Find("CanvasToggle/ToggleGroup").gameObject;
            _buttonCloseJournal = uiContainer.transform.Find("ButtonCloseJournal").GetComponent<Button>();
            _characterToggle = _toggleGroupUI.transform.Find("ToggleCharacter").GetComponent<Toggle>();
            _questToggle = _toggleGroupUI.transform.Find("ToggleQuest").GetComponent<Toggle>();
            _londonToggle = _toggleGroupUI.transform.Find("ToggleLondon").GetComponent<Toggle>();
            _characterJournalNotice = _characterToggle.transform.Find("ImageNotice").gameObject;
            _questJournalNotice = _questToggle.transform.Find("ImageNotice").gameObject;
            _londonJournalNotice = _londonToggle.transform.Find("ImageNotice").gameObject;
            // The three sub-views must sit on this same GameObject, since GetComponent only
            // searches here.
            _londonUIView = GetComponent<LondonJournalUIView>();
            _questUIView = GetComponent<QuestJournalUIView>();
            _characterUIView = GetComponent<CharacterJournalUIView>();
            _toggleLabel = new TextMeshProUGUI[3];
            _toggleLabel[0] = _characterToggle.transform.Find("TextTitle").GetComponent<TextMeshProUGUI>();
            _toggleLabel[1] = _questToggle.transform.Find("TextTitle").GetComponent<TextMeshProUGUI>();
            _toggleLabel[2] = _londonToggle.transform.Find("TextTitle").GetComponent<TextMeshProUGUI>();

            // The achievement button sits inside the London page hierarchy, not under the toggle
            // group.
            _achievementButton = uiContainer.transform.Find("CanvasJournal/CanvasLondon/PnlDescription/ButtonAchievement").GetComponent<Button>();
        }

        public override void Bind()
        {
            base.Bind();

            // UI
            _buttonCloseJournal.BindButtonToHandler(this, OnJournalUICloseButtonClicked);
            _characterToggle.BindToggleToHandler(this, OnCharacterToggleSelected);
            _questToggle.BindToggleToHandler(this, OnQuestToggleSelected);
            _londonToggle.BindToggleToHandler(this, OnLondonToggleSelected);

            // The journal closes before the achievement screen is requested, so the two screens
            // never show together.
            _achievementButton.BindButtonToHandler(this, () => {
                ExecuteClose();
                this.Publish(new OpenAchievementUICommand());
            });
        }

        protected override void Initialize()
        {
            base.Initialize();

            JournalUI.PopupType = PopupType.NewScreen;
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // ExecuteShow runs before the toggle is set, so the sub-view opens inside a journal
            // that is already visible.
            this.OnEvent<OpenJournalUICommand>()
                .Subscribe(_ => 
                {
                    ExecuteShow();
                    _questToggle.isOn = true; // 임무
                })
                .DisposeWith(this);

            this.OnEvent<OpenLondonJournalUICommand>()
                .Subscribe(_ =>
                {
                    ExecuteShow();
                    _londonToggle.isOn = true; // 런던
                })
                .DisposeWith(this);

            // Unlocks only record a flag here; the badge is drawn by CheckAndShowNotice the next
            // time OnActive runs, not right away.
            this.OnEvent<UnlockCharacterJournalItemInfoCommand>()
                .Subscribe(_ =>
                {
                    _shouldShowCharacterNotice = true;
                })
                .DisposeWith(this);

            this.OnEvent<UnlockQuestJournalItemInfoCommand>()
                .Subscribe(_ =>
                {
                    _shouldShowQuestNotice = true;
                })
                .DisposeWith(this);

            this.OnEvent<UnlockLondonJournalItemCommand>()
                .Subscribe(_ =>
                {
                    _shouldShowLondonNotice = true;
                })
                .DisposeWith(this);
        }

        public override void OnActive()
        {
            // 일시 정지 시킨다.
            Publish(new GameStatusChangeCommand { NextStatus = GameStatus.Popup });
            // 뒤로가기 버튼을 누르면 반응하도록 Depth Nevigation Event를 보낸다.
            Publish(new UIDepthChangeEvent(UIDepthChangeType.Push, OnJournalUICloseButtonClicked));
            // Runs after the pause and depth events, so any badges pop in as the journal appears.
            CheckAndShowNotice();
        }

        public override void OnInactive()
        {
            base.OnInactive();

            // The character view raises this flag, and the data is saved once when the journal
            // closes. The flag is then cleared so an unchanged journal is not saved again.
            if (_characterUIView._shouldSaveVerified)
            {
                GameDataEditor.GDEDataManager.Save();
                _characterUIView._shouldSaveVerified = false;
            }
        }

        void CheckAndShowNotice()
        {
            if (_shouldShowCharacterNotice)
            {
                // A badge that is already showing is not punched again, but the flag is cleared
                // either way.
                if (!_characterJournalNotice.activeInHierarchy)
                {
                    _characterJournalNotice.SetActive(true);
                    // Punches the badge by 0.6 on x and y for 0.5 seconds with 6 vibrations, then
                    // it returns to its own scale.
                    _characterJournalNotice.transform.DOPunchScale(new Vector3(0.6f, 0.6f), 0.5f, 6);
                }
                _shouldShowCharacterNotice = false;
            }

            if (_shouldShowQuestNotice)
            {
                if (!_questJournalNotice.activeInHierarchy)
                {
                    _questJournalNotice.SetActive(true);
                    _questJournalNotice.transform.DOPunchScale(new Vector3(0.6f, 0.6f), 0.5f, 6);
                }
                _shouldShowQuestNotice = false;
            }

            if (_shouldShowLondonNotice)
            {
                if (!_londonJournalNotice.activeInHierarchy)
                {
                    _londonJournalNotice.SetActive(true);
                    _londonJournalNotice.transform.DOPunchScale(new Vector3(0.6f, 0.6f), 0.5f, 6);
                }
                _shouldShowLondonNotice = false;
            }
        }
            
        void OnJournalUICloseButtonClicked()
        {
			ExecuteClose();

            // Unity's Toggle only fires onValueChanged when its value changes. Without this reset,
            // reopening on a tab that is already on would not show its sub-view again.
            _characterToggle.isOn = false;
            _questToggle.isOn = false;
            _londonToggle.isOn = false;
		}

		/// <summary>
		/// Each tab handler is the same: on shows the sub-view and hides its badge, off closes the
		/// sub-view. The label is then set to white for the selected tab or a fixed grey for the
		/// others.
		/// </summary>
		void OnCharacterToggleSelected(bool active)
		{
			if (active)
			{
				_characterUIView.ExecuteShow();
				_characterJournalNotice.SetActive(false);
			}
			else
			{
				_characterUIView.ExecuteClose();
			}
            _toggleLabel[0].color = active ? Color.white : MMTools.HexToColorRGBA("969696FF");
		}

		void OnQuestToggleSelected(bool active)
		{
			if (active)
			{
				_questUIView.ExecuteShow();
				_questJournalNotice.SetActive(false);
			}
			else
			{
				_questUIView.ExecuteClose();
			}
            _toggleLabel[1].color = active ? Color.white : MMTools.HexToColorRGBA("969696FF");
		}

		void OnLondonToggleSelected(bool active)
		{
			if (active)
			{
				_londonUIView.ExecuteShow();
				_londonJournalNotice.SetActive(false);
			}
			else
			{
				_londonUIView.ExecuteClose();
			}
            _toggleLabel[2].color = active ? Color.white : MMTools.HexToColorRGBA("969696FF");
		}
    }
}
