/*
 * Connects the desktop application to the DravoVex cloud store through one shared instance. Upload
 * saves the current project and checks it in with its files; UploadSettings saves it and sends
 * only the upload settings. Both calls first rebuild the shared connector context from the project
 * id and settings XML, then work through ECMServices, which is created on first use and bound to
 * that context. Upload passes a two-second repeat guard, the NPT, network-drive and size checks,
 * and a successful save, in that order. Each check shows its own message and returns false, and
 * exceptions are logged and also give false.
 */
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.xml;
using QuaraVo.ui;
using JalreTix;
using Consts = RenveRix.common.Consts;
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Net.Sockets;
using System.Windows.Forms;
using QuaraVo;
using DxAPI;
using Project = DxAPI.Project;

namespace ZenneLia.desktop.ecm
{
    public class DxDravoVexApplication : DxConnectorApplicationBase, IDXRalnoTorAPI
    {
        /// <summary>
        /// The single instance handed out by Instance; it is created under _lock so concurrent
        /// first calls still share one object.
        /// </summary>
        static private IDXRalnoTorAPI Me;
        static object _lock = new object();

        IECMServices _ecmServices = null;
        /// <summary>
        /// Created on first read. If no context exists yet, one is built from the DravoVex system
        /// XML with project id -1 before Init, so the services never start without a context. A
        /// value assigned through the setter is used as it is, without Init.
        /// </summary>
        internal IECMServices ECMServices
        {
            get
            {
                if (_ecmServices == null)
                {
                    _ecmServices = new ECMServices();
                    if (Context == null)
                    {
                        string path = _ecmServices.GetSystemXml(ECMSystemType.DravoVex);
                        UpdateContext(-1, path, ConnectorType.ECM);
                    }
                    _ecmServices.Init(Context);
                }
                return _ecmServices;
            }
            set
            {
                _ecmServices = value;
            }
        }


        /// <summary>
        /// Time of the last Upload call that got past the guard. MinValue makes the first call
        /// always pass, and it is stamped before the checks run, so a refused attempt still starts
        /// a new two-second window.
        /// </summary>
        DateTime _lastTimeUploadCalled = DateTime.MinValue;

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        DxDravoVexApplication() : base()
        {
        }

        static public IDXRalnoTorAPI Instance
        {
            get
            {
                lock (_lock)
                {
                    if (Me == null) Me = new DxDravoVexApplication();
                    return Me;
                }
            }
        }

        /// <summary>
        /// Returns false and shows the resource message when the size that FileUtils reports for
        /// the project's source file is over 250. The project is looked up again by id rather than
        /// taken from the context.
        /// </summary>
        private bool CheckProjectFileSize(int projectId)
        {
            Project project = Project.GetProject(projectId);
            if (Solbetia.Common.Utils.FileUtils.Instance.GetFileSize(project.SourceFilePath) > 250)
            {
                string message = Helper.Instance.GetResourceKey("DRAVOVEX_FILE_SIZE_EXCEEDED_MESSAGE");
                MessageBox.Show(message, "Solbetia Cloud", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            return true;
        }


        /// <summary>
        /// Returns true, the refusing answer, for a ".npt" extension in any letter case, after
        /// showing a message and logging the full path.
        /// </summary>
        private bool IsNPTFile(int projectId)
        {
            Project project = Project.GetProject(projectId);
            FileInfo fileInfo = new FileInfo(project.SourceFilePath);

            if (fileInfo.Extension.ToLower() == ".npt")
            {
                MessageBox.Show("NPT files cannot be saved to Solbetia Cloud.", "Solbetia Cloud", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ElterixLogger.Instance.DefaultLogger.WriteError("File '" + fileInfo.FullName + "' is NPT file and could not be save");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false with a message naming the project when its folder is judged not local by
        /// IsLocalHost.
        /// </summary>
        private bool IsLocalProject(int projectId)
        {
            Project project = Project.GetProject(projectId);
            FileInfo fileInfo = new FileInfo(project.SourceFilePath);
            if (!IsLocalHost(fileInfo.DirectoryName))
            {
                string message = "Project '{0}' is located on a network drive and could not be saved to Solbetia Cloud.\nYou may copy the project to your local drive and try again.";
                MessageBox.Show(String.Format(message, project.Name), "Solbetia Cloud", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Treats UNC paths (leading backslash) and paths with no drive colon as not local. For
        /// "D:\work", the root "D:\" is matched against the system drives by name, and only a
        /// Network drive type gives false. A root that matches no known drive is treated as local.
        /// </summary>
        private bool IsLocalHost(string path)
        {
            if (path.StartsWith("\\") || !path.Contains(":"))
                return false;

            FileInfo info = new FileInfo(path);
            string drive = Path.GetPathRoot(info.FullName);
            DriveInfo[] drives = DriveInfo.GetDrives();

            if (drives.ToList().Exists(x => x.Name == drive))
            {
                if (drives.ToList().First(x => x.Name == drive).DriveType == DriveType.Network)
                    return false;
                else return true;
            } else return true;
        }

        /// <summary>
        /// Shows the note once per user choice: an empty marker file under AppDataPath, created
        /// when the box is ticked, suppresses it from then on.
        /// </summary>
        private void ShowInfo()
        {
            if (File.Exists(Helper.Instance.AppDataPath + @"\Solbetia\DesignXpert\DontShowCloudInitMsg.txt")) return;

            string title = "Saving to Solbetia Cloud";
            string description = "Saving your project to Solbetia Cloud will also save it on your local machine.";
            InformationDialog dialog = new InformationDialog(title, description);
            dialog.ShowDialog();

            if (dialog.DontShowMsgAgain)
            {
                StreamWriter sw = File.CreateText(Helper.Instance.AppDataPath + @"\Solbetia\DesignXpert\DontShowCloudInitMsg.txt");
                sw.Close();
            }
        }

        /// <summary>
        /// Saves the project and uploads it with its files to the cloud. A template, a project on a
        /// network drive or one too large is refused with a message; a second call while an upload
        /// is still starting (within two seconds of the last) is ignored.
        /// </summary>
        public bool Upload(int projectId, string ecmXmlPath, long mainWindowHandle)
        {
            // Repeat guard: a call within two seconds of the last accepted one returns false at
            // once, and the timestamp is not updated.
            if ((DateTime.Now - _lastTimeUploadCalled).TotalSeconds < 2) return false;
            _lastTimeUploadCalled = DateTime.Now;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Logger.WriteInfo("Start Upload");

                if (String.IsNullOrEmpty(ecmXmlPath)) ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.DravoVex);

                // The context must be rebuilt for this project before the checks and the save,
                // since SaveProject and CheckIn act on Context.Project.
                UpdateContext(projectId, ecmXmlPath, ConnectorType.ECM);
                if (Context != null) Context.Application.MainWindowHandle = mainWindowHandle;
                if (UsageTracker.IsUsageTrackerEnabled()) UsageTracker.TrackEvent("Collaboration", "DravoVex - Upload");

                // Short-circuit order means the size check runs only for a local, non-NPT project,
                // and only one refusal message is shown.
                if (IsNPTFile(projectId) || !IsLocalProject(projectId) || !CheckProjectFileSize(projectId))
                    return false;
                ShowInfo();

                // The check-in runs only after the project saves with OK, so the local file is
                // current before it is uploaded.
                if (Context.Project.SaveProject() != Consts.SaveProjectResult.OK)
                    return false;

                Context.DefaultCaption = "Solbetia Cloud";
                Context.ReportNotFoundErrorMessage = "Save to cloud failed: File is '{0}' configured to be saved to Solbetia Cloud, but is not found. Please retrieve the file, or change your setting to omit this file.";
                // The cloud connector clears the manager after each upload, so every upload installs its own.
                Context.TaskCancellationManager = new TaskCancellationManager();
                var result = ECMServices.CheckIn(null, null, false);
                Logger.WriteInfo("Upload completed. Result:" + result.ToString());
                return result;
            }
            catch (Exception ec)
            {
                Logger.WriteError(ec);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Like Upload but without the repeat guard, the NPT, network and size checks, the info
        /// note or a new cancellation manager; after the save it sends only the settings through
        /// SetUploadSettings.
        /// </summary>
        public bool UploadSettings(int projectId, string ecmXmlPath, long mainWindowHandle)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Logger.WriteInfo("Srart UploadSettings");

                if (String.IsNullOrEmpty(ecmXmlPath)) ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.DravoVex);

                UpdateContext(projectId, ecmXmlPath, ConnectorType.ECM);
                if (Context != null) Context.Application.MainWindowHandle = mainWindowHandle;
                if (UsageTracker.IsUsageTrackerEnabled()) UsageTracker.TrackEvent("Collaboration", "DravoVex - UploadSetting");

 
                if (Context.Project.SaveProject() != Consts.SaveProjectResult.OK)
                    return false;

                Context.DefaultCaption = "Solbetia Cloud";
                Context.ReportNotFoundErrorMessage = "Save to cloud failed: File is '{0}' configured to be saved to Solbetia Cloud, but is not found. Please retrieve the file, or change your setting to omit this file.";
                var result = ECMServices.SetUploadSettings();
                Logger.WriteInfo("UploadSettings completed. Result:" + result.ToString());
                return result;
            }
            catch (Exception ec)
            {
                Logger.WriteError(ec);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
  }
