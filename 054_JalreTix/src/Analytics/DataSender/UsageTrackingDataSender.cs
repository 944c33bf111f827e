using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using JalreTix.Analytics.DataSender.interfaces;
using JalreTix.Analytics.interfaces;

namespace JalreTix.Analytics.DataSender
{
    /// <summary>
    /// The background sender. Each Start runs one pass on its own task that posts the session files
    /// persisted in the repository to the collecting server (appSettings key usageTrackingServerUrl)
    /// and deletes each file once it is sent; a file that fails stays for the next pass.
    /// </summary>
    public class UsageTrackingDataSender : IUsageTrackingDataSender, IUsageTrackingProxy
    {
        private readonly IUtils _utils;
        private readonly IThreadingHelper _threadingHelper;
        private readonly IUsageTrackerXmlPersistance _persistance;
        private readonly object _lock = new object();
        private Task _task;
        private CancellationTokenSource _token;

        public UsageTrackingDataSender(IUtils utils, IThreadingHelper threadingHelper, IUsageTrackerXmlPersistance persistance)
        {
            _utils = utils;
            _threadingHelper = threadingHelper;
            _persistance = persistance;
        }

        public IWebProxy DxProxy { get; set; }

        /// <summary>
        /// True while a pass is running and not stopped, and the user takes part in tracking.
        /// </summary>
        public bool CanISend
        {
            get
            {
                return _token != null && !_token.IsCancellationRequested &&
                    UsageTracker.Instance.IsUsageTrackerEnabled();
            }
        }

        public void Start()
        {
            lock (_lock)
            {
                // A Start while a pass is still running is ignored.
                if (_task != null && !_task.IsCompleted)
                    return;
                _token = new CancellationTokenSource();
                _task = _threadingHelper.StartNewTask(SendPass, _token);
            }
        }

        private void SendPass()
        {
            _threadingHelper.SetCurrentThreadPriority(ThreadPriority.BelowNormal);
            SendPersistanceData(_utils.RepositoryDirectory);
        }

        public void SendPersistanceData(string repositoryDirectory)
        {
            string serverUrl = _utils.GetValueFromAppConfig("usageTrackingServerUrl");
            if (string.IsNullOrEmpty(serverUrl) || !Directory.Exists(repositoryDirectory))
                return;
            foreach (string file in Directory.GetFiles(repositoryDirectory, "*.xml"))
            {
                if (!CanISend)
                {
                    OnStopSending();
                    return;
                }
                try
                {
                    string sessionId = null, applicationId = null;
                    int startTime = 0, endTime = 0;
                    bool isPublic = false;
                    List<object> events = null;
                    _persistance.ParseXmlSessionFile(file, ref sessionId, ref startTime, ref endTime, ref events, ref isPublic, ref applicationId);

                    IDeskMetricsWatcher watcher = new DeskMetricsWatcher(serverUrl, DxProxy);
                    watcher.Start(applicationId, _utils.ApplicationVersionId, startTime);
                    watcher.TrackAllEvents(events);
                    watcher.SendData();
                    if (watcher.StopSession(endTime))
                        File.Delete(file);
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger?.WriteError("Usage tracking file not sent: " + file, ex);
                }
            }
        }

        public void OnStopSending()
        {
            ElterixLogger.Instance.DefaultLogger?.WriteInfo("Usage tracking sending stopped.");
        }

        public void Stop()
        {
            lock (_lock)
            {
                _threadingHelper.CancelToken(_token);
            }
        }
    }
}
