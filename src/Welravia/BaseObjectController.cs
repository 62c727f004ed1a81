using Welravia;
using UnityEngine;

namespace Welravia {
    public class BaseObjectController : BaseObjectControllerBase {
        protected GameObject gameObject;

        /// <summary>
        /// Refresh object.
        /// </summary>
        /// <param name="baseObject"></param>
        public override void Refresh(BaseObjectViewModel baseObject) {
            base.Refresh(baseObject);
            baseObject.ExecuteSetupObject(null);
        }

        /// <summary>
        /// Setup object,invoke when object init.
        /// </summary>
        /// <param name="baseObject">diff object view model.</param>
        /// <param name="go">unity3d gameobject.</param>
        public override void SetupObject(BaseObjectViewModel baseObject, GameObject go) {
            base.SetupObject(baseObject, go);
            gameObject = go;
        }

        /// <summary>
        /// Set object status.
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="status"></param>
        public override void SetObjectStatus(BaseObjectViewModel baseObject, ObjectStatus status) {
            base.SetObjectStatus(baseObject, status);
            baseObject.ObjectStatus = status;
        }
    }
}
