using System;

namespace DownLoadManager
{
    /// <summary>
    /// The interface of the FileDownloader class
    /// </summary>
    public interface IFileDownloader
    {
        /// <summary>
        /// Event that is called when the file has ended downloading.
        /// </summary>
        event Action<IFileDownloader, bool, Exception> DownloadFileCompleted;

        /// <summary>
        /// Called when progress in the download process has changed.
        /// All classes that register for this event MUST unregister, so GC will work (when DownloadFileCompleted is invoked).
        /// </summary>
        event Action<IFileDownloader> DownloadProgressChanged;

        /// <summary>
        /// Number of bytes received for this file.
        /// </summary>
        long BytesReceived { get; }
        /// <summary>
        /// Expected size found before the download; a file already on disk is resumed only when
        /// shorter than this.
        /// </summary>
        long Size { get; }

        /// <summary>
        /// Local target path; it is also the key stored in the completed list and the persist file.
        /// </summary>
        string FileName { get; }
        string Url { get; }

        /// <summary>
        /// Download the file with this url.
        /// </summary>
        void DownloadFileAsync();

        /// <summary>
        /// Stop downloading file.
        /// </summary>
        void CancelAsync();
    }
}
