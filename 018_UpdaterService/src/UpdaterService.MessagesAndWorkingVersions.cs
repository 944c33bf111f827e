/*
 * Holds the user-facing status and error message strings and a logger, and provides setters that
 * write one client's values into ServiceData, looked up by that client's Guid. Each string setter
 * ignores null or empty input, so a caller can pass only the values it wants changed. Setting a
 * software working version first discards the client's prepared data, then stores the version and
 * asks the GUI to reload. Dispose shuts down the timers once, and two enums describe download and
 * update progress.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Xml.Serialization;
using Contract;
using DownLoadManager;
using Solbetia.Encryption;
using log4net;
using UpdaterUtils;
using Solbetia.UploadManager;
using System.CodeDom.Compiler;
using Updater;

namespace UpdaterService
{
    public partial class UpdaterService : IUpdaterService, IUpdaterUIService, IConsoleClientService, IDisposable
    {
        private static readonly string DOWNLOAD_CANCEL_MSG = "Download canceled";
        private static readonly string DOWNLOAD_NO_ENOUGH_DISK_SPACE_MSG = "Not enough disk space to perform download, download aborted";
        private static readonly string DOWNLOAD_NOT_STARTED = "Can't download update. Please try again later or contact Solbetia tech support.";
        private static readonly string DOWNLOAD_FAILED_MSG = "Download failed";
        private static readonly string BUILD_CANCEL_MSG = "Install canceled";
        private static readonly string BUILD_FAILED_MSG = "Install failed";
        private static readonly string BUILD_FAILED_MSG_NO_DISK_SPACE = "Install failed, you don't have enough disk space for this update";

        private static readonly string CONSUME_FAILED_MSG = "Update failed";


        private static readonly string DOWNLOAD_CANCEL_IN_PROGRESS_MSG = "Canceling download...";
        private static readonly string BUILD_CANCEL_IN_PROGRESS_MSG = "Canceling install...";
        private static readonly string PERSIST_SERVICE_DATA_FILE_NAME = "PersistServiceData.xml";
        private static readonly string DDS_CONNECTION_FAILURE_MSG = "Failed to connect to Solbetia DDS Server.\nPlease check your internet settings.";

        private static readonly string DEFAULT_UPDATER_VERSION = "16.0.0.154";

        static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Clears the client's available and prepared data under its target folder before storing
        /// the new version, then sends ReloadData with an empty message so the GUI rereads its
        /// state.
        /// </summary>
        private void SetSoftwareWorkingVer(Guid id, string ver)
        {
            if (string.IsNullOrEmpty(ver))
            {
                return;
            }
            var clientData = ServiceData.GetClientData(id);
            var targetPath = GetTargetPathFolder(clientData.ID);
            DeleteAndClearAllClientAvailAndPrepData(clientData, targetPath);
            clientData.CurClientParams.Versions.SoftwareVersion = ver;
            NotifyStatusToGui(clientData, ServiceStatus.ReloadData, "");
        }

        private void SetUpdaterWorkingVer(Guid id, string ver)
        {
            if (string.IsNullOrEmpty(ver))
            {
                return;
            }
            // The updater version is a single value on ServiceData rather than per client; the id
            // only chooses which client's GUI receives the ReloadData notice.
            ServiceData.UpdaterVersion = ver;
            var clientData = ServiceData.GetClientData(id);
            NotifyStatusToGui(clientData, ServiceStatus.ReloadData, "");
        }

        /// <summary>
        /// Like the other RegInfo setters, an empty value leaves the stored one untouched, so these
        /// methods cannot be used to blank a field.
        /// </summary>
        private void SetUsername(Guid id, string username)
        {
            if (string.IsNullOrEmpty(username))
            {
                return;
            }
            ServiceData.GetClientData(id).CurClientParams.RegInfo.UserName = username;
        }

        private void SetPassword(Guid id, string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return;
            }
            ServiceData.GetClientData(id).CurClientParams.RegInfo.Password = password;
        }

        private void SetSerialNumber(Guid id, string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                return;
            }
            ServiceData.GetClientData(id).CurClientParams.RegInfo.SerialNumber = serialNumber;
        }

        private void SetRuntimId(Guid id, string runtimId)
        {
            if (string.IsNullOrEmpty(runtimId))
            {
                return;
            }
            ServiceData.GetClientData(id).CurClientParams.RuntimeId = runtimId;
        }

        /// <summary>
        /// int.Parse throws on null or non-numeric text. In Auto mode the new timer fires
        /// AutoTimerElapsed at once (due time 0) and then every intervalInt milliseconds, e.g.
        /// "3600000" gives hourly checks; in any other mode the value is parsed but not kept.
        /// </summary>
        private void SetCfuInterval(string interval)
        {
            int intervalInt = int.Parse(interval);
            if (ServiceData.ScheduelInfo.Mode == UpdaterServiceSetting.ScheduleMode.Auto)
            {
                _schedulerTimer = new Timer(AutoTimerElapsed, null, 0, intervalInt);
            }
        }

        /// <summary>
        /// A second call returns at once because _isDisposed is set only after all three timers are
        /// stopped; _isDisposing is raised first so code running during shutdown can see it.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            _isDisposing = true;
            if (_schedulerTimer != null)
            {
                _schedulerTimer.Dispose();
                _schedulerTimer = null;
            }
            if (_launcherKeepAliveTimer != null)
            {
                _launcherKeepAliveTimer.Dispose();
                _launcherKeepAliveTimer = null;
            }
            StopSilentConsumeTimer();

            _isDisposed = true;
            GC.SuppressFinalize(this);
        }

        private static readonly int[] NextRemainingDaysArr = { -1, 90, 60, 30, 21, 14, 7, 6, 5, 4, 3, 2, 1, 0 };

    }

    public enum DownloadState
    {
        /// <summary>
        /// Zero is the default for an unset field, so a fresh value reads as None.
        /// </summary>
        None = 0,
        Downloading,
        DownloadReady
    }

    public enum UpdateStatus
    {
        /// <summary>
        /// As with DownloadState, an unassigned value reads as NotInUse.
        /// </summary>
        NotInUse = 0,
        WaitingConsume,
        CurrentlyConsumed,
        CurrentlyBuilt
    }
}
