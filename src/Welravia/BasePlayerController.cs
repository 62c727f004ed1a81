using Welravia;
using PixelCrushers.DialogueSystem;
using UniRx;
using uFrame.MVVM;
using UnityEngine;

namespace Welravia {
    /// <summary>
    /// Class containing methods to handle events for the BasePlayerViewModel.
    /// </summary>
    public class BasePlayerController : BasePlayerControllerBase
    {
        /// <summary>
        /// Listen subject 'SetPlayerCharacterType' to change playercharacter.
        /// </summary>
        /// <param name="viewModel"></param>
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            this.OnEvent<SetPlayerCharacterTypeCommand>()
                .Subscribe(a => {
                    (viewModel as BasePlayerViewModel).Execute(a);
                })
                .DisposeWith(viewModel as BasePlayerViewModel);
        }

        /// <summary>
        /// Setup player,invoke when player init.
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="go"></param>
        public override void SetupObject(BaseObjectViewModel baseObject, GameObject go) {
            base.SetupObject(baseObject, go);
            Debug.Log("SetupObject");
            var basePlayerViewModel = baseObject as BasePlayerViewModel;
            basePlayerViewModel.CharacterType =
                DialogueLua.GetActorField("Player", "CharacterType").AsString
                    .ConvertStringToEnum<FellowName>();

            //Reset player gossip autoindex.
            DialogueLua.SetActorField("Player", "UsedGossipAutoIndex", string.Empty);
        }

        /// <summary>
        /// Set player object status with effect.
        /// </summary>
        /// <param name="basePlayer"></param>
        /// <param name="objectStatus"></param>
        public override void SetObjectStatusWithEffect(BasePlayerViewModel basePlayer, ObjectStatus objectStatus) {
            base.SetObjectStatusWithEffect(basePlayer, objectStatus);
            basePlayer.ExecuteSetObjectStatus(objectStatus);
        }

        /// <summary>
        /// Set player character type.
        /// </summary>
        /// <param name="basePlayer">base player viewmodel.</param>
        /// <param name="arg">signal argument.</param>
        public override void SetPlayerCharacterType(BasePlayerViewModel basePlayer, SetPlayerCharacterTypeCommand arg) {
            base.SetPlayerCharacterType(basePlayer, arg);

            Debug.Log("SetPlayerCharacterType");

            var prevPlayerName = basePlayer.CharacterType.ToString();

            if (basePlayer.CharacterType != arg.CharacterType) {
                GameObject prevPlayerObject = MMTools.GetObject(ObjectType.Character, "Player");
                GameObject currPlayerObject = MMTools.GetObject(ObjectType.DummyCharacter, arg.CharacterType.ToString());
                if (currPlayerObject != null && prevPlayerObject != currPlayerObject) {
                    MMTools.SwapCharacter(prevPlayerObject, currPlayerObject);
                }
            }

            basePlayer.CharacterType = arg.CharacterType;

            //publish 'PlayerCharacterChangedEvent' event.
            Publish(new PlayerCharacterChangedEvent() {
                prevPlayerName = prevPlayerName,
                nextPlayerName = arg.CharacterType.ToString()
            });
        }
    }
}
