/*
 * Builds the illustration gallery's item list from Game Data Editor records and can clear the
 * unlocked flag on every listed item. Initialization runs Load right after the base setup, and
 * Load creates each item through the injected item controller, so that field must be set before
 * initialization.
 */
using GameDataEditor;
using uFrame.MVVM;
using UniRx;
using System.Collections.Generic;
using UnityEngine.Events;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;

namespace Welravia
{
    public class BaseIllustGalleryUIController : BaseIllustGalleryUIControllerBase
    {
        [uFrame.IOC.Inject]
        public BaseIllustItemController baseIllustItemController;

        public override void InitializeBaseIllustGalleryUI(BaseIllustGalleryUIViewModel baseIllustUI)
        {
            base.InitializeBaseIllustGalleryUI(baseIllustUI);
            Load(baseIllustUI);
        }

        public override void Load(BaseIllustGalleryUIViewModel baseIllustUI)
        {
            base.Load(baseIllustUI);
            
            // 삽화 목록 리프레시
            List<string> allKeys;
            GDEDataManager.GetAllDataKeysBySchema(GDESchemaKeys.Game_IllustData, out allKeys);

            // Clearing first makes Load repeatable: a second call replaces the items rather than
            // appending duplicates of them.
            baseIllustUI.IllustItemCollection.Clear();

            for (int i = 0; i < allKeys.Count; i++)
            {
                var data = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_IllustDataData>(allKeys[i]);
                // A key whose record lookup returns null is skipped, so the list can hold fewer
                // items than allKeys.
                if (data == null)
                    continue;

                var viewModel = baseIllustItemController.CreateBaseIllustItem();
                baseIllustItemController.InitializeBaseIllustItem(viewModel);

                viewModel.GDEIllustData = data;
                viewModel.AcquisitionType = MMTools.ConvertStringToEnum<AcquisitionType>(data.acquisitionType);
                // For an illustID of il_07 the key is NC_IAP_il_07, and it is used below for both
                // purchase state and price.
                viewModel.IAPProductKey = "NC_IAP_" + viewModel.GDEIllustData.illustID;
                // The && short-circuits, so storage is queried only for Gold items and every other
                // type reports not purchased.
                viewModel.IsPurchased =
                    (viewModel.AcquisitionType == AcquisitionType.Gold)
                    && AutoSingletonManager<EncryptedStorage>.Instance.IsPurchased(viewModel.IAPProductKey);
                // Gold items take purchaseCost from the stored product info for that key; all
                // other types get 9999.
                viewModel.Price =
                    (viewModel.AcquisitionType == AcquisitionType.Gold)
                        ? AutoSingletonManager<EncryptedStorage>.Instance.GetNCIAPProductInfo(viewModel.IAPProductKey).purchaseCost
                        : 9999;

                UnityEngine.Debug.LogFormat("Added Item {0}, isUnlocked : {1}, isPurchased : {2})",
                    viewModel.GDEIllustData.illustID,
                    viewModel.GDEIllustData.isUnlocked,
                    viewModel.IsPurchased);

                baseIllustUI.IllustItemCollection.Add(viewModel);
            }
        }

        public override void ResetIllust(BaseIllustGalleryUIViewModel baseIllustUI)
        {
            base.ResetIllust(baseIllustUI);

            // Only items now in the collection are changed; IsPurchased and Price keep the values
            // Load gave them.
            for (int i = 0; i < baseIllustUI.IllustItemCollection.Count; i++)
            {
                baseIllustUI.IllustItemCollection[i].GDEIllustData.isUnlocked = false;
            }
        }

        public override void UnlockIllust(BaseIllustGalleryUIViewModel baseIllustUI, UnlockIllustCommand cmd)
        {
        }
    }
}
