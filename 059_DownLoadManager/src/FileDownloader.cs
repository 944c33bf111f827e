/*
 * Downloads one URL into one file on a pool thread, resuming from a partial file with a Range
 * request unless ResumeDisabled is set. DownloadFile streams the body in 256 KB chunks, raising
 * DownloadProgressChanged after each write, then checks the final length. Outcomes are reported
 * through SendCompletedEvent, which retries a failed attempt by calling DownloadFileAsync again,
 * up to MaxRetriesNum times, before raising DownloadFileCompleted. CancelAsync sets a token that
 * the read loop checks and disposes the cached response stream to break a blocked read; _syncObj
 * and _canceledCalled keep the cancel from being reported twice.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using UpdaterUtils;

namespace DownLoadManager
{
    internal class FileDownloader : IFileDownloader
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public event Action<IFileDownloader, bool, Exception> DownloadFileCompleted;
        public event Action<IFileDownloader> DownloadProgressChanged;

        public IWebProxy Proxy { get; set; }

        public int Timeout { get; set; }

        public int MaxRetriesNum { get; set; }

        /// <summary>
        /// Counts the bytes already on disk when resuming, then each chunk written; it is reset to
        /// 0 after a failed or canceled attempt.
        /// </summary>
        public long BytesReceived { get; private set; }

        public long Size { get; private set; }
        public String FileName { get; private set; }
        public String Url { get; private set; }

        public bool ResumeDisabled { get; set; }

        private Stream _responseStream;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private readonly Object _syncObj = new Object();
        /// <summary>
        /// Set once the cancel has been reported; after that, CancelAsync no longer touches the
        /// stream.
        /// </summary>
        private Boolean _canceledCalled = false;
        /// <summary>
        /// Counts retries over the downloader's whole life and is never reset, so MaxRetriesNum 3
        /// allows four attempts in total.
        /// </summary>
        private int _retryCount = 0;

        public FileDownloader(String url, String fileName, Int64 size)
        {
            Timeout = 120000;
            Url = url;
            FileName = fileName;
            Size = size;
        }

        /// <summary>
        /// Returns at once. A false result from DownloadFile means nothing has been reported yet,
        /// so the failure is sent here; an exception escaping the task is reported the same way by
        /// the continuation that runs only on fault.
        /// </summary>
        public void DownloadFileAsync()
        {                        
            Task.Factory.StartNew(() =>
                                      {
                                          if(!DownloadFile(Url, FileName))
                                          {
                                              SendCompletedEvent(new Exception(string.Format("DownloadFile Failed. <url = {0}>. ", Url)), false);
                                          }
                                      }).ContinueWith(ar =>
                                                          {
                                                              _log.ErrorFormat("DownloadFileAsync has reached faulted state. <URL = {0}", Url);
                                                              Utils.PrintUnhandledAggregateException(ar.Exception);

                                                              SendCompletedEvent(new Exception("Unhandled exception for URL, download failed! URL: " + Url), false);
                                                          }, TaskContinuationOptions.OnlyOnFaulted);
        }
        
        /// <summary>
        /// The token stops the read loop at its next check. Disposing the stream makes a pending
        /// Read throw, and DownloadFile's catch turns that into a cancel report because the token
        /// is set.
        /// </summary>
        public void CancelAsync()
        {
            _cancellationTokenSource.Cancel();
            Thread.Sleep(100);

            lock (_syncObj)
            {
                if (!_canceledCalled)
                {
                    if (_responseStream != null)
                    {
                        _log.InfoFormat("Canceling download (kill connection) <url = {0}>. ", Url);
                        _responseStream.Dispose(); // stop download immediately - this should throw exception
                    }
                }
            }

        }

        /// <summary>
        /// Returns null when the URL does not produce an HttpWebRequest, as with an ftp or file
        /// URL.
        /// </summary>
        private HttpWebRequest CreateWebClient(string url)
        {
            var request = WebRequest.Create(url) as HttpWebRequest;

            if (request == null)
            {
                _log.ErrorFormat("Could not create Client for url: {0}", url);
                return null;
            }

            request.Proxy = Proxy;
            request.KeepAlive = false;
            request.ProtocolVersion = HttpVersion.Version10;
            request.Timeout = Timeout;

            return request;
        }

        /// <summary>
        /// fileSize receives this response's Content-Length, which on a resumed request covers only
        /// the remaining part. Returns null when the header is missing or does not parse as an int.
        /// </summary>
        private WebResponse GetWebResponse(HttpWebRequest client, ref int fileSize)
        {
            var webResp = client.GetResponse();
            if (!client.HaveResponse)
            {
                _log.ErrorFormat("Client HaveResponse = false for url: {0}", Url);
                return null;
            }

            var fileSizeStr = webResp.Headers[System.Net.HttpResponseHeader.ContentLength];
            if (string.IsNullOrEmpty(fileSizeStr))
            {
                _log.ErrorFormat("Could not get file size for url: {0}", Url);
                return null;
            }

            if (!int.TryParse(fileSizeStr, out fileSize))
            {
                _log.ErrorFormat("Could not parse file size <sizeStr = {0}> for url: {1}", fileSizeStr, Url);
                return null;
            }

            return webResp;
        }

        private bool DownloadFile(string url, String zipFileName)
        {
            try
            {
                var client = CreateWebClient(url);
                if (client == null)
                    return false;

                var fileInfo = new FileInfo(zipFileName);
                Int64 lastLength = 0;
                // Resumes only from a partial file that is longer than 0 and shorter than Size.
                // Example: with Size 10 MB and 4 MB on disk, it sends a Range from 4 MB, appends,
                // and expects the response to carry 6 MB.
                if (!ResumeDisabled && fileInfo.Exists && fileInfo.Length > 0 && fileInfo.Length < Size)
                {
                    lastLength = fileInfo.Length;
                    client.AddRange(lastLength);
                    // Starting from the bytes on disk keeps the manager's progress continuous
                    // across a resume.
                    BytesReceived = lastLength;
                    _log.DebugFormat("Resuming download <file: {0}>, <already downloaded size = {1}", zipFileName, lastLength);
                }

                var fileSize = 0;
                using (var webResp = GetWebResponse(client, ref fileSize))
                {
                    if (webResp == null)
                        return false;

                    // Append keeps the partial content, while Create truncates any earlier file.
                    using (FileStream targetFileStream = fileInfo.Open(lastLength > 0 ? FileMode.Append : FileMode.Create))
                    {
                        // The field lets CancelAsync dispose the stream from another thread; the
                        // local copy is what the finally block disposes, because
                        // SendCompletedEvent may set the field to null.
                        var responseStream = _responseStream = webResp.GetResponseStream(); // caching a copy so we can dispose and kill the thread.

                        try
                        {
                            if (lastLength > 0)
                            {
                                targetFileStream.Seek(lastLength, SeekOrigin.Begin);
                            }

                            _responseStream.ReadTimeout = Timeout;

                            var bufferSize = 0x40000; // 256KB

                            var buffer = new byte[bufferSize];
                            var totalReadBytes = 0;
                            // Stops at the expected length, on cancel, or when the server closes
                            // early (Read returns 0); a short file is caught by the length check
                            // after the loop.
                            while (totalReadBytes < fileSize && !_cancellationTokenSource.Token.IsCancellationRequested)
                            {
                                var readBytes = _responseStream.Read(buffer, 0, Math.Min(bufferSize, fileSize - totalReadBytes));
                                if (readBytes == 0)
                                    break;
                                totalReadBytes += readBytes;

                                targetFileStream.Write(buffer, 0, readBytes);
                                // Flushing to disk after each chunk keeps the on-disk length equal
                                // to the bytes received, which is the length a later resume reads.
                                targetFileStream.Flush(true);
                                BytesReceived += readBytes;

                                SendProgressEvent();
                            }
                        }
                        finally
                        {
                            if (responseStream != null)
                            {
                                responseStream.Dispose();
                            }
                        }                        
                    }

                    // Cancel is checked before the length check so a stopped transfer is reported
                    // as canceled, not as failed.
                    if (_cancellationTokenSource.Token.IsCancellationRequested)
                    {
                        _log.InfoFormat("Download canceled. url = {0}", url);
                        SendCompletedCancel(url);
                        return true;
                    }

                    fileInfo.Refresh();
                    // The final length must equal the bytes of this response plus those already on
                    // disk; with 6 MB received after 4 MB, that is 10 MB.
                    if (!fileInfo.Exists || fileInfo.Length != fileSize + lastLength)
                    {
                        String str = String.Format("Failed to download file <url = {0}> <Exists = {1}> <Len = {2}/{3}>. ", url, fileInfo.Exists, fileInfo.Length, fileSize);
                        _log.Error(str);
                        SendCompletedEvent(new Exception(str), false);
                        // Returns true because the failure has already been reported; false is
                        // only for results not yet reported.
                        return true;
                    }
                    _log.InfoFormat("Download file complete! <url = {0}>. ", url);
                    SendCompletedEvent(null, false);
                }
            }
            catch (Exception ex)
            {
                // When the token is set, the exception comes from CancelAsync disposing the
                // stream, so it is reported as a cancel.
                if (_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    _log.InfoFormat("Download canceled (connection aborted) <url = {0}>", url);
                    SendCompletedCancel(url);
                }
                else
                {
                    _log.ErrorFormat("Exception caught (download failed). url = {0}, Exception: {1}", url, ex.Message);
                    SendCompletedEvent(ex, false);
                }
            }
            
            return true;
        }

        /// <summary>
        /// The flag makes any later call report nothing and stops CancelAsync from disposing the
        /// stream afterwards.
        /// </summary>
        private void SendCompletedCancel(String url)
        {
            // make sure there are not to calls for send cancel
            bool shouldCancel = false;
            lock (_syncObj)
            {
                if (!_canceledCalled)
                {
                    _canceledCalled = true;
                    shouldCancel = true;
                }
            }

            _log.DebugFormat("shouldCancel = {0} for url {1}", shouldCancel, url);
            if (shouldCancel)
            {
                SendCompletedEvent(null, true);
            }
        }

        private void SendProgressEvent()
        {
            if (DownloadProgressChanged != null)
            {
                DownloadProgressChanged(this);
            }
        }

        /// <summary>
        /// Clears the stream field so CancelAsync won't dispose it after this attempt. A failed or
        /// canceled attempt resets BytesReceived and, with resume off, deletes the partial file so
        /// the next attempt starts clean. Only errors are retried, and not once a cancel has been
        /// requested; a retry returns before DownloadFileCompleted, so listeners are not told of
        /// attempts that get retried.
        /// </summary>
        private void SendCompletedEvent(Exception error, bool cancelled)
        {
            lock (_syncObj)
            {
                _responseStream = null; // to make sure it never being used after dispose...
            }

            if (error != null || cancelled)
            {
                // resetting sent size
                if (ResumeDisabled)
                    Utils.DeleteFile(FileName);
                
                BytesReceived = 0;
            }

            // Retry logic
            if (error != null && _retryCount < MaxRetriesNum)
            {
                if (!_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    // retry...
                    _retryCount += 1;

                    _log.InfoFormat("Failed to download file, retrying. <Attempt {0}/{1}>", _retryCount, MaxRetriesNum);
                    DownloadFileAsync();
                    return;
                }
            }

            if (DownloadFileCompleted != null)
            {
                DownloadFileCompleted(this, cancelled, error);
            }
        }
    }
}
