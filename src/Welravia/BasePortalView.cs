/*
 * Drives a level portal's view. Unlocking is decided by evaluating the Lua string in the portal
 * actor's "PortalUnlockCondition" field. This happens when a level starts, when a quest ends and
 * when a minigame conversation ends. Each change to IsUnlocked is written back to Lua and turns
 * the portal's particle effect and name label on or off. While the portal is unlocked and on
 * screen, Update bobs the localized name label up and down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using uFrame.Kernel;
using UnityEngine.UI;
using TMPro;
using PixelCrushers.DialogueSystem;
using FGJH;
using GameDataEditor;

namespace Welravia
{
    public class BasePortalView : BasePortalViewBase
    {
        TextMeshProUGUI _textName;
        Transform _trTextName;
        ParticleSystem _particleSystem;
        Renderer _renderer;
        /// <summary>
        /// Phase of the name-label bob, in degrees, wrapped to the range 0–360.
        /// </summary>
        float angle;
        /// <summary>
        /// toDegrees is π/180, so angle * toDegrees is in radians for Mathf.Sin. At a speed of 200
        /// degrees per second, one up-and-down cycle takes 1.8 s.
        /// </summary>
        float maxUpAndDown = 0.7f, speed = 200f, toDegrees = 0.017453292f;

        public override void Awake()
        {
            base.Awake();

            _particleSystem = GetComponentInChildren<ParticleSystem>();
            _renderer = GetComponent<Renderer>();
            // Requires a child at NameUI/TextName that carries a TextMeshProUGUI.
            _textName = transform.Find("NameUI/TextName").GetComponent<TextMeshProUGUI>();
            _trTextName = _textName.transform;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update()
        {
            // The y change is added to the current anchoredPosition each frame, so the label's
            // offset is a running sum. It rises while angle is between 0 and 180 and falls from
            // 180 to 360, by at most 0.7 per frame. A zero deltaTime, as when paused, skips the
            // frame.
            if (_textName.isActiveAndEnabled && _renderer.isVisible && BasePortal.IsUnlocked)
            {
                float frame = speed * Time.deltaTime;
                if (frame > 0)
                {
                    angle += frame;
                    if (angle > 360f)
                    {
                        angle -= 360f;
                    }
                    (_trTextName as RectTransform).anchoredPosition = new Vector2((_trTextName as RectTransform).anchoredPosition.x, (_trTextName as RectTransform).anchoredPosition.y + maxUpAndDown * Mathf.Sin(angle * toDegrees));
                }
            }
        }

        public override void SetupObjectExecuted(SetupObjectCommand command)
        {
            base.SetupObjectExecuted(command);
            Debug.Log("SetupObjectExecuted", gameObject);

            AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(_textName, GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_Character_Name);
        }

        /// <summary>
        /// Writes the unlock state into the portal actor's IsUnlocked Lua field, then updates the
        /// effects. Nothing happens before uFrame binding has finished.
        /// </summary>
        public override void IsUnlockedChanged(bool isUnlocked)
        {
            base.IsUnlockedChanged(isUnlocked);
            if (BasePortal.IsUFrameBindingFinished == false) return;
            Debug.Log("IsUnlockedChanged : " + isUnlocked, gameObject);
            DialogueLua.SetActorField(BasePortal.Name, "IsUnlocked", isUnlocked);
            CheckAndPlayPortalFx();
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();
        }

        protected override void SetupOverrideActorName()
        {
            base.SetupOverrideActorName();
            Debug.Log("SetupOverrideActorName", gameObject);
            BasePortal.LocalizedName = DialogueManager.MasterDatabase.GetActor(BasePortal.Name).LocalizedName;
            _textName.text = BasePortal.LocalizedName;
        }

        /// <summary>
        /// Asks the game manager to drop this portal from its portal collection.
        /// </summary>
        public override void ResetObject()
        {
            base.ResetObject();
            this.Publish(new RemoveItemInGameManagerCollectionCommand() { CollectionType = CollectionType.Portal, Item = gameObject });
        }

        void CheckAndPlayPortalFx()
        {
            if (BasePortal.IsUnlocked)
            {
                if (_particleSystem != null)
                    _particleSystem.Play();
                _textName.enabled = true;
            }
            else
            {
                if (_particleSystem != null)
                    _particleSystem.Stop();
                _textName.enabled = false;
            }
        }

        /// <summary>
        /// Hides the name text for one frame and shows it again.
        /// </summary>
        IEnumerator OnRefreshText()
        {
            _textName.enabled = false;
            yield return null;
            _textName.enabled = true;
        }

        protected override void OnResetAllDataReady(ResetAllDataEvent data)
        {
            base.OnResetAllDataReady(data);
            BasePortal.NextLevelCollections.Clear();
        }

        /// <summary>
        /// The unlock condition is only re-evaluated for the Start state of a level start.
        /// </summary>
        public override void OnLevelStartReady(LevelStartReadyEvent data)
        {
            base.OnLevelStartReady(data);
            if (data.State == LevelStartReadyEventState.Start)
            {
                BasePortal.IsUnlocked = Lua.IsTrue(DialogueLua.GetActorField(BasePortal.Name, "PortalUnlockCondition").AsString);
            }
        }

        public override void OnQuestEnd()
        {
            base.OnQuestEnd();
            BasePortal.IsUnlocked = Lua.IsTrue(DialogueLua.GetActorField(BasePortal.Name, "PortalUnlockCondition").AsString);
        }

        public override void OnMinigameConversationEnd()
        {
            base.OnMinigameConversationEnd();
            BasePortal.IsUnlocked = Lua.IsTrue(DialogueLua.GetActorField(BasePortal.Name, "PortalUnlockCondition").AsString);
        }
    }
}
