/*
 * Downloads a set of URLs to local paths with at most two transfers running at once, and reports
 * the outcome through DownloadSucceded or DownloadFailed. DownloadFiles runs on a background task.
 * It loads paths finished in an earlier run from the persist file, asks each URL's size with HEAD
 * requests, queues a FileDownloader for each file still to fetch, checks disk space and starts the
 * first transfers. From then on, each FileDownloader's completion callback validates the file,
 * records it and starts the next queued one; when nothing is running or queued, it ends the run.
 * _syncObj guards the pending queue, the running list and the two cancel flags that these threads
 * share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using UpdaterUtils;

/// <summary>
/// Status passed with DownloadFailed: Error for a fault or a failed run, NoDiskSpace and
/// PreDownloadError from the checks before any transfer, and Cancel after CancelDownloading.
/// </summary>
public enum DownloadStatus
{
    Error,
    NoDiskSpace,
    PreDownloadError,
    Cancel
}

namespace DownLoadManager
{
    public class DownloadMgr : IDownloadManager
    {
        /// <summary>
        /// Cap on transfers running together; StartDownload fills up to this many, and each
        /// completion starts at most one more.
        /// </summary>
        private const int MAX_CONCURRENT_DOWNLOADS = 2;
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Number of HEAD attempts GetFileSize makes before giving up and returning 0.
        /// </summary>
        private const int MAX_GET_SIZE_RETRIES = 3;
        /// <summary>
        /// Passed with the FileDownloaderMaxRetries key in the constructor; the result becomes each
        /// FileDownloader's MaxRetriesNum.
        /// </summary>
        private const int MAX_RETRIES = 3;
        public event Action<IEnumerable<String>> DownloadSucceded;
        public event Action<DownloadStatus, IEnumerable<String>> DownloadFailed;
        /// <summary>
        /// Raised with (bytes done, total bytes); both figures include files finished in an earlier
        /// run.
        /// </summary>
        public event Action<long, long> ProgressChangeHandler;

        /// <summary>
        /// Every downloader created in this run, kept after it finishes so CalcDownloadedSize can
        /// sum their BytesReceived; it is only filled in FillPendingFiles, before any transfer
        /// starts.
        /// </summary>
        private readonly List<IFileDownloader> _totalFilesToDownload = new List<IFileDownloader>();

        /// <summary>
        /// Downloaders not yet started; guarded by _syncObj and cleared on cancel so nothing new
        /// starts.
        /// </summary>
        private readonly Queue<IFileDownloader> _pendingDownloads = new Queue<IFileDownloader>();
        /// <summary>
        /// Downloaders started and not yet finished; TryEnqueueNext adds to it and IsLast removes
        /// from it, both under _syncObj.
        /// </summary>
        private readonly List<IFileDownloader> _currDownloading = new List<IFileDownloader>();
        private readonly IWebProxy _proxy;
        private readonly IDownloadValidator _validator;
        /// <summary>
        /// When true, validated paths are appended to a persist file and reloaded by the next
        /// DownloadFiles, so those files are skipped.
        /// </summary>
        private readonly bool _usePersistData = true;
        private readonly object _syncObj = new object();
        /// <summary>
        /// Guards _completedFiles and the appends to the persist file, apart from _syncObj.
        /// </summary>
        private readonly object _syncCompletedObj = new object();

        /// <summary>
        /// Paths that passed validation, including those loaded from the persist file; this list is
        /// what the final events carry. It stays null until DownloadFiles sets it.
        /// </summary>
        private List<String> _completedFiles;

        private readonly int _timeout = 120000;
        private readonly int _maxRetriesNum = MAX_RETRIES;

        private long _totalFilesSize = 0;
        /// <summary>
        /// Bytes of files skipped because they finished in an earlier run; they are added into
        /// progress so the count starts from them.
        /// </summary>
        private long _receivedBytesInPrevSession = 0;

        /// <summary>
        /// Set once by DoCancelDownload: _userCancel for CancelDownloading, _validatorError when a
        /// validator stops the run. Either flag blocks new starts and a second cancel, and
        /// NotifyEnd reads both to choose the event.
        /// </summary>
        private bool _validatorError = false;
        private bool _userCancel = false;

        /// <summary>
        /// Time of the last ProgressChangeHandler call; MinValue lets the first update through.
        /// </summary>
        private DateTime _prevProgressUpdateTime = DateTime.MinValue;
        private readonly bool _disableResume = false;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="proxy">The proxy of the downloader. if no proxy should be used supply either null or System.Net.GlobalProxySelection.GetEmptyWebProxy()</param>
        /// <param name="downloadValidator">An optional downloadValidator to check when each file finish to download.</param>
        /// <param name="usePersistData">Set to true to continue in case of application reset.</param>
        /// <param name="disableResume">set to true to disable continue from last point in case of error/cancel</param>
        public DownloadMgr(IWebProxy proxy, IDownloadValidator downloadValidator, bool usePersistData = true,
            bool disableResume = false)
        {
            _proxy = proxy;
            _validator = downloadValidator;
            _usePersistData = usePersistData;

            // These config reads replace the initializer values of _timeout and _maxRetriesNum;
            // both values are later copied into each FileDownloader.
            _timeout = Utils.GetValFromAppConfig("FileDownloaderTimeout", 120000, "Updater");
            _maxRetriesNum = Utils.GetValFromAppConfig("FileDownloaderMaxRetries", MAX_RETRIES, "Updater");
            _disableResume = disableResume;
        }

        /// <summary>
        /// Returns at once, and all work runs on a pool task. Only the first transfers start on
        /// that task; later ones start from completion callbacks on downloader threads.
        /// </summary>
        public void DownloadFiles(Dictionary<string, string> urlToDirDict)
        {
            Task.Factory.StartNew(() =>
                {
                    // Filling files to download
                    _completedFiles = _usePersistData ? GetCompletedFilesListFromPersistFile() : new List<string>();
                    // Any failure here, including a mandatory file whose size can't be read, ends
                    // the run before any transfer starts.
                    if (!FillPendingFiles(urlToDirDict))
                    {
                        _log.Error("Could not fill download list.");
                        SendFailEvent(DownloadStatus.PreDownloadError);
                        return;
                    }
                    // Runs after FillPendingFiles because it sums the sizes of the queued
                    // downloaders.
                    if (!HasEnoughDiskSpaceToDownload())
                    {
                        _log.Error("Not enough disk space to download the updates.");
                        SendFailEvent(DownloadStatus.NoDiskSpace);
                        return;
                    }
                    // Starting to download all files
                    StartDownload();
                }).ContinueWith(ar =>
                {
                    // Runs only when an exception escaped the steps above; the failure is still
                    // reported through DownloadFailed.
                    _log.Error(
                        "DownloadFiles has reached faulted state - will print aggregated exceptions (if exists)");
                    Utils.PrintUnhandledAggregateException(ar.Exception);

                    SendFailEvent(DownloadStatus.Error);
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Marks the run as user-canceled; the Cancel event is sent from NotifyEnd when the last
        /// running transfer reports back.
        /// </summary>
        public void CancelDownloading()
        {
            _log.Info("Cancel operation was initiated by the user!");
            DoCancelDownload();
        }

        /// <summary>
        /// Sends a HEAD request and returns its Content-Length. Each exception uses up one of three
        /// attempts, and after three failures the method returns 0. A response without the header
        /// gives -1 from ContentLength, so callers treat any value of 0 or less as unknown.
        /// </summary>
        public Int64 GetFileSize(String url, IWebProxy proxy)
        {
            Int64 size = 0;
            var retryCount = 0;
            while (retryCount < MAX_GET_SIZE_RETRIES)
            {
                try
                {
                    WebRequest webRequest = WebRequest.Create(new Uri(url));
                    webRequest.Method = "HEAD";
                    webRequest.Proxy = proxy;
                    // The timeout is read on every attempt from FileSizeRequestTimeout, with 5000
                    // ms as the default argument.
                    var timeout = Utils.GetValFromAppConfig("FileSizeRequestTimeout", 5000, "Updater");
                    webRequest.Timeout = timeout;
                    using (WebResponse webResponse = webRequest.GetResponse())
                    {
                        size = webResponse.ContentLength;
                    }
                }
                catch (Exception ex)
                {
                    retryCount += 1;
                    _log.ErrorFormat("Failed to get the file size from web for <file = {0}> <Message = {1}>", url, ex.Message);

                    continue;
                }
                // Reached only on success, so a good response ends the loop without further
                // attempts.
                break;
            }

            return size;
        }

        /// <summary>
        /// Groups queued file sizes by drive root and requires, on each drive, free space of the
        /// multiplier times that sum (default argument 5). Example: a 100 MB and a 50 MB file under
        /// C:\ need 750 MB free on c:\. Any exception counts as not enough space.
        /// </summary>
        private bool HasEnoughDiskSpaceToDownload()
        {
            try
            {
                var filesSizeInDrives = new Dictionary<String, Int64>();

                foreach (var fileDownloader in _pendingDownloads)
                {
                    // Lower-casing makes roots that differ only in letter case share one total.
                    string root = Directory.GetDirectoryRoot(fileDownloader.FileName).ToLower();

                    if (!filesSizeInDrives.ContainsKey(root))
                        filesSizeInDrives[root] = 0;

                    filesSizeInDrives[root] += fileDownloader.Size;
                }

                var timesToMultiply = Utils.GetValFromAppConfig("DownloaderCheckSize_TimesToMultiply", 5, "Updater");

                foreach (KeyValuePair<string, long> pair in filesSizeInDrives)
                {
                    long available = Utils.GetDiskFreeSize(pair.Key);
                    long minSizeRequired = pair.Value*timesToMultiply;
                    if (available < minSizeRequired)
                    {
                        _log.ErrorFormat(
                            "Not enough disk space to download updates. <Disk = {0}> <RequiredSpace = {1}MB> <FreeSpace = {2}MB> (ZipsSize = {3}MB)",
                            pair.Key, minSizeRequired/1024/1024, available/1024/1024, pair.Value/1024/1024);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to check if have enough disk space to download. <Exception = {0}>", ex);
                return false;
            }
        }

        /// <summary>
        /// request size of file and enqueue to download list
        /// </summary>
        /// <returns>true for continue</returns>
        private bool FillPendingFiles(Dictionary<string, string> urlToDirDict)
        {
            // Each key is a URL and its value the target file path. A file with a known size adds
            // to the total; if it finished in an earlier run, its size also counts as already
            // received, and otherwise a downloader is queued. A file of unknown size is skipped if
            // it was already finished or if the validator allows continuing; otherwise the whole
            // fill fails.
            try
            {
                foreach (var kvPair in urlToDirDict)
                {
                    var url = kvPair.Key;
                    var fileOnDisk = kvPair.Value;

                    var alreadyCompleted = AlreadyDownloaded(fileOnDisk);
                    // The size is requested even for finished files so that the progress total
                    // covers them.
                    var size = GetFileSize(url, _proxy);
                    if (size > 0)
                    {
                        _totalFilesSize += size;
                        if (alreadyCompleted)
                        {
                            _log.InfoFormat("File already completed - skipping adding it to the download queue. <Url = {0}> <FileOnDisk = {1}> <Size = {2}>", url, fileOnDisk, size);
                            _receivedBytesInPrevSession += size;
                        }
                        else
                        {
                            // Creates the target folder so the downloader can open the file later.
                            Directory.CreateDirectory(Path.GetDirectoryName(fileOnDisk));

                            IFileDownloader downloader = CreateFileDownloader(url, fileOnDisk, size, _disableResume);

                            _totalFilesToDownload.Add(downloader);
                            lock (_syncObj)
                            {
                                _log.InfoFormat("Adding file to download queue. <Url = {0}> <Size = {1}>", url, size);
                                _pendingDownloads.Enqueue(downloader);
                            }
                        }
                    }
                    else
                    {
                        if (alreadyCompleted)
                        {
                            // The file's length on disk is used as its size so the progress total
                            // and the received count stay consistent.
                            size = new FileInfo(fileOnDisk).Length;
                            _log.InfoFormat("Could not get file size but the file was completed in previous session. <Url = {0}> <FileOnDisk = {1}> <Size = {2}>", url, fileOnDisk, size);
                            _totalFilesSize += size;
                            _receivedBytesInPrevSession += size;
                            continue;
                        }

                        // Passing false asks whether the run may go on without this file;
                        // DownloadValidator says no for a URL listed in its hash dictionary. With
                        // no validator, the file is simply skipped.
                        var validationStatus = _validator == null
                            ? ValidationStatus.Continue
                            : _validator.GetValidationStatus(url, fileOnDisk, false);
                        var isOkayToContinue = validationStatus.HasFlag(ValidationStatus.Continue);

                        if (!isOkayToContinue)
                        {
                            _log.ErrorFormat("Failed to get file size on mandatory file. Aborting download... <Url = {0}>", url);
                            return false;
                        }
                        _log.InfoFormat("Could not get file size but the file is not mandatory (so we skip it). <Url = {0}>", url);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to enqueue files to download. <Exception = {0}>", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the manager's proxy, timeout and retry count into each new downloader.
        /// </summary>
        private IFileDownloader CreateFileDownloader(string url, string filePathOnDisk, long fileSize, Boolean disableResume = false)
        {
            return new FileDownloader(url, filePathOnDisk, fileSize)
            {
                Proxy = _proxy,
                Timeout = _timeout,
                MaxRetriesNum = _maxRetriesNum,

                ResumeDisabled = disableResume
            };
        }

        /// <summary>
        /// With no sender, this is a user cancel. With a sender, it is a validator stop raised from
        /// that sender's own completion, so the sender is left off the cancel list. Only the first
        /// call acts. CancelAsync is called after the lock is released, so its 100 ms wait does not
        /// hold _syncObj while other completions need it.
        /// </summary>
        private void DoCancelDownload(IFileDownloader sender = null)
        {
            var filesToCancel = new List<IFileDownloader>();
            lock (_syncObj)
            {
                // not to cancel twice...
                if (_userCancel || _validatorError)
                {
                    _log.Info("Cancel was already initiated...");
                    return;
                }

                if (sender == null)
                {
                    _userCancel = true; 
                }
                else
                {
                    _validatorError = true;
                }

                // Making sure to stop to add new downloads
                _pendingDownloads.Clear();

                // only cancel files downloading
                foreach (var pair in _currDownloading)
                {
                    if (pair != sender)
                    {
                        filesToCancel.Add(pair);
                    }
                }
            }

            _log.Info("Cancel started...");
            // Cancel each file downloader
            foreach (IFileDownloader file in filesToCancel)
            {
                file.CancelAsync();
            }
        }

        /// <summary>
        /// Starts up to MAX_CONCURRENT_DOWNLOADS transfers; the rest start one at a time from
        /// OnFileDownloadCompleted. If nothing starts (an empty queue, for example when every file
        /// finished in an earlier run, or a cancel came first), the run ends here, and NotifyEnd
        /// chooses success only if _completedFiles holds a path.
        /// </summary>
        void StartDownload()
        {
            bool enqueued = false;
            while (_currDownloading.Count < MAX_CONCURRENT_DOWNLOADS && _pendingDownloads.Count > 0)
            {
                var fileDownloader = TryEnqueueNext();
                if (fileDownloader != null)
                {
                    enqueued = true;
                    RegEventAndRun(fileDownloader);
                }
                else
                {
                    _log.Info("Could not enqueue next file to download - stopping trying to send files to download.");
                    break;
                }
            }

            if (!enqueued)
            {
                _log.InfoFormat("No items to download - calling NotifyEnd. <_userCancel = {0}>)", _userCancel);
                NotifyEnd();
            }
        }

        /// <summary>
        /// Hooks the callbacks before starting so no event is missed. If starting throws, the file
        /// is treated as a failed download, so the queue still advances or the run ends.
        /// </summary>
        private void RegEventAndRun(IFileDownloader fileDownloader)
        {
            try
            {
                fileDownloader.DownloadFileCompleted += OnFileDownloadCompleted;
                fileDownloader.DownloadProgressChanged += OnDownloadProgressChanged;
                _log.InfoFormat("Starting to download file: '{0}'", fileDownloader.Url);

                fileDownloader.DownloadFileAsync();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to download next pending file. <Url = {0}> <Exception = {1}>", fileDownloader.Url, ex);
                OnFileDownloadCompleted(fileDownloader, false, ex);
            }
        }

        /// <summary>
        /// Runs on the downloader's thread. A canceled transfer only leaves the running list and
        /// may end the run. Otherwise the validator decides: Valid records the file, Continue lets
        /// the next queued file start, and a status without Continue cancels the other transfers. A
        /// successful download that is not Valid is deleted.
        /// </summary>
        private void OnFileDownloadCompleted(IFileDownloader sender, bool canceled, Exception ex)
        {
            _log.InfoFormat("File completed! <canceled = {0}> <downloadSuccess = {1}> <Url = {2}>", canceled, ex == null, sender.Url);

            // The IFileDownloader contract asks listeners to unregister once completion is raised.
            sender.DownloadFileCompleted -= OnFileDownloadCompleted; // free event registration
            sender.DownloadProgressChanged -= OnDownloadProgressChanged; // free event registration

            if (canceled)
            {
                if (IsLast(sender))
                {
                    NotifyEnd();
                }

                return;
            }

            var downloadSuccess = ex == null;

            // checking validation
            var validationStatus = ValidationStatus.Continue;
            // Without a validator, success gives Continue|Valid and failure gives Continue only,
            // so a failed file is dropped and the run goes on. A validator's answer replaces this
            // status entirely.
            if (downloadSuccess)
                validationStatus |= ValidationStatus.Valid;

            if (_validator != null)
            {
                validationStatus = _validator.GetValidationStatus(sender.Url, sender.FileName, downloadSuccess);
            }
            if (downloadSuccess && !validationStatus.HasFlag(ValidationStatus.Valid))
                Utils.DeleteFile(sender.FileName);
            
            var isOkayToContinue = validationStatus.HasFlag(ValidationStatus.Continue);
            var fileDownloaded = validationStatus.HasFlag(ValidationStatus.Valid);

            IFileDownloader fileToDownload = null;
            // continue or not
            if (isOkayToContinue)
            {
                if (fileDownloaded)
                {
                    AddToCompletedList(sender);
                }
                // The next file is dequeued and added to the running list before IsLast runs, so
                // IsLast can't report an empty run while a successor is about to start.
                fileToDownload = TryEnqueueNext();
            }
            else
            {
                _log.ErrorFormat("Validator error occured - canceling download. <Url = {0}>", sender.Url);
                // Sets _validatorError, clears the queue and cancels the other running transfers;
                // this sender has already finished.
                DoCancelDownload(sender);
            }

            if (IsLast(sender))
            {
                NotifyEnd();
                return;
            }

            // we send here since, OnDownloaded event won't be called 
            if (fileToDownload != null)
            {
                RegEventAndRun(fileToDownload);
            }
        }

        /// <summary>
        /// Returns null after any cancel or when the queue is empty; otherwise it moves the head of
        /// the queue into the running list under the lock.
        /// </summary>
        private IFileDownloader TryEnqueueNext()
        {
            IFileDownloader nextFileDownloader = null;
            lock (_syncObj)
            {
                if (!_userCancel && !_validatorError && _pendingDownloads.Count > 0)
                {
                    nextFileDownloader = _pendingDownloads.Dequeue();
                    _currDownloading.Add(nextFileDownloader);
                }
            }
            return nextFileDownloader;
        }

        /// <summary>
        /// Removing the sender and checking for an empty queue and running list happen under one
        /// lock, so a second thread can't change either in between.
        /// </summary>
        private bool IsLast(IFileDownloader sender)
        {
            lock (_syncObj)
            {
                _currDownloading.Remove(sender); // removing cause it's current download thread
                
                bool isLast = _currDownloading.Count == 0 && _pendingDownloads.Count == 0;
                return isLast;
            }
        }

        /// <summary>
        /// Adds the path to the in-memory list and, when persisting, appends it as one line of the
        /// persist file so a restarted run skips it.
        /// </summary>
        private void AddToCompletedList(IFileDownloader sender)
        {
            lock (_syncCompletedObj)
            {
                _completedFiles.Add(sender.FileName);

                if (_usePersistData)
                    AddFileToPersistFile(sender.FileName);
            }
        }

        /// <summary>
        /// Limits updates to one per 250 ms, but always passes the update where the done count
        /// equals the total, so the final full value is not dropped. Example: progress at 0, 100
        /// and 300 ms is reported at 0 and 300 only.
        /// </summary>
        private void OnDownloadProgressChanged(object sender)
        {
            if (ProgressChangeHandler != null)
            {
                long downloadedSize = CalcDownloadedSize();

                // High speed update progress bar
                TimeSpan diffTimeSpan = DateTime.Now.Subtract(_prevProgressUpdateTime);
                if (diffTimeSpan.TotalMilliseconds >= 250 || downloadedSize == _totalFilesSize)
                {
                    _prevProgressUpdateTime = DateTime.Now;
                    ProgressChangeHandler(downloadedSize, _totalFilesSize);
                }
            }
        }

        /// <summary>
        /// Bytes of this run's downloaders plus those of files finished before. A downloader whose
        /// attempt fails resets its BytesReceived to 0, so this figure can go down.
        /// </summary>
        private long CalcDownloadedSize()
        {
            return _totalFilesToDownload.Sum(fileDownloader => fileDownloader.BytesReceived) + _receivedBytesInPrevSession;
        }

        /// <summary>
        /// Cancel takes precedence over everything. A validator stop, or a run with no validated
        /// file, is a failure. Any other end is a success, even if some non-mandatory files were
        /// skipped or failed.
        /// </summary>
        private void NotifyEnd()
        {
            _log.DebugFormat("NotifyEnd invoked. <_validatorSuccess = {0}> <_userCancel = {1}>", !_validatorError, _userCancel);

            if (_userCancel)
            {
                SendCancelEvent();
            }
            else if (_validatorError || _completedFiles.Count == 0)
            {
                SendFailEvent();
            }
            else
            {
                SendSucceededEvent();
            }
        }

        private void SendCancelEvent()
        {
            _log.Error("Download canceled - sending notification to service with cancel status!");
            // Every end event removes the persist file, so it only survives a run that stops
            // before reaching an end, and the next run then skips the paths listed in it.
            DeletePersistFile();
            if (DownloadFailed != null)
            {
                DownloadFailed(DownloadStatus.Cancel, _completedFiles);
            }
        }

        private void SendFailEvent(DownloadStatus errorStatus = DownloadStatus.Error)
        {
            _log.ErrorFormat("Download failed - sending notification to service! <ErrorStatus = {0}>", errorStatus);
            DeletePersistFile();

            if (DownloadFailed != null)
            {
                DownloadFailed(errorStatus, _completedFiles);
            }
        }

        private void SendSucceededEvent()
        {
            _log.Info("Download finished successfully!");
            DeletePersistFile();
            if (DownloadSucceded != null)
            {
                DownloadSucceded(_completedFiles);
            }
        }

        #region Persistent functions

        /// <summary>
        /// Reads one path per line from the persist file; FillPendingFiles skips these paths.
        /// </summary>
        private List<string> GetCompletedFilesListFromPersistFile()
        {
            List<string> completedFiles = Utils.GetAllLinesInFile(Utils.GetDownloaderPersistPath());
          
            if (completedFiles.Any())
            {
                _log.DebugFormat("There are files that were already downloaded (persist data). Those files will be skipped. <Files count = {0}> <Files = \r\n\t{1}>", completedFiles.Count, string.Join("\r\n\t", completedFiles));
            }
            return completedFiles;
        }

        /// <summary>
        /// Compares paths with current-culture, case-insensitive matching, so a difference in
        /// letter case still counts as the same file.
        /// </summary>
        private bool AlreadyDownloaded(string fileName)
        {
            if (_completedFiles.Any(file => file.Equals(fileName, StringComparison.CurrentCultureIgnoreCase)))
            {
                _log.DebugFormat("File already downloaded. (enqueuing will be skipped) <File = {0}>", fileName);
                return true;
            }
            return false;
        }

        void AddFileToPersistFile(String file)
        {
            Utils.AppendLineToFile(Utils.GetDownloaderPersistPath(), file);
        }

        void DeletePersistFile()
        {
            if (_usePersistData)
                Utils.DeleteFile(Utils.GetDownloaderPersistPath());
        }

        #endregion //Persistent functions
    }
}
