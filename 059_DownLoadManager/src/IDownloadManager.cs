namespace DownLoadManager
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///     The DownLoadManager interface
    /// </summary>
    public interface IDownloadManager
    {
        /// <summary>
        /// Occurs when the download is completed successfully 
        /// </summary>
        event Action<IEnumerable<string>> DownloadSucceded;

        /// <summary>
        /// Occurs when the download has failed or canceled 
        /// </summary>
        event Action<DownloadStatus, IEnumerable<string>> DownloadFailed;

        /// <summary>
        /// Occurs when the progress indication change
        /// </summary>
        event Action<long, long> ProgressChangeHandler;

        /// <summary>
        /// Start the download for the url supplied
        /// and writing the result to the file supplied.
        /// <param name="urlToDirDict">urlToDirDict - urls to files dictionary</param>
        /// </summary>
        void DownloadFiles(Dictionary<string,string> urlToDirDict);

        /// <summary>
        /// Cancel all downloads
        /// </summary>
        void CancelDownloading();
    }
}
