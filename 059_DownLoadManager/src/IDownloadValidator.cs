namespace DownLoadManager
{
    using System;
    /// <summary>
    /// Flags: Valid means keep the file, Continue means go on with the batch; both can be set.
    /// </summary>
    [Flags]
    public enum ValidationStatus
    {
        None = 0,
        Valid = 1,
        Continue = 2,
    }

    /// <summary>
    /// After a each file downloaded using the DownloadManager, the manager will use this interface to determain if the 
    /// file is valid or not (for example: checking hash, etc).
    /// </summary>
    public interface IDownloadValidator
    {
        ValidationStatus GetValidationStatus(String url, string fileName, bool success);
    }
}
