/*
 * Drives a popup for backing up and restoring game progress through the native plugin's cloud
 * key-value store. Each activation starts a connection coroutine that first shows the retry
 * layout, initialises the cloud store, waits for an authenticated game-services user and requests
 * a sync. It then waits for the shared SyncResult that OnSyncResult writes from the plugin's sync
 * event. On success the description becomes a summary of the cloud and local saves, and Backup,
 * Restore and Close appear. A backup sets SyncMode to Backup so OnSyncResult shows a result popup,
 * and every sync result resets SyncMode to None.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using uFrame.MVVM.Bindings;
using uFrame.Kernel;
using UniRx;
using TMPro;
using System.Text;
using VoxelBusters.AssetStoreProductUtils;
using GameDataEditor;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Welravia
{
    public class CloudServiceUIView : CloudServiceUIViewBase
    {
        /// <summary>
        /// Real-time budget in seconds that both wait loops in ConnectCloudServiceCoroutine share.
        /// Both measure from one start time, so authentication and sync together get ten seconds,
        /// not ten each.
        /// </summary>
        private const float _CONNECTION_TIME_OUT = 10f;

        /// <summary>
        /// All four buttons start hidden in Awake. ShowCloudConnectionWasFailedMessage and
        /// ShowCloudDataInfoAndLocalDataInfo then switch between the two visible sets.
        /// </summary>
        private Button _btnConnect;
        private Button _btnBackup;
        private Button _btnRestore;
        private Button _btnClose;

        private TextMeshProUGUI _textDescription;

        /// <summary>
        /// Handle of the running connection coroutine. ConnectCloudService uses it to stop an
        /// earlier attempt before starting another, and the Connecting popup's button uses it to
        /// cancel the current one.
        /// </summary>
        private Coroutine _connectCloudServiceCoroutine;

        /// <summary>
        /// Subscribes to the plugin's static cloud events while enabled. OnDisable removes the same
        /// handlers, so a disabled view stops receiving sync results.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            VoxelBusters.NativePlugins.CloudServices.KeyValueStoreDidInitialiseEvent += OnInitializeResult;
            VoxelBusters.NativePlugins.CloudServices.KeyValueStoreDidSynchroniseEvent += OnSyncResult;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            VoxelBusters.NativePlugins.CloudServices.KeyValueStoreDidInitialiseEvent -= OnInitializeResult;
            VoxelBusters.NativePlugins.CloudServices.KeyValueStoreDidSynchroniseEvent -= OnSyncResult;
        }

        /// <summary>
        /// Looks up the description text and the buttons by child path under uiContainer. If a
        /// child is renamed, Find returns null and the following GetComponent call throws.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            Transform pnlPopupUI = uiContainer.transform.Find("PnlPopupUI");
            _textDescription = pnlPopupUI.Find("TextDesc").GetComponent<TextMeshProUGUI>();

            Transform btnGroup = uiContainer.transform.Find("PnlPopupUI/BtnGroup");
            _btnConnect = btnGroup.Find("BtnConnect").GetComponent<Button>();
            _btnConnect.gameObject.SetActive(false);
            _btnBackup = btnGroup.Find("BtnBackup").GetComponent<Button>();
            _btnBackup.gameObject.SetActive(false);
            _btnRestore = btnGroup.Find("BtnRestore").GetComponent<Button>();
            _btnRestore.gameObject.SetActive(false);
            _btnClose = btnGroup.Find("BtnClose").GetComponent<Button>();
            _btnClose.gameObject.SetActive(false);
        }

        public override void Bind()
        {
            base.Bind();

            // Connect goes through StartCoroutine because its handler is an iterator that yields a
            // frame between showing the internet-check popup and running the check.
            this.BindButtonToHandler(_btnConnect, () => StartCoroutine(OnConnectButtonClicked()));
            this.BindButtonToHandler(_btnBackup, OnBackupButtonClicked);
            this.BindButtonToHandler(_btnRestore, OnRestoreButtonClicked);
            this.BindButtonToHandler(_btnClose, ExecuteClose);
        }

        public override void Unbind()
        {
            base.Unbind();

            CloudServiceUI.IsUFrameBindingFinished = false;
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // The popup is opened by OpenCloudServiceUICommand, and the subscription is disposed
            // together with the view.
            this.OnEvent<OpenCloudServiceUICommand>().Subscribe(_ =>
                                                                {
                                                                    CloudServiceUI.ExecuteShow();
                                                                }).DisposeWith(this);
        }

        protected override void Initialize()
        {
            base.Initialize();

            CloudServiceUI.PopupType = PopupType.OnScreen;
        }

        /// <summary>
        /// Every activation restarts the connection flow, so reopening the popup always queries the
        /// cloud state again.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            ConnectCloudService();
        }

        /// <summary>
        /// Only logs the initialise outcome. ConnectCloudServiceCoroutine judges progress by
        /// authentication and SyncResult, not by this event.
        /// </summary>
        private void OnInitializeResult(bool success)
        {
            Debug.Log("CB OnInitializeResult. success : " + success);
        }

        /// <summary>
        /// Records every sync outcome in SyncResult, which the connection coroutine polls. A result
        /// popup appears only when SyncMode is Backup, so the sync requested during connection
        /// produces no popup here.
        /// </summary>
        private void OnSyncResult(bool success)
        {
            Debug.Log("CB OnSyncResult. success : " + success);
            Debug.Log("CB SyncMode : " + CloudServiceUI.SyncMode);

            CloudServiceUI.SyncResult = success ? SyncResult.Success : SyncResult.Failed;

            if (success == true)
            {
                // After a successful backup, the popup's Close callback rebuilds the description
                // so the cloud summary reflects the data just saved.
                if (CloudServiceUI.SyncMode == SyncMode.Backup)
                {
                    Publish(new ShowModalPopupCommand()
                            {
                                Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService),
                                Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_SyncWasSuccessful),
                                YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close),
                                YesCallback = ShowCloudDataInfoAndLocalDataInfo
                            });
                }
            }
            else
            {
                if (CloudServiceUI.SyncMode == SyncMode.Backup)
                {
                    Publish(new ShowModalPopupCommand()
                    {
                        Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService),
                        Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_SyncWasFailed),
                        YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
                    });
                }
            }
            
            // Reset after every result so that a later sync is not treated as a backup.
            CloudServiceUI.SyncMode = SyncMode.None;
        }

        /// <summary>
        /// Fills the localized template with the cloud summary as argument 0 and the local summary
        /// as argument 1. It then hides Connect and shows Backup, Restore and Close.
        /// </summary>
        private void ShowCloudDataInfoAndLocalDataInfo()
        {

            _textDescription.text = string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudSync_CloudAndLocalDataInfo),
                                                  GetSaveDataInfo(), GetLocalDataInfo());
            _btnConnect.gameObject.SetActive(false);
            _btnBackup.gameObject.SetActive(true);
            _btnRestore.gameObject.SetActive(true);
            _btnClose.gameObject.SetActive(true);
        }

        /// <summary>
        /// An empty Key_SaveTime means there is no cloud save, so the NoData text is returned
        /// before any other key is read.
        /// </summary>
        private string GetSaveDataInfo()
        {
            string savedTime = NPBinding.CloudServices.GetString("Key_SaveTime");
            if (string.IsNullOrEmpty(savedTime))
            {
                return ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_NoData);
            }

            // The shown chapter is the stored value plus one, so a stored 2 appears as 3.
            var chapter = NPBinding.CloudServices.GetLong("Key_Chapter");
            string lastSavedQuestMainName = NPBinding.CloudServices.GetString("Key_LastSavedQuestMainName");

            // When MMTools.IsNullOrEmptyOrNil rejects the stored quest name, the Nothing text is
            // used. Otherwise the text is that quest's localized EventName field from the Dialogue
            // System.
            string questMeaning = MMTools.IsNullOrEmptyOrNil(lastSavedQuestMainName) ? ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Nothing) : PixelCrushers.DialogueSystem.DialogueLua.GetLocalizedQuestField(lastSavedQuestMainName, "EventName").AsString;

            var playingTime = NPBinding.CloudServices.GetDouble("Key_PlayingTime");

            // Playing time is truncated to whole seconds before conversion. For example, 3725.9
            // becomes 3725, a TimeSpan of 01:02:05.
            var ts = System.TimeSpan.FromSeconds((int)playingTime);

            var endingCount = NPBinding.CloudServices.GetLong("Key_EndingCount");
            // A zero ending count gives an empty string, so that template argument prints nothing
            // instead of a zero count.
            string endingCountString = endingCount != 0 ? string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CouldService_EndingCount), endingCount) : string.Empty;

            // Uses the same template and argument order as GetLocalDataInfo, so the two summaries
            // read alike.
            return string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService_DataInfo),
                                 chapter + 1, questMeaning, ts, endingCountString);
        }

        /// <summary>
        /// Builds the same summary for the on-device save. Chapter, quest and playing time come
        /// from Dialogue System Lua variables, and the ending count comes from the SaveData entry
        /// in the game data editor. NoData is returned when MMTools reports the save file under
        /// /Resources/Data/ as missing or empty.
        /// </summary>
        private string GetLocalDataInfo()
        {
            if (MMTools.IsSaveFileNonExistantOrEmpty("/Resources/Data/", "SaveData.txt"))
            {
                return ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_NoData);
            }

            var chapter = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("Chapter").AsInt;
            string lastSavedQuestMainName = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastSavedQuestMainName").AsString;

            string questMeaning = MMTools.IsNullOrEmptyOrNil(lastSavedQuestMainName) ? ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Nothing) : PixelCrushers.DialogueSystem.DialogueLua.GetLocalizedQuestField(lastSavedQuestMainName, "EventName").AsString;

            var playingTime = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("PlayingTime").AsFloat;

            var ts = System.TimeSpan.FromSeconds((int)playingTime);

            GDEGame_SaveDataData saveData = new GDEGame_SaveDataData(GDEItemKeys.Game_SaveData_SaveData);
            int endingCount = saveData.endingCount;
            string endingCountString = endingCount != 0 ? string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CouldService_EndingCount), endingCount) : string.Empty;

            return string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService_DataInfo),
                                 chapter + 1, questMeaning, ts, endingCountString);
        }

        /// <summary>
        /// Retry layout, shown at the start of every connection attempt and left in place if the
        /// attempt does not succeed. Connect retries and Close leaves.
        /// </summary>
        private void ShowCloudConnectionWasFailedMessage()
        {
            _btnConnect.gameObject.SetActive(true);
            _btnBackup.gameObject.SetActive(false);
            _btnRestore.gameObject.SetActive(false);
            _btnClose.gameObject.SetActive(true);
            _textDescription.text = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_ConnectionWasFailed);
        }

        /// <summary>
        /// Stops any attempt still running before starting another, so only the newest coroutine
        /// polls and updates the popup.
        /// </summary>
        private void ConnectCloudService()
        {
            if (_connectCloudServiceCoroutine != null)
            {
                StopCoroutine(_connectCloudServiceCoroutine);
            }

            _connectCloudServiceCoroutine =  StartCoroutine(ConnectCloudServiceCoroutine());
        }

        private IEnumerator ConnectCloudServiceCoroutine()
        {
            // Shown first, so that if nothing below succeeds the popup is already in its retry
            // state.
            ShowCloudConnectionWasFailedMessage();

            if (NPBinding.CloudServices.IsInitialised() == false)
            {
                NPBinding.CloudServices.Initialise();
            }

            // Uses the real-time clock, so Time.timeScale does not affect the timeout.
            float startConnectionTime = Time.realtimeSinceStartup;

            // Connecting popup. Its Close button stops this coroutine through the stored handle
            // and leaves the retry layout visible.
            Publish(new ShowModalPopupCommand()
                    {
                        Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService),
                        Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Connecting),
                        YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close),
                        YesCallback = () => StopCoroutine(_connectCloudServiceCoroutine)
                    });

            // First wait polls each frame for an authenticated local user, requests one sync and
            // leaves the loop. If authentication does not happen within the timeout, no sync is
            // requested here.
            while (Time.realtimeSinceStartup - startConnectionTime < _CONNECTION_TIME_OUT)
            {
                if (NPBinding.GameServices.LocalUser.IsAuthenticated == true)
                {
                    CloudServiceUI.ExecuteSynchronise(SyncMode.None);
                    break;
                }

                yield return null;
            }

           
            // Second wait polls until OnSyncResult replaces SyncResult.Default, using whatever is
            // left of the same budget. For example, authentication after 7 seconds leaves 3
            // seconds for the sync.
            while (CloudServiceUI.SyncResult == SyncResult.Default && Time.realtimeSinceStartup - startConnectionTime < _CONNECTION_TIME_OUT)
            {
                yield return null;
            }

            // Any outcome other than Success, whether Failed or still Default after the timeout,
            // keeps the retry layout and only writes a log line.
            if (CloudServiceUI.SyncResult == SyncResult.Success)
            {
                ShowCloudDataInfoAndLocalDataInfo();
            }
            else
            {

            Debug.Log("cloud connection time-out");

            }

            // Closes the Connecting popup whether or not the sync succeeded, as long as the
            // coroutine was not stopped first.
            Publish<CloseModalPopupCommand>(new CloseModalPopupCommand());
        }

        /// <summary>
        /// Shows a checking popup and yields one frame so it is drawn before the check, then either
        /// starts the backup or shows the connection-failed notice.
        /// </summary>
        private IEnumerator RequestBackupToCloud()
        {
            Publish(new ShowModalPopupCommand()
                    {
                        Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Internet),
                        Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_InternetConnectionCheck)
                    });

            yield return null;

            if (MMTools.IsInternetConnected() == true)
            {
                Publish(new ShowModalPopupCommand()
                        {
                            Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService),
                            Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Synchronizing)
                        });

                yield return null;
                // Set before ExecuteBackupToCloud so that the resulting sync event opens the
                // success or failure popup in OnSyncResult.
                CloudServiceUI.SyncMode = SyncMode.Backup;
                ExecuteBackupToCloud();
            }
            else
            {
                Publish(new ShowModalPopupCommand()
                        {
                            Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Notification),
                            Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_InternetConnectionFailed),
                            YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
                        });
            }
        }

        /// <summary>
        /// Shows a synchronizing popup, yields one frame, runs the restore and then immediately
        /// shows the success popup. This path neither waits for OnSyncResult nor sets SyncMode.
        /// </summary>
        private IEnumerator RequestRestoreFromCloud()
        {
            Publish(new ShowModalPopupCommand()
                    {
                        Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService),
                        Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Synchronizing)
                    });

            yield return null;
            ExecuteRestoreFromCloud();
            Publish(new ShowModalPopupCommand()
                    {
                        Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService),
                        Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_SyncWasSuccessful),
                        YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close),
                        YesCallback = ShowCloudDataInfoAndLocalDataInfo
                    });
        }

        /// <summary>
        /// Retry handler. After one frame it checks the internet; if connected it closes the
        /// checking popup and restarts the connection flow.
        /// </summary>
        private IEnumerator OnConnectButtonClicked()
        {
            Publish(new ShowModalPopupCommand()
                    {
                        Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Internet),
                        Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_InternetConnectionCheck)
                    });
            yield return null;

            if (MMTools.IsInternetConnected() == true)
            {
                Publish<CloseModalPopupCommand>(new CloseModalPopupCommand());

                ConnectCloudService();
            }
            else
            {
                Publish(new ShowModalPopupCommand()
                        {
                            Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Notification),
                            Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_InternetConnectionFailed),
                            YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
                        });
            }
        }

        /// <summary>
        /// Asks for confirmation first. Only the Backup choice starts RequestBackupToCloud, and the
        /// Close choice does nothing further here.
        /// </summary>
        private void OnBackupButtonClicked()
        {
            Publish(new ShowModalPopupCommand()
                    {
                        Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService),
                        Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService_BackupWarning),
                        YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Backup),
                        YesCallback = () => StartCoroutine(RequestBackupToCloud()),
                        NoDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
                    });
        }

        /// <summary>
        /// Restore is offered only when the running game version compares at least equal to the
        /// version stored with the cloud save. A cloud save with no stored version is compared
        /// against a fixed fallback version.
        /// </summary>
        private void OnRestoreButtonClicked()
        {
            string gameVersion = NPBinding.CloudServices.GetString("Key_GameVersion");
            if (string.IsNullOrEmpty(gameVersion))
            {
                gameVersion = "1.3.7";
            }

            if (MMTools.CompareVersion(MMTools.GetGameVersion(), gameVersion) >= 0)
            {
                Publish(new ShowModalPopupCommand()
                        {
                            Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService),
                            Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService_RestoreWarning),
                            YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Restore),
                            YesCallback = () => StartCoroutine(RequestRestoreFromCloud()),
                            NoDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
                        });
            }
            else
            {
                // When the running version compares lower, a warning shows the current and
                // required versions and no restore starts.
                Publish(new ShowPredefinedPopupCommand()
                        {
                            PredefinedPopupType = PredefinedPopupType.Warning,
                            Description = string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_CloudService_MustUpdateGameToRetoreCloudData),
                                                        MMTools.GetGameVersion(), gameVersion)
                        });
            }
        }
    }
}
