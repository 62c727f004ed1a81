/*
 * Applies screen effects on the UI camera in response to events. A flashback tweens bloom glow and
 * RGB brightness, a past-scene command toggles sepia, and an IAP quest event switches all three
 * effects off. Awake must cache the three filter components on this object before Start subscribes
 * the handlers.
 */
using UnityEngine;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.Kernel;
using UniRx;
using GameDataEditor;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.PostProcessing;

namespace Welravia
{
// This file is only generated When the file is missing, feel free to edit
public class UICamControlView : UICamControlViewBase
{
    CameraFilterPack_Blur_Bloom _blur;
    CameraFilterPack_Color_Sepia _sepia;
    CameraFilterPack_Colors_Adjust_ColorRGB _color;

    private void Awake()
    {
        _blur = GetComponent<CameraFilterPack_Blur_Bloom>();
        _sepia = GetComponent<CameraFilterPack_Color_Sepia>();
        _color = GetComponent<CameraFilterPack_Colors_Adjust_ColorRGB>();
    }

    protected override void Start()
    {
        base.Start();
        OnEvent<UIFlashbackCommand>().Subscribe(cmd => Flashback(cmd)).DisposeWith(this);
        OnEvent<IAPQuestEventEvent>().Subscribe(_ => ResetFilter()).DisposeWith(this);
        // UICameraFilter is looked up on each command rather than cached.
        OnEvent<UICameraFilterCommand>().Subscribe(cmd => GetComponent<UICameraFilter>().SetFilter(cmd.Color, cmd.Duration)).DisposeWith(this);
        // The end callback runs immediately, since toggling sepia has no animation.
        OnEvent<UIPastSceneFilterCommand>().Subscribe(cmd => { _sepia.enabled = cmd.Enable; cmd.EndCallback(); }).DisposeWith(this);
    }

    void Flashback(UIFlashbackCommand cmd)
    {
        // Enabling tweens from 0 to 1 and disabling tweens from 1 to 0.
        float sVal = cmd.Enable ? 0f : 1f;
        float eVal = cmd.Enable ? 1f : 0f;
        Sequence blurSequence = DOTween.Sequence();
        blurSequence.AppendCallback(() => {
             _blur.enabled = true;
             });
        // Both effects stay on during their tween and are then left on only when enabling.
        blurSequence.Append(DOTween.To(x => _blur.Glow = x, sVal, eVal, 0.5f));
        blurSequence.AppendCallback(() => {
             _blur.enabled = cmd.Enable;
             });
        
        Sequence colorSequence = DOTween.Sequence();
        colorSequence.AppendCallback(() => {
            _color.enabled = true;
        });
        // The brightness tween starts 0.3 seconds in and lasts 1 second, so EndCallback fires
        // about 1.3 seconds after the command, after the 0.5-second blur tween has ended.
        colorSequence.AppendInterval(0.3f);
        colorSequence.Append(DOTween.To(x => _color.Brightness = x, sVal, eVal, 01f));
        colorSequence.AppendCallback(() => {
            _color.enabled = cmd.Enable;
            cmd.EndCallback.Invoke();
        });

        colorSequence.Play();
        blurSequence.Play();
    }

    private void ResetFilter()
    {
        _sepia.enabled = false;
        _blur.enabled = false;
        _color.enabled = false;
    }
}
}
