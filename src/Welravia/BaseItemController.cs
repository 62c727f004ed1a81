/*
 * Sets up item view models from the dialogue database. After the inherited setup, an item whose
 * Name matches an actor takes its type and status from that actor's "ObjectType" and "Status"
 * fields, and its game object joins the game manager's item list once.
 */
using Welravia;
using PixelCrushers.DialogueSystem;
using uFrame.IOC;
using UnityEngine;

namespace Welravia {
    public class BaseItemController : BaseItemControllerBase {
        [Inject("GameManager")]
        public GameManagerViewModel GameManager { get; set; }

        /// <summary>
        /// Set object status.
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="status"></param>
        public override void SetObjectStatus(BaseObjectViewModel baseObject, ObjectStatus status) {
            base.SetObjectStatus(baseObject, status);
            // The status is written onto the model only after the base handler returns.
            baseObject.ObjectStatus = status;
        }

        /// <summary>
        /// Set item intial ObjectType and ObjectStatus.
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="go"></param>
        public override void SetupObject(BaseObjectViewModel baseObject, GameObject go) {
            base.SetupObject(baseObject, go);
            var baseItem = baseObject as BaseItemViewModel;
            Actor actor = DialogueManager.MasterDatabase.GetActor(baseItem.Name);
            // Without a matching actor, type and status keep whatever the inherited setup left.
            if (actor != null) {
                baseItem.ObjectType = DialogueLua.GetActorField(baseItem.Name, "ObjectType").AsString
                    .ConvertStringToEnum<ObjectType>();
                baseItem.ObjectStatus = DialogueLua.GetActorField(baseItem.Name, "Status").AsString
                    .ConvertStringToEnum<ObjectStatus>();
            }
            // Skips null objects, as passed by Refresh, and objects already listed.
            if (go != null && !GameManager.ItemCollection.Contains(go)) {
                GameManager.ItemCollection.Add(go);
            }
        }
    }
}
