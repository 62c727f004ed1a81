/*
 * Captures the current screen as a PNG in the temporary cache and hands it to NativeShare with a
 * localized default caption. A capture starts from the button on this object or from
 * ShareScreenshotCommand. The button's container is shown or hidden by SetSharingOnCommand and, at
 * startup, by the saved sharing flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Welravia;
using UnityEngine.UI;
using UniRx;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using GameDataEditor;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SocialPlatforms;
using System.IO;

namespace Welravia
{
    public class SharingUIView : SharingUIViewBase
    {
        private Button _sharingButton;

        protected override void Awake()
        {
            base.Awake();

            // The button is on the container itself, not on a child.
            _sharingButton = uiContainer.transform.GetComponent<Button>();
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_sharingButton, () => {
                StartCoroutine(TakeSSAndShare());
            });
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<ShareScreenshotCommand>()
                .Subscribe((_) => {
                    StartCoroutine(TakeSSAndShare());
                })
                .DisposeWith(this);

            this.OnEvent<SetSharingOnCommand>()
                .Subscribe((SetSharingOnCommand args) => {
                    uiContainer.SetActive(args.isSharingOn);
                })
                .DisposeWith(this);
        }

        protected override void Initialize()
        {
            base.Initialize();

            bool isSharingOn = ObscuredPrefs.GetBool("Key_CaptureSharingOn");

            uiContainer.SetActive(isSharingOn);
        }

        private IEnumerator TakeSSAndShare ()
        {
            // ReadPixels must run after the frame has finished rendering, so the coroutine waits
            // for the end of the frame first.
            yield return new WaitForEndOfFrame();

            // RGB24 drops alpha; the whole screen is copied from the bottom-left origin.
            Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            ss.Apply();

            // The same file name is reused, so each share overwrites the previous capture.
            string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
            File.WriteAllBytes(filePath, ss.EncodeToPNG());

            // To avoid memory leaks
            Destroy(ss);

            string defaultDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_SharingImage_DefaultText);

            new NativeShare()
                .AddFile(filePath)
                .SetText(defaultDescription)
                .Share();
        }
    }
}
