/*
 * Queues project uploads to the Hub and runs them on one background thread, in order of a
 * scheduled timestamp per request. Callers and persisted requests enter through
 * UploadProjectAsync, which puts the item in a time-sorted pending list and a persisted record,
 * then signals _resetEvent. The thread moves due items into the uploading list, up to two at a
 * time, and starts a task that asks the Hub for the project's status before uploading. Every
 * outcome returns through UploadProjectCallback, which retries, records completion or failure,
 * raises UploadCompleted and signals the thread again. All four lists and the persisted record are
 * shared and guarded by _syncQueueLockObj.
 */
namespace Solbetia.UploadManager
{
    using Contract;
    using Solbetia.DXHubDAL;
    using Solbetia.DXHubDAL.Model;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.Threading.Tasks;

    public class UploadManager : IUploadManager
    {
        /// <summary>
        /// The EnumMember values name the strings these states take when a serializer honours those
        /// attributes; UploadProjectCallback compares results against Success, Busy and
        /// NoPermissions.
        /// </summary>
        public enum UploadProjectStatus
        {
            [EnumMember(Value = "NoPermissions")]
            NoPermissions,
            [EnumMember(Value = "Busy")]
            Busy,
            [EnumMember(Value = "Ready")]
            Ready,
            [EnumMember(Value = "Success")]
            Success
        };

        /// <summary>
        /// Shape of the Hub's pre-upload reply: only its Status is read, by
        /// GetProjectStatusFromHub.
        /// </summary>
        public class PreUploadProjectData
        {
            [DataMember]
            public UploadProjectStatus Status { get; set; }
        }

        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //MaxConcurrentUploads means both currently uploaded and pending so actualy the queue can have MaxConcurrentUploads - 1, because at one time
        //          one file is currently uploaded and one is pending.
        private int _maxConcurrentUploads;
        public int MaxConcurrentUploads { get; set; }

        //_maxBusyRetries is for the case that the Hub responds that it is busy.
        //Every retry will be after _busyRetryInterval seconds.
        //This will continue until one of 2 occur:
        //      * _maxBusyRetries reached.
        //      * Request succeeds (a 'ready' response recieved)
        //value 0 - no retries, value -1 - infinite
        private int _maxBusyRetries;

        //define the redo time if busy is returned from the hub.
        private int _busyRetryInterval;
        public int BusyRetryInterval { get; set; }

        //define the retry time if internet availability is true but just in case is false.
        private int _waitForInternetInterval;
        public int WaitForInternetInterval { get; set; }

        //datastractures that containes the clients in all kind of states
        //the key of the sorted list is the timestamp. so clients that waited more time are sent first.
        private readonly object _syncQueueLockObj = new object();
        /// <summary>
        /// Serialises GetUniqueDateTimeNow only, separate from the queue lock, so timestamps can be
        /// made while _syncQueueLockObj is held.
        /// </summary>
        private readonly object _timeLockObj = new object();
        /// <summary>
        /// SortedList rejects duplicate keys, so every request needs a distinct timestamp; First()
        /// is always the earliest scheduled item.
        /// </summary>
        private SortedList<DateTime, UploadData> _pendingUploadList = new SortedList<DateTime, UploadData>();
        /// <summary>
        /// Items leave this list in UploadProjectCallback, whatever the outcome, before any retry
        /// is queued.
        /// </summary>
        private List<UploadData> _currUploadingList = new List<UploadData>();
        /// <summary>
        /// Completed and failed lists keep at most one entry per project id, replaced on each new
        /// outcome.
        /// </summary>
        private List<UploadData> _uploadCompletedList = new List<UploadData>();
        private List<UploadData> _uploadFailedList = new List<UploadData>();

        //for unit test only
        public UploadData GetUploadDataFromPendingQueue_ForUnitTestsOnly(string projectId)
        {
            // Project ids are matched here ignoring case, while the queue itself compares them
            // with ==.
            return _pendingUploadList.Values.FirstOrDefault(item => item.ProjectId.Equals(projectId, StringComparison.InvariantCultureIgnoreCase));
        }


        public event Action<bool, string> UploadCompleted;
        /// <summary>
        /// Starts unsignalled, so the queue thread sleeps until work is queued, a timer fires, a
        /// callback finishes or Shutdown runs.
        /// </summary>
        private readonly ManualResetEvent _resetEvent = new ManualResetEvent(false);
        private HubDAL _hubDal;

        /// <summary>
        /// Volatile because it is written by Shutdown on caller threads and read by the queue
        /// thread and task callbacks.
        /// </summary>
        private volatile bool _shutdown;
        /// <summary>
        /// One-shot wake-up timer, replaced whenever the queue thread has to wait for network or
        /// for a future timestamp.
        /// </summary>
        private Timer _retryTimer;
        private Thread _queueThread;
        private PersistUploaderData _persistData;
        /// <summary>
        /// busyRetryIntervalInSeconds is the delay before requeueing after a Busy reply or while
        /// the same project is uploading; network waits use a fixed 60 seconds.
        /// </summary>
        public UploadManager(int busyRetryIntervalInSeconds, int maxBusyRetries, string configFile = null)
        {
            _maxConcurrentUploads = 2;
            _maxBusyRetries = maxBusyRetries;
            _busyRetryInterval = busyRetryIntervalInSeconds;
            _waitForInternetInterval = 60;
            _hubDal = new HubDAL(configFile);

            // The thread only blocks on _resetEvent until a request is queued, so starting it
            // before persisted requests are loaded leaves nothing to process early.
            _queueThread = new Thread(new ThreadStart(UploadManagerThread));
            _queueThread.Start();

            // Requeues any uploads recorded on disk by a previous run.
            LoadPersistData();
        }

        private void LoadPersistData()
        {
            // The path is written with backslashes and converted to the platform separator, so it
            // resolves on any OS.
            var persistPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                           @"Solbetia\NewUpdater\PersistUploaderData.xml".Replace('\\', Path.DirectorySeparatorChar));
            // A null result means no usable saved data; an empty list is used so the code below
            // and later Add/Remove calls always have a record to work on.
            _persistData = PersistUploaderData.Load(persistPath);
            if (_persistData == null)
            {
                _persistData = new PersistUploaderData()
                {
                    UploadDataList = new List<UploadData>()
                };
            }

            if (_persistData.UploadDataList.Any())
            {
                _log.InfoFormat("Found file(s) in persist file to upload <Count = {0}", _persistData.UploadDataList.Count);

                foreach (var uploadFile in _persistData.UploadDataList)
                {
                    // Saved timestamps are replaced with fresh ones so each item is due now and
                    // gets a distinct key in the sorted list.
                    uploadFile.TimeStamp = GetUniqueDateTimeNow();

                    UploadProjectAsync(uploadFile, false);
                }
            }
        }

        public void SetWebProxy(IWebProxy proxy)
        {
            _hubDal.SetClientProxy(proxy);
        }
            
        /// <summary>
        /// Returns a snapshot with uploading items first, then waiting, completed and failed, each
        /// as an object with Name, ID, TimeStamp and Status.
        /// </summary>
        public List<dynamic> GetProjectsStatus()
        {
            var projectsToUpload = new List<dynamic>();

            try
            {
                // Taken under the queue lock so no item is seen moving between lists mid-read.
                lock (_syncQueueLockObj)
                {
                    projectsToUpload.AddRange(GetDataList(_currUploadingList, ProjectUploadStatus.ProjectStatus.Uploading));
                    projectsToUpload.AddRange(GetDataList(_pendingUploadList.Values, ProjectUploadStatus.ProjectStatus.WaitingUpload));
                    projectsToUpload.AddRange(GetDataList(_uploadCompletedList, ProjectUploadStatus.ProjectStatus.UploadCompleted));
                    projectsToUpload.AddRange(GetDataList(_uploadFailedList, ProjectUploadStatus.ProjectStatus.UploadFailed));
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }

            // On an exception the entries gathered before it are still returned.
            return projectsToUpload;
        }

        /// <summary>
        /// Copies the fields into new ExpandoObjects, so callers never hold the queued UploadData
        /// instances.
        /// </summary>
        private List<dynamic> GetDataList(IEnumerable<UploadData> dataList, ProjectUploadStatus.ProjectStatus status)
        {
            var projectsToUpload = new List<dynamic>();

            foreach (var item in dataList)
            {
                dynamic res = new System.Dynamic.ExpandoObject();
                res.Name = item.ProjectName;
                res.ID = item.ProjectId;
                res.TimeStamp = item.TimeStamp;
                res.Status = status;

                projectsToUpload.Add(res);
            }

            return projectsToUpload;
        }

        /// <summary>
        /// Queue the upload. The method might return true and the actual upload fail.
        /// In that case the 'UploadCompleted' event will be raised.
        /// </summary>
        /// <returns></returns>
        public bool UploadProjectAsync(string file, string projId, string projName, HubUserInfo hubUserInfo, bool deleteUponCompletion = true)
        {
            // A null hubUserInfo still yields an empty UserInfoType rather than null, so later Hub
            // calls always get credentials.
            var userInfoType = new UserInfoType();
            if (hubUserInfo != null)
            {
                userInfoType.UserName = hubUserInfo.UserName;
                userInfoType.Password = hubUserInfo.Password;
                userInfoType.Tenant = hubUserInfo.Tenant;
            }

            // The fresh unique timestamp both orders the request and serves as its key in the
            // pending list.
            var uploadData = new UploadData(file, projId, projName, userInfoType, deleteUponCompletion)
            {
                TimeStamp = GetUniqueDateTimeNow()
            };

            // Returns false only for missing file, name or id, or an exception while queueing; Hub
            // failures come later through UploadCompleted.
            return UploadProjectAsync(uploadData, false);
        }

        /// <summary>
        /// Polls every 100 ms until the queue thread ends; uploads already running as tasks can
        /// still call back after this returns.
        /// </summary>
        public void ShutDownUploadQueueAndWait()
        {
            Shutdown();

            try
            {
                if (_queueThread != null)
                {
                    while (_queueThread.IsAlive)
                    {
                        Thread.Sleep(100);
                    }
                    _queueThread = null;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to wait for the queue to shutdown. <Exception = {0}>", ex);
            }
        }

        public void SetHubDalConfigFilePath(string newConfigFilePath)
        {
            _hubDal.SetConfigFilePath(newConfigFilePath);
        }

        //for unit test only
        public void SetHubDal_ForUnitTestsOnly(HubDAL hubDal)
        {
            _hubDal = hubDal;
        }

        //for unit test only
        public void SetBusyRetryInterval_ForUnitTestsOnly( int busyIntervalSeconds)
        {
            _busyRetryInterval = busyIntervalSeconds;
        }

        /// <summary>
        /// Shared entry for new requests (isRetry false) and requeues from Retry (isRetry true);
        /// returns true even when a retry is dropped because the project is already pending.
        /// </summary>
        private bool UploadProjectAsync(UploadData uploadData, bool isRetry)
        {
            try
            {
                _log.InfoFormat("Enqueue file to upload request recieved - {0}", uploadData);

                // Requests missing a file path, project name or project id are refused before
                // touching any list.
                if (uploadData == null ||
                    string.IsNullOrEmpty(uploadData.FilePath) ||
                    string.IsNullOrEmpty(uploadData.ProjectName) ||
                    string.IsNullOrEmpty(uploadData.ProjectId))
                {
                    _log.ErrorFormat("Missing upload data - enqueue failed. <UploadData = {0}>", uploadData);

                    return false;
                }

                // All list changes and the persisted record are updated under one lock because the
                // queue thread and upload callbacks change them too.
                lock (_syncQueueLockObj)
                {
                    //Check if the project is currently being uploaded in order to put it in the pendingUploadList in a proper way 
                    if (_currUploadingList.Any(x => x.ProjectId == uploadData.ProjectId))
                    {
                        _log.InfoFormat("Project is currently uploading - first upload attempt will be after busy interval. <UploadData = {0}>", uploadData);

                        // Postpones the new request by the busy interval so it is not started
                        // while the same project's earlier upload is still running.
                        uploadData.TimeStamp = GetUniqueDateTimeNow(_busyRetryInterval);
                    }

                    // FirstOrDefault on the sorted list yields a default pair (null value) when no
                    // pending item has this project id, which the check below compares against.
                    var existingData = _pendingUploadList.FirstOrDefault(data => data.Value.ProjectId == uploadData.ProjectId);

                    //if this is a new upload request, or if the item doesn't exist in the queue
                    if (existingData.Equals(default(KeyValuePair<DateTime, UploadData>)))
                    {
                        // Only this branch adds to the persisted record, so each project id
                        // appears once in the pending list.
                        _log.InfoFormat("A new project data upload request recieved! <UploadData = {0}>", uploadData);

                        // Add throws on an equal timestamp key; the exception is caught below and
                        // the method returns false.
                        _pendingUploadList.Add(uploadData.TimeStamp, uploadData);
                        _persistData.AddItem(uploadData);
                        _persistData.SaveToFile();
                        _resetEvent.Set();
                    }
                    //if this is NOT a retry, and the item exist in the pendingUploadList - delete the old entry, replace the new instance,
                    //save it to Persist (no need - it's the same key [Project id])
                    //and signal queue monitor thread that the item is ready to be uploaded.
                    else if (!isRetry)
                    {
                        // The newer request replaces the pending one and takes the new request's
                        // timestamp as its position.
                        _log.InfoFormat("Previous upload request exists in the pending queue - replacing the file <UploadData = {0}>", uploadData);

                        //remove from pending queue in order to add it the uploadData of the last one
                        _pendingUploadList.Remove(existingData.Key);
                        _pendingUploadList.Add(uploadData.TimeStamp, uploadData);
                        _resetEvent.Set();
                    }
                }

                // Also reached for a retry whose project already has a pending request; the retry
                // is then not queued.
                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to Upload file. <Exception = {0}>", ex);
            }

            return false;
        }

        /// <summary>
        /// additionalSeconds schedules the timestamp in the future, e.g. 30 gives about now plus 30
        /// seconds; zero or negative adds nothing.
        /// </summary>
        private DateTime GetUniqueDateTimeNow(int additionalSeconds = 0)
        {
            lock (_timeLockObj)
            {
                //Sleep to prevent different time stamps due to [NTP services] or [user changed time zone]
                //As we don't need to resolution in more then miliseconds, we can simply sleep for 30 miliSeconds.
                Thread.Sleep(30);
                // With the 30 ms sleep taken under _timeLockObj, back-to-back calls return times
                // at least 30 ms apart, keeping pending keys distinct.
                var dateTimeNow = DateTime.Now;

                if (additionalSeconds > 0)
                {
                    dateTimeNow = dateTimeNow.AddSeconds(additionalSeconds);
                }

                return dateTimeNow;
            }
        }

        /// <summary>
        /// Loop: wait for a signal, cancel any pending timer, then start every due item while fewer
        /// than _maxConcurrentUploads are uploading; a not-yet-due head or lost network arms a
        /// timer and stops this pass.
        /// </summary>
        private void UploadManagerThread()
        {
            try
            {
                while (!_shutdown)
                {

                    // Resetting right after waking means signals arriving during the pass below
                    // wake the loop again for another pass.
                    _resetEvent.WaitOne();
                    _resetEvent.Reset();

                    // The old timer is dropped because this pass reschedules from the current head
                    // of the queue if needed.
                    KillRetryTimer();

                    lock (_syncQueueLockObj)
                    {
                        // With the limit of 2, a third due item stays pending until a callback
                        // removes one from the uploading list and signals.
                        while (!_shutdown && _pendingUploadList.Count > 0 && _currUploadingList.Count < _maxConcurrentUploads)
                        {
                            _log.Debug("Upload request found!");

                            //Check if there is Networkconnection. If not wait and return
                            if (!NetworkInterface.GetIsNetworkAvailable())
                            {
                                _log.WarnFormat("No network access - will retry after {0} seconds.", _waitForInternetInterval);

                                // Period zero makes the timer fire once after 60 seconds, waking
                                // the loop through RetryTimeElapsed.
                                _retryTimer = new Timer(new TimerCallback(RetryTimeElapsed), null, new TimeSpan(0, 0, _waitForInternetInterval), TimeSpan.Zero);
                                break;

                            }

                            // The earliest timestamp comes first, so if it is not yet due no other
                            // item is either.
                            var entry = _pendingUploadList.First();

                            DateTime entryTime = entry.Key;
                            DateTime timeNow = DateTime.Now;

                            //check if its time to handle the topmost element in the pending queue
                            if (entryTime <= timeNow)
                            {
                                _log.InfoFormat("Starting to upload file. <UploadData = {0}>", entry.Value);

                                var uploadData = entry.Value;

                                // The item is moved to the uploading list before the task starts,
                                // so the callback can remove it and the concurrency count is
                                // correct.
                                _pendingUploadList.Remove(entryTime);
                                _currUploadingList.Add(uploadData);

                                // Returns at once after starting a task; the outcome arrives
                                // through UploadProjectCallback.
                                DoUpload(uploadData);
                            }
                            //not time to handle the topmost element in the pending queue yet. set timer to try again when the time will come.
                            else if (entryTime > timeNow)
                            {
                                _log.DebugFormat("Upload next request is scheduled to: <UploadTime = {0}>. <UploadData = {1}>", entryTime, entry.Value);

                                // Sleeps exactly until the head item is due, e.g. an item due in
                                // 30 seconds wakes the loop in 30 seconds.
                                _retryTimer = new Timer(new TimerCallback(RetryTimeElapsed), null, entryTime - timeNow, TimeSpan.Zero);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the thread; Shutdown then stops new signals from starting any
                // more work.
                _log.ErrorFormat("Exception in uploader queue - initiating shutdown. <Exception = {0}>", ex);

                Shutdown();
            }
        }

        /// <summary>
        /// Runs on a thread-pool task; every path ends in exactly one UploadProjectCallback, from
        /// the Hub, the simulated call, or the error call below.
        /// </summary>
        private void DoUpload(UploadData uploadData)
        {
            Task.Factory.StartNew(() =>
            {
                Exception error = null;

                try
                {
                    // The Hub is asked first; only a Ready status leads to sending the file.
                    var currProjectStatus = GetProjectStatusFromHub(uploadData.ProjectId, uploadData.UserInfoTypeData);

                    if (currProjectStatus == UploadProjectStatus.Ready)
                    {
                        var request = new UploadProjectRequest(uploadData.FilePath,
                                                                uploadData.ProjectId,
                                                                uploadData.ProjectName,
                                                                uploadData.UserInfoTypeData,
                                                                uploadData);

                        // uploadData is passed inside the request and comes back to
                        // UploadProjectCallback as its state object.
                        _hubDal.UploadProjectAsync(request, UploadProjectCallback);
                    }
                    else
                    {
                        // Simulate callback
                        _log.InfoFormat("GetProjectStatusFromHub returned Hub is NOT ready - simluating callback with the returned status. <Status = {0}>", currProjectStatus);
                        // The status is serialized with JsonConvert so the callback can read it
                        // back with the same deserializer it uses for Hub results.
                        var currProjectStatusStr = JsonConvert.SerializeObject(currProjectStatus);
                        UploadProjectCallback(uploadData, null, currProjectStatusStr);
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex);

                    error = ex;
                }

                // The error callback runs outside the catch so an exception inside it is not
                // handled here.
                if (error != null)
                {
                    UploadProjectCallback(uploadData, error, null);
                }
            });
        }

        /// <summary>
        /// Throws when the reply deserializes to null, which DoUpload turns into an error callback.
        /// </summary>
        private UploadProjectStatus GetProjectStatusFromHub(string projectId, UserInfoType userInfoType)
        {
            var response = _hubDal.GetPreUploadProjectData(projectId, userInfoType);
            PreUploadProjectData requestResult = JsonConvert.DeserializeObject<PreUploadProjectData>(response);

            if (requestResult == null)
            {
                _log.ErrorFormat("Failed to get status for projectId: {0}", projectId);
                throw new Exception("Failed to get status from the Hub");
            }

            return requestResult.Status;
        }

        /// <summary>
        /// Disposing stops a scheduled wake-up; setting null lets the next arm create a new timer.
        /// </summary>
        private void KillRetryTimer()
        {
            if (_retryTimer != null)
            {
                _retryTimer.Dispose();
                _retryTimer = null;
            }
        }

        /// <summary>
        /// Runs on a timer thread and only signals, so all queue work stays on the queue thread.
        /// </summary>
        private void RetryTimeElapsed(Object state)
        {
            _log.Info("Retry times elapsed!");

            _resetEvent.Set();
        }

        /// <summary>
        /// Handles every finished attempt: the item leaves the uploading list and persisted record
        /// first, then is retried, recorded as completed or failed, its file is deleted if
        /// requested, UploadCompleted is raised and the queue is woken.
        /// </summary>
        private void UploadProjectCallback(Object uploadDataObj, Exception error, String result)
        {
            string message = string.Empty;
            bool messageSuccess = false; //false = failure.

            // The state object is expected to be the UploadData given to the request; anything
            // else is logged and dropped without an event.
            var uploadData = uploadDataObj as UploadData;
            if (uploadData == null)
            {
                _log.Error("uploadData returned null");
                return;
            }

            try
            {
                _log.InfoFormat("Recieved upload file callback! <UploadData = {0}>", uploadData);

                // Removed before any retry so Retry can requeue and persist it again as a new
                // pending request.
                RemoveRetuernedUploadData(uploadData);

                //handle error
                if (error != null)
                {
                    //Check if there is Networkconnection. if not then is can be Intermittent so retry.
                    if (!NetworkInterface.GetIsNetworkAvailable())
                    {
                        _log.InfoFormat("Could not upload probably because network failure, will try later. <UploadData = {0}> <error = {1}>", uploadData, error);

                        // A network loss is retried after 60 seconds without counting against busy
                        // retries' limit being checked, and no event is raised or file deleted.
                        Retry(uploadData, _waitForInternetInterval);
                        return;
                    }

                    _log.ErrorFormat("Error while trying to upload file to hub. <UploadData = {0}> <Error/Exception = {1}>", uploadData, error);
                    message = $"Failed to upload project '{uploadData.ProjectName}' to Hub";

                    // The message names authorization only for UnauthorizedAccessException; other
                    // errors get the general failure text.
                    if (error is UnauthorizedAccessException)
                    {
                        message += " - Authorization Failed.";
                    }

                    AddToFailed(uploadData);
                }
                else
                {
                    // Ready matches none of the branches below, so it records no outcome and the
                    // event carries false with an empty message.
                    var resultObj = JsonConvert.DeserializeObject<UploadProjectStatus>(result);

                    //handle success
                    if (resultObj == UploadProjectStatus.Success)
                    {
                        messageSuccess = true;
                        message = string.Format("Project '{0}' was uploaded successfully",  uploadData.ProjectName);

                        _log.InfoFormat("Project was uploaded successfully to the Hub. <UploadData = {0}>", uploadData);

                        AddToCompleted(uploadData);
                    }

                    //handle busy
                    else if (resultObj == UploadProjectStatus.Busy)
                    {
                        _log.InfoFormat("Cant upload file because Hub is processing the project - will try later. <UploadData = {0}>", uploadData);

                        //try to retry after retryInterval if current retry time didnt exceed max retries
                        if (uploadData.RetryNum < _maxBusyRetries || _maxBusyRetries < 0)
                        {
                            // With _maxBusyRetries at 2 and a count that starts at 0, the third
                            // Busy reply fails the upload, since Retry increments RetryNum each
                            // time.
                            if (!_shutdown)
                            {
                                Retry(uploadData, _busyRetryInterval);
                            }
                            else
                            {
                                _log.Warn("Upload manager was shutdown - request will not be queued for retry.");
                            }

                            // Returning skips file deletion and the completed event, since the
                            // upload is still outstanding or dropped at shutdown.
                            return;
                        }

                        // Reached when the retry limit is used up; the file is then deleted if
                        // requested, like other final failures.
                        _log.ErrorFormat("Fail to upload the project to the Hub. Reached max retries {0}...  <UploadData = {1}>" , _maxBusyRetries, uploadData);
                        message = $"Failed to upload project '{uploadData.ProjectName}' to Hub";
                        
                        AddToFailed(uploadData);
                    }

                    //handle no permissions

                    else if (resultObj == UploadProjectStatus.NoPermissions)
                    {
                        _log.ErrorFormat("No permission to upload the project to the Hub. <UploadData = {0}>", uploadData);

                        message = $"No permission to upload the project '{uploadData.ProjectName}' to the Hub.";
                        
                        AddToFailed(uploadData);
                    }
                }

                // Reached only for final outcomes; retries returned earlier so the file stays for
                // the next attempt.
                if (uploadData.DeleteUponCompletion)
                {
                    FileDelete(uploadData.FilePath);
                }
            }
            catch (Exception ex)
            {
                // uploadData is non-null here, so building the message from its name does not
                // fail.
                _log.ErrorFormat("Exception in upload file async callback. <UploadData = {0}> \r\n<Exception = {1}>", uploadDataObj, ex);

                message = $"Failed to upload '{uploadData.ProjectName}' to the Hub.";
            }

            // Raised on this callback's thread, which is a task or Hub callback thread rather than
            // the caller's.
            SendUploadCompletedEvent(messageSuccess, message);

            //kick off pending queue
            _resetEvent.Set();
        }

        /// <summary>
        /// delayTime is in seconds, e.g. a busy interval of 10 makes the item due about 10 seconds
        /// from now.
        /// </summary>
        private void Retry(UploadData uploadData, int delayTime)
        {
            uploadData.RetryNum++;
            uploadData.TimeStamp = GetUniqueDateTimeNow(delayTime);

            // isRetry true means the retry is skipped if a newer request for the project is
            // already pending.
            UploadProjectAsync(uploadData, true);
        }

        //this method remove uploadData so the persist xml will be updated corectly.
        private void RemoveRetuernedUploadData(UploadData uploadData)
        {
            // The persisted record is rewritten at once so a restart does not requeue a finished
            // upload.
            lock (_syncQueueLockObj)
            {
                _currUploadingList.Remove(uploadData);
                _persistData.RemoveItem(uploadData);
                _persistData.SaveToFile();
            }
        }

        /// <summary>
        /// The timestamp becomes the completion time, which GetProjectsStatus then reports.
        /// </summary>
        private void AddToCompleted(UploadData uploadData)
        {
            lock (_syncQueueLockObj)
            {
                _uploadCompletedList.RemoveAll(x => x.ProjectId == uploadData.ProjectId);

                uploadData.TimeStamp = DateTime.Now;
                _uploadCompletedList.Add(uploadData);
            }
        }

        private void AddToFailed(UploadData uploadData)
        {
            lock (_syncQueueLockObj)
            {
                _uploadFailedList.RemoveAll(x => x.ProjectId == uploadData.ProjectId);
                uploadData.TimeStamp = DateTime.Now;
                _uploadFailedList.Add(uploadData);
            }
        }

        /// <summary>
        /// Errors, such as a missing or locked file, are logged and reported as false rather than
        /// thrown.
        /// </summary>
        private static bool FileDelete(string fileToDelete)
        {
            try
            {
                _log.InfoFormat("Starting to delete file. <File = {0}>", fileToDelete);

                File.Delete(fileToDelete);

                _log.InfoFormat("Finished successfully to delete file. <File = {0}>", fileToDelete);

                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to delete file <File = {0}> <Exception = {1}>", fileToDelete, ex);
            }

            return false;
        }

        private void SendUploadCompletedEvent(bool success, string message)
        {
            _log.InfoFormat("Sending completed event. <Success = {0}> <Message = {1}>", success, message);

            // Checking for subscribers avoids invoking a null delegate when nobody listens.
            if (UploadCompleted != null)
            {
                UploadCompleted(success, message);
            }
        }

        /// <summary>
        /// Only stops the queue thread from starting further uploads; pending items stay in the
        /// persisted record and running tasks finish on their own.
        /// </summary>
        public void Shutdown()
        {
            _log.InfoFormat("Upload Manger shutdown started!");

            lock (_syncQueueLockObj)
            {
                if (_pendingUploadList.Count > 0)
                {
                    _log.InfoFormat("Shutting down while there are projects that are queued for upload - projects list:\r\n{0} ",
                                    string.Join("\r\n\t", _pendingUploadList));
                }
                if (_currUploadingList.Count > 0)
                {
                    _log.InfoFormat("Shutting down while there are projects that are currently being uploaded - projects list:\r\n{0} ",
                                    string.Join("\r\n\t", _currUploadingList));
                }
            }

            // Set before signalling so the woken thread sees the flag and leaves its loop.
            _shutdown = true;
            _resetEvent.Set();
        }
    }
}
