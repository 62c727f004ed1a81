/*
 * Drives a sprite-based item's look from its object status. When the status changes after binding,
 * the code writes the status to the dialogue database. Status_0 fades the sprite out and
 * deactivates the object. Any other status reactivates the object and rebuilds the trigger box,
 * the collider and the sprite from per-status data keyed by the item name. Awake runs the base
 * Awake first, which finds the trigger transforms and fetches the trigger box component, then
 * caches the IsoObject and renderer. Fades run as coroutines that step the alpha once per frame.
 * ResetObject asks the game manager to drop the item from its item collection.
 */
using System.Collections;
using Kernel.FSM;
using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace Welravia
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class BaseItemView : BaseItemViewBase
	{
		/// <summary>
		/// Backing field for the SpriteRenderer property, filled lazily on first access or in
		/// Awake.
		/// </summary>
		private SpriteRenderer _spriteRenderer;
        /// <summary>
        /// Toggled together with the sign of localScale.x in Flip.
        /// </summary>
        public bool flipToRight;
        public IsoObject isoObject;
        /// <summary>
        /// Fetched in AssignTriggerVariable, which the base Awake runs; holds the per-status
        /// trigger box layouts that SetupTriggerBox reads.
        /// </summary>
        protected BaseItemTriggerBoxVC _baseItemTriggerBoxVC;

		//flipToRight 유무에 따른 캐릭터 좌,우반전
        //x에만 Scale -1 해주면 됨
        public void Flip()
        {
            // Example: a scale of (2,1,1) becomes (-2,1,1), and a second call restores it.
            flipToRight = !flipToRight;
            Vector3 temp = transform.localScale;

            temp.x = temp.x * -1;
            transform.localScale = temp;
        }

		//캐릭터 BoneAnimation 속도 배율
		protected float _speed = 1;

		protected SpriteRenderer SpriteRenderer
		{
			get
			{
				// The lazy lookup lets code reach the renderer even before Awake has cached it.
				if (_spriteRenderer == null) _spriteRenderer = GetComponent<SpriteRenderer>();

				return _spriteRenderer;
			}
			set
			{
				_spriteRenderer = value;
			}
		}

		public override void Awake()
		{
			base.Awake();
			isoObject = GetComponent<IsoObject>();
			SpriteRenderer = GetComponent<SpriteRenderer>();
		}

		/// <summary>
		/// Shared by FadeIn and FadeOut: alpha moves by deltaTime/duration each frame, so a full
		/// fade takes about one second whatever the frame rate.
		/// </summary>
		float _fadeInDuration = 1.0f;

		public override IEnumerator FadeIn()
		{
			Debug.Log("FadeIn", gameObject);

			// Ends as soon as alpha is 1 or more, so an already opaque sprite returns at once; the
			// last step can push alpha past 1, e.g. 0.98 + 0.033.
			while (SpriteRenderer.color.a < 1)
			{
				SpriteRenderer.color = new Color(SpriteRenderer.color.r, SpriteRenderer.color.g, SpriteRenderer.color.b, SpriteRenderer.color.a + (Time.deltaTime / _fadeInDuration));
				yield return null;
			}

		}

		public override IEnumerator FadeOut(bool isActiveAfterFadeOut = false)
		{
			Debug.Log("FadeOut", gameObject);

			// Mirrors FadeIn downward; when alpha is 0 or less, the object's active state is set
			// from the argument.
			while (SpriteRenderer.color.a > 0)
			{
				SpriteRenderer.color = new Color(SpriteRenderer.color.r, SpriteRenderer.color.g, SpriteRenderer.color.b, SpriteRenderer.color.a - (Time.deltaTime / _fadeInDuration));
				yield return null;
			}

			// With the default false the object is hidden; ObjectStatusChanged reactivates it for
			// any non-zero status.
			gameObject.SetActive(isActiveAfterFadeOut);
		}

		public override void SetVisible(bool visible)
		{
			Debug.Log("SetVisible " + visible, gameObject);

			// Only alpha changes; the sprite's RGB tint is kept.
			if (visible)
			{
				SpriteRenderer.color = new Color(SpriteRenderer.color.r, SpriteRenderer.color.g, SpriteRenderer.color.b, 1);
			}
			else
			{
				SpriteRenderer.color = new Color(SpriteRenderer.color.r, SpriteRenderer.color.g, SpriteRenderer.color.b, 0);
			}
		}

		/// <summary>
		/// Order is trigger box (only if one was found), collider, then sprite from the status
		/// data.
		/// </summary>
		protected virtual void SetupItem()
		{
            if (_trTriggerBox != null)
                SetupTriggerBox();

            SetupCollider();			
            			
            // The key is the item name, an underscore and the status's integer value minus one; if
            // Status_2 has value 2, an item named Lamp reads Lamp_1.
            GameDataEditor.GDEGame_ObjectStatusDataData gdeGameObjectStatus = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_ObjectStatusDataData>(BaseItem.Name + "_" + (int)(BaseItem.ObjectStatus - 1));
			SetupSprite(gdeGameObjectStatus);
		}

		protected virtual void SetupSprite(GameDataEditor.GDEGame_ObjectStatusDataData gdeGameObjectStatus)
		{
			// An empty sprite key leaves the current sprite and material in place.
			if (!string.IsNullOrEmpty(gdeGameObjectStatus.spriteKey))
			{
				SpriteRenderer.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(gdeGameObjectStatus.spriteKey, ResourceManager.CacheLifeTime.None);
				// The material is loaded from SpriteSheet/ under the sprite texture's name, so the
				// sheet's material must share that name.
				SpriteRenderer.material = AutoSingletonManager<ResourceManager>.Instance.Load<Material>("SpriteSheet/", SpriteRenderer.sprite.texture.name, ResourceManager.CacheLifeTime.None);
			}
		}

		protected virtual void SetupTriggerBox()
		{
            Debug.Log("SetupTriggerBox", gameObject);

			// GetOrAddComponent makes sure a collider exists even if the prefab had none.
			BoxCollider2D boxCollider2D = _trTriggerBox.GetOrAddComponent<BoxCollider2D>();

			// 새로운 트리거 박스 Offset GDE 시스템 사용

			if (_baseItemTriggerBoxVC.triggerBoxOffsetInfos != null && _baseItemTriggerBoxVC.triggerBoxOffsetInfos.Length > 0)
			{
				// The first entry whose status matches wins; with no match the collider keeps its
				// current offset, size and rotation.
				for (int i = 0; i < _baseItemTriggerBoxVC.triggerBoxOffsetInfos.Length; i++)
				{
					if (_baseItemTriggerBoxVC.triggerBoxOffsetInfos[i].objStatus == BaseItem.ObjectStatus)
					{
						boxCollider2D.offset = _baseItemTriggerBoxVC.triggerBoxOffsetInfos[i].offset;
						boxCollider2D.size = _baseItemTriggerBoxVC.triggerBoxOffsetInfos[i].size;
						boxCollider2D.transform.rotation = Quaternion.Euler(_baseItemTriggerBoxVC.triggerBoxOffsetInfos[i].rotation);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Picks the icon position in priority order: per-status offsets from TriggerIconNewVC,
		/// else a point above the sprite bounds, else the local position it had on entry.
		/// </summary>
		protected virtual void SetupTriggerIcon()
		{
            Debug.Log("SetupTriggerIcon", gameObject);
            Vector3 vecDefaultTriggerIconPos = _trTriggerIcon.localPosition;
			// Reset first, so when offsets exist but none match the status, the icon sits at the
			// parent's origin; if several match, the last one wins since the loop does not break.
			_trTriggerIcon.localPosition = Vector3.zero;

			TriggerIconNewVC triggerIconVC = _trTriggerIcon.GetComponent<TriggerIconNewVC>();
			if (triggerIconVC == null)
			{
				Debug.LogWarning("Could not find triggerIconVC. please check!", this.gameObject);
				return;
			}
			if (triggerIconVC.TriggerIconOffsetInfos.Length > 0)
			{
				for (int i = 0; i < triggerIconVC.TriggerIconOffsetInfos.Length; i++)
				{
					if (triggerIconVC.TriggerIconOffsetInfos[i].objStatus == BaseItem.ObjectStatus)
					{
						_trTriggerIcon.localPosition = new Vector3(triggerIconVC.TriggerIconOffsetInfos[i].offSetX, triggerIconVC.TriggerIconOffsetInfos[i].offSetY, _trTriggerIcon.localPosition.z);
					}
				}
			}
			else if(_spriteRenderer.sprite != null)
			{
				// Centers the icon horizontally and puts it 0.5 above the sprite's top edge in
				// world space; e.g. center y 2 and extents y 1 give y 3.5.
				_trTriggerIcon.position = new Vector3(
					SpriteRenderer.bounds.center.x,
					SpriteRenderer.bounds.center.y + SpriteRenderer.bounds.extents.y + 0.5f,
					_trTriggerIcon.position.z);
			}
			else
			{
				_trTriggerIcon.localPosition = vecDefaultTriggerIconPos;
			}
		}

		protected virtual void SetupCollider()
		{
            Debug.Log("SetupCollider", gameObject);

            // Objects with a PolyNavObstacle keep their colliders untouched.
            if (GetComponent<PolyNav.PolyNavObstacle>() != null)
                return;

			// Expects a Collider child holding one child per status name, plus an optional
			// Default.
			Transform trCollider = transform.Find("Collider");

			if (trCollider != null)
			{
                if (trCollider.childCount == 0)
                {
                    Debug.LogError("there is no collider. should make a collider at least");
                    return;
                }
				// Everything is switched off, then only the child named after the current status,
				// or Default, is switched on; if neither exists all stay off.
				for (int i = 0; i < trCollider.childCount; i++)
					trCollider.GetChild(i).gameObject.SetActive(false);

				Transform trStatusCollider = trCollider.Find(BaseItem.ObjectStatus.ToString());

				if (trStatusCollider != null)
				{
					trStatusCollider.gameObject.SetActive(true);
				}
				else
				{
					Transform trDefaultCollider = trCollider.Find("Default");

					if (trDefaultCollider != null)
					{
						trCollider.Find("Default").gameObject.SetActive(true);
					}
				}
			}
		}

		public override void ObjectStatusChanged(ObjectStatus value)
		{
			base.ObjectStatusChanged(value);

			// Before uFrame binding finishes, only the base handler runs: no dialogue write and no
			// visual change.
			if (!BaseItem.IsUFrameBindingFinished) return;

            Debug.Log("ObjectStatusChanged " + value, gameObject);

            // set actor status
            PixelCrushers.DialogueSystem.DialogueLua.SetActorField(BaseItem.Name, "Status", value.ToString());

			// Status_0 fades out and deactivates; other statuses reactivate first, which undoes a
			// deactivation left by an earlier fade-out.
			if (value == ObjectStatus.Status_0)
			{
				StartCoroutine(FadeOut());
			}
			else
			{
				if (!gameObject.activeSelf)
					gameObject.SetActive(true);

				SetupItem();
			}
		}

		protected override void SetupOverrideActorName()
		{
			base.SetupOverrideActorName();

			// The display name falls back to the internal Name when the dialogue database has no
			// matching actor; that name is also copied to BaseItem.LocalizedName.
			OverrideActorName overrideActorName = transform.GetOrAddComponent<OverrideActorName>();

            if (overrideActorName == null)
                return;

            overrideActorName.internalName = BaseItem.Name;
			overrideActorName.overrideName = DialogueManager.MasterDatabase.GetActor(BaseItem.Name) == null ? BaseItem.Name : DialogueManager.MasterDatabase.GetActor(BaseItem.Name).LocalizedName;
			BaseItem.LocalizedName = overrideActorName.overrideName;
		}

		protected override void AssignTriggerVariable()
		{
			base.AssignTriggerVariable();

			// Runs from the base Awake, after the trigger box transform lookup.
			_baseItemTriggerBoxVC = _trTriggerBox.GetComponent<BaseItemTriggerBoxVC>();
		}

		protected override void SetupViewComponent()
		{
			base.SetupViewComponent();

            Debug.Log("SetupViewComponent", gameObject);

			// The trigger box component is initialized only when a TriggerBox child was found.
			if (_trTriggerBox != null)
			{
				_baseItemTriggerBoxVC.Initialize();
			}
		}

		public override void ResetObject()
		{
			Debug.Log("ResetObject", gameObject);

			base.ResetObject();

			// After the base reset, a command asks the game manager to drop this item from its
			// item collection.
			RemoveItemInGameManagerCollectionCommand command = new RemoveItemInGameManagerCollectionCommand();
			command.CollectionType = CollectionType.Item;
			command.Item = gameObject;

			Publish(command);
		}
	}
}
