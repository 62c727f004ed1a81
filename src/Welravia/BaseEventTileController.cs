using Welravia;
using UnityEngine;

namespace Welravia {
    /// <summary>
    /// Class containing methods to handle events for the BaseEventTileViewModel.
    /// </summary>
    public class BaseEventTileController : BaseEventTileControllerBase {
        /// <summary>
        /// Setup base eventile.
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="go"></param>
        public override void SetupObject(BaseObjectViewModel baseObject, GameObject go) {
            base.SetupObject(baseObject, go);
            baseObject.ObjectType = ObjectType.Trigger;
        }
    }
}
