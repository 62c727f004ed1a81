/*
 * Runs the inherited setup, then tags the model as a character, sets its minimum move distance and
 * speed, and records its game object in the game manager's shared character list.
 */
using Welravia;
using PixelCrushers.DialogueSystem;
using uFrame.IOC;
using UnityEngine;

namespace Welravia {
    /// <summary>
    /// Class containing methods to handle events for the BaseCharacterViewModel.
    /// </summary>
    public class BaseCharacterController : BaseCharacterControllerBase
    {
        [Inject("GameManager")]
        public GameManagerViewModel GameManager { get; set; }

        /// <summary>
        /// Setup base character.
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="go"></param>
        public override void SetupObject(BaseObjectViewModel baseObject, GameObject go) {
            base.SetupObject(baseObject, go);

            Debug.Log("SetupObject", go);
            var baseCharacter = baseObject as BaseCharacterViewModel;
            baseCharacter.ObjectType = ObjectType.Character;
            Actor actor = DialogueManager.Instance.MasterDatabase.GetActor(baseCharacter.Name);
            if (actor == null) {
                Debug.LogFormat("Could not find {0} in dialogue database : ", baseCharacter.Name);
            }
            baseCharacter.MinMoveDistance = 0.35f;
            // With no dialogue actor of the same name, speed falls back to 3; otherwise the
            // actor's "Speed" field is used.
            baseCharacter.Speed = actor == null ? 3f : actor.LookupFloat("Speed");
            // Refresh re-runs setup with a null object, so both checks keep the list free of nulls
            // and repeats.
            if (go != null && !GameManager.CharacterCollection.Contains(go)) {
                GameManager.CharacterCollection.Add(go);
            }
        }
    }
}
