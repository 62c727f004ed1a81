/*
 * Sets an NPC's database name and starting status during setup, reading the status from the
 * dialogue database actor whose name matches the model's Name.
 */
using Welravia;
using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace Welravia {
    public class BaseNPCController : BaseNPCControllerBase {
        
        /// <summary>
        /// Set npc ObjectStatus to initial ObjectStatus.
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="go"></param>
        public override void SetupObject(BaseObjectViewModel baseObject, GameObject go) {
            base.SetupObject(baseObject, go);

            var baseNpcViewModel = baseObject as BaseNPCViewModel;
            // NameInDB is copied from Name, so the two match after this setup.
            baseNpcViewModel.NameInDB = baseNpcViewModel.Name;
            Actor actor = DialogueManager.MasterDatabase.GetActor(baseNpcViewModel.Name);
            // No matching actor gives Status_1; otherwise the actor's "Status" string is converted
            // to the enum.
            baseNpcViewModel.ObjectStatus = actor == null
                ? ObjectStatus.Status_1
                : DialogueLua.GetActorField(baseNpcViewModel.Name, "Status").AsString.ConvertStringToEnum<ObjectStatus>();
        }
    }
}
