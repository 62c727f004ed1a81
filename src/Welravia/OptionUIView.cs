/*
 * Runs the options panel. The music and effect sliders drive two exposed AudioMixer parameters and
 * are saved to obscured prefs. Each channel's toggle mutes its slider or resets it to full. A
 * sharing toggle publishes SetSharingOnCommand and saves its state. Initialize restores the saved
 * volumes and the sharing flag by writing the slider and toggle values, which Unity reports as
 * value changes when they differ. The panel opens on OpenOptionUICommand.
 */
using UnityEngine;
using Welravia;
using UnityEngine.UI;
using UnityEngine.Audio;
using UniRx;
using uFrame.Serialization;
using uFrame.MVVM.Bindings;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Welravia
{
	public class OptionUIView : OptionUIViewBase
	{
		/// <summary>
		/// These names must match parameters exposed on the mixer asset; otherwise SetFloat fails
		/// and an error is logged.
		/// </summary>
		private const string _MIXER_PARAM_BGM_VOLUME = "BGMVolumeParam";
		private const string _MIXER_PARAM_SFX_VOLUME = "SFXVolumeParam";

		public AudioMixer mixer;

		private Slider _bgmSlider;
		private Toggle _bgmToggle;

		private Slider _sfxSlider;
		private Toggle _sfxToggle;

		private Toggle _sharingOnOffToggle;

		private Button _closeButton;

		protected override void Awake()
		{
			base.Awake();

			_bgmSlider = uiContainer.transform.Find("Panel/PnlBackgroundBox/BGM/Slider").GetComponent<Slider>();
			_bgmToggle = uiContainer.transform.Find("Panel/PnlBackgroundBox/BGM/Toggle").GetComponent<Toggle>();

			_sfxSlider = uiContainer.transform.Find("Panel/PnlBackgroundBox/SFX/Slider").GetComponent<Slider>();
			_sfxToggle = uiContainer.transform.Find("Panel/PnlBackgroundBox/SFX/Toggle").GetComponent<Toggle>();

			_sharingOnOffToggle = uiContainer.transform.Find("Panel/PnlBackgroundBox/Sharing/Toggle").GetComponent<Toggle>();

			_closeButton = uiContainer.transform.Find("Panel/ButtonClose/Button").GetComponent<Button>();
		}

		public override void Bind()
		{
			base.Bind();

			this.BindSliderToHandler(_bgmSlider, OnBGMSliderValueChanged);
			this.BindSliderToHandler(_sfxSlider, OnSFXSliderValueChanged);

			this.BindToggleToHandler(_bgmToggle, OnBGMToggleValueChanged);
			this.BindToggleToHandler(_sfxToggle, OnSFXToggleValueChanged);

			this.BindToggleToHandler(_sharingOnOffToggle, OnSharingOnToggleChanged);

			this.BindButtonToHandler(_closeButton, () => {
				ExecuteClose();
			});
		}

		protected override void SubscribeEvent()
		{
			base.SubscribeEvent();

			this.OnEvent<OpenOptionUICommand>()
				.Subscribe((_) => {
					ExecuteShow();
				}).DisposeWith(this);
		}

		protected override void Initialize()
		{
			base.Initialize();

			SetSoundSettingsToMixer();
			SetSharingOnOffToToggle();
		}

		private void OnSharingOnToggleChanged(bool value)
		{
			Publish(new SetSharingOnCommand {
				isSharingOn = value
			});

			ObscuredPrefs.SetBool("Key_CaptureSharingOn", value);
		}

		private void OnBGMToggleValueChanged(bool enable)
		{
			// Turning a channel off zeroes the slider and locks it. Turning it on resets the
			// slider to full volume, not to the earlier level. The slider's own handler then
			// updates the mixer and prefs.
			_bgmSlider.value = enable ? 1.0f : 0.0f;
			_bgmSlider.interactable = enable;
		}

		private void OnSFXToggleValueChanged(bool enable)
		{
			_sfxSlider.value = enable ? 1.0f : 0.0f;
			_sfxSlider.interactable = enable;
		}

		private void OnBGMSliderValueChanged(float value)
		{
			SetMixerParameter(_MIXER_PARAM_BGM_VOLUME, value);
			ObscuredPrefs.SetFloat("Key_BGMVolume", value);
		}

		private void OnSFXSliderValueChanged(float value)
		{
			SetMixerParameter(_MIXER_PARAM_SFX_VOLUME, value);
			ObscuredPrefs.SetFloat("Key_SFXVolume", value);
		}

		private void SetMixerParameter(string channelName, float value)
		{
			// Maps a slider rate to decibels: the fourth root flattens the curve, then 0..1 spans
			// -80 dB to 0 dB. For example, 1 gives 0 dB; 0.0625 has a fourth root of 0.5 and gives
			// -40 dB; 0 gives -80 dB.
			float 	clampedValue = Mathf.Clamp(value, 0.0f, 10.0f);
			clampedValue = Mathf.Sqrt (Mathf.Sqrt (clampedValue));
			float decibelV = -80.0f + clampedValue * 80.0f;

			// SetFloat returns false when the mixer has no exposed parameter with this name.
			bool bSet = mixer.SetFloat(channelName, decibelV);

			if (!bSet)
			{
				Debug.LogError("no such channalName or parameter controlled by other side");
			}
		}

		private void SetSoundSettingsToMixer ()
		{
			// A missing key defaults to full volume, 1.0.
			float bgmVolumeRate = ObscuredPrefs.GetFloat("Key_BGMVolume", 1.0f);
			float sfxVolumeRate = ObscuredPrefs.GetFloat("Key_SFXVolume", 1.0f);

			_bgmSlider.value = bgmVolumeRate;
			_sfxSlider.value = sfxVolumeRate;

			// A saved volume of zero unchecks the toggle, and the toggle's handler then makes the
			// slider non-interactive. A non-zero value leaves the toggle as the prefab sets it.
			if (bgmVolumeRate <= 0)
			{
				_bgmToggle.isOn = false;
			}

			if (sfxVolumeRate <= 0)
			{
				_sfxToggle.isOn = false;
			}
		}

		private void SetSharingOnOffToToggle()
		{
			// Sharing defaults to on. The command is published so the share button matches the
			// saved flag; setting the toggle may then fire its handler, which publishes and saves
			// the same value again.
			bool isSharingOn = ObscuredPrefs.GetBool("Key_CaptureSharingOn", true);

			Publish(new SetSharingOnCommand {
				isSharingOn = isSharingOn
			});

			_sharingOnOffToggle.isOn = isSharingOn;
		}
	}
}
