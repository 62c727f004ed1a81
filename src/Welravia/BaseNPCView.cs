/*
 * Drives an NPC's body, status and trigger UI. When the status changes after binding, the code
 * mirrors it into the dialogue database's Lua actor fields and rebuilds the character for any
 * non-zero status, or fades out for Status_0. A coroutine waits for the body to settle, then
 * places the trigger icon, trigger box and gossip UI from the skinned mesh bounds or per-status
 * offsets. SwapCharacter adopts another body and reruns the same setup sequence Initialize uses.
 * Pooled NPCs clear their initialized flag on reset and go back to the pool, so OnEnable re-runs
 * Initialize when they are reused.
 */
using System;
using System.Collections;
using PixelCrushers.DialogueSystem;
using SmoothMoves;
using TMPro;
using UnityEngine;

namespace Welravia
{
    public class BaseNPCView : BaseNPCViewBase
    {
        /// <summary>
        /// Looked up by name in AssignTriggerVariable; optional, so every use checks it for null.
        /// </summary>
        Transform _trAutoGossipTriggerBox;

        BaseNPCTriggerBoxVC _baseNPCTriggerBoxVC;
        BaseNPCAutoGossipTriggerBoxVC _baseNPCAutoGossipTriggerBoxVC;

        private LuaTrigger _triggerBoxLuaTrigger;
        private LuaTrigger _triggerIconLuaTrigger;
        private LuaTrigger _autoGossipTriggerBoxLuaTrigger;

        protected override void OnEnable()
        {
            base.OnEnable();

            //object pool 에 의해 재활용되는 경우 isInitialized 가 true 가 되어 
            //Initialize 가 호출 되지 않는 경우가 발생할 수 있음 예외 처리.
            if (_didFirstInitialization && !_isInitialized)
            {
                Initialize();
            }
        }

		/// <summary>
		/// Adopts the body from dest, then repeats Initialize's setup order: setup command, actor
		/// name, view components.
		/// </summary>
		public override void SwapCharacter(SwapCharacterInfo dest)
		{
			base.SwapCharacter(dest);
			Debug.Log("[SwapCharacter]", gameObject);

			// CharacterType 은 Player의 CharacterType Field의 InternalRefName 으로 설정해줌.
			BaseCharacter.Name = string.Equals(dest.name, "Player") == false ? dest.name : DialogueLua.GetActorField("Player", "CharacterType").AsString;
			// worldPositionStays is false, so the body keeps its local offsets under this
			// transform.
			body = dest.body;
			body.SetParent(transform, false);
			bodyType = dest.bodyType;
			curDressName = dest.dressName;
			IsoObject.Position = dest.isoPosition;

			// Re-fetched from the new body, since the old references point at the previous body.
			_boneAni = body.GetComponent<BoneAnimation>();
			characterAutoAction = body.GetComponent<CharacterAutoAction>();

			ExecuteSetupObject(gameObject);
			SetupOverrideActorName();
			SetupViewComponent();
		}

		public override void ObjectStatusChanged(ObjectStatus value)
		{
			// Before binding finishes nothing happens, not even the dialogue write.
			if (!BaseNPC.IsUFrameBindingFinished) return;

			Debug.Log("status: " + value, gameObject);

			// The status is not written to the dialogue database while an IAP quest event is
			// running.
			if (JHTools.IsOnIAPQuestEvent() == false)
			{
				// set actor status
				DialogueLua.SetActorField(BaseNPC.NameInDB, "Status", value.ToString());
			}

			// 상태에 따른 캐릭터 몸체 변화 부분은 initial 에서 세팅해줌.
			if (!_isInitialized)
				return;

			if (value == ObjectStatus.Status_0)
			{
				StartCoroutine(FadeOut());
			}
			else
			{
				// Same key scheme as items: NameInDB, an underscore and the status value minus
				// one.
				SetupCharacter(BaseNPC.NameInDB + "_" + (int)(value - 1));
			}
		}

		protected override void AssignTriggerVariable()
		{
			base.AssignTriggerVariable();

			// Each lookup runs only while its field is empty, so repeated calls keep earlier
			// results.
			if (_trAutoGossipTriggerBox == null)
				_trAutoGossipTriggerBox = transform.Find("AutoGossipTriggerBox");

			if (_trAutoGossipTriggerBox != null)
				_baseNPCAutoGossipTriggerBoxVC = _trAutoGossipTriggerBox.GetComponent<BaseNPCAutoGossipTriggerBoxVC>();

			if (_trTriggerBox != null)
				_baseNPCTriggerBoxVC = _trTriggerBox.GetComponent<BaseNPCTriggerBoxVC>();
		}

		protected override void SetupViewComponent()
		{
			base.SetupViewComponent();
            
			if (_trTriggerBox != null)
			{
				_baseNPCTriggerBoxVC.Initialize();
			}

			if (_trAutoGossipTriggerBox != null)
			{
				_baseNPCAutoGossipTriggerBoxVC.Initialize();
			}
		}

		protected override IEnumerator SetupTriggerIconAndTriggerBoxAndGossipUI()
		{
			// Waits one frame for the body to settle, then turns on updateWhenOffscreen so mesh
			// bounds are computed even off camera, waits another frame before measuring, and turns
			// it off at the end.
			yield return null;
			Debug.Log("[SetupTriggerIconAndTriggerBoxAndGossipUI]", gameObject);

			// speaks, footprints 따위의 skinned meshes 들도 ui 가 잡히도록
			RectTransform rtGossipUI = _barkUI.transform as RectTransform;
			SkinnedMeshRenderer smr = body.GetComponent<SkinnedMeshRenderer>();
			smr.updateWhenOffscreen = true;
			yield return null;

			// TriggerIcon
			if (_trTriggerIcon != null)
			{
				if (DialogueManager.MasterDatabase.GetActor(BaseNPC.NameInDB) == null)
					yield break;
				

				// The status comes from the dialogue database's Lua field rather than
				// BaseNPC.ObjectStatus; if the field holds Status_3 with value 3, the key is
				// NameInDB_2.
				string key = string.Format("{0}_{1}", BaseNPC.NameInDB, (int)(MMTools.ConvertStringToEnum<ObjectStatus>(DialogueLua.GetActorField(BaseNPC.NameInDB, "Status").AsString)) - 1);
				GameDataEditor.GDEGame_ObjectStatusDataData gdeGameObjectStatus = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_ObjectStatusDataData>(key);

                if (gdeGameObjectStatus == null)
                {
                    Debug.LogWarning("Wrong with GDE Key. plz check it.");
                }

                // A zero offset counts as unset and falls back to placing the icon above the mesh
                // bounds.
                if (gdeGameObjectStatus != null && gdeGameObjectStatus.triggerIconOffset != Vector2.zero)
				{
					_trTriggerIcon.localPosition = new Vector3(gdeGameObjectStatus.triggerIconOffset.x, gdeGameObjectStatus.triggerIconOffset.y, smr.bounds.center.z);
				}
				else
				{
					// TRIGGER_ICON_OFFSET (0.5) above the mesh top; a top edge at y 3 gives y 3.5.
					_trTriggerIcon.position = new Vector3(smr.bounds.center.x, smr.bounds.center.y + smr.bounds.extents.y + TRIGGER_ICON_OFFSET, smr.bounds.center.z);
				}
			}

			// TriggerBox
			if (_trTriggerBox != null)
			{
				// Set when a per-status layout is found; otherwise the box is sized from a
				// temporary collider.
				bool isSetCustomOffset = false;

				if (_baseNPCTriggerBoxVC.triggerBoxOffsetInfos != null && _baseNPCTriggerBoxVC.triggerBoxOffsetInfos.Length > 0)
				{
					for (int i = 0; i < _baseNPCTriggerBoxVC.triggerBoxOffsetInfos.Length; i++)
					{
						if (_baseNPCTriggerBoxVC.triggerBoxOffsetInfos[i].objStatus == BaseNPC.ObjectStatus)
						{
							_baseNPCTriggerBoxVC.boxCollider2D.offset = _baseNPCTriggerBoxVC.triggerBoxOffsetInfos[i].offset;
							_baseNPCTriggerBoxVC.boxCollider2D.size = _baseNPCTriggerBoxVC.triggerBoxOffsetInfos[i].size;
							_baseNPCTriggerBoxVC.boxCollider2D.transform.rotation = Quaternion.Euler(_baseNPCTriggerBoxVC.triggerBoxOffsetInfos[i].rotation);
							isSetCustomOffset = true;
							break;
						}
					}
				}

				if (isSetCustomOffset == false)
				{
					// The temporary collider's default offset and size become the starting values
					// and are reshaped below.
					BoxCollider2D triggerBox = body.gameObject.AddComponent<BoxCollider2D>();
					_baseNPCTriggerBoxVC.boxCollider2D.transform.rotation = Quaternion.Euler(Vector3.zero);
					_baseNPCTriggerBoxVC.boxCollider2D.offset = triggerBox.offset;
					_baseNPCTriggerBoxVC.boxCollider2D.size = triggerBox.size;

					// Example: size (1.5, 3) gives offset 1.2, center lowered by 0.6, size
					// (max(1.5, 2), max(1.8, 1.2)) = (2, 1.8); the bottom edge stays where it was
					// unless a minimum kicks in.
					float offset = triggerBox.size.y * (1 - TRIGGER_BOX_SIZE_OFFSET_Y_DAMPING_PERCENT);
					_baseNPCTriggerBoxVC.boxCollider2D.offset = new Vector2(_baseNPCTriggerBoxVC.boxCollider2D.offset.x, _baseNPCTriggerBoxVC.boxCollider2D.offset.y - offset / 2);
					_baseNPCTriggerBoxVC.boxCollider2D.size = new Vector2(Mathf.Max(_baseNPCTriggerBoxVC.boxCollider2D.size.x * TRIGGER_BOX_SIZE_OFFSET_X_DAMPING_PERCENT, TRIGGER_BOX_SIZE_X_MIN), Mathf.Max(_baseNPCTriggerBoxVC.boxCollider2D.size.y * TRIGGER_BOX_SIZE_OFFSET_Y_DAMPING_PERCENT, TRIGGER_BOX_SIZE_Y_MIN));

					// The temporary collider exists only to be measured.
					GameObject.Destroy(triggerBox);
				}
			}

			// GossipUI
			if (rtGossipUI != null)
			{
				// Placed right of center by 85% of the half-width and above center by 60% of the
				// half-height.
				rtGossipUI.position = new Vector3(smr.bounds.center.x + smr.bounds.extents.x * 0.85f, smr.bounds.center.y + smr.bounds.extents.y * TRIGGER_BOX_SIZE_OFFSET_Y_DAMPING_PERCENT, rtGossipUI.position.z);
			}

			smr.updateWhenOffscreen = false;
		}
        
		protected override void SetupOverrideActorName()
		{
			base.SetupOverrideActorName();
			Debug.Log("[SetupOverrideActorName]", gameObject);

			// The component comes from the base setup; without it no name is written.
			if (_overrideActorName == null)
				return;

			_overrideActorName.internalName = BaseNPC.Name;

            if (DialogueManager.MasterDatabase.GetActor(BaseNPC.Name) != null)
            {
                _overrideActorName.overrideName = DialogueManager.MasterDatabase.GetActor(BaseNPC.Name).LocalizedName;
            }
            else
            {
                // Unlike the item view, a missing actor yields an empty display name.
                _overrideActorName.overrideName = string.Empty;
            }

			BaseNPC.LocalizedName = _overrideActorName.overrideName;

			// Fetched from NameUI/TextName once and reused on later calls.
			if (BaseNPC.TextName == null)
				BaseNPC.TextName = transform.Find("NameUI/TextName").GetComponent<TextMeshProUGUI>();

			BaseNPC.TextName.text = _overrideActorName.overrideName;
		}

		public override void ResetObject()
		{
			base.ResetObject();
			Debug.Log("ResetObject", gameObject);

			// Only pooled NPCs go back to the pool; clearing _isInitialized makes OnEnable re-run
			// Initialize on reuse.
			if (_isObjectPoolObj)
			{
				Debug.Log("bodyType : " + bodyType, gameObject);
				_isInitialized = false;
				ObjectPoolingManager.Instance.PushToObjectPool(bodyType, gameObject, gameObject.name);

				// The CustomSetting child is destroyed so a reused NPC starts without it.
				Transform trCustomSetting = transform.Find("CustomSetting");
				if (trCustomSetting != null)
					Destroy(trCustomSetting.gameObject);

				_baseNPCTriggerBoxVC.Reset();
				if (_trAutoGossipTriggerBox != null)
					_baseNPCAutoGossipTriggerBoxVC.Reset();
			}
		}
	}
}
