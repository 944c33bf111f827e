/*
 * Uploads one local file to an FTP server on a BackgroundWorker thread, streaming it in 4096-byte
 * chunks and reporting byte counts and a percentage after each chunk. A caller gets the shared
 * instance through FTPObject and starts it with an FtpSettings object as the RunWorkerAsync
 * argument. The caller can pause the upload through Suspended or stop it with CancelAsync, and a
 * cancelled upload also deletes the partial remote file. Failed chunk sends are retried by
 * rewinding the file, and a fatal error is reported through FtpErrorEvent rather than thrown out
 * of DoWork.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.ComponentModel;

namespace ObreLia.ftp
{
    public partial class FtpProgress : BackgroundWorker
    {
        // Chunk size to be sent to ftp server
        private readonly int CHUNK_SIZE = 4096;

        // Maximum retry when ftp transfer fails
        private readonly int MAX_RETRIES = 50;

        // Request retries
        private readonly int NUM_RETRIES;

        // Cancel and Suspend
        private bool m_Cancel;
        /// <summary>
        /// Set from outside the worker through Suspended and checked once per second by DoWork
        /// while true; DoWork resets both flags to false at the start of each run.
        /// </summary>
        private bool m_Suspend;

        /// <summary>
        /// Stored from the DoWork argument on each run and read again by DeletePartialFile and
        /// SourceFile, so both see the settings of the most recent upload.
        /// </summary>
        private FtpSettings m_FtpSetting;
        private static FtpProgress m_FtpProgObj = null;
        private readonly static object MLock = new object();

        /// <summary>
        /// Create an ftp upload object
        /// </summary>
        internal static FtpProgress FTPObject
        {
            get
            {
                // Created lazily under the lock so concurrent first calls still receive the same
                // instance.
                lock (MLock)
                {
                    if (m_FtpProgObj == null)
                        m_FtpProgObj = new FtpProgress();

                    return m_FtpProgObj;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FtpProgress()
        {
            InitializeComponent();

            // Both flags are needed: without them ReportProgress and CancelAsync throw
            // InvalidOperationException.
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
            DoWork += FtpProgress_DoWork;
        }

        /// <summary>
        /// Background worker
        /// </summary>
        public void FtpProgress_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reset cancel and suspend flag
            Suspended = false; Cancelled = false;

            BackgroundWorker worker = sender as BackgroundWorker;

            // The caller must pass an FtpSettings as the RunWorkerAsync argument, since every
            // host, credential and path value comes from it.
            m_FtpSetting = e.Argument as FtpSettings;

            // Make the directory target
            string fileUri = string.Format("{0}/{1}{2}", m_FtpSetting.HostName, m_FtpSetting.
                TragetFolder == "" ? "" : m_FtpSetting.TragetFolder + "/",
                Path.GetFileName(m_FtpSetting.SourceFile));

            if (!fileUri.ToLower().StartsWith("ftp://"))
                fileUri = "ftp://" + fileUri;

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(fileUri);
            request.UsePassive = true;
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(m_FtpSetting.UserName, m_FtpSetting.Password);
            request.Proxy = null;

            // Get source file size
            long totalSize = new FileInfo(m_FtpSetting.SourceFile).Length;
            string szTotalSize = FileHelper.GetFileSizeKB(totalSize, true);

            // Get transfer parameters
            int nChunkSize = CHUNK_SIZE;
            // nRetriesMax counts failed chunk sends starting from NUM_RETRIES; it is never reset
            // after a success, so the MAX_RETRIES limit covers the whole upload rather than each
            // chunk.
            int nRetriesMax = NUM_RETRIES;
            int nMaxRetries = MAX_RETRIES;

            // Get total byte transferred
            long bytesTransferred = 0;

            // Allocated chunck
            byte[] chuncksBuffer = new byte[nChunkSize];

            Stream rs = null;
            try
            {
                using (rs = request.GetRequestStream())
                {
                    // FileShare.ReadWrite lets the file be read even while another process still
                    // has it open for writing.
                    using (FileStream fs = File.Open(m_FtpSetting.SourceFile,
                        FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // Get a chunk
                        int bytesSent = fs.Read(chuncksBuffer, 0, nChunkSize);
                        while (bytesSent > 0)
                        {
                            // Wait until user resume
                            while (Suspended)
                            {
                                // While suspended, a cancellation request is not seen until
                                // Suspended is cleared.
                                Thread.Sleep(1000);
                                continue;
                            }

                            try
                            {
                                // Cancel by user, exit now
                                if (worker.CancellationPending)
                                {
                                    // On cancel the request is aborted, the partial remote file is
                                    // removed and the method returns; the finally block still
                                    // closes the request stream.
                                    e.Cancel = true;
                                    Cancelled = true;
                                    request.Abort();
                                    DeletePartialFile(fileUri);
                                    return;
                                }

                                // Send that chunk
                                rs.Write(chuncksBuffer, 0, bytesSent);
                                bytesTransferred += bytesSent;

                                string szBytesTransferred =
                                    FileHelper.GetFileSizeKB(bytesTransferred, true);

                                // Example: 1000 of 3000 bytes gives the text "33.3" here and the
                                // integer 33 for ReportProgress, whose cast truncates rather than
                                // rounds.
                                string szPresentage = Convert.ToString(
                                    Math.Round((bytesTransferred/ (double)totalSize) * 100, 1));

                                string progressUpdate = string.Format(
                                    Resource.IDS_FTP_UPLOAD_PRESENTAGE, szBytesTransferred,
                                    szTotalSize, szPresentage);

                                // Send it 
                                worker.ReportProgress((int)((decimal)
                                    bytesTransferred / totalSize * 100), progressUpdate);
                            }
                            catch (Exception ex)
                            {
                                // Rewinding by the chunk length makes the next Read return the
                                // same chunk: after reading bytes 4096 to 8191 the position is
                                // 8192 and is set back to 4096. Once the count reaches
                                // MAX_RETRIES, the error is wrapped and goes to the outer catch.
                                if (nRetriesMax++ < nMaxRetries)
                                    fs.Position -= bytesSent;
                                else
                                {
                                    throw new Exception(string.Format(
                                        Resource.IDS_FTP_TOO_MANY_RETRIES, ex.ToString()));
                                }
                            }

                            // Read the next chunk
                            bytesSent = fs.Read(chuncksBuffer, 0, nChunkSize);
                        }
                    }
                }

                // Closing the request stream ends the data transfer; GetResponse then waits for
                // the server's final reply, and an FTP failure at that point arrives as an
                // exception.
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                }
            }
            catch (InvalidOperationException ex)
            {
                // Errors are reported through the event and not rethrown, so the worker finishes
                // with no Error in its completion arguments.
                FtpErrorEvent(this, ex.Message.ToString());
            }
            catch (Exception ex)
            {
                FtpErrorEvent(this, ex.Message.ToString());
            }
            finally
            {
                // Cleanup streams
                rs?.Close();
            }
        }

        /// <summary>
        /// Remove the incomplete target file after a cancelled upload
        /// </summary>
        private void DeletePartialFile(string fileUri)
        {
            try
            {
                // Uses the same URI and credentials as the upload, so the delete targets the file
                // that was partly written.
                FtpWebRequest delRequest = (FtpWebRequest)WebRequest.Create(fileUri);
                delRequest.UsePassive = true;
                delRequest.Method = WebRequestMethods.Ftp.DeleteFile;
                delRequest.Credentials = new NetworkCredential(m_FtpSetting.UserName, m_FtpSetting.Password);
                delRequest.Proxy = null;
                using (delRequest.GetResponse())
                {
                }
            }
            catch (WebException)
            {
                // The upload is already cancelled; a failed removal is not reported.
            }
        }

        /// <summary>
        /// Get or set cancel
        /// </summary>
        public bool Cancelled
        {
            get { return m_Cancel;}
            set { m_Cancel = value; }
        }

        /// <summary>
        /// Get or set suspend
        /// </summary>
        public bool Suspended
        {
            get { return m_Suspend; }
            set { m_Suspend = value; }
        }

        /// <summary>
        /// Get source file
        /// </summary>
        public string SourceFile
        {
            get { return m_FtpSetting.SourceFile; }
        }

        #region Events

        // Raised when there is a fatal error
        public event FtpErrorEventHandler FtpErrorEvent;

        #endregion Events
    }
}
