/*
 * Packages the active project for upload to the project hub, or sends it as a proposal with a
 * Salesforce access token, and also covers hub synchronization, sharing and permission lookups.
 * Public entry points such as ExportActiveProject, FinalizeProposal and SyncronizeHub check the
 * ParamHelper.IsAvailable busy flag and the connection, then call ExportActiveProjectInternal.
 * That method validates the project and opens a modal ProgressDialog built from a fresh _cts, the
 * sync state and the token. UploadProject gathers the product tree, and UploadProjectInternal runs
 * ProceedProj on a background task that builds the JSON, zips it with a copy of the project file,
 * uploads it and stamps the hub guid on the project. UploadProject and ProceedProj read _cts and
 * _downLoadInfoWin, so ExportActiveProjectInternal must set them first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using DxAPI;
using Solbetia.CCWCrossContractTranslator;
using Solbetia.DXHubDAL;
using Solbetia.DXHubDAL.Model;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Utils.OnlineDataHelper;
using Solbetia.WpfControls;
using Solbetia.WpfControls.Model.HubProjectRepository;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using BribeTia;
using JalreTix;
using ZenraFen;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Application = DxAPI.Application;
using HubProjectRepository = Solbetia.WpfControls.ViewModels.HubProjectRepository;
using MessageBox = System.Windows.Forms.MessageBox;
using UploadFileCompletedEventArgs = System.Net.UploadFileCompletedEventArgs;
using UploadFileCompletedEventHandler = System.Net.UploadFileCompletedEventHandler;
using UploadProjectStatus = Solbetia.Foundation.Configurator.ConfigurationServiceContract.UploadProjectStatus;


namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    using Project = DxAPI.Project;

    public class JNXExporter
    {
        /// <summary>
        /// Project attribute that holds the hub project guid. It is read to decide whether a
        /// project was already uploaded and is written by ProceedProj after a successful upload.
        /// </summary>
        public const string HubProjGuid = ".Hub Proj Guid";
        /// <summary>
        /// Replaced with a new source on every export. Its token is passed to the background
        /// ProceedProj task, and the continuation checks it to decide whether to report completion
        /// and save.
        /// </summary>
        public static CancellationTokenSource _cts;
        /// <summary>
        /// Modal progress window for the current export. Background code reaches it through its
        /// Dispatcher for UI work, and ProceedProj sets CanBeCancelled on it directly.
        /// </summary>
        public static ProgressDialog _downLoadInfoWin;

        /// <summary>
        /// Reset to false at the start of every ProceedProj call.
        /// </summary>
        public static volatile bool DisplayPlError = false;

        /// <summary>
        /// Starts unsignaled and is exposed through the Waiter property.
        /// </summary>
        public static volatile AutoResetEvent _waiter = new AutoResetEvent(false);
        /// <summary>
        /// Cache of price list ids, filled by the first successful GetVendorPriceLists call and
        /// reused after that.
        /// </summary>
        public static volatile List<int> _plLists = null;
        /// <summary>
        /// Cache of tenant user ids without the current user. It stays null until the hub returns a
        /// non-empty user list.
        /// </summary>
        private static List<string> _tenantUsers = null;
        private static string _projGuid = null;
        private static string _projName = null;
        /// <summary>
        /// When true, SynchronizedProjectWithHubInternal offers to download the hub copy after it
        /// compares versions.
        /// </summary>
        private static bool _bProjHubSyncOnOpen = false;

        public static AutoResetEvent Waiter
        {
            get { return _waiter; }
        }

        /// <summary>
        /// Starts ProceedProj on a thread-pool task and returns at once. The outcome is reported
        /// later by a continuation that runs on the dialog's dispatcher, so exceptions thrown
        /// inside ProceedProj never reach the catch blocks below.
        /// </summary>
        private static void UploadProjectInternal(int projid,
            IEnumerable<ProductTreeItem> list,
            IEnumerable<NLink> links,
            Dictionary<int, int> vendors, HubProjectRepository.SynchState state, string token = null)
        {
            // Taken now, on the calling thread, so the continuation saves the same project object
            // that was packaged.
            Project proj = Application.ActiveApplication.ActiveProject;
            string strProjid = String.Empty;

            var isSyncChoice = state.Equals(HubProjectRepository.SynchState.DxOverrideRepository);
            // A projid of 0 means UploadProject found no active project. For a source path such as
            // C:\work\Net.npz, the dialog text becomes "Preparing project Net".
            if (projid != 0 && _downLoadInfoWin != null)
            {
                _downLoadInfoWin.Text = @"Preparing project " + Path.GetFileNameWithoutExtension(proj.SourceFilePath);
            }

            try
            {
                // The cancellation token goes to StartNew. If _cts is already cancelled, the task
                // is cancelled without running ProceedProj. strProjid is a local captured by the
                // lambda, so the ref assignment inside ProceedProj lands there.
                Task<string> task = Task.Factory.StartNew<string>(() => ProceedProj(projid, list, links, vendors, ref strProjid, false, token), _cts.Token);
                // This continuation runs whether the task completed, faulted or was cancelled. A
                // fault, a cancel, or a null or empty result reports "Upload failed".
                var _ = task.ContinueWith(ex =>
                {
                    // The order of tests matters. Result is read only after fault and cancel are
                    // ruled out, because reading it on a faulted or cancelled task would throw
                    // from inside the continuation.
                    if (ex.IsFaulted || ex.IsCanceled || string.IsNullOrEmpty(ex.Result))
                    {
                        // Releases the busy flag so other hub commands can run after a failed
                        // upload.
                        ParamHelper.IsAvailable = true;
                        if (_downLoadInfoWin != null)
                        {
                            _downLoadInfoWin.Dispatcher.Invoke(() =>
                            {
                                _downLoadInfoWin.Complete("Upload failed");
                            });
                            // The return only happens when a dialog exists. With no dialog,
                            // control falls to the next check, which also needs the dialog, so
                            // nothing more happens.
                            return;
                        }
                    }

                    // IsCompleted is also true for faulted and cancelled tasks. With a dialog
                    // present, those cases already returned above, so only a successful, non-empty
                    // result reaches this block.
                    if (ex.IsCompleted && _downLoadInfoWin != null)
                    {
                        // A cancel requested after ProceedProj finished still suppresses the
                        // completion message and the save.
                        if (!_cts.IsCancellationRequested)
                        {
                            _downLoadInfoWin.Dispatcher.Invoke(() =>
                            {

                                _downLoadInfoWin.Complete("Upload completed.");

                                var hWnd = Process.GetCurrentProcess().MainWindowHandle;

                                // The save persists the hub guid and .UploadedPls attributes that
                                // ProceedProj wrote. ExternalProjectSource is cleared only for the
                                // duration of the save and then restored, so the caller's setting
                                // survives.
                                bool bLastState = Application.ExternalProjectSource;
                                Application.ExternalProjectSource = false;
                                Application.ActiveApplication.SaveProject(proj);
                                Application.ExternalProjectSource = bLastState;
                            });
                        }
                    }
                });

            }
            catch (WebException ex)
            {
                // Only WebExceptions raised while the task and continuation are being set up land
                // here. When the server sent a response, its body is read and appended to the log
                // entry.
                if (ex.Response != null)
                    ElterixLogger.Instance.DefaultLogger.WriteError("UploadProject failed " + ex + "\r\n" + new StreamReader(ex.Response.GetResponseStream()).ReadToEnd());
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UploadProject failed " + ex);
            }
        }

        /// <summary>
        /// Walks the tree depth-first and gives every node a PricingInfo object. Existing
        /// PricingInfo values are kept, and a node with null Children ends that branch. ProceedProj
        /// runs this before serializing so that no configuration goes out without pricing data.
        /// </summary>
        static void AddPriceInfo(ProductTreeItem treeItem)
        {
            if (treeItem == null)
                return;

            if (treeItem.PricingInfo == null)
            {
                treeItem.PricingInfo = new PricingInfoType();
            }

            if (treeItem.Children == null)
                return;

            foreach (var productTreeItem in treeItem.Children)
            {
                AddPriceInfo(productTreeItem);
            }
        }

        /// <summary>
        /// Recursively sets Id to Guid.Empty on the node and all its descendants. A null node or
        /// null Children stops that branch.
        /// </summary>
        static void VanishID(ProductTreeItem treeItem)
        {
            if (treeItem == null)
                return;

            treeItem.Id = Guid.Empty;

            if (treeItem.Children == null)
                return;

            foreach (var productTreeItem in treeItem.Children)
            {
                VanishID(productTreeItem);
            }
        }


        /// <summary>
        /// Top-level entry for the recursive AddPriceInfo. A null list is a no-op.
        /// </summary>
        static void AddPriceInfo(IEnumerable<ProductTreeItem> list)
        {
            if (list == null)
                return;
            foreach (var productTreeItem in list)
            {
                AddPriceInfo(productTreeItem);
            }
        }

        /// <summary>
        /// Writes the JSON to data.json in the working folder, overwriting any earlier file there.
        /// It then zips that file with the given project file into a new uniquely named archive and
        /// returns the archive path. Any exception is logged and turns into a null return, which
        /// ProceedProj reports to the user.
        /// </summary>
        private static string GenerateArchive(string filePath, string json, string workingFolderPath)
        {
            string jsonFilePath = workingFolderPath + "\\data.json";
            File.WriteAllText(jsonFilePath, json);

            string archiveFilePath = workingFolderPath + "\\arj" + Guid.NewGuid() + ".7z";

            string file1 = filePath;
            try
            {
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                {
                    // With directory hierarchy off and an empty archive path, both files sit at
                    // the archive root, for example Net.npz and data.json.
                    zip.AddFiles(new[] { file1, jsonFilePath }, false, string.Empty);
                    zip.Save(archiveFilePath);
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Generate Ionic Archive failed " + ex);
                return null;
            }
            return archiveFilePath;
        }

        /// <summary>
        /// Returns true without doing anything when another hub operation holds the busy flag, and
        /// returns false when there is no connection. The flag is cleared for the call and set
        /// again afterwards, although ExportActiveProjectInternal also releases it earlier on its
        /// own error paths.
        /// </summary>
        public static bool ExportActiveProject(string projGuid, string projName)
        {
            if (!ParamHelper.IsAvailable)
                return true;

            if (!JNXBrowser.HasConnection())
                return false;

            ParamHelper.IsAvailable = false;
            var result = ExportActiveProjectInternal(HubProjectRepository.SynchState.NoSynch, projGuid: projGuid, projName: projName);
            ParamHelper.IsAvailable = true;
            return result;
        }

        /// <summary>
        /// Returns ShouldSynchronizeProject's verdict, which is true when the hub holds a newer
        /// version. When _bProjHubSyncOnOpen is set, the user is also offered a download of the hub
        /// copy, whatever the verdict.
        /// </summary>
        private static bool SynchronizedProjectWithHubInternal(string projGuid, string projName, bool bOpenEvent = true)
        {
            bool ret = ShouldSynchronizeProject(projGuid, projName);

            if (_bProjHubSyncOnOpen)
            {
                if (MessageBox.Show(Resource.IDS_PROJECT_SYNCHRONIZED_DOWNLOADS_MSG, Resource.IDS_PROJECT_SYNCHRONIZED_CAPTION, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation).Equals(DialogResult.Yes))
                {
                    JNXImporter.DownloadProjectFromHub(projGuid, projName);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads the hub's pre-upload data for the guid. It returns true only when both Version and
        /// UserVersion parse as integers and Version is greater. For example, Version 5 with
        /// UserVersion 3 gives true, while 3 with 3, a missing field or a value like "5a" gives
        /// false.
        /// </summary>
        public static bool ShouldSynchronizeProject(string projGuid, string projName)
        {
            if (String.IsNullOrEmpty(projGuid))
            {
                return false;
            }

            var dal = HubDAL.GetInstance();
            if (dal == null)
            {
                return false;
            }

            if (String.IsNullOrEmpty(projGuid))
            {
                return false;
            }

            var jsonString = dal.GetPreUploadProjectData(projGuid);
            if (jsonString == null)
            {
                return false;
            }

            var jsonObject = JsonConvert.DeserializeObject<JObject>(jsonString);
            // TryGetValue leaves the out value null when the key is missing, and the null check
            // below handles that.
            jsonObject.TryGetValue("Version", out var projectVersion);
            jsonObject.TryGetValue("UserVersion", out var userVersion);
            if (null == projectVersion || null == userVersion)
            {
                return false;
            }

            var projVer = projectVersion.ToString();
            var userVer = userVersion.ToString();
            if (string.IsNullOrEmpty(projVer) || string.IsNullOrEmpty(userVer))
            {
                return false;
            }

            if (!Int32.TryParse(projVer, out var projV)
                || !Int32.TryParse(userVer, out var userV)
                || projV <= userV)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Answering Retry on the offline prompt continues to the synchronization without testing
        /// the network again. Only Cancel stops it.
        /// </summary>
        public static void SynchronizedProjectWithHub(string projGuid, string projName)
        {
            if (!NetworkInterfaceHelper.IsNetworkAvailable())
            {
                var CheckResult = MessageBox.Show(Resource.IDS_NETWORK_OFFLINE_MSG, Resource.IDS_PROJECT_SYNCHRONIZED_CAPTION, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);

                if (CheckResult.Equals(DialogResult.Cancel))
                    return;
            }

            // The busy flag is held for the whole synchronization and released afterwards,
            // whatever the result.
            ParamHelper.IsAvailable = false;
            SynchronizedProjectWithHubInternal(projGuid, projName);
            ParamHelper.IsAvailable = true;
        }

        /// <summary>
        /// Returns true without action when another hub operation is running. Otherwise it takes
        /// the busy flag. The internal method releases the flag on each early failure, while the
        /// success path leaves the release to the upload flow.
        /// </summary>
        public static bool FinalizeProposal()
        {
            if (!ParamHelper.IsAvailable)
                return true;

            ParamHelper.IsAvailable = false;

            return FinalizeProposalInternal();
        }

        private static bool FinalizeProposalInternal()
        {
            // A proposal needs an active project with both a hub guid and a hub opportunity
            // attribute.
            if (!ActiveProjectHasSfOpportunity())
            {
                MessageBox.Show("Current project is not associated with any Salesforce opportunity.",
                    Properties.Resources.Project_Repository, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ParamHelper.IsAvailable = true;
                return false;
            }

            var hubDal = HubDAL.GetInstance();
            // Stored credentials are tried first. When none are stored, the login dialog fills a
            // new UserInfoType, and cancelling it aborts the proposal.
            var userInfo = hubDal.LoadHubCredentialsFromFile();
            // This is true on both paths, so a failed token request always leads to exactly one
            // more login prompt and retry.
            var promptUserForCredential = true;
            if (null == userInfo)
            {
                promptUserForCredential = true;
                userInfo = new UserInfoType();
                if (!SfBridge.InvokeSfLogIn(ref userInfo.UserName, ref userInfo.Password, ref userInfo.Tenant))
                {
                    ParamHelper.IsAvailable = true;
                    return false;
                }
            }

            // Blocks until the token request finishes. A null result means the request threw,
            // either from a network error or from a non-success status.
            var task = GetSfToken(userInfo.UserName, userInfo.Password, userInfo.Tenant);
            task.Wait();

            if (task.Result == null)
            {
                if (promptUserForCredential)
                {
                    if (!SfBridge.InvokeSfLogIn(ref userInfo.UserName, ref userInfo.Password, ref userInfo.Tenant))
                    {
                        ParamHelper.IsAvailable = true;
                        return false;
                    }

                    task = GetSfToken(userInfo.UserName, userInfo.Password, userInfo.Tenant);
                    task.Wait();
                }

                if (task.Result == null)
                {
                    MessageBox.Show("Failed to connect to Salesforce.com", Properties.Resources.Project_Repository,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                ParamHelper.IsAvailable = true;
                return false;
            }

            // Credentials are written back, with bHub false, only once a token has been obtained
            // with them.
            hubDal.SaveHubCredentialToFile(userInfo.UserName, userInfo.Password, userInfo.Tenant, bHub: false);

            // A non-null token makes ProceedProj call dal.FinalizeProposal instead of the plain
            // hub upload.
            return ExportActiveProjectInternal(HubProjectRepository.SynchState.NoSynch, token: task.Result);
        }

        /// <summary>
        /// Posts an OAuth password-grant form to the Salesforce token endpoint. The password field
        /// is the password concatenated with the third argument. It returns null on any exception,
        /// an empty string when no access_token key is found, and otherwise the token text.
        /// </summary>
        private static async Task<string> GetSfToken(string user, string password, string usertoken)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    // ServicePointManager is process-wide, so this switches every later request in
                    // the process to TLS 1.2.
                    System.Net.ServicePointManager.SecurityProtocol =
                        System.Net.SecurityProtocolType.Tls12;

                    var dict = new Dictionary<string, string>
                    {
                        {"grant_type", "password"},
                        {
                            "client_id",
                            "YOUR_CLIENT_ID"
                        },
                        {"client_secret", "YOUR_CLIENT_SECRET"},
                        {"username", user},
                        {"password", password + usertoken}
                    };

                    var req = new FormUrlEncodedContent(dict);

                    var response = client.PostAsync("https://test.salesforce.com/services/oauth2/token", req).Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        var msg = await response.Content.ReadAsStringAsync();
                        // A non-success status becomes an exception, so the catch below turns it
                        // into a null return.
                        throw new Exception(response.ReasonPhrase);
                    }

                    var content = await response.Content.ReadAsStringAsync();
                    var t = "\"access_token\":";
                    var i = content.IndexOf(t);
                    if (i < 0)
                    {
                        return string.Empty;
                    }

                    if (i + t.Length >= content.Length)
                    {
                        return string.Empty;
                    }

                    // Takes the text between the first two quotes after the key. For
                    // {"access_token": "abc","x":1}, st finds the quote after the space, et finds
                    // the next quote, and the Substring yields abc.
                    var st = content.IndexOf('"', i + t.Length);
                    var et = content.IndexOf('"', st + 1);
                    var token = content.Substring(st + 1, et - st - 1);
                    return token;
                }
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Returns true only when there is an active project and both its hub guid and its hub
        /// opportunity attributes are non-empty.
        /// </summary>
        private static bool ActiveProjectHasSfOpportunity()
        {
            var project = DxAPI.Application.ActiveApplication.ActiveProject;
            if (null == project)
            {
                return false;
            }

            if (string.IsNullOrEmpty(project.GetAttributeValue(HubProjGuid)))
            {
                return false;
            }

            if (string.IsNullOrEmpty(project.GetAttributeValue(".Hub Opportunity")))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the active project and opens the upload progress dialog. A temporary project
        /// from an external source is only saved, a temporary or read-only project is rejected with
        /// a message, and only .npz files go on; .npst is refused without a message. It returns
        /// true when there is no active project and after the dialog closes, even if the user
        /// declined to upload.
        /// </summary>
        public static bool ExportActiveProjectInternal(HubProjectRepository.SynchState state, string token = null
            , string projGuid = null, string projName = null)
        {
            var hubDal = HubDAL.GetInstance();

            var proj = Application.ActiveApplication.ActiveProject;
            if (proj != null)
            {
                if (proj.TempProject && Application.ExternalProjectSource)
                {
                    ParamHelper.IsAvailable = true;
                    Application.ActiveApplication.SaveProject(proj);
                    return true;
                }

                if (proj.TempProject || proj.ReadOnly)
                {
                    ParamHelper.IsAvailable = true;
                    MessageBox.Show(Properties.Resources.JNXExporter_ExportActiveProjectInternal_Project_must_be_saved_before_uploading_to_ + Properties.Resources.Project_Repository + ".", Properties.Resources.Project_Repository,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                string Type = System.IO.Path.GetExtension(proj.SourceFilePath);
                if (!Type.Equals(".npz", StringComparison.CurrentCultureIgnoreCase))
                {
                    ParamHelper.IsAvailable = true;
                    if (!Type.Equals(".npst", StringComparison.CurrentCultureIgnoreCase))
                        MessageBox.Show(Properties.Resources.JNXExporter_ExportActiveProjectInternal_Only_npz_file_type_is_supported_, Properties.Resources.Project_Repository, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // When _bProjHubSyncOnOpen is set, this call may first offer to download the hub
                // copy before the upload question.
                bool result = SynchronizedProjectWithHubInternal(projGuid, projName, bOpenEvent: false);

                // When the hub is not newer, the short-circuit skips the question and the upload
                // goes ahead. When it is newer, the user must confirm overwriting it.
                if (result == false || (result && MessageBox.Show(Resource.IDS_PROJECT_SYNCHRONIZED_UPLOAD_MSG, Resource.IDS_PROJECT_SYNCHRONIZED_CAPTION
                        , MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation).Equals(DialogResult.Yes)))
                {
                    // A fresh token source per export, so a cancel from an earlier dialog cannot
                    // affect this one. The dialog receives it along with the state and token.
                    _cts = new CancellationTokenSource();
                    _downLoadInfoWin = new ProgressDialog(null, "Preparing project", _cts
                        , state, token);
                    _downLoadInfoWin.ShowInTaskbar = false;
                    // Sets the Win32 owner so the WPF dialog stays above the main application
                    // window. ShowDialog then blocks until the dialog closes.
                    WindowInteropHelper wih = new WindowInteropHelper(_downLoadInfoWin);
                    wih.Owner = Application.ActiveApplication.MainWindowHandle;
                    _downLoadInfoWin.ShowDialog();
                }
            }

            return true;
        }

        /// <summary>
        /// Each call adds another handler to this process-wide event. The handler marks unobserved
        /// task exceptions as observed and handled.
        /// </summary>
        public static bool UploadProject(HubProjectRepository.SynchState state, string token = null)
        {
            TaskScheduler.UnobservedTaskException += (sender, eventArgs) =>
            {
                eventArgs.SetObserved();
                eventArgs.Exception.Handle(ex => true);
            };

            // BeginAction and EndAction pairs bracket the collection phase and the save-and-upload
            // phase.
            Application.ActiveApplication.BeginAction("PreUpload");

            Project proj = Application.ActiveApplication.ActiveProject;

            // A project id of 0 stands for no active project and is passed on to
            // UploadProjectInternal.
            int projectID = 0;
            if (proj != null)
                projectID = proj.GetProjectID();

            HubDAL dal = HubDAL.GetInstance();
            var vendors = new Dictionary<int, int>();
            var list = new List<ProductTreeItem>();
            // Links are collected only when the hub supports them. Otherwise links stays null, and
            // NProject.Links is serialized as null.
            List<NLink> links = dal.SupportLinks ? new List<NLink>() : null;

            // The server id attribute name is set only when the hub wants server ids uploaded.
            // Otherwise it is null.
            var args = new IDHandlerInfo
            {
                TakeNbjUIDAsClientID = true,
                TakeServerID = true,
                attributeNameForServerID = dal.UploadHubServerId ? dal.HubServerIdAttribute : null,
                TakePriceInfo = dal.TakePriceInfo
            };

            ProjectExporter.GetTopLevelProductTreeItemsAndLinks(args, projectID, vendors, list, links);

            // The limit is inclusive: with a maximum of 500, a list of 500 items is refused.
            // Execution carries on after this, but because _cts is now cancelled,
            // UploadProjectInternal's task is cancelled before ProceedProj runs, and its
            // continuation takes the failure branch.
            if (list.Count() >= dal.MaxDevicesToUploadToHub)
            {
                MessageBox.Show(dal.MaxHubDevicesMesage, Properties.Resources.Project_Repository);
                _cts.Cancel();
                _downLoadInfoWin.Close();
            }

            Application.ActiveApplication.EndAction("PreUpload");

            Application.ActiveApplication.BeginAction("Upload");
            // The project is saved before packaging because ProceedProj copies the file at
            // SourceFilePath, so unsaved edits would otherwise be left out of the archive.
            var lastState = Application.ExternalProjectSource;
            Application.ExternalProjectSource = false;
            Application.ActiveApplication.SaveProject(proj);
            Application.ExternalProjectSource = lastState;

            UploadProjectInternal(projectID, list, links, vendors, state, token);
            Application.ActiveApplication.EndAction("Upload");
            return true;
        }

        /// <summary>
        /// Runs on the background task from UploadProjectInternal. It builds the NProject JSON,
        /// archives it with a temp copy of the project file and uploads it. On success it writes
        /// the hub attributes and returns the project guid string, which is also put into
        /// strProjid. It returns null on upload or archive failure and when the project cannot be
        /// found.
        /// </summary>
        public static string ProceedProj(int projectId, IEnumerable<ProductTreeItem> list, IEnumerable<NLink> links, Dictionary<int, int> vendors, ref string strProjid, bool bUploadSychronic = false, string token = null)
        {
            var isWebServiceMode = DXUtils.IsDxServiceMode;

            AddPriceInfo(list);
            JNXExporter.DisplayPlError = false;
            string plList = string.Empty;
            // Builds one vendor_pricelist entry per vendor, each followed by '|'. Vendors 12 and
            // 40 with price lists 3 and 7 give "12_3|40_7|", which is stored later as
            // .UploadedPls.
            foreach (int vendor in vendors.Keys.ToList())
            {
                int plid = NreAPI.Device.GetVendorPriceListID(vendor);
                plList += vendor + "_" + plid + "|";
            }

            Project proj = null;

            BeldeTia.Contract.CCWLocationSet locationList = null;
            proj = Project.GetProject(projectId);
            Guid projGuid = Guid.Empty;
            string projName = "Project";
            string projDescription = "";

            if (proj != null)
            {
                string tmp = proj.GetAttributeValue(JNXExporter.HubProjGuid);
                // An existing hub guid is reused so that re-uploads target the same hub project. A
                // project never uploaded gets a new guid, which is saved on the project after the
                // upload.
                projGuid = (!String.IsNullOrEmpty(tmp)) ? new Guid(tmp) : Guid.NewGuid();

                tmp = proj.GetAttributeValue("Hub Project Name");
                // The hub name attribute wins; otherwise the file name without extension is used.
                projName = (!String.IsNullOrEmpty(tmp)) ? tmp : Path.GetFileNameWithoutExtension(proj.SourceFilePath);

                projDescription = proj.GetAttributeValue("Project Description");

            }

            locationList = ParamsExplorer.GetLocationSetForProject(projectId);
            // Project-level locations are translated only when the set holds at least one
            // location. Otherwise locations stays null.
            var locations = (locationList != null && locationList.Locations != null && locationList.Locations.Count > 0) ?
                Translator.GenerateNLocationSet(locationList).Locations : null;

            // NLocationComparer decides what counts as a duplicate among the locations gathered
            // from the configurations.
            var genLoc = new HashSet<NLocation>(new Foundation.Configurator.ConfigurationServiceContract.Extensions.NLocationComparer());
            if (list != null)
                foreach (var p in list)
                    if (p.Locations?.Locations != null)
                        foreach (var l in p.Locations.Locations)
                            genLoc.Add(l); // should add only unique recs

            IEnumerable<NLocation> allocations;
            if (locations != null)
            {
                foreach (var l in locations)
                {
                    // Project-level locations are marked default and removed from genLoc under the
                    // comparer's equality. This way the Union below, which uses default equality,
                    // does not repeat them.
                    if (genLoc.Contains(l))
                        genLoc.Remove(l);
                    l.IsDefault = true;
                }

                allocations = locations.Union(genLoc);
            }
            else
                allocations = genLoc;


            // Only attributes from the hub group with the hub prefix are sent. The list is null
            // when there is no project or the group yields nothing.
            var attributes = proj?.GetAttributesFromGroup(Constants.HubGroupName, Constants.HubAttrPrefix)?.Select(pair => new NAttribute() { Key = pair.Key, Value = pair.Value })
                .ToList();

            var contacts = ParamHelper.CreateContacts(proj);
            var nObject = new NProject
            {
                Id = projGuid,
                Name = projName,
                IsProtected = proj.Protected,
                ProjectConfigurations = list?.ToList(),
                ProjectLocations = allocations.ToList(),
                Links = links?.ToList(),
                Description = projDescription,
                Contacts = contacts?.ToList(),
                Attributes = attributes
            };

            // The object is serialized once here. The same JSON text becomes data.json inside the
            // archive.
            nObject.CustomVersion = Extensions.GetCustomVersion(proj);
            string json = JsonConvert.SerializeObject(nObject);




            string workingFolderPath = Application.GetTempFolder();


            if (proj != null)
            {
                { // it safer to use a copy of projct's file in temporary folder - instead of direct path name that may be protected...
                    var projFilePath = proj.SourceFilePath;
                    // The copy overwrites any file of the same name already in the temp folder.
                    var tmpFile = workingFolderPath + "\\" + Path.GetFileName(proj.SourceFilePath);
                    File.Copy(projFilePath, tmpFile, true);
                    var archive = GenerateArchive(tmpFile, json, workingFolderPath);
                    if (archive != null)
                    {
                        // This is the last point where a cancel is honoured. The thrown exception
                        // carries the token given to StartNew, so the task ends as cancelled and
                        // the continuation reports failure. After this, the dialog no longer
                        // offers cancel.
                        if (_cts.Token.IsCancellationRequested)
                            _cts.Token.ThrowIfCancellationRequested();
                        _downLoadInfoWin.CanBeCancelled = false;
                        HubDAL dal = HubDAL.GetInstance();
                        var userInfo = dal.GetHubCredentials();

                        if (token != null)
                        {

                            // Sends the archive to the proposal endpoint with the OAuth token.
                            // UploadFileCallback reports the result asynchronously.
                            dal.FinalizeProposal(archive, projGuid.ToString(), projName, token, UploadFileCallback);
                        }
                        else
                        {
                            
                            try
                            {
                                // A failed hub upload is logged and returns null, so the attributes
                                // below are not written.
                                UpdaterService.UploadProjectToHub(archive, projGuid.ToString(), projName, userInfo, true);
                            }
                            catch (Exception ex)
                            {
                                ElterixLogger.Instance.DefaultLogger.WriteError("UploadProjectToHub failed " + ex);
                                ParamHelper.IsAvailable = true;
                                return null;
                            }

                            if (isWebServiceMode)
                            {
                                // In service mode the archive is also sent through the
                                // asynchronous upload, whose result arrives in UploadFileCallback.
                                dal.UploadFileAsync(archive, projGuid.ToString(), projName, UploadFileCallback);
                            }
                        }
                        ParamHelper.IsAvailable = true;
                        // These attributes are set in memory only. The continuation's SaveProject
                        // writes them to disk.
                        proj.SetAttributeValue(Properties.Resources.Project_Repository, JNXExporter.HubProjGuid, projGuid.ToString());
                        proj.SetAttributeValue(Properties.Resources.Project_Repository, ".UploadedPls", plList);
                        strProjid = projGuid.ToString();
                        return projGuid.ToString();
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.JNXExporter_ProceedProj_Failed_to_create_an_upload_package_, Properties.Resources.Project_Repository,
                            MessageBoxButtons.OK);
                        ParamHelper.IsAvailable = true;
                        return null;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Lets the user edit which users and groups may modify or only read an uploaded project.
        /// Each current grant is paired with a display name from GetAllGroups, and the sharing
        /// dialog edits those lists. When the dialog confirms, the lists are converted back to ids
        /// and sent to the hub. It returns true after the dialog whether or not anything changed,
        /// and false on each early check.
        /// </summary>
        public static bool Share()
        {
            HubDAL dal = HubDAL.GetInstance();
            if (!dal.HasCredentials())
            {
                MessageBox.Show(Properties.Resources.ErrorMsg_VerifyCredentials, Properties.Resources.Project_Repository, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ParamHelper.IsAvailable = true;
                return false;
            }

            if (!JNXBrowser.HasConnection())
                return false;

            if (!ParamHelper.IsAvailable)
            {
                return false;
            }


            var currentCursor = Cursor.Current;
            Project proj = Application.ActiveApplication.ActiveProject;
            if (proj != null)
            {
                string projId = proj.GetAttributeValue(JNXExporter.HubProjGuid);
                if (String.IsNullOrEmpty(projId))
                {
                    MessageBox.Show(Properties.Resources.JNXExporter_Share_You_have_not_uploaded_this_project_yet__Upload_the_project_to_ + Properties.Resources.Project_Repository + Properties.Resources.JNXExporter_Share__in_order_to_share_it_, Properties.Resources.Project_Repository, MessageBoxButtons.OK);
                    return false;
                }

                Cursor.Current = Cursors.WaitCursor;

                if (!dal.CanShareProject(projId))
                {
                    MessageBox.Show(Properties.Resources.JNXExporter_Share_, Properties.Resources.Project_Repository, MessageBoxButtons.OK);
                    Cursor.Current = currentCursor;
                    return false;
                }

                // The dialog is shown only when tenant users are known and the permission lookup
                // succeeds. Otherwise the method just restores the cursor and returns true.
                if (TenantUsers != null)
                {
                    List<string> allermissions = null, modifyPermissions = null, readonlyPermissions = null;
                    if (GetProjectPermissions(projId, ref allermissions, ref modifyPermissions, ref readonlyPermissions))
                    {
                        // Candidates are tenant users missing from the AccessKind 7 list.
                        List<string> nonPermittedUsers = TenantUsers.ToList().Where(user => !allermissions.Contains(user)).ToList();

                        Cursor.Current = currentCursor;
                        var usersAndGroups = GetAllGroups();
                        List<HubShareData> modifyPermissionsObj = new List<HubShareData>();
                        modifyPermissions.ForEach(item =>
                        {
                            var res = usersAndGroups.FindItem(item);
                            // An id not found among the users and groups becomes an entry whose
                            // name is the id itself and whose Id is null.
                            modifyPermissionsObj.Add(res != null ?
                                new HubShareData(res.Name, item) :
                                new HubShareData(item, null));
                        });

                        List<HubShareData> readonlyPermissionsObj = new List<HubShareData>();
                        readonlyPermissions.ForEach(item =>
                        {
                            var res = usersAndGroups.FindItem(item);
                            readonlyPermissionsObj.Add(res != null ?
                                new HubShareData(res.Name, item) :
                                new HubShareData(item, null));
                        });

                        if (HubShareProjectBridge.InvokeHubSharteProjects(nonPermittedUsers, usersAndGroups, ref modifyPermissionsObj,
                                ref readonlyPermissionsObj))
                        {
                            // Id ?? Name restores the raw id for entries created from unknown ids,
                            // so they round-trip unchanged.
                            modifyPermissions = modifyPermissionsObj.Select(item => item.Id ?? item.Name).ToList();
                            readonlyPermissions = readonlyPermissionsObj.Select(item => item.Id ?? item.Name).ToList();

                            var permissions = ParamHelper.PermissionsToJson(allermissions, modifyPermissions, readonlyPermissions);
                            dal.SetProjectPermissions(projId, permissions);
                        }
                        ParamHelper.IsAvailable = true;
                    }
                }

                Cursor.Current = currentCursor;
            }
            return true;
        }

        /// <summary>
        /// Loads the tenant's user ids on first use and caches them. The current user is removed by
        /// a case-insensitive match, so users a, B and c with current user b leave a and c. An
        /// empty hub response leaves the cache null, and the next access asks again.
        /// </summary>
        public static IEnumerable<string> TenantUsers
        {
            get
            {
                if (_tenantUsers != null)
                {
                    return _tenantUsers;
                }

                string res = HubDAL.GetInstance().Users;
                if (!String.IsNullOrEmpty(res))
                {
                    _tenantUsers = ((JArray)JsonConvert.DeserializeObject(res)).Select(x => (string)x["Id"]).ToList();
                    _tenantUsers.RemoveAll(name => name.Equals(HubDAL.GetInstance().GetHubCredentials().UserName, StringComparison.CurrentCultureIgnoreCase));
                }
                return _tenantUsers;
            }
        }
        /// <summary>
        /// Splits the hub's permission entries by AccessKind: 7 goes into allermissions, 3 into
        /// modifyPermissions and 1 into readonlyPermissions. Other kinds are dropped. On an empty
        /// response it returns false and leaves the ref lists as they were.
        /// </summary>
        private static bool GetProjectPermissions(string projId, ref List<string> allermissions, ref List<string> modifyPermissions, ref List<string> readonlyPermissions)
        {
            string responce = HubDAL.GetInstance().GetProjectPermissions(projId);
            if (!String.IsNullOrEmpty(responce))
            {
                JArray permissions = JsonConvert.DeserializeObject<JArray>(responce);
                allermissions = permissions.Where(x => ((int)x["AccessKind"]) == 7)
                    .Select(z => (string)z["UserOrGroupId"]).ToList();

                modifyPermissions = permissions.Where(x => ((int)x["AccessKind"]) == 3)
                    .Select(z => (string)z["UserOrGroupId"]).ToList();

                readonlyPermissions = permissions.Where(x => ((int)x["AccessKind"]) == 1)
                    .Select(z => (string)z["UserOrGroupId"]).ToList();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns one HubShareData per hub entry, built from its FullPath and Id. An empty
        /// response or a parse error gives an empty list, never null; parse errors are also logged.
        /// </summary>
        public static List<HubShareData> GetAllGroups()
        {
            List<HubShareData> data = new List<HubShareData>();
            string response = HubDAL.GetInstance().GetUsersAndGroups();
            if (String.IsNullOrEmpty(response))
            {
                return data;
            }

            try
            {
                JsonConvert.DeserializeObject<JArray>(response).ToList()
                    .ForEach(z => data.Add(new HubShareData((string)z["FullPath"], (string)z["Id"])));
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetAllGroups(), Exception: " + ex);
            }
            return data;
        }

        /// <summary>
        /// Returns the cached ids, or fetches and caches them. A parse failure or a null list
        /// returns null without caching, so the next call fetches again.
        /// </summary>
        public static List<int> GetVendorPriceLists()
        {
            if (_plLists == null)
            {
                string response = HubDAL.GetInstance().GetVendorPriceLists();

                List<NVendorPriceList> list = null;
                try
                {
                    list = JsonConvert.DeserializeObject<List<NVendorPriceList>>(response);
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("GetVendorPriceLists(), Exception: " + ex);
                }

                if (list == null)
                {
                    return null;
                }

                _plLists = list.Select(pl => pl.PLID).ToList();
            }
            return _plLists;
        }

        /// <summary>
        /// Needs stored credentials, a free busy flag and a connection. With no active project it
        /// returns true. Otherwise the synchronization dialog starts at DxOverrideRepository, and
        /// the busy flag is released at the end whatever the outcome.
        /// </summary>
        public static bool SyncronizeHub()
        {
            if (!HubDAL.GetInstance().HasCredentials())
            {
                MessageBox.Show(Properties.Resources.ErrorMsg_VerifyCredentials, Properties.Resources.Project_Repository, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ParamHelper.IsAvailable = true;
                return false;
            }

            if (!ParamHelper.IsAvailable || !JNXBrowser.HasConnection())
                return false;

            if (Application.ActiveApplication.ActiveProject == null)
            {
                return true;
            }

            bool ret = false;
            var result = HubProjectRepository.SynchState.DxOverrideRepository;
            if (HubProjectRepositoryBridge.InvokeHubProjectSynchConfiguration(ref result))
            {
                // The dialog's choice picks the direction. DxOverrideRepository pushes the local project through
                // the export path, and any other choice downloads the repository copy over it.
                ret = SyncronizeHub(result.Equals(HubProjectRepository.SynchState.DxOverrideRepository));
            }

            ParamHelper.IsAvailable = true;
            return ret;
        }

        /// <summary>
        /// Returns true without acting when the busy flag is held. The override path goes through
        /// the normal export with the DxOverrideRepository state. The download path needs an
        /// uploaded project that is not being processed on the hub and that the user may modify.
        /// </summary>
        public static bool SyncronizeHub(bool dxOverrides)
        {
            if (!JNXBrowser.HasConnection())
                return false;

            if (!ParamHelper.IsAvailable)
            {
                return true;
            }

            if (dxOverrides)
            {
                ExportActiveProjectInternal(HubProjectRepository.SynchState.DxOverrideRepository);
            }
            else
            {
                Project proj = Application.ActiveApplication.ActiveProject;
                if (proj != null)
                {
                    var projId = proj.GetAttributeValue(JNXExporter.HubProjGuid);
                    if (String.IsNullOrEmpty(projId))
                    {
                        MessageBox.Show(Properties.Resources.JNXExporter_SyncronizeHub_The_current_project_doesn_t_exist_in_ + Properties.Resources.Project_Repository + ".", Properties.Resources.Project_Repository,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return true;
                    }

                    HubDAL dal = HubDAL.GetInstance();

                    if (dal.IsUploadBeingProcessed(projId))
                    {
                        MessageBox.Show(Properties.Resources.JNXExporter_ExportActiveProjectInternal_Project_processed, Properties.Resources.Project_Repository,
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        ParamHelper.IsAvailable = true;
                        return false;
                    }

                    if (!dal.CanModifyProject(projId))
                    {
                        MessageBox.Show(Properties.Resources.JNXExporter_SyncronizeHub_, Properties.Resources.Project_Repository, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // A failed download is reported with the same message as a project missing
                    // from the repository.
                    if (!JNXImporter.DownloadProjectFromHub(projId, proj.Name))
                    {
                        // failed to download project
                        MessageBox.Show(Properties.Resources.JNXExporter_SyncronizeHub_The_current_project_doesn_t_exist_in_ + Properties.Resources.Project_Repository + ".", Properties.Resources.Project_Repository,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a query from fixed search parameters and passes it to the hub's advanced search.
        /// Each key and value is escaped before joining, so the key model.Name with the value WS-C6
        /// becomes model.Name=WS-C6 in a string that starts with "?" and joins the pairs with
        /// "&amp;".
        /// </summary>
        public static string AdvansedSearch()
        {
            List<KeyValuePair<string, string>> parameters = ParamHelper
                .BuildParams(new KeyValuePair<string, object>("model.Name", "WS-C6"),
                    new KeyValuePair<string, object>("model.Description", ""),
                    new KeyValuePair<string, object>("model.Devices", true),
                    new KeyValuePair<string, object>("model.Spares", true),
                    new KeyValuePair<string, object>("model.Services", false),
                    new KeyValuePair<string, object>("model.Components", false),
                    new KeyValuePair<string, object>("model.Refurbished", true),
                    new KeyValuePair<string, object>("model.VendorsGuids",
                        new List<Guid>()
                        {
                            Guid.Parse("174c5690-662f-4361-92eb-0363cd02d5b5"),
                            Guid.Parse("78f3c29f-2aef-4ada-b967-7d380b751938"),
                            Guid.Parse("61dc4e6b-9693-4e0c-8ff8-2fd70e99daed")
                        }),
                    new KeyValuePair<string, object>("model.CategoriesIds", new List<int>() { 1024, 174, 213 }),
                    new KeyValuePair<string, object>("model.Page", 1)
                );

            return HubDAL.GetInstance().AdvancedSearch("?" + string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value))));

        }

        /// <summary>
        /// Reports the asynchronous upload result to the user. A transport error gives the
        /// opportunity-update failure message. Otherwise the response bytes are decoded as UTF-8
        /// JSON into an UploadProjectStatus, and Busy, NoPermissions or success each get their own
        /// message. UserState must be an AutoResetEvent or null, since the cast comes before the
        /// try.
        /// </summary>
        public static void UploadFileCallback(object sender, UploadFileCompletedEventArgs e)
        {
            AutoResetEvent waitHandle = (AutoResetEvent)e.UserState;
            try
            {
                var hWnd = Process.GetCurrentProcess().MainWindowHandle;
                if (e.Error != null)
                {
                    MessageBox.Show(NativeWindow.FromHandle(hWnd), "Error: Salesforce opportunity failed to update.",
                        Properties.Resources.Project_Repository);
                }
                else
                {
                    var status = JsonConvert.DeserializeObject<UploadProjectStatus>(System.Text.Encoding.UTF8.GetString(e.Result));
                    if (status == UploadProjectStatus.Busy)
                    {
                        MessageBox.Show(Properties.Resources.JNXExporter_ExportActiveProjectInternal_Project_processed, Properties.Resources.Project_Repository,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (status == UploadProjectStatus.NoPermissions)
                    {
                        MessageBox.Show(Properties.Resources.JNXExporter_ExportActiveProjectInternal_, Properties.Resources.Project_Repository,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {

                        // The success text depends on the mode: the upload message in service
                        // mode, the opportunity message otherwise.
                        string completedMsg = DXUtils.IsDxServiceMode ? Properties.Resources.JNXExporter_UploadProject_Upload_Completed_Successfully
                            : "The Salesforce opportunity was successfully updated.";

                        MessageBox.Show(NativeWindow.FromHandle(hWnd), completedMsg, Properties.Resources.JNXExporter_UploadProject_Project_Repository);
                    }

                }
            }
            catch (Exception ex)
            {
                // Failures while decoding or showing the result are logged and reported as a
                // generic upload failure.
                ElterixLogger.Instance.DefaultLogger.WriteError("Upload Asynch failed " + ex);
                MessageBox.Show(NativeWindow.FromHandle(Process.GetCurrentProcess().MainWindowHandle), Properties.Resources.JNXExporter_UploadFileCallback_Upload_failed_,
                    Properties.Resources.Project_Repository,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally signals any waiter and releases the busy flag on every path through
                // the try, including after an exception.
                if (waitHandle != null)
                {
                    waitHandle.Set();
                }
                ParamHelper.IsAvailable = true;
            }
        }
    }
}
