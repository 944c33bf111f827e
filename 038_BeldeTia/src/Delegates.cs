namespace BeldeTia
{
    /// <summary>
    /// Progress report of a running call; the callee sets isCanceled to abort it.
    /// </summary>
    public delegate void ProgressCallbackMethod(string progressMsg, ref bool isCanceled);

    /// <summary>
    /// Told when a background download of service data has ended, with its outcome.
    /// </summary>
    public delegate void DownloadFinshed(bool status);
}
