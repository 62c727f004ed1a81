/*
 * Debug panel with buttons for saving and resetting data. Save and full reset are published as
 * commands through uFrame, while the currency and saved-product resets call the EncryptedStorage
 * singleton directly.
 */
namespace Welravia
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Serialization;
	using UnityEngine.Assertions;
	using System.Reactive;
	using System.Reactive.Linq;
	using uFrame.Kernel;
	using uFrame.MVVM;
	using uFrame.MVVM.Services;
	using uFrame.IOC;
	using uFrame.MVVM.ViewModels;
	using uFrame.MVVM.Views;
	using uFrame.MVVM.Bindings;
	using uFrame.Serialization;
	using Welravia;
	using uFrame.MVVM.Attributes;

	public class DataDebugUIView : Welravia.DataDebugUIViewBase
	{
        public UnityEngine.UI.Button btnGameDataSave;
        public UnityEngine.UI.Button btnGameDataReset;
        public UnityEngine.UI.Button btnCurrencyReset;
        public UnityEngine.UI.Button btnAllSavedProductInEncryptedStorageReset;

        /// <summary>
        /// base.Bind runs first so the close-button binding from DataDebugUIViewBase is kept; each
        /// button then invokes its handler on click.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            this.BindButtonToHandler(this.btnGameDataSave, OnGameDataSaveClicked);
            this.BindButtonToHandler(this.btnGameDataReset, OnGameDataResetClicked);
            this.BindButtonToHandler(this.btnCurrencyReset, OnCurrencyResetClicked);
            this.BindButtonToHandler(this.btnAllSavedProductInEncryptedStorageReset, OnAllSavedProductInEncryptedStorageResetClicked);
        }

        private void OnGameDataSaveClicked()
        {
            this.Publish(new SaveAllDataCommand());
        }

        private void OnGameDataResetClicked()
        {
            ResetAllDataCommand resetAllDataCommand = new ResetAllDataCommand();
            // The flag travels with the published command for its subscribers to read.
            resetAllDataCommand.DebugMode = true;
            this.Publish(resetAllDataCommand);
        }

        private void OnCurrencyResetClicked()
        {
            // Acts directly on the storage singleton rather than through a published command.
            EncryptedStorage.Instance.ResetCurrency();
        }

        private void OnAllSavedProductInEncryptedStorageResetClicked()
        {
            EncryptedStorage.Instance.ResetAllSavedProductList();
        }

    }
}
